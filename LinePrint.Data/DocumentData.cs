/*
 * Holds the shared vocabulary of the print data model: marker and separator characters that other
 * code looks for in line text, enums for direction, language, mark style, alignment and border,
 * and a Document whose constructor creates its Material, page list and PrinterInfo, so none of
 * them starts null.
 */
using System.Collections.Generic;

using System.Drawing.Printing;


namespace LinePrint.Data
{
    public class ControlChar
    {
        /// <summary>
        /// LineData treats only this character and MarkDown as mark characters; the ordinary
        /// character that follows is sized with the mark font.
        /// </summary>
        public static char MarkUp = '↗';

        public static char MarkDown = '↘';

        public static char[] NewLine = new char[] { '\r', '\n' };

        public static char SerialNum = (char)8;

        public static string[] SerialType = 
        {
            "无",			//0
            "【  0-999】",	//1   
            "【000-999】",	//2  
            "【A-Z】",		//3
            "【a-z】",		//4
            "【00-FF】"		//5
        };

        public static char SepLength = '：';

        public static char SepFont = ',';

        public static char SepSerialNum = ',';
    }

    public enum Direction { 横向, 纵向 };

    public enum Language { 未知, 英文, 中文 };

    public enum ParagraphStyle { 普通, 上标, 下标 };

    public enum TextAlign { 居左, 居中, 居右 };

    public enum BorderStyle { 无, 下划线, 方框 };

    public class Document
    {
        /// <summary>
        /// 文件数据层外挂的料盘数据
        /// </summary>
        public Material Material;

        /// <summary>
        /// 文档所对应的页面清单
        /// </summary>
        public List<PageInfo> PageList;

        /// <summary>
        /// 页面输出的打印机参数
        /// </summary>
        public PrinterInfo PrinterInfo;

        public Document()
        {
            Material = new Material();
            PageList = new List<PageInfo>();
            PrinterInfo = new PrinterInfo();
        }


    }
}
