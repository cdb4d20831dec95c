/*
 * Reads the text file named by the first argument and lays it out as one page with fixed font,
 * direction, alignment, border and automatic length settings. It then prints the page and printer
 * reports and saves a PNG preview to the path in the second argument. Font style settings are
 * loaded before any page is built.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Common;
using LinePrint.Data;

namespace Example
{
    /// <summary>
    /// 示例：把一个文本文件的内容排成一页，输出排版报告和预览图
    /// 用法：Example.exe 文本文件 输出图片.png
    /// </summary>
    class Program
    {
        /// <summary>
        /// Both arguments are indexed directly, so fewer than two throws IndexOutOfRangeException;
        /// with only one, the reports still print before the failure at the image save.
        /// </summary>
        static void Main(string[] args)
        {
            //字体配置
            FontStyleConfigList.Init();
            FontStyleConfigList.LoadConfigParamsFromXML();

            //文档和物料
            Document document = new Document();

            PageInfo pageInfo = new PageInfo(document.Material);
            //文件末尾的换行不算一行
            pageInfo.Content = File.ReadAllText(args[0], EncodingType.GetType(args[0])).TrimEnd(ControlChar.NewLine);
            pageInfo.FontName = "4号字,2";
            pageInfo.Direction = "横向";
            pageInfo.TextAlign = "居中";
            pageInfo.BorderStyle = "方框";
            pageInfo.Length = "自动";
            pageInfo.AssignData();
            document.PageList.Add(pageInfo);

            Console.WriteLine(pageInfo.PageData.OutPutReport());
            Console.WriteLine(document.PrinterInfo.OutputReport());

            Bitmap image = pageInfo.PageData.OutputImage(Color.LightGray);
            image.Save(args[1], ImageFormat.Png);
            Console.WriteLine("预览图：" + args[1]);
        }
    }
}
