/*
 * Holds one printer's identity, status text and print settings and formats identity and status as
 * a text report; the static head height is shared with the layout code.
 */
using System.Text;

namespace LinePrint.Data
{
    public class PrinterInfo
    {
        /// <summary>
        /// Static, so a change affects every layout, preview and the material-height fallback at
        /// once.
        /// </summary>
        public static int PrinterHeaderHeight = 96;

        public int DeviceHandle;
        public string Name;
        public string Status;
        public string WorkStatusInfo;
        public string OriginalMessage;
        
        public string CutMode= "标准";
        public string Darkness= "15";//15-18-20-25-30
        public string IsMark69= "激活";
        public string PrintSpeed= "慢";//慢，标准，快
        public int PrintCopies = 1;

        /// <summary>
        /// Copies only handle, name, status and messages; the print settings and PrintCopies stay
        /// as they were.
        /// </summary>
        public void AssignDeviceInfo(PrinterInfo pi)
        {
            this.DeviceHandle = pi.DeviceHandle;
            this.Name = pi.Name;
            this.Status = pi.Status;
            this.OriginalMessage = pi.OriginalMessage;
            this.WorkStatusInfo = pi.WorkStatusInfo;
        }

        public string OutputReport()
        {
            StringBuilder rptBuilder = new StringBuilder();

            rptBuilder.AppendLine("打印机句柄：" + this.DeviceHandle.ToString());
            rptBuilder.AppendLine("打印机名称：" + this.Name);
            rptBuilder.AppendLine("打印机状态：" + this.Status);
            rptBuilder.AppendLine("打印机返回原始消息：" + this.OriginalMessage);
            rptBuilder.AppendLine("打印机返回状态消息：" + this.WorkStatusInfo);
            rptBuilder.AppendLine("");

            return rptBuilder.ToString();
        }
    }


}
