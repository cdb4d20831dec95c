/*
 * Holds program-wide static settings and shared state for the rest of the program. These cover
 * feature switches, the carbon-paper offset for each height choice, and two outlets' sets of
 * compensation lengths chosen by a type code. Shows is a running log that setters append to.
 * Setting "QK" clears it, and "BJ" adds a numbered separator line.
 */
using System;
namespace Common
{
    public static class Session
    {
        public static bool isLine = false;//是否检查定位线
        public static bool isFTZ = false;//是否开启防踏踩
        public static bool doubleRow = false;//是否双行

        public static bool isJianChe = true;//是否进行判断测头堆高
        public static string AorB = "A";//A/B系统 A/B系统只能有一套开启

        public static string printMS = "手动打印";

        public static TZ Tz = new TZ();//碳纸偏移量

        /// <summary>
        /// Maps tzGG 0, 1 and 2 to the mm6, mm9 and mm12 offsets of Tz. Any other value returns 0.
        /// </summary>
        public static double TZPYL()//获取碳纸偏移量
        {
            double _PYL = 0;
            switch (tzGG)
            {
                case 0:
                    _PYL = Tz.mm6;
                    break;

                case 1:
                    _PYL = Tz.mm9;
                    break;

                case 2:
                    _PYL = Tz.mm12;
                    break;

            }
            return _PYL;
        }

        /// <summary>
        /// Picks the BC of TG1, TZ1, RSG1 or ID1 for HCLX1 values 0 to 3. Any other value returns a
        /// fresh BC with all values at zero.
        /// </summary>
        public static BC HCBCL1() //获取出口1时实际补偿长度信息
        {
            BC temp = new BC();
            switch (HCLX1)
            {
                case 0:
                    temp = TG1.Bc; break;
                case 1:
                    temp = TZ1.Bc; break;
                case 2:
                    temp = RSG1.Bc; break;
                case 3:
                    temp = ID1.Bc; break;

            }
            return temp;
        }

        public static BC HCBCL2() //获取出口2时实际补偿长度信息
        {
            // Works like HCBCL1 but uses HCLX2 and the outlet-2 objects.
            BC temp = new BC();
            switch (HCLX2)
            {
                case 0:
                    temp = TG2.Bc; break;
                case 1:
                    temp = TZ2.Bc; break;
                case 2:
                    temp = RSG2.Bc; break;
                case 3:
                    temp = ID2.Bc; break;
            }
            return temp;
        }

        public static int HCLX1 = 0;//偏差补偿类别 （0,1，2）红标尺，投锚，收缩管
        public static int HCLX2 = 0;//偏差补偿类别 （0,1，2）红标尺，投锚，收缩管

        public static int tzGG = 0;//碳纸高度

        public static TG_BC TG1 = new TG_BC();//标尺补偿
        public static TZ_BC TZ1 = new TZ_BC();//投锚补偿
        public static RSG_BC RSG1 = new RSG_BC();//收缩管补偿
        public static ID_BC ID1 = new ID_BC();//ID是补偿

        public static TG_BC TG2 = new TG_BC();//标尺补偿
        public static TZ_BC TZ2 = new TZ_BC();//投锚补偿
        public static RSG_BC RSG2 = new RSG_BC();//收缩管补偿
        public static ID_BC ID2 = new ID_BC();//ID是补偿


        private static string shows = "";
        /// <summary>
        /// Numbers the log entries and is reset to 0 when "QK" is set.
        /// </summary>
        private static int number = 0;
        public static string Shows
        {
            get
            {
                return shows;
            }
            set
            {
                if (value == "QK")
                {
                    number = 0;
                    shows = "";
                }
                else if(value == "BJ")
                {
                    number++;
                    // The separator ends with CRLF, so later entries start on a new line.
                    shows = shows + number + "[" + DateTime.Now.ToString("HH:mm:ss fff") + "]-----------标记线--------------" + "\r\n";
                }
                else
                {
                    number++;
                    // No line break is added, so callers must include one themselves. After a
                    // clear, setting "abc" gives "1[HH:mm:ss fff]abc".
                    shows = shows + number + "[" + DateTime.Now.ToString("HH:mm:ss fff") + "]" + value ;
                }
            }
        }

        public static int ZX_ZH = 4;//总行    
        public static int ZX_ZJJ = 1;//间距

    }

    public class TZ
    {
        public double mm6 = 0;
        public double mm9 = 0;
        public double mm12 = 0;
    }

    public class TG_BC
    {
        public BC Bc = new BC();
    }

    public class TZ_BC
    {
        public BC Bc = new BC();
    }

    public class RSG_BC
    {
        public BC Bc = new BC();
    }

    public class ID_BC
    {
        public BC Bc = new BC();
    }

    /// <summary>
    /// Each compensation length is stored as a double, and its _I property scales it by 12 and
    /// rounds to an int.
    /// </summary>
    public class BC
    {
        public double MDBC = 0;//面胆头补偿
        public double ZDBC = 0;//终胆头补偿
        public double YWBC = 0;//余位补偿

        public int MDBC_I
        {
            get
            {
                // Convert.ToInt32 rounds halves to even: 0.125 gives 1.5 and rounds to 2, while
                // 0.375 gives 4.5 and rounds to 4.
                return System.Convert.ToInt32(MDBC * 12);
            }
        }

        public int ZDBC_I 
        {
            get
            {
                return System.Convert.ToInt32(ZDBC * 12);
            }
        }

        public int YWBC_I
        {
            get
            {
                return System.Convert.ToInt32(YWBC * 12);
            }
        }
    }

}
