/*
 * Checks the label layout model end to end: AssignData turns a PageInfo's content, font,
 * direction, alignment, border, length and material into a PageData of LineData and ParagraphData,
 * whose pixel sizes, offsets, range flags, reports and preview images are compared with fixed
 * numbers. The assembly fixture loads the font table from XML once before any test runs. Tests
 * that rewrite the font or material XML files put the original contents back in finally blocks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using LinePrint.Data;
using Xunit;
using FontStyle = LinePrint.Data.FontStyle;

[assembly: AssemblyFixture(typeof(LinePrint.Tests.FontsLoaded))]

namespace LinePrint.Tests
{
    /// <summary>
    /// 与示例程序一样，先初始化字体并读取 XMLFontInfo.xml
    /// </summary>
    public class FontsLoaded
    {
        public FontsLoaded()
        {
            FontStyleConfigList.Init();
            FontStyleConfigList.LoadConfigParamsFromXML();
        }
    }

    public class LinePrintDataTests
    {
        /// <summary>
        /// Builds and lays out a page in font 4号字 with character spacing 2, the number after the
        /// comma as the CloneFont test shows; AssignData is called last so the layout sees every
        /// field set above.
        /// </summary>
        static PageInfo Page(string content, string direction = "横向", string align = "居左",
            string border = "无", string length = "自动", Material material = null, string serial = null)
        {
            PageInfo page = new PageInfo(material ?? new Material());
            page.Content = content;
            page.SerialNumber = serial;
            page.FontName = "4号字,2";
            page.Direction = direction;
            page.TextAlign = align;
            page.BorderStyle = border;
            page.Length = length;
            page.AssignData();
            return page;
        }

        static Material MaterialOf(int nameIndex, int diameterIndex)
        {
            Material material = new Material();
            material.NameIndex = nameIndex;
            material.DiameterIndex = diameterIndex;
            return material;
        }

        static string Fields(FontStyle fs)
        {
            return string.Join(",", typeof(FontStyle).GetFields().Select(f => f.GetValue(fs)));
        }

        [Fact]
        public void ExampleLaysOutTwoLinesReportsAndDraws()
        {
            //与示例一样从 UTF-8 文本文件读入内容
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "WX-101 电源↗+\n接地线↘2\n");
            string content = File.ReadAllText(file, Common.EncodingType.GetType(file)).TrimEnd(ControlChar.NewLine);
            File.Delete(file);

            Document document = new Document();
            PageInfo page = Page(content, "横向", "居中", "方框", "自动", document.Material);
            document.PageList.Add(page);

            PageData data = page.PageData;
            Assert.Equal(2, data.LineList.Count);
            Assert.Contains("共计拆分成 2行", data.OutPutReport());
            // Traced with the frame border: content 285 plus 31 on each side gives 347, and two
            // 40-high lines with a gap of 2 give 82, plus 4 above and below gives 90.
            Assert.Equal(new[] { 347, 90, 285, 82 }, new[] { data.Width, data.Height, data.ContentWidth, data.ContentHeight });
            Assert.False(data.OutOfHeightRange);
            Assert.Contains("打印机句柄：0", document.PrinterInfo.OutputReport());

            Bitmap image = data.OutputImage(Color.LightGray);
            Assert.Equal(new Size(361, 102), image.Size);
        }

        [Fact]
        public void FontsLoadDefaultsSaveAndClone()
        {
            Func<string> all = () => string.Join(";", FontStyleConfigList.ConfigList.Take(8).Select(Fields));
            string loaded = all();
            FontStyleConfigList.ResumeXMLFileDefault();
            Assert.Equal(all(), loaded);

            FontStyle font7 = FontStyleConfigList.Items("7号字");
            try
            {
                // Saving 5, setting 2 and loading again shows that the load writes into the
                // FontStyle objects already in the list, because font7 is not fetched again before
                // the check.
                font7.LineSpace = 5;
                FontStyleConfigList.SaveConfigParamsToXML();
                font7.LineSpace = 2;
                FontStyleConfigList.LoadConfigParamsFromXML();
                Assert.Equal(5, font7.LineSpace);
            }
            finally
            {
                font7.LineSpace = 2;
                FontStyleConfigList.SaveConfigParamsToXML();
            }

            FontStyle font4 = FontStyleConfigList.Items("4号字");
            // The number after the comma sets only the clone's character spacing while the shared
            // entry keeps 2; with no comma the clone matches the entry field for field.
            FontStyle clone = FontStyleConfigList.CloneFont("4号字,7");
            Assert.NotSame(font4, clone);
            Assert.Equal(7, clone.CharSpace);
            Assert.Equal(2, font4.CharSpace);
            Assert.Equal(Fields(font4), Fields(FontStyleConfigList.CloneFont("4号字")));

            Assert.Equal(3, FontStyleConfigList.GetIndex(clone));
            Assert.Equal(-1, FontStyleConfigList.GetIndex(new FontStyle { FontName = "9号字" }));
            Assert.Null(FontStyleConfigList.Items("9号字"));
        }

        [Fact]
        public void MaterialTableHeightsFontsAndResumeDefault()
        {
            Material material = MaterialOf(1, 2);//贴纸 12.0毫米
            material.GetDefaultFont();
            Assert.Equal(144, material.GetMaterialHeight());
            Assert.Equal("4号字", material.DefaultFontName);

            material.NameIndex = 3;
            material.DiameterIndex = 5;//表中没有
            Assert.Equal(PrinterInfo.PrinterHeaderHeight, material.GetMaterialHeight());

            // The material table is read from the test output folder; writing 150 here shows that
            // a new Material takes its height from the file.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeterialInfo.xml");
            string original = File.ReadAllText(file);
            try
            {
                File.WriteAllText(file, original.Replace(">144<", ">150<"));
                Material changed = MaterialOf(1, 2);
                Assert.Equal(150, changed.GetMaterialHeight());

                changed.ResumeDefault();
                Assert.Equal(144, MaterialOf(1, 2).GetMaterialHeight());
                Assert.Equal(66, MaterialOf(0, 1).GetMaterialHeight());

                //首次运行没有物料文件，生成默认物料表
                File.Delete(file);
                Assert.Equal(144, MaterialOf(1, 2).GetMaterialHeight());
                Assert.Equal(original, File.ReadAllText(file));
            }
            finally { File.WriteAllText(file, original); }
        }

        [Fact]
        public void LinesAndParagraphsSplitByNewLineMarksAndLanguage()
        {
            // Lines break at \n and also at a lone \r; inside a line ↗ and ↘ make the following
            // text superscript or subscript, and a new paragraph starts wherever the text switches
            // between English and Chinese.
            PageData data = Page("AB电↗x↘中\nA↗b↗c\r↗↘d↗").PageData;
            Assert.Equal(3, data.LineList.Count);

            string[] split = data.LineList.Select(l => string.Join("|", l.ParagraphList.Select(p =>
                p.Content + ":" + p.ParagraphStyle + ":" + p.Language))).ToArray();
            Assert.Equal("AB:普通:英文|电:普通:中文|x:上标:英文|中:下标:中文", split[0]);
            //相同标记、相同语言的段落合并
            Assert.Equal("A:普通:英文|bc:上标:英文", split[1]);
            //行尾的标记去掉，连续的标记以后一个为准
            Assert.Equal("↗↘d", data.LineList[2].Content);
            Assert.Equal("d:下标:英文", split[2]);
        }

        [Fact]
        public void HorizontalAndVerticalSizes()
        {
            LineData across = Page("AB电↗x").PageData.LineList[0];
            // AB, 电 and x are 52, 40 and 12 wide with gaps of 2, so lefts are 28, 82 and 124 and
            // the line is 108 wide; x is 24 high and raised 16 so its top meets the 40-high line.
            Assert.Equal(new[] { 108, 40 }, new[] { across.Width, across.Height });
            Assert.Equal(new[] { 52, 40, 40, 40, 12, 24 }, across.ParagraphList.SelectMany(p => new[] { p.Width, p.Height }));
            Assert.Equal(new[] { 28, 82, 124 }, across.ParagraphList.Select(p => p.Left));
            Assert.Equal(new[] { 0, 0, 16 }, across.ParagraphList.Select(p => p.Bottom));

            LineData down = Page("AB电↗x", "纵向").PageData.LineList[0];
            // Vertically the line is 82+2+40=124 wide; x takes 电's left of 112 and sits at bottom
            // 42, the 40 of 电 plus the gap of 2, so the line is 42+12=54 high.
            Assert.Equal(new[] { 124, 54 }, new[] { down.Width, down.Height });
            Assert.Equal(new[] { 82, 25, 40, 40, 24, 12 }, down.ParagraphList.SelectMany(p => new[] { p.Width, p.Height }));
            Assert.Equal(new[] { 28, 112, 112 }, down.ParagraphList.Select(p => p.Left));
            Assert.Equal(new[] { 7, 0, 42 }, down.ParagraphList.Select(p => p.Bottom));
        }

        [Fact]
        public void AlignmentAndLength()
        {
            string[] aligns = { "居左", "居中", "居右" };
            // Auto length: the widest line, 电源 at 82, sets the content width, so AB at 52 has 30
            // spare and starts 0, 15 or 30 after the 28 margin.
            int[] autoLeft = { 28, 43, 58 };
            // Fixed length 30 gives a 360 wide page; the 82-wide content block starts at 28, at
            // (360-82)/2=139, or at 360-82-28=250, and each line keeps its shift inside the block.
            int[] fixedOffset = { 28, 139, 250 };
            for (int i = 0; i < 3; i++)
            {
                PageData auto = Page("AB\n电源", "横向", aligns[i]).PageData;
                Assert.Equal(28, auto.ContentOffsetX);
                Assert.Equal(82 + 28 * 2, auto.Width);
                Assert.Equal(autoLeft[i], auto.LineList[0].Left);
                Assert.Equal(28, auto.LineList[1].Left);

                PageData fixedLength = Page("AB\n电源", "横向", aligns[i], "无", "定长：30").PageData;
                Assert.Equal(360, fixedLength.Width);
                Assert.Equal(fixedOffset[i], fixedLength.ContentOffsetX);
                Assert.Equal(fixedOffset[i] + autoLeft[i] - 28, fixedLength.LineList[0].Left);
                Assert.False(fixedLength.OutOfWidthRange);
            }
            //内容加左右边距比定长宽才超界
            Assert.True(Page("AB\n电源", "横向", "居左", "无", "定长：11").PageData.OutOfWidthRange);
            Assert.False(Page("AB\n电源", "横向", "居左", "无", "定长：12").PageData.OutOfWidthRange);
        }

        [Fact]
        public void BorderStyleHeights()
        {
            PageData none = Page("AB").PageData;
            PageData underline = Page("AB", border: "下划线").PageData;
            PageData frame = Page("AB", border: "方框").PageData;
            // An underline adds 2 to the height and lifts the content by 2; a frame adds 4 above
            // and below and 3 on each side, so the content starts at 28+3=31 and its line at
            // bottom 4.
            Assert.Equal(new[] { 40, 0, 108 }, new[] { none.Height, none.ContentOffsetY, none.Width });
            Assert.Equal(new[] { 42, 2, 108 }, new[] { underline.Height, underline.ContentOffsetY, underline.Width });
            Assert.Equal(new[] { 48, 4, 114, 31 }, new[] { frame.Height, frame.ContentOffsetY, frame.Width, frame.ContentOffsetX });
            Assert.Equal(4, frame.LineList[0].Bottom);
        }

        [Fact]
        public void HeightRangeAgainstMaterialAndPrintHead()
        {
            //套管 0.5毫米 高98，打印头96
            Assert.True(Page("A\nB\nC").PageData.OutOfHeightRange);
            // Two 40-high lines with a gap take 82, within the 96 of the print head, while three
            // take 124; the 0.75 mm sleeve's 66 is under 82, so two lines overflow it.
            Assert.False(Page("A\nB").PageData.OutOfHeightRange);

            //套管 0.75毫米 高66
            Assert.True(Page("A\nB", material: MaterialOf(0, 1)).PageData.OutOfHeightRange);

            //贴纸在材料上垂直居中，但不超出打印头
            Material label = MaterialOf(1, 2);//贴纸 12.0毫米 高144
            // One 40-high line is centred at (144-40)/2=52; two lines expect 13, below the centred
            // (144-82)/2=31, because the content must stay within the print head.
            Assert.Equal(52, Page("A", material: label).PageData.ContentOffsetY);
            Assert.Equal(13, Page("A\nB", material: label).PageData.ContentOffsetY);
        }

        [Fact]
        public void SerialNumberReplacedByType()
        {
            // The range in each serial spec sets how many # replace the serial mark: three for
            // 000-999 with either padding, one for a letter range, two for 00-FF, and none for 无.
            string[] serials = { "【000-999】,1,10", "【  0-999】,0,9", "【A-Z】,A,Z", "【a-z】,a,z", "【00-FF】,00,FF", "无" };
            string[] contents = { "WX###", "WX###", "WX#", "WX#", "WX##", "WX" };
            for (int i = 0; i < serials.Length; i++)
                Assert.Equal(contents[i], Page("WX" + ControlChar.SerialNum, serial: serials[i]).PageData.LineList[0].Content);
        }

        [Fact]
        public void PreviewImagesHaveLaidOutSizes()
        {
            PageData data = Page("AB电↗x\nCD").PageData;
            LineData line = data.LineList[0];
            ParagraphData paragraph = line.ParagraphList[2];
            // Line and paragraph previews are 5 pixels larger than their laid-out size each way;
            // the page preview is the page width 164 plus 14 and the material height 98 plus 4.
            Assert.Equal(new Size(line.Width + 5, line.Height + 5), line.OutputImage().Size);
            Assert.Equal(new Size(paragraph.Width + 5, paragraph.Height + 5), paragraph.OutputImage().Size);
            Assert.Equal(new Size(108 + 28 * 2 + 14, 98 + 4), data.OutputImage(Color.White).Size);

            //超界的页面也画出来，宽度按内容
            PageData outOfRange = Page("AB电↗x\nCD\nEF", "横向", "居左", "无", "定长：5").PageData;
            Assert.True(outOfRange.OutOfWidthRange && outOfRange.OutOfHeightRange);
            // Both limits are exceeded, so the preview width follows the content, 28+108+28,
            // instead of the 60 of the fixed length, and the height follows the 124 of three lines
            // instead of the material's 98.
            Assert.Equal(new Size(28 + 108 + 28 + 14, 124 + 4), outOfRange.OutputImage(Color.White).Size);
        }

        [Fact]
        public void CloneCopiesFieldsAndLaysOutAgain()
        {
            PageInfo page = Page("WX-101\n电源", "纵向", "居右", "下划线", "定长：20");
            page.PageIndex = 3;
            page.FZ = "N2";
            page.LineCount = 2;
            page.RepeatCount = 4;
            page.LeftRight = 1.5;
            page.tp = "logo.bmp";
            page.tpWidth = 30;
            page.tpwz = "左";

            // Clone copies each listed public field and then lays the copy out anew, so its
            // PageData is a separate object that points back to the clone yet yields the same
            // report.
            PageInfo clone = page.Clone();
            string[] names = { "PageIndex", "Content", "Direction", "FZ", "Length", "TextAlign", "BorderStyle", "FontName",
                "LineCount", "SerialNumber", "RepeatCount", "LeftRight", "tp", "tpWidth", "tpwz", "MaterialInfo" };
            foreach (string name in names)
                Assert.Equal(typeof(PageInfo).GetField(name).GetValue(page), typeof(PageInfo).GetField(name).GetValue(clone));
            Assert.NotSame(page.PageData, clone.PageData);
            Assert.Same(clone, clone.PageData.pageInfo);
            Assert.Equal(page.PageData.OutPutReport(), clone.PageData.OutPutReport());
            Assert.Equal("合理", clone.Validate());
        }

        [Fact]
        public void PrinterInfoAssignedAndReported()
        {
            Document document = new Document();
            PrinterInfo device = new PrinterInfo();
            device.DeviceHandle = 7;
            device.Name = "LP-100";
            device.Status = "就绪";
            device.OriginalMessage = "~HS";
            device.WorkStatusInfo = "正常";
            device.CutMode = "半切";

            document.PrinterInfo.AssignDeviceInfo(device);
            Assert.Equal("打印机句柄：7\r\n打印机名称：LP-100\r\n打印机状态：就绪\r\n打印机返回原始消息：~HS\r\n打印机返回状态消息：正常\r\n\r\n",
                document.PrinterInfo.OutputReport().Replace(Environment.NewLine, "\r\n"));
            //只取设备信息，打印设置不变
            Assert.Equal("标准", document.PrinterInfo.CutMode);
        }
    }
}
