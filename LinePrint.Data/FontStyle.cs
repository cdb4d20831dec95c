/*
 * Keeps one process-wide table of eight font sizes, named "1号字" to "8号字", that layout code reads
 * for glyph sizes, spacing and mark offsets. Init must run first to create the eight entries.
 * ResumeXMLFileDefault, LoadConfigParamsFromXML and SaveConfigParamsToXML then overwrite those
 * entries in place, read them from XMLFontInfo.xml beside the executable, or write them back into
 * that file. Items returns the shared entry itself, while CloneFont hands out an independent copy
 * that can carry its own character spacing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace LinePrint.Data
{
    public class FontStyleConfigList
    {
        /// <summary>
        /// Every loop below walks exactly this many entries by index, so ConfigList must already
        /// hold at least eight items or the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private const int ItemCount = 8;

        /// <summary>
        /// Shared by all callers and changed in place, so a FontStyle obtained through Items sees
        /// any later load or reset because it is the same object.
        /// </summary>
        public static List<FontStyle> ConfigList = new List<FontStyle>();

        /// <summary>
        /// Appends eight entries whose numeric fields stay zero until ResumeXMLFileDefault or
        /// LoadConfigParamsFromXML fills them. A second call appends eight more entries, which the
        /// index-based loops and the first-match lookup never reach.
        /// </summary>
        public static void Init()
        {
            FontStyle fontstyle;
            for (int i = 1; i <= ItemCount; i++)
            {
                fontstyle = new FontStyle();
                fontstyle.FontName = i.ToString() + "号字";
                ConfigList.Add(fontstyle);
            }
        }

        /// <summary>
        /// Parses either "name" or "name,space", split on ControlChar.SepFont. For "3号字,5" the
        /// entry 3号字 is copied and the copy's CharSpace is set to 5, leaving the shared entry
        /// unchanged. "3号字" alone keeps the configured spacing, and so does any other part count.
        /// An unknown name makes Items return null, so the Clone call throws, and a non-numeric
        /// spacing makes int.Parse throw FormatException.
        /// </summary>
        public static FontStyle CloneFont(string fontString)
        {
            string[] arr = fontString.Split(ControlChar.SepFont);
            string fontName = arr[0];
            FontStyle result = Items(fontName).Clone();
            if (arr.Length == 2)
            {
                result.CharSpace = int.Parse(arr[1]);
            }
            return result;
        }

        /// <summary>
        /// 获得指定的相应属性值
        /// </summary>
        /// <param name="fontName">序号从１到８　</param>
        /// <returns></returns>
        public static FontStyle Items(string fontName)
        {
            // Matches by prefix and returns the first hit, so a short key such as "2" finds "2号字".
            // Returns null when nothing matches.
            for (int i = 0; i < ItemCount; i++)
            {
                if (ConfigList[i].FontName.StartsWith(fontName)) return ConfigList[i];
            }
            return null;
        }

        /// <summary>
        /// Unlike Items, this compares whole names and gives the zero-based position, so "3号字"
        /// gives 2 and an absent name gives -1; fs must not be null.
        /// </summary>
        public static int GetIndex(FontStyle fs)
        {
            for (int i = 0; i < ItemCount; i++)
            {
                if (ConfigList[i].FontName == fs.FontName) return i;
            }
            return -1;
        }

        /// <summary>
        /// Overwrites the eight entries with built-in values without touching the file; call
        /// SaveConfigParamsToXML to persist them. Margin, spacing, frame and underline values are
        /// the same for every size. Glyph heights grow from 16 to 96, and each entry names a
        /// smaller or equal entry as its mark font, e.g. 5号字 uses 2号字.
        /// </summary>
        public static void ResumeXMLFileDefault()
        {
            FontStyle fontstyle;

            fontstyle = ConfigList[0];
            fontstyle.FontName = "1号字";
            fontstyle.EnFontWidth = 16;
            fontstyle.EnFontHeight = 16;
            // Chinese glyphs are square in all eight entries, and only 1号字 also has square English
            // glyphs and names itself as its own mark font.
            fontstyle.ChFontHeight = 16;
            fontstyle.ChFontWidth = 16;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "1号字";
            fontstyle.MarkTopOffset = 0;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;

            fontstyle = ConfigList[1];
            fontstyle.FontName = "2号字";
            // From 2号字 on, the English glyph is narrower than the Chinese one: here 12 wide
            // against 24.
            fontstyle.EnFontWidth = 12;
            fontstyle.EnFontHeight = 24;
            fontstyle.ChFontHeight = 24;
            fontstyle.ChFontWidth = 24;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "1号字";
            // MarkTopOffset grows with size (0, 10, 18, 16, 24, 40, 48, 56) while MarkBottomOffset
            // stays 0 everywhere. ParagraphData uses these values as the Bottom of horizontal
            // superscripts and subscripts.
            fontstyle.MarkTopOffset = 10;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;

            fontstyle = ConfigList[2];
            fontstyle.FontName = "3号字";
            fontstyle.EnFontWidth = 20;
            fontstyle.EnFontHeight = 32;
            fontstyle.ChFontHeight = 32;
            fontstyle.ChFontWidth = 32;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "1号字";
            fontstyle.MarkTopOffset = 18;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;


            fontstyle = ConfigList[3];
            fontstyle.FontName = "4号字";
            fontstyle.EnFontWidth = 25;
            fontstyle.EnFontHeight = 40;
            fontstyle.ChFontHeight = 40;
            fontstyle.ChFontWidth = 40;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "2号字";
            fontstyle.MarkTopOffset = 16;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;

            fontstyle = ConfigList[4];
            fontstyle.FontName = "5号字";
            fontstyle.EnFontWidth = 30;
            fontstyle.EnFontHeight = 48;
            fontstyle.ChFontHeight = 48;
            fontstyle.ChFontWidth = 48;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "2号字";
            fontstyle.MarkTopOffset = 24;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;

            fontstyle = ConfigList[5];
            fontstyle.FontName = "6号字";
            fontstyle.EnFontWidth = 40;
            fontstyle.EnFontHeight = 64;
            fontstyle.ChFontHeight = 64;
            fontstyle.ChFontWidth = 64;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "2号字";
            fontstyle.MarkTopOffset = 40;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;

            fontstyle = ConfigList[6];
            fontstyle.FontName = "7号字";
            fontstyle.EnFontWidth = 50;
            fontstyle.EnFontHeight = 80;
            fontstyle.ChFontHeight = 80;
            fontstyle.ChFontWidth = 80;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "3号字";
            fontstyle.MarkTopOffset = 48;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;

            fontstyle = ConfigList[7];
            fontstyle.FontName = "8号字";
            fontstyle.EnFontWidth = 60;
            fontstyle.EnFontHeight = 96;
            fontstyle.ChFontHeight = 96;
            fontstyle.ChFontWidth = 96;
            fontstyle.Margin = 16;
            fontstyle.LineSpace = 2;
            fontstyle.CharSpace = 2;
            fontstyle.FrameThickness = 2;
            fontstyle.FrameMarginLeft = 3;
            fontstyle.FrameMarginTop = 4;
            fontstyle.MarkFontName = "4号字";
            fontstyle.MarkTopOffset = 56;
            fontstyle.MarkBottomOffset = 0;
            fontstyle.UnderLineWidth = 2;
            fontstyle.UnderLineOffset = 2;
            fontstyle.EnPortraitOffset = 0;
            fontstyle.SplitOffset = 0;
        }

        public static void LoadConfigParamsFromXML()
        {
            // The file is looked for only in the executable's startup folder, with the backslash
            // path joined by hand.
            string exeDir = System.Windows.Forms.Application.StartupPath;
            string xmlFileName = exeDir + @"\XMLFontInfo.xml";
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            // If the file is missing or is not valid XML, a message box shows the exception and
            // the method returns with every entry left as it was.
            try
            {
                xmldoc.Load(xmlFileName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("无法打开XMLFontInfo文件！" + Environment.NewLine + ex.ToString(), "提示");
                //退出该函数
                return;
            }
            System.Xml.XmlElement xmlelem = xmldoc.DocumentElement;
            System.Xml.XmlNode xnl;

            FontStyle fontstyle;
            // Reads the child elements font1 to font8 of the root into entries 0 to 7. A missing
            // element makes SelectSingleNode return null and the next access throw after earlier
            // entries have already changed, so a partly bad file leaves a mix of old and new
            // values.
            for (int i = 1; i <= ItemCount; i++)
            {
                xnl = xmlelem.SelectSingleNode("font" + i.ToString());
                fontstyle = ConfigList[i - 1];
                // The name is rebuilt from the index rather than read from the file, so Items
                // lookups keep working whatever the file holds.
                fontstyle.FontName = i.ToString() + "号字";
                // Convert.ToInt16 throws FormatException on non-numeric text and OverflowException
                // outside -32768..32767, before the value is widened to int.
                fontstyle.EnFontWidth = Convert.ToInt16(xnl.SelectSingleNode("EnFontWidth").InnerText);
                fontstyle.EnFontHeight = Convert.ToInt16(xnl.SelectSingleNode("EnFontHeight").InnerText);
                fontstyle.ChFontWidth = Convert.ToInt16(xnl.SelectSingleNode("ChFontWidth").InnerText);
                fontstyle.ChFontHeight = Convert.ToInt16(xnl.SelectSingleNode("ChFontHeight").InnerText);
                fontstyle.Margin = Convert.ToInt16(xnl.SelectSingleNode("Margin").InnerText);
                fontstyle.LineSpace = Convert.ToInt16(xnl.SelectSingleNode("LineSpace").InnerText);
                fontstyle.CharSpace = Convert.ToInt16(xnl.SelectSingleNode("CharSpace").InnerText);
                fontstyle.FrameThickness = Convert.ToInt16(xnl.SelectSingleNode("FrameThickness").InnerText);
                fontstyle.FrameMarginLeft = Convert.ToInt16(xnl.SelectSingleNode("FrameMarginLeft").InnerText);
                fontstyle.FrameMarginTop = Convert.ToInt16(xnl.SelectSingleNode("FrameMarginTop").InnerText);
                fontstyle.MarkFontName = xnl.SelectSingleNode("MarkFontName").InnerText;
                fontstyle.MarkTopOffset = Convert.ToInt16(xnl.SelectSingleNode("MarkTopOffset").InnerText);
                fontstyle.MarkBottomOffset = Convert.ToInt16(xnl.SelectSingleNode("MarkBottomOffset").InnerText);
                fontstyle.UnderLineWidth = Convert.ToInt16(xnl.SelectSingleNode("UnderLineWidth").InnerText);
                fontstyle.UnderLineOffset = Convert.ToInt16(xnl.SelectSingleNode("UnderLineOffset").InnerText);
                fontstyle.EnPortraitOffset = Convert.ToInt16(xnl.SelectSingleNode("EnPortraitOffset").InnerText);
                fontstyle.SplitOffset = Convert.ToInt16(xnl.SelectSingleNode("SplitOffset").InnerText);
            }
        }

        /// <summary>
        /// Writes values into an existing file rather than building a new one, so every font
        /// element and child element must already be present. If the file cannot be loaded, nothing
        /// is written.
        /// </summary>
        public static void SaveConfigParamsToXML()
        {

            string exeDir = System.Windows.Forms.Application.StartupPath;
            string xmlFileName = exeDir + @"\XMLFontInfo.xml";
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            try
            {
                xmldoc.Load(xmlFileName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("无法打开XMLFontInfo文件！" + Environment.NewLine + ex.ToString(), "提示");
                //退出该函数
                return;
            }
            System.Xml.XmlElement xmlelem = xmldoc.DocumentElement;
            System.Xml.XmlNode xnl;
            FontStyle fontstyle;
            for (int i = 1; i <= ItemCount; i++)
            {
                // Entry i-1 goes to element font{i}, the same mapping LoadConfigParamsFromXML
                // uses, so a save followed by a load restores the same table. FontName is not
                // written because the load derives it.
                xnl = xmlelem.SelectSingleNode("font" + i.ToString());
                fontstyle = ConfigList[i - 1];

                xnl.SelectSingleNode("EnFontWidth").InnerText = fontstyle.EnFontWidth.ToString();
                xnl.SelectSingleNode("EnFontHeight").InnerText = fontstyle.EnFontHeight.ToString();
                xnl.SelectSingleNode("ChFontWidth").InnerText = fontstyle.ChFontWidth.ToString();
                xnl.SelectSingleNode("ChFontHeight").InnerText = fontstyle.ChFontHeight.ToString();
                xnl.SelectSingleNode("Margin").InnerText = fontstyle.Margin.ToString();
                xnl.SelectSingleNode("LineSpace").InnerText = fontstyle.LineSpace.ToString();
                xnl.SelectSingleNode("CharSpace").InnerText = fontstyle.CharSpace.ToString();
                xnl.SelectSingleNode("FrameThickness").InnerText = fontstyle.FrameThickness.ToString();
                xnl.SelectSingleNode("FrameMarginLeft").InnerText = fontstyle.FrameMarginLeft.ToString();
                xnl.SelectSingleNode("FrameMarginTop").InnerText = fontstyle.FrameMarginTop.ToString();
                // The mark font name is stored as plain text, unlike the numeric fields.
                xnl.SelectSingleNode("MarkFontName").InnerText = fontstyle.MarkFontName;
                xnl.SelectSingleNode("MarkTopOffset").InnerText = fontstyle.MarkTopOffset.ToString();
                xnl.SelectSingleNode("MarkBottomOffset").InnerText = fontstyle.MarkBottomOffset.ToString();
                xnl.SelectSingleNode("UnderLineWidth").InnerText = fontstyle.UnderLineWidth.ToString();
                xnl.SelectSingleNode("UnderLineOffset").InnerText = fontstyle.UnderLineOffset.ToString();
                xnl.SelectSingleNode("EnPortraitOffset").InnerText = fontstyle.EnPortraitOffset.ToString();
                xnl.SelectSingleNode("SplitOffset").InnerText = fontstyle.SplitOffset.ToString();
            }

            // Save replaces the whole file with the edited document.
            xmldoc.Save(xmlFileName);//保存文件


        }
    }

    /// <summary>
    /// 字体样式类
    /// </summary>
    public class FontStyle
    {
        /// <summary>
        /// 字号名称
        /// </summary>
        public string FontName;

        /// <summary>
        /// 英文横向字模宽度
        /// </summary>
        public int EnFontWidth;
        /// <summary>
        /// 英文横向字模高度
        /// </summary>
        public int EnFontHeight;
        /// <summary>
        /// 中文横向字模宽度
        /// </summary>
        public int ChFontWidth;
        /// <summary>
        /// 中文横向字模高度
        /// </summary>
        public int ChFontHeight;

        /// <summary>
        /// 左右边距
        /// </summary>
        public int Margin;

        /// <summary>
        /// 行距
        /// </summary>
        public int LineSpace;

        /// <summary>
        /// 字距
        /// </summary>
        public int CharSpace;

        /// <summary>
        /// 边框线条宽度
        /// </summary>
        public int FrameThickness;

        /// <summary>
        /// 外边框左边距
        /// </summary>
        public int FrameMarginLeft;
        /// <summary>
        /// 外边框上边距
        /// </summary>
        public int FrameMarginTop;

        /// <summary>
        /// 上下标字体名称
        /// </summary>
        public string MarkFontName;

        /// <summary>
        /// 上标距离正文的偏移距离
        /// </summary>
        public int MarkTopOffset;

        /// <summary>
        /// 下标距离正文的偏移距离
        /// </summary>
        public int	MarkBottomOffset;

        /// <summary>
        /// 延续下划线线条宽度
        /// </summary>
        public int UnderLineWidth;

        /// <summary>
        /// 延续下划线距离正文的偏移距离
        /// </summary>
        public int UnderLineOffset;

        /// <summary>
        /// 半字线(直接竖向效果时用来生成的半高度的图样)下偏移
        /// </summary>
        public int EnPortraitOffset;

        /// <summary>
        /// 换行线距离正文的偏移距离
        /// </summary>
        public int SplitOffset;

        /// <summary>
        /// Copies every field one by one. All fields are ints or immutable strings, so the copy can
        /// change without affecting the original. A field added to FontStyle must also be added
        /// here, or CloneFont copies will hold its default value.
        /// </summary>
        public FontStyle Clone()
        {
            FontStyle result = new FontStyle();
            result.FontName = this.FontName;
            result.EnFontWidth = this.EnFontWidth;
            result.EnFontHeight = this.EnFontHeight;
            result.ChFontWidth = this.ChFontWidth;
            result.ChFontHeight = this.ChFontHeight;
            result.Margin = this.Margin;
            result.LineSpace = this.LineSpace;
            result.CharSpace = this.CharSpace;
            result.FrameThickness = this.FrameThickness;
            result.FrameMarginLeft = this.FrameMarginLeft;
            result.FrameMarginTop = this.FrameMarginTop;
            result.MarkFontName = this.MarkFontName;
            result.MarkTopOffset = this.MarkTopOffset;
            result.MarkBottomOffset = this.MarkBottomOffset;
            result.UnderLineWidth = this.UnderLineWidth;
            result.UnderLineOffset = this.UnderLineOffset;
            result.EnPortraitOffset = this.EnPortraitOffset;
            result.SplitOffset = this.SplitOffset;
            return result;
        }

    }
}
