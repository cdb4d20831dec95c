/*
 * Turns one line of text into sized and positioned blocks for printing. LineData scans the text
 * for the MarkUp and MarkDown characters and for switches between ASCII and other characters,
 * producing a list of ParagraphData runs. Each run sizes itself from the shared FontStyle, or from
 * its mark font for superscripts and subscripts, and from the direction. LineData sums these sizes
 * into its own Width and Height and then assigns each run its Left and Bottom. FontStyleConfigList
 * must already be filled, because mark fonts are looked up there.
 */
using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace LinePrint.Data
{
    /// <summary>
    /// One run of characters that share mark style and language. LineData sets Content, Language,
    /// ParagraphStyle, FontStyle and Direction before calling CalcLayout, which fills Width,
    /// Height, Left and Bottom.
    /// </summary>
    public class ParagraphData
    {
        //段落左坐标
        public int Left = 0;

        //段落下坐标
        public int Bottom;

        //段落的宽度
        public int Width;

        //段落的高度
        public int Height;

        //本段落的内容
        public string Content;

        //使用的字体数据,如果有上下标时，为上下标在文字块中的坐标点的位置
        public FontStyle FontStyle;

        //语言种类
        public Language Language;

        //段落方式（是否上下标）
        public ParagraphStyle ParagraphStyle;

        //段落字体大小
        private System.Drawing.Size fontSize;

        //他文字方向
        public Direction Direction;

        public ParagraphData() { }

        /// <summary>
        /// Picks the glyph size first, then Width and Height, then a provisional Left and Bottom
        /// that LineData may replace. Example, horizontal plain English "AB" at 2号字: the glyph is
        /// 12x24, so Width = 12*2 + 2*(2-1) = 26 and Height = 24. Spacing always uses the main
        /// font's CharSpace, even for mark runs sized with the mark font.
        /// </summary>
        public void CalcLayout()
        {
            //如果是普通段落
            if (this.ParagraphStyle == ParagraphStyle.普通)
            {
                //英文的话使用12pt*24pt
                if (this.Language == Language.英文)
                    fontSize = new System.Drawing.Size(this.FontStyle.EnFontWidth, this.FontStyle.EnFontHeight);
                else
                    //中文的话使用16pt*16pt
                    fontSize = new System.Drawing.Size(this.FontStyle.ChFontWidth, this.FontStyle.ChFontHeight);
            }
            else
            {
                // Mark runs use the entry named by MarkFontName, e.g. 1号字 for 2号字, so a name that
                // matches nothing makes the next lines throw NullReferenceException.
                FontStyle markFontStyle = FontStyleConfigList.Items(this.FontStyle.MarkFontName);
                //如果是上下标段落
                if (this.Language == Language.英文)
                    fontSize = new System.Drawing.Size(markFontStyle.EnFontWidth, markFontStyle.EnFontHeight);
                else
                    fontSize = new System.Drawing.Size(markFontStyle.ChFontWidth, markFontStyle.ChFontHeight);
            }

            //标准方向是宽度为纵向高度，高度为横向高度
            //如果是横向打印的话，仅能打印１８个字，交换宽度和高度，但是会占用很多内存，故采用
            //将外面的横向绘图坐标系作为纵向坐标系进行旋转
            if (this.Direction == Direction.横向)
            {
                //宽度为一个内容长度
                this.Width = fontSize.Width * Content.Length + this.FontStyle.CharSpace * (Content.Length - 1);
                //高度为单个字符高度
                this.Height = fontSize.Height;
            }
            else
            {

                // Vertical plain runs lie on their side, so glyph height becomes the advance:
                // Chinese "中文" at 3号字 (32x32) gives Width 32*2+2 = 66 and Height 32. Vertical mark
                // runs instead stack their glyphs across, one glyph height wide and the summed
                // widths high.
                if (this.ParagraphStyle == ParagraphStyle.普通)
                {
                    //横向高度来作为纵向的宽度
                    this.Width = fontSize.Height * Content.Length + this.FontStyle.CharSpace * (Content.Length - 1);
                    //横向的宽度来作为纵向的高度
                    this.Height = fontSize.Width;
                }
                else
                {
                    //宽度为最大模块宽度
                    this.Width = fontSize.Height;
                    //高度为总和
                    this.Height = fontSize.Width * Content.Length + this.FontStyle.CharSpace * (Content.Length - 1);
                }
            }


            //段落的位置
            #region 段落的位置
            if (this.Direction == Direction.横向)
            {
                // Only the horizontal Bottom counts here, because calcParagraphLocation overwrites
                // Left with the running position. A superscript at 2号字 gets Bottom 10 from
                // MarkTopOffset.
                this.Left = 0;

                //故left和top仅仅是当前文字的坐标位置，并不是内容段落的起始坐标
                //当截取一个段落内容时候，为了和文字横向基准线对齐，故采用的负数
                if (this.ParagraphStyle == ParagraphStyle.普通)
                    this.Bottom = 0;
                else if (this.ParagraphStyle == ParagraphStyle.上标)
                    this.Bottom = this.FontStyle.MarkTopOffset;
                else
                    this.Bottom = this.FontStyle.MarkBottomOffset;
            }
            else
            {
                if (this.ParagraphStyle == ParagraphStyle.普通)
                {
                    // English glyphs are narrower than the Chinese line box, so they are centred
                    // in it: at 2号字, Bottom = (24 - 12) / 2 = 6.
                    this.Left = 0;
                    if (Language == Language.英文)
                        Bottom = (FontStyle.ChFontWidth - FontStyle.EnFontWidth) / 2;
                    else
                        Bottom = 0;
                }
                else
                {
                    // Here Left is an offset relative to the current position, and
                    // calcParagraphLocation later adds that position to it. A superscript at 2号字
                    // with mark font 1号字 gets Left = -(16 + 10) = -26.
                    if (this.ParagraphStyle == ParagraphStyle.上标)
                        this.Left = -1 * (this.fontSize.Height + this.FontStyle.MarkTopOffset);
                    else
                        this.Left = -1 * (this.fontSize.Height + this.FontStyle.MarkBottomOffset);

                    // Provisional: calcParagraphLocation replaces this Bottom with a stacked
                    // position for every vertical mark run.
                    this.Bottom = this.FontStyle.ChFontWidth;
                }

            }
            #endregion
        }

        /// <summary>
        /// 输出报告
        /// </summary>
        /// <returns></returns>
        public string OutputReport()
        {
            // Describes the run in indented lines. The offset line shows MarkTopOffset for
            // superscripts and MarkBottomOffset for both other styles.
            System.Text.StringBuilder tbReport = new System.Text.StringBuilder();
            tbReport.AppendLine("            内容：" + Content);
            if (this.ParagraphStyle != ParagraphStyle.普通)
            {
                tbReport.AppendLine("            正文字号：" + FontStyle.FontName);
                tbReport.AppendLine("            标记字号：" + FontStyle.MarkFontName);
            }else
            	tbReport.AppendLine("            字号：" + FontStyle.FontName);
            tbReport.AppendLine("            标记：" + this.ParagraphStyle.ToString());
            tbReport.AppendLine("            语言：" + this.Language.ToString());
            tbReport.AppendLine("            方向：" + this.Direction.ToString());
            if (this.ParagraphStyle == ParagraphStyle.上标)
                tbReport.AppendLine("            偏移：" + this.FontStyle.MarkTopOffset);
            else
                tbReport.AppendLine("            偏移：" + this.FontStyle.MarkBottomOffset);
            tbReport.AppendLine("            位置：[" + Left + ", " + Bottom + "]");
            tbReport.AppendLine("            尺寸：[" + Width + ", " + Height + "]");
            // fontSize is whatever the last CalcLayout or OutputImage call left, so it reads [0,
            // 0] if neither has run.
            tbReport.AppendLine("            字模：[" + fontSize.Width + ", " + fontSize.Height + "]");
            return tbReport.ToString();
        }

        /// <summary>
        /// 输出为图像
        /// </summary>
        /// <returns></returns>
        public Bitmap OutputImage()
        {
            //此处偏移设定为2
            int i_offset = 2;
            //准备一张指定尺寸的图片，按照竖直方向保存
            Bitmap image = new Bitmap(Width + 5, Height + 5);
            // The bitmap was made 5 pixels larger each way than the run, so the 2-pixel offset
            // plus the outline grown by 1 pixel still fit for a run at Left 0.
            Graphics graphics = Graphics.FromImage(image);
            //第一遍图形学要求，填充背景为白色
            graphics.FillRectangle(Brushes.White, 0, 0, image.Width, image.Height);
            //然后填内容，后期添加下划线，由于下划线是飘在上面的，在去边框时候为了防止意外剪切，我这里前期多绘制了一圈线条
            int left = i_offset + Left;
            int top = i_offset + Bottom;
            int width = Width;
            int height = Height;
            RectangleF rf = new RectangleF(left, top, width, height);
            rf.Inflate(1f, 1f);
            graphics.DrawRectangle(Pens.RoyalBlue, rf.Left, rf.Top, rf.Width, rf.Height);
            if (this.ParagraphStyle == ParagraphStyle.普通)
            {
                if (this.Language == Language.英文)
                    fontSize = new System.Drawing.Size(this.FontStyle.EnFontWidth, this.FontStyle.EnFontHeight);
                else
                    fontSize = new System.Drawing.Size(this.FontStyle.ChFontWidth, this.FontStyle.ChFontHeight);
            }
            else
            {
                FontStyle markFontStyle = FontStyleConfigList.Items(this.FontStyle.MarkFontName);
                //如果是上下标段落
                if (this.Language == Language.英文)
                    fontSize = new System.Drawing.Size(markFontStyle.EnFontWidth, markFontStyle.EnFontHeight);
                else
                    fontSize = new System.Drawing.Size(markFontStyle.ChFontWidth, markFontStyle.ChFontHeight);
            }
            // Draws one solid block over the outlined area; individual glyphs are not rendered.
            graphics.FillRectangle(Brushes.DarkOrange, rf.Left, rf.Top, rf.Width, rf.Height);
            //image里保存的是横向坐标系
            image.RotateFlip(RotateFlipType.Rotate180FlipX);
            return image;
        }
    }


	/// <summary>
	/// One printed line: the text with trailing mark characters removed, its runs, and the line's
	/// overall size and origin.
	/// </summary>
	public class LineData
    {
        //将行的内容拆分成段落块
        public List<ParagraphData> ParagraphList;
        /// <summary>
        /// 行的内容
        /// </summary>
        public string Content;

        /// <summary>
        /// 字体样式
        /// </summary>
        public FontStyle FontStyle;

        /// <summary>
        /// Copied into every run, so all runs of a line share one direction.
        /// </summary>
        public Direction Direction;

        /// <summary>
        /// 行宽度
        /// </summary>
        public int Width;

        /// <summary>
        /// 行高度
        /// </summary>
        public int Height;

        /// <summary>
        /// 行的左坐标
        /// </summary>
        public int Left;

        /// <summary>
        /// 行的下坐标
        /// </summary>
        public int Bottom;

        /// <summary>
        /// 构造行实例，实例中
        /// </summary>
        public LineData(string lineContent, FontStyle fontStyle, Direction direction)
        {
            // The order is required: constructParagraphList builds and sizes the runs, and
            // calcLayout needs their sizes to total the line and place each run.
            Content = lineContent;
            this.FontStyle = fontStyle;
            this.Direction = direction;
            constructParagraphList();
            calcLayout();
        }

        /// <summary>
        /// 输出报告
        /// </summary>
        /// <returns></returns>
        public string OutPutReport()
        {
            // Combines the line summary with each run's own report, one block per run.
            StringBuilder tbReport = new StringBuilder();
            tbReport.AppendLine("    行数据<LineData>“" + Content + "”拆分结果：");
            tbReport.AppendLine("    共计分成" + ParagraphList.Count.ToString() + "个段落，内容如下：");
            tbReport.AppendLine("    位置：[" + Left.ToString() + ", " + Bottom + "]");
            tbReport.AppendLine("    尺寸：[" + Width.ToString() + ", " + Height + "]");
            for (int i = 0; i < ParagraphList.Count; i++)
            {
                tbReport.AppendLine("        段落[" + i.ToString() + "]：");
                tbReport.AppendLine("        方向：" + Direction.ToString());
                tbReport.AppendLine(ParagraphList[i].OutputReport());
                tbReport.AppendLine("");
            }
            return tbReport.ToString();
        }

        /// <summary>
        /// 输出为图像
        /// </summary>
        /// <returns></returns>
        public Bitmap OutputImage()
        {
            //此处偏移设定为2
            int i_offset = 2;
            //准备一张指定尺寸的图片，按照竖直方向保存
            Bitmap image = new Bitmap(Width + 5, Height + 5);
            Graphics graphics = Graphics.FromImage(image);
            //第一遍图形学要求，填充背景为白色
            graphics.FillRectangle(Brushes.White, 0, 0, image.Width, image.Height);
            //然后填内容，后期添加下划线，由于下划线是飘在上面的，在去边框时候为了防止意外剪切，我这里前期多绘制了一圈线条
            int left = i_offset + Left;
            int top = i_offset + Bottom;
            int width = Width;
            int height = Height;
            RectangleF rf = new RectangleF(left, top, width, height);
            rf.Inflate(1f, 1f);
            graphics.DrawRectangle(Pens.RoyalBlue, rf.Left, rf.Top, rf.Width, rf.Height);
            // Draws each run at its own Left and Bottom, shrunk by 1 pixel on each side,
            // alternating orange and blue so that neighbouring runs stay distinguishable inside
            // the line outline.
            for (int i = 0; i < this.ParagraphList.Count; i++)
            {
                ParagraphData pd = this.ParagraphList[i];
                left = i_offset + pd.Left;
                top = i_offset + pd.Bottom;
                width = pd.Width;
                height = pd.Height;
                rf = new RectangleF(left, top, width, height);
                rf.Inflate(-1f, -1f);
                if (i % 2 == 0)
                    graphics.FillRectangle(Brushes.DarkOrange, rf.Left, rf.Top, rf.Width, rf.Height);
                else
                    graphics.FillRectangle(Brushes.SkyBlue, rf.Left, rf.Top, rf.Width, rf.Height);

            }
            //image里保存的是横向坐标系
            image.RotateFlip(RotateFlipType.Rotate180FlipX);
            return image;
        }


        /// <summary>
        /// 获取指定字符的段落类型
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private ParagraphStyle getCharParaType(char c)
        {
            // Only the two mark characters produce a mark style; every other character, separators
            // included, counts as ordinary text.
            if (c == ControlChar.MarkUp)
                return ParagraphStyle.上标;
            else if (c == ControlChar.MarkDown)
                return ParagraphStyle.下标;
            else
                return ParagraphStyle.普通;
        }

        /// <summary>
        /// 获取指定字符的语言类型
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private Language getLanguage(char c)
        {
            // Codes 0 to 127 count as English and everything above counts as Chinese, so
            // full-width punctuation and any other non-ASCII character gets Chinese glyph sizes.
            if (c <= 127)
                return Language.英文;
            else
                return Language.中文;
        }

        /// <summary>
        /// 根据本行内容构造每个相对独立的段落（普通、上标、下标）
        /// </summary>
        private void constructParagraphList()
        {
            //去除行结尾处的上下标符号
            #region 去除行结尾处的上下标符号
            char c;
            ParagraphStyle paraType;
            // Scans from the end and cuts after the last ordinary character, so "AB↗" becomes "AB"
            // and a line made only of marks becomes empty and yields no runs. The last mark that
            // remains is therefore always followed by an ordinary character.
            for (int i = Content.Length - 1; i >= 0; i--)
            {
                c = Content[i];
                paraType = getCharParaType(c);
                if (paraType == ParagraphStyle.普通)
                {
                    Content = Content.Substring(0,i+1);
                    break;
                }
                if (i == 0)
                {
                    Content = ""; 
                    break;
                }
            }
            #endregion

            // A small state machine over the characters. A mark opens an empty run of unknown
            // language. Another mark before any text only changes that run's style. The next
            // ordinary character fills the run and fixes its language. Once a mark run holds a
            // character, any further character starts a new run. Example: "H↘2O" gives "H" plain,
            // "2" subscript and "O" plain, all English.
            ParagraphList = new List<ParagraphData>();
            ParagraphData pData = null;
            for (int i = 0; i < Content.Length; i++)
            {
                c = Content[i];
                paraType = getCharParaType(c);
                Language lan = getLanguage(c);
                //第一步，添加新的段落(初始化添加或者上一个段落结束了）
                if (pData == null)
                {
                    pData = new ParagraphData();
                    ParagraphList.Add(pData);
                    if (paraType == ParagraphStyle.普通)
                    {
                        //添加内容
                        pData.Content = c.ToString();
                        pData.Language = getLanguage(c);
                    }
                    else
                    {
                        pData.Content = "";
                        pData.Language = Language.未知;
                    }
                    pData.ParagraphStyle = paraType;
                }
                else if (pData.ParagraphStyle != ParagraphStyle.普通)
                {
                    #region 延续之前的上下标 
                    if (pData.Language == Language.未知)
                    {
                        if (paraType == ParagraphStyle.普通)
                        {
                            pData.Content += c.ToString();
                            pData.Language = lan;
                            continue;
                        }
                        else
                        {
                            pData.Content = "";
                            pData.ParagraphStyle = paraType;
                            pData.Language = Language.未知;
                            continue;
                        }
                    }
                    else
                    {
                        if (paraType == ParagraphStyle.普通)
                        {
                            pData = new ParagraphData();
                            ParagraphList.Add(pData);
                            pData.Content = c.ToString();
                            pData.ParagraphStyle = paraType;
                            pData.Language = lan;
                            continue;
                        }
                        else
                        {
                            pData = new ParagraphData();
                            ParagraphList.Add(pData);
                            pData.Content = "";
                            pData.ParagraphStyle = paraType;
                            pData.Language = Language.未知;
                            continue;
                        }
                    }
                    #endregion
                }
                else  //是普通的，需要判断是否同样，或换行了
                {
                    // Within plain text, a change between ASCII and non-ASCII starts a new run, so
                    // "AB中" gives "AB" English and "中" Chinese.
                    if (paraType != ParagraphStyle.普通)
                    {
                        pData = new ParagraphData();
                        ParagraphList.Add(pData);
                        pData.Content = "";
                        pData.ParagraphStyle = paraType;
                        pData.Language = Language.未知;
                        continue;
                    }
                    else
                    {
                        if (pData.Language != lan)
                        {
                            pData = new ParagraphData();
                            ParagraphList.Add(pData);
                            pData.Content = c.ToString();
                            pData.ParagraphStyle = paraType;
                            pData.Language = lan;
                            continue;
                        }
                        else
                        {
                            pData.Content += c.ToString();
                            continue;
                        }
                    }

                }
            }

            //清理空余部分
            for (int i = ParagraphList.Count - 1; i >= 0; i--)
            {
                if (ParagraphList[i].Content == "")
                    ParagraphList.RemoveAt(i);
                if (i > 0)
                {
                    if (ParagraphList[i - 1].ParagraphStyle ==
                        ParagraphList[i].ParagraphStyle && ParagraphList[i - 1].Language ==
                        ParagraphList[i].Language)
                    {
                        ParagraphList[i - 1].Content += ParagraphList[i].Content;
                        ParagraphList.RemoveAt(i);
                    }
                }
            }

            //根据参数计算
            for (int i = 0; i < ParagraphList.Count; i++)
            {
                // Every run gets the line's FontStyle object itself, not a copy, and is sized here
                // before calcLayout reads its Width and Height.
                ParagraphList[i].FontStyle = this.FontStyle;
                ParagraphList[i].Direction = this.Direction;
                ParagraphList[i].CalcLayout();
            }
        }


        /// <summary>
        /// 计算每个段落中起始点坐标
        /// </summary>
        private void calcParagraphLocation()
        {
            // Assigns final positions. Horizontally the runs follow one another, with the main
            // CharSpace before a plain run and the mark font's CharSpace before a mark run.
            // Example at 2号字: plain "AB" of width 26 sits at 0, then a superscript sits at 26 + 2
            // = 28.
            int tLeft = 0;
            int charSpace = this.FontStyle.CharSpace;
            int markCharSpace = FontStyleConfigList.Items(FontStyle.MarkFontName).CharSpace;
            if (this.Direction == Direction.横向)
            {
                for (int i = 0; i < ParagraphList.Count; i++)
                {
                    //非首部，加上间距份额
                    if (i > 0)
                    {
                        if (ParagraphList[i].ParagraphStyle == ParagraphStyle.普通)
                            tLeft += charSpace;
                        else
                            tLeft += markCharSpace;
                    }
                    ParagraphList[i].Left = tLeft;
                    tLeft += ParagraphList[i].Width;
                }
            }
            else
            {
                // Vertically only plain runs advance the position. Mark runs sit beside the
                // current position, with their relative Left added, and stack away from the text.
                for (int i = 0; i < ParagraphList.Count; i++)
                {
                    //普通文字块
                    if (ParagraphList[i].ParagraphStyle == ParagraphStyle.普通)
                    {
                        if (i > 0)
                            tLeft += charSpace;
                        ParagraphList[i].Left = tLeft;
                        tLeft += ParagraphList[i].Width;
                    }
                    //上下标文字块
                    else
                    {
                        //绝对位置采用相对位置进行修改
                        ParagraphList[i].Left = tLeft + ParagraphList[i].Left;
                        // The first stacked mark starts past one Chinese glyph width plus mark
                        // spacing. Later ones start past the previous run's Bottom + Height + mark
                        // spacing, whether that run is plain or a mark.
                        if (i == 0)
                            //首内容，都从文字系原始位置开始，向外部扩张即可
                            ParagraphList[i].Bottom = FontStyle.ChFontWidth + markCharSpace;
                        else
                            //不是首部，则考虑之前的偏移量
                            ParagraphList[i].Bottom = ParagraphList[i - 1].Bottom + ParagraphList[i - 1].Height
                                + markCharSpace;
                    }
                }
            }
        }


        /// <summary>
        /// 计算内容的宽度和高度,计算各个段落的内部偏移量以便用于中文的图形绘制
        /// </summary>
        private void calcLayout()
        {
            // Totals the line size and then calls calcParagraphLocation, where each run's Left and
            // each vertical mark's Bottom become final.
            Width = 0;
            Height = 0;
            int charSpace = this.FontStyle.CharSpace;
            // Looks up the mark font's spacing; a MarkFontName that matches no entry makes this
            // line throw NullReferenceException.
            int markCharSpace = FontStyleConfigList.Items(FontStyle.MarkFontName).CharSpace;

            //根据绘制方向不同
            Left = 0;
            Bottom = 0;
            // Horizontally, Width is the sum of run widths and gaps, and Height is the highest top
            // reached, Height + Bottom. A superscript of height 16 raised by 10 reaches 26, taller
            // than 24-high plain text at 2号字.
            if (this.Direction == Direction.横向)
            {
                for (int i = 0; i < ParagraphList.Count; i++)
                {
                    //非首部，加上间距份额
                    if (i > 0)
                    {
                        if (ParagraphList[i].ParagraphStyle == ParagraphStyle.普通)
                            Width += charSpace;
                        else
                            Width += markCharSpace;
                    }
                    Width += ParagraphList[i].Width;
                    if ((Height) < (ParagraphList[i].Height + ParagraphList[i].Bottom))
                        Height = ParagraphList[i].Height + ParagraphList[i].Bottom;
                }
            }
            else
            {
                for (int i = 0; i < ParagraphList.Count; i++)
                {
                    //普通文字块
                    if (ParagraphList[i].ParagraphStyle == ParagraphStyle.普通)
                    {
                        if (i > 0)
                            Width += charSpace;
                        Width += ParagraphList[i].Width;
                        if ((Height) < (ParagraphList[i].Height + ParagraphList[i].Bottom))
                            Height = ParagraphList[i].Height + ParagraphList[i].Bottom;
                        // A plain run is never counted as less tall than a Chinese glyph: vertical
                        // English at 2号字 reaches 12 + 6 = 18 and is raised to 24.
                        if (Height < FontStyle.ChFontHeight)
                            Height = FontStyle.ChFontHeight;
                    }
                    //上下标文字块
                    else
                    {
                        if (i == 0)
                        {
                            // A leading mark run has no text before it, so the line height is the
                            // stack start (ChFontWidth + mark spacing) plus the run's own height.
                            Height = FontStyle.ChFontWidth + markCharSpace + ParagraphList[i].Height;
                        }
                        else
                        {
                            //使用中文从右边到左边排列
                            //关键是：寻找到上个文字文字块开始寻找
                            int temHeight = 0;
                            // Walks back through the marks stacked since the nearest plain run,
                            // adding each height plus mark spacing. When a plain run is found, it
                            // closes the sum with that run's Bottom + Height. The line keeps the
                            // largest such total.
                            for (int j = i; j >= 0; j--)
                            {
                                if (ParagraphList[j].ParagraphStyle == ParagraphStyle.普通)
                                {
                                    temHeight += ParagraphList[j].Bottom + ParagraphList[j].Height;
                                    break;
                                }
                                else
                                {
                                    temHeight += markCharSpace + ParagraphList[j].Height;
                                }
                            }

                            if ((Height) < temHeight)
                                Height = temHeight;
                        }
                    }
                }
            }
            calcParagraphLocation();
        }
    }
}
