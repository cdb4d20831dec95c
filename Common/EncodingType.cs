using System;
using System.Text;
using System.IO;

namespace Common
{
    public class EncodingType
    {
       public static Encoding GetType(string FILE_NAME)
       {
            FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read);
            Encoding r = GetType(fs);
            fs.Close();
            return r;
        }

       public static Encoding GetType(FileStream fs)
       {
            byte[] Unicode = new byte[] { 0xFF, 0xFE, 0x41 };
            byte[] UnicodeBIG = new byte[] { 0xFE, 0xFF, 0x00 };
            byte[] UTF8 = new byte[] { 0xEF, 0xBB, 0xBF }; //带BOM
            Encoding reVal = Encoding.Default;

            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            int i;
            int.TryParse(fs.Length.ToString(), out i);
            byte[] ss = r.ReadBytes(i);
            if (IsUTF8Bytes(ss) || (ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF))
            {
                reVal = Encoding.UTF8;
            }
            else if (ss.Length >= 2 && ss[0] == 0xFE && ss[1] == 0xFF)
            {
                reVal = Encoding.BigEndianUnicode;
            }
            else if (ss.Length >= 2 && ss[0] == 0xFF && ss[1] == 0xFE)
            {
                reVal = Encoding.Unicode;
            }
            r.Close();
            return reVal;

        }

        private static bool IsUTF8Bytes(byte[] data)
        {
            int charByteCounter = 1;　//计算当前正分析的字符应还有的字节数
            byte curByte; //当前分析的字节.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此時第一位必須為1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式");
            }
            return true;
        }

    }

    public class GFunction
    {
        public byte[] StringToAscii(string str)
        {
            char[] values = str.ToCharArray();

            ASCIIEncoding BB = new ASCIIEncoding();
            byte[] cc=new byte[values.Length];
            cc = BB.GetBytes(values);
            return cc;
        }

        public string AsciiToString(string asc)
        {
            int len = asc.Length;

            byte[] myByte = new ASCIIEncoding().GetBytes(asc);

            String temp="";
            for (int i = 0; i < len; i++)
            {
                ASCIIEncoding tempenc = new ASCIIEncoding();
                char[] CS = tempenc.GetChars(myByte);
                temp = temp + CS[i];
            }
            return temp;
        }

        public static string GetHexFromChs(string s)
        {
            if (s.Length % 2 != 0)
            {
                s += " ";
            }
            System.Text.Encoding chs = System.Text.Encoding.GetEncoding("gb2312");
            byte[] bytes = chs.GetBytes(s);
            string str = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                str += string.Format("{0:X2}", bytes[i]);
            }
            return str;
        }

        public static string GetChsFromHex(string hex)
        {
            if (hex == null)
                throw new ArgumentNullException("hex");
            if (hex.Length % 2 != 0)
            {
                hex += "20";//空格
            }
            byte[] comBuffer = new byte[hex.Length / 2];
            for (int i = 0; i < comBuffer.Length; i++)
            {
                try
                {
                    comBuffer[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                }
            }
            System.Text.Encoding chs = System.Text.Encoding.GetEncoding("gb2312");

            string fctStr=chs.GetString(comBuffer);
            return fctStr;
        }

        public static string strTostrI(string str)
        {
            int index = -1;
            do
            {
                index = str.IndexOf('▶');    //查找第一個▶的位置
                if (index + 2 >= str.Length) break;    //▶之后不足两个字符，不是符号代码
                if (index >= 0)
                {

                    string tempstr= GetChsFromHex("AA" + str.Substring(index + 1, 2));
                    if (index + 4 < str.Length)
                        str = str.Substring(0, index) + tempstr + str.Substring(index + 4);   //将第一个指定字符替换
                    else
                        str = str.Substring(0, index) + tempstr;   //将第一个指定字符替换

                }  
            } while (index >= 0);
            return str;
        }

        public static string strTostrI2(string str)
        {
            int index = -1;
            do
            {
                index = str.IndexOf('[');    //查找第一個[的位置
                if (index + 2 >= str.Length) break;    //[之后不足两个字符，不是符号代码
                if (index >= 0)
                {

                    string tempstr = GetChsFromHex("AA" + str.Substring(index + 1, 2));
                    if (index + 4 < str.Length)
                        str = str.Substring(0, index) + tempstr + str.Substring(index + 4);   //将第一个指定字符替换
                    else
                        str = str.Substring(0, index) + tempstr;   //将第一个指定字符替换

                }
            } while (index >= 0);
            return str;
        }

    }
}
