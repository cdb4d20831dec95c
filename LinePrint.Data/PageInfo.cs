/*
 * Turns one label's settings into a measured layout and a preview picture. PageInfo holds the
 * settings as strings plus a Material, and AssignData builds a PageData from them. The PageData
 * constructor first splits the content into LineData lines with the page's FontStyle. It then
 * sizes the content and chooses page width, border offsets and vertical placement. Last, it moves
 * every line and paragraph into page coordinates. OutputImage draws that layout with the material
 * band, printer head area and red hatching for overflow, and OutPutReport lists the same numbers
 * as text. ZPL only holds printer command templates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace LinePrint.Data
{
    public class PageInfo
    {
        //3规划内容，排版内容，最终输出ZPL命令
        public int PageIndex;//页码，页面根据页状构造,也作为到打印指令的编码
        public string Content;//规划页面的内容
        public string Direction;//规划的方向
        public string FZ;//规划的字符号，只规划N2，不规划换行
        public string Length;//规划的长度
        public string TextAlign;//规划的对齐属性
        public string BorderStyle;//规划的字符边框属性
        public string FontName;//规划的字体字号属性
        public int LineCount;//规划内容拆分的行数
        public string SerialNumber;
        public int RepeatCount;

        /// <summary>
        /// Null until AssignData runs.
        /// </summary>
        public PageData PageData; //解析内容的数据 动态易变的基本信息
        /// <summary>
        /// Stored by reference, and Clone passes the same instance on. Every page built from one
        /// Material therefore sees later changes to its NameIndex or DiameterIndex.
        /// </summary>
        public Material MaterialInfo; //物料信息  动态易变的基本信息

        public double LeftRight;//左边距
        public string tp;//图片路径
        public int tpWidth;//图片宽度
        public string tpwz;//图片位置

        public PageInfo(Material material)
        {
            this.MaterialInfo = material;
        }

        /// <summary>
        /// Builds a new PageData from the current field values, so Content, FontName, Direction,
        /// TextAlign, BorderStyle, Length and MaterialInfo must be set first. Call it again after
        /// changing any field to refresh the layout.
        /// </summary>
        public void AssignData()
        {
            this.PageData = new PageData(this);
        }

        /// <summary>
        /// Copies every field and then calls AssignData, so the clone gets a freshly computed
        /// PageData rather than the original's, and shares the original's Material.
        /// </summary>
        public PageInfo Clone()
        {
            PageInfo pi = new PageInfo(this.MaterialInfo);

            pi.PageIndex = this.PageIndex;
            pi.Content = this.Content;
            pi.Direction = this.Direction;
            pi.FZ = this.FZ;
            pi.Length=this.Length;
            pi.TextAlign = this.TextAlign;
            pi.BorderStyle = this.BorderStyle;
            pi.FontName = this.FontName;
            pi.LineCount = this.LineCount;
            pi.SerialNumber = this.SerialNumber;
            pi.RepeatCount = this.RepeatCount;
            pi.LeftRight = this.LeftRight;
            pi.tp = this.tp;
            pi.tpWidth = this.tpWidth;
            pi.tpwz = this.tpwz;
            pi.AssignData();

            return pi;
        }

        public string Validate()
        {

            return "合理";
        }
    }

    /// <summary>
    /// Command templates for the ZPL printer language; {n} slots are filled by the caller. ^XA and
    /// ^XZ open and close a label format, and ControlOverCut is already a complete format with no
    /// slots.
    /// </summary>
    public class ZPL
    {
        public static string PageBegin = "^XA";
        public static string PageEnd = "^XZ";
        public static string PageLength = "^LL{0}";
        public static string PageWidth = "^PW{0}";
        public static string PageDirection = "^PO{0}";//0正常方向，1，上下颠倒180度，N没边距，A正好在标签反面中央 
        public static string PageLandscapeOffset = "^LS{0}";
        public static string PagePrintCopies = "^PQ{0}";
        public static string RegionLeftTop = "^FO{0},{1}";
        public static string RegionLeftBottom = "^FT{0},{1}";
        public static string RegionData = "^FD{0}^FS";
        public static string RegionPrintDirection = "^FP{0},{1}";
        public static string FormatHex = "^FH";
        public static string FormatFontStyle = "^A{0},{1},{2},{3}";

        /// <summary>
        /// Each entry takes three slots except the seventh, which fixes its size at 80,80 and uses
        /// only the first; ChFontStyleArray follows the same layout.
        /// </summary>
        public static string[] EnFontStyleArray = {"^AA{0},{1},{2}",
                                                       "^AB{0},{1},{2}",
                                                       "^AC{0},{1},{2}",
                                                       "^AD{0},{1},{2}",
                                                       "^AE{0},{1},{2}",
                                                       "^AF{0},{1},{2}",
                                                       "^AG{0},80,80",
                                                       "^AH{0},{1},{2}" };

        public static string[] ChFontStyleArray = {"^AA{0},{1},{2}",
                                                       "^AB{0},{1},{2}",
                                                       "^AC{0},{1},{2}",
                                                       "^AD{0},{1},{2}",
                                                       "^AE{0},{1},{2}",
                                                       "^AC{0},{1},{2}",
                                                       "^AD{0},80,80",
                                                       "^AE{0},{1},{2}" };

        #region 自定义格式

        //画线 长、宽、粗、颜色、圆角
        public static string DrawFrame = "^GB{0},{1},{2},B,{3}^FS";  
     
        #endregion

        #region 控制指令

        public static string ControlEncrypt = "~EC{0}";
        public static string MaterialType = "~GM{0},{1}";
        public static string ControlDarkness = "~SD{0}";
        public static string Control69UnderLine = "~UL{0}";
        public static string ControlOverCut = "^XA^CN1^XZ";
        public static string ControlHalfCut = "~CA{0}";
        public static string ControlHalfCutDepth = "~CH{0},{1}";
        public static string ControlResumeStatus = "~CL";
        public static string ControlPause = "~PP";
        public static string ControlContinue = "~PS";
        public static string ControlPrintSpeed = "~PR{0},{1},{0}";//打印速度参数（冒号分隔）：启动加速时间ms；主体打印速度；减速ms=0
        public static string ControlError = "~JZ{0}";//Y开启；N关闭
        public static string ControlQueryStatus = "~HS";

        #endregion

        #region 查询指令

        //FRM,EEP地址读写
        public static string QueryEEP = "~WN00@eep,r,0x{0}";
        #endregion
    }

    /// <summary>
    /// Computed layout of one page. Positions use a y axis measured up from the page bottom, which
    /// is why lines carry a Bottom and why OutputImage flips its picture vertically at the end.
    /// </summary>
    public class PageData
    {
        //显示信息
        public List<LineData> LineList;
        public FontStyle FontStyle;
        public Direction Direction;
        public TextAlign TextAlign;
        public BorderStyle BorderStyle;
      
        public int SerialTypeIndex;
        public string SerialStart;
        public string SerialEnd;

        public PageInfo pageInfo;

        public int RepeatCount;

        public int ContentWidth;
        public int ContentHeight;

        public int ContentOffsetX;
        public int ContentOffsetY;
        public int ContentOffsetYChangValue = 0;

        public int Left=0;
        public int Width;
        public int Height;

        /// <summary>
        /// Set by calcLayout. Width overflow means a fixed length cannot hold the content plus both
        /// margins. Height overflow means Height exceeds the material height or the printer head
        /// height.
        /// </summary>
        public bool OutOfWidthRange = false;
        public bool OutOfHeightRange = false;

        //页边距属性
        private int[,] MarginLeftRight = new int[,] {{24, 24, 28, 28, 28, 28, 28, 28},
                                                     {16, 16, 20, 20, 24, 24, 24, 24},
                                                     {24, 24, 28, 28, 28, 28, 28, 28},
                                                     {16, 16, 20, 20, 24, 24, 24, 24}};

        /// <summary>
        /// Order matters: constructPageData creates FontStyle and LineList, which calcLayout needs
        /// for sizes and margins.
        /// </summary>
        public PageData(PageInfo itemInfo)
        {
            this.pageInfo = itemInfo;

            this.constructPageData();

            this.calcLayout();
        }

        /// <summary>
        /// Text dump of font, offsets, sizes, margin and width overflow, then one entry per line
        /// numbered from 1 using each line's own report.
        /// </summary>
        public string OutPutReport()
        {
            StringBuilder dataBuilder = new StringBuilder();
            dataBuilder.AppendLine("分页数据<PageData>“" + this.pageInfo.Content + "”拆分结果如下：");
            dataBuilder.AppendLine("字号：" + this.FontStyle.FontName + "," + this.FontStyle.CharSpace.ToString());
            dataBuilder.AppendLine("字模尺寸：英－[" + this.FontStyle.EnFontWidth.ToString() + "," + this.FontStyle.EnFontHeight.ToString() + "]");
            dataBuilder.AppendLine("整体偏移：[" + ContentOffsetX.ToString() + ", " + ContentOffsetY.ToString() + "]");
            dataBuilder.AppendLine("整体尺寸：[" + Width.ToString() + ", " + Height.ToString() + "]");
            dataBuilder.AppendLine("内容尺寸：[" + ContentWidth.ToString() + ", " + ContentHeight.ToString() + "]");
            dataBuilder.AppendLine("左右边距：" + this.GetMargin().ToString());

            dataBuilder.AppendLine("是否超界：" + this.OutOfWidthRange.ToString());

            dataBuilder.AppendLine("共计拆分成 " + LineList.Count.ToString() + "行");
            for (int i = 1; i <= LineList.Count; i++)
            {
                dataBuilder.AppendLine("    第 " + i.ToString() + LineList[i - 1].OutPutReport().Trim());
            }

            return dataBuilder.ToString();
        }
        /// <summary>
        /// Shared by calcLayout and OutputImage, and each refreshes it from the Material, so the
        /// preview uses the selection current at drawing time.
        /// </summary>
        int materialHeight;

        public Bitmap OutputImage(Color backColor)
        {
            materialHeight = pageInfo.MaterialInfo.GetMaterialHeight();

            // Picture height is the largest of page Height, printer head height and material
            // height; Height 60 on a 144 material gives 144.
            int iImageHeight = this.Height;
            if (PrinterInfo.PrinterHeaderHeight > iImageHeight) //材料需要吸油，按材料高度，否则按打印头高度
                iImageHeight = PrinterInfo.PrinterHeaderHeight;

            if (materialHeight > iImageHeight) //材料需要吸油，按材料高度，否则按打印头高度
                iImageHeight = materialHeight;

            int iTailMargin = 10;//材料延长部分比打印头超出尺寸
            int iMargin = this.GetMargin();//左右边距

            int iMarginForSignExtend = 2;
            // Picture width never falls below page Width, so overflowing content stays visible.
            // ContentOffsetX 24, ContentWidth 320, margin 24 and Width 360 give 368. With the
            // 10-pixel tail and 2 pixels per side, the bitmap is then 382 wide.
            int iImageWidth = ContentOffsetX + ContentWidth + iMargin;//实际图片上输出区域
            if (iImageWidth < Width) iImageWidth = Width;//打印纸上必须输出部分，必须显示,超界通过图案显示

            Bitmap bitmap = new Bitmap(iImageWidth + iTailMargin + iMarginForSignExtend * 2, iImageHeight + iMarginForSignExtend * 2);
            Graphics graphics = Graphics.FromImage(bitmap);
            Pen pen = new Pen(Color.Green, 1.0f);

            graphics.FillRectangle(new SolidBrush(backColor), 0, 0, bitmap.Width, bitmap.Height);
            // The dark gray band is the material, materialHeight tall; the green strip at the
            // left, 10 wide and head-height tall, is the printer section.
            graphics.FillRectangle(Brushes.DarkGray, 0, 0, Width + iTailMargin + iMarginForSignExtend * 2, materialHeight);

            //打印机段
            graphics.FillRectangle(Brushes.Green, 0, 0, iTailMargin, PrinterInfo.PrinterHeaderHeight);

            int iLeft = iTailMargin;
            

            int iTop;
            int iWidth;
           
            // Only iTop from these branches reaches the white rectangle. Subtracting
            // UnderLineOffset or FrameMarginTop cancels what calcLayout added to ContentOffsetY,
            // so the page area starts at the page bottom plus any centering shift.
            if (this.BorderStyle == Data.BorderStyle.下划线)
            {
                iTop = 0 + iMarginForSignExtend + ContentOffsetY- this.FontStyle.UnderLineOffset;
                iWidth = ContentOffsetX + ContentWidth + iMarginForSignExtend * 2+iMargin;
            }
            else if (this.BorderStyle == Data.BorderStyle.方框)
            {
                iTop = 0 + iMarginForSignExtend + ContentOffsetY - this.FontStyle.FrameMarginTop;
                iWidth = ContentOffsetX + ContentWidth + iMarginForSignExtend * 2 + iMargin +this.FontStyle.FrameMarginLeft;
            }
            else
            {
                iTop = 0 + iMarginForSignExtend + ContentOffsetY;
                 iWidth = ContentOffsetX + ContentWidth + iMarginForSignExtend * 2 + iMargin;
            }

            // The white rectangle is the printed page: Width plus 4 extension pixels wide, Height
            // tall.
            iWidth = this.Width+iMarginForSignExtend * 2;////实际绘制白色区域ContentWidth
            int iHeight = this.Height;
            graphics.FillRectangle(Brushes.White,iLeft,iTop, iWidth,iHeight);//实际绘制白色区域ContentWidth

            //实际内容区域分布图
            iLeft = 0 + iTailMargin +iMarginForSignExtend + ContentOffsetX;
            iTop = 0 + iMarginForSignExtend + ContentOffsetY;
            iWidth = ContentWidth;
            iHeight = ContentHeight;

            // The content box is grown by 1 pixel each way so its dashed outline sits just outside
            // the content.
            RectangleF rectangleContentSpace = new RectangleF(iLeft, iTop, iWidth, iHeight);
            rectangleContentSpace.Inflate(1, 1);
            pen = new Pen(Color.DodgerBlue, 1.0f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            pen.DashOffset = 4;
            graphics.DrawRectangle(pen, rectangleContentSpace.Left, rectangleContentSpace.Top, rectangleContentSpace.Width, rectangleContentSpace.Height);

            // Line and paragraph Left and Bottom are already page coordinates from
            // calcAllItemLocation, so only the tail and the 2-pixel extension are added.
            for (int i = 0; i < this.LineList.Count; i++)
            {
                LineData line = LineList[i];
                iLeft = 0 + iTailMargin + iMarginForSignExtend +line.Left;
                iTop = 0 + iMarginForSignExtend + line.Bottom;
                iWidth = line.Width;
                iHeight = line.Height;

                RectangleF rectangleLine = new RectangleF(iLeft, iTop, iWidth, iHeight);
                graphics.DrawRectangle(Pens.RoyalBlue, rectangleLine.Left, rectangleLine.Top, rectangleLine.Width, rectangleLine.Height);

                for (int j = 0; j < line.ParagraphList.Count; j++)
                {
                        ParagraphData paragraph = line.ParagraphList[j];
                        iLeft = 0 + iTailMargin + iMarginForSignExtend +paragraph.Left;
                        iTop = 0 + iMarginForSignExtend + paragraph.Bottom;
                        iWidth = paragraph.Width;
                        iHeight = paragraph.Height;

                        RectangleF rectangleParagraph = new RectangleF(iLeft, iTop, iWidth, iHeight);
                        rectangleParagraph.Inflate(-1, -1);
                        // Neighbouring paragraphs alternate two blues and are each shrunk by 1
                        // pixel, so they stay distinguishable.
                        if (j % 2 == 0)
                            graphics.FillRectangle(Brushes.CadetBlue, rectangleParagraph.Left, rectangleParagraph.Top, rectangleParagraph.Width, rectangleParagraph.Height);
                        else
                            graphics.FillRectangle(Brushes.SkyBlue, rectangleParagraph.Left, rectangleParagraph.Top, rectangleParagraph.Width, rectangleParagraph.Height);
                }
            }

            pen = new Pen(Color.Green, 1.0f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // The dashed line at printer head height marks how tall a print can be.
            graphics.DrawLine(pen, 0, PrinterInfo.PrinterHeaderHeight, bitmap.Width, PrinterInfo.PrinterHeaderHeight);

            //Out Of Range
            if (this.OutOfHeightRange)//纵向超出范围
            {
                // The hatch spans ContentWidth from the margin and sits at the top of the page.
                iLeft = 0 + iTailMargin + iMarginForSignExtend + iMargin;
                iWidth = ContentWidth;
                //纵向超出范围，高度最少为打印头高度96
                iHeight = Height - materialHeight;
                // Its height is Height - materialHeight, raised to at least Height minus head
                // height: Height 110 on a 98 material gives 12, raised to 14, so the hatch runs
                // from 96 to 110.
                if (iHeight < Height - PrinterInfo.PrinterHeaderHeight)
                    iHeight = Height - PrinterInfo.PrinterHeaderHeight;

                iTop = Height-iHeight;

                System.Drawing.Drawing2D.HatchBrush hatchBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.Red, Color.White);
                graphics.FillRectangle(hatchBrush, iLeft, iTop, iWidth, iHeight);
            }

            // Hatches the content that runs past page Width, from 2 pixels beyond the page edge to
            // the content's right end.
            if (this.OutOfWidthRange)//横向超出范围
            {
                iLeft = 0 + iTailMargin + iMarginForSignExtend + Width + 2;
                iTop = 0 + iMarginForSignExtend + ContentOffsetY;
                iWidth = ContentOffsetX + ContentWidth - Width - 2;
                iHeight = ContentHeight;

                System.Drawing.Drawing2D.HatchBrush hatchBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal, Color.Red, Color.White);
                graphics.FillRectangle(hatchBrush, iLeft, iTop, iWidth, iHeight);
            }

            // Rotate180FlipX equals a vertical flip, turning the bottom-up coordinates into a
            // picture with the page bottom at the bottom.
            bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            return bitmap;
        }

        /// <summary>
        /// Gets the FontStyle for FontName and parses the direction, alignment and border strings;
        /// Enum.Parse throws on a string naming no member. It then replaces the serial marker with
        /// # placeholders and splits the content into lines.
        /// </summary>
        private void constructPageData()
        {
            this.FontStyle = FontStyleConfigList.CloneFont(this.pageInfo.FontName);
            this.Direction = (Direction)Enum.Parse(typeof(Direction), this.pageInfo.Direction);
            this.TextAlign = (TextAlign)Enum.Parse(typeof(TextAlign), this.pageInfo.TextAlign);
            this.BorderStyle = (BorderStyle)Enum.Parse(typeof(BorderStyle), this.pageInfo.BorderStyle);
          
            this.RepeatCount = pageInfo.RepeatCount;

            string strContent = this.pageInfo.Content;

            if (strContent.IndexOf(ControlChar.SerialNum) > -1)
            {
                // SerialNumber must be non-null whenever the content contains the marker; it is
                // split into type, start and end.
                string strParams = pageInfo.SerialNumber;
                string [] strArray =strParams.Split(ControlChar.SepSerialNum);

                string strType = strArray[0];
                // With only a type, the serial number is dropped: the marker is removed and start
                // and end become 0, so the later replace finds nothing.
                if (strArray.Length == 1)
                {
                    SerialTypeIndex = 0;
                    SerialStart = "0";
                    SerialEnd = "0";
                    strContent = strContent.Replace(ControlChar.SerialNum.ToString(), "");
                }
                else
                {
                    strType = strArray[0];
                    // If no entry of ControlChar.SerialType matches, SerialTypeIndex keeps its
                    // earlier value, 0 for a new object.
                    for (int i = 0; i < ControlChar.SerialType.Length; i++)
                    {
                        if (strType == ControlChar.SerialType[i])
                        {
                            SerialTypeIndex = i;
                            break;
                        }
                    }
                    // Reaching here with exactly two parts throws IndexOutOfRangeException.
                    SerialStart = strArray[1];
                    SerialEnd = strArray[2];
                }
                // Placeholder length depends on the type: three # for types 1 and 2, one for 3 and
                // 4, two for the rest.
                if(SerialTypeIndex == 1 || SerialTypeIndex == 2)
                    strContent=strContent.Replace(ControlChar.SerialNum.ToString(), "###");
                else if (SerialTypeIndex == 3 || SerialTypeIndex == 4)
                    strContent = strContent.Replace(ControlChar.SerialNum.ToString(), "#");
                else
                    strContent = strContent.Replace(ControlChar.SerialNum.ToString(), "##");
            }

            // Each NewLine character starts another LineData, so n separators give n+1 lines,
            // empty ones included.
            string[] strLongLine = strContent.Split(ControlChar.NewLine);
            LineList = new List<LineData>();
            for (int iLine = 0; iLine < strLongLine.Length; iLine++)
            {
                LineData aLine = new LineData(strLongLine[iLine], this.FontStyle, this.Direction);
                LineList.Add(aLine);
            }
        }

        /// <summary>
        /// Moves lines and paragraphs into page coordinates. 居中 adds half of ContentWidth minus the
        /// line width, 居右 all of it, 居左 nothing; ContentOffsetX is then added to each.
        /// </summary>
        private void calcAllItemLocation()
        {
            for (int i = 0; i < LineList.Count; i++)
            {
                int left = 0;//line left offset

                if (this.TextAlign == Data.TextAlign.居中)
                {
                    left = (ContentWidth - LineList[i].Width) / 2;
                }
                else if (this.TextAlign == Data.TextAlign.居右)
                {
                    left = ContentWidth - LineList[i].Width;
                }

                LineList[i].Left += left;
                LineList[i].Left += ContentOffsetX;
                for (int j = 0; j < LineList[i].ParagraphList.Count; j++)
                {
                    LineList[i].ParagraphList[j].Left += ContentOffsetX;
                    LineList[i].ParagraphList[j].Left += left;
                }
            }

            // Walks backwards: the last line's Bottom is set to ContentOffsetY and each earlier
            // line sits on the one after it, LineSpace apart. Earlier lines and all paragraphs get
            // the offset added to the Bottom they already hold. Starting from 0 with heights 20
            // and LineSpace 4, three lines land at 0, 24 and 48.
            for (int i = LineList.Count - 1; i >= 0; i--)
            {
                LineData line = LineList[i];
                if (i == LineList.Count - 1)//the last line
                {
                    LineList[i].Bottom = ContentOffsetY;
                    for (int j = 0; j < line.ParagraphList.Count; j++)
                        line.ParagraphList[j].Bottom += ContentOffsetY;
                }
                else
                {
                    int bottom = LineList[i + 1].Bottom + LineList[i + 1].Height + FontStyle.LineSpace;
                    line.Bottom += bottom;
                    for (int j = 0; j < line.ParagraphList.Count; j++)
                        line.ParagraphList[j].Bottom += bottom;
                }
            }
        }

        /// <summary>
        /// ContentWidth is the widest line; ContentHeight sums line heights plus LineSpace between
        /// lines, so three lines of 20 with LineSpace 4 give 68. The page and offsets are then set
        /// and calcAllItemLocation runs last.
        /// </summary>
        private void calcLayout()
        {
            ContentWidth = 0;
            ContentHeight = 0;

            for (int i = 0; i < LineList.Count; i++)
            {
                if (ContentWidth < LineList[i].Width)
                    ContentWidth = LineList[i].Width;
            }

            for (int i = 0; i < LineList.Count; i++)
            {
                if (i > 0)
                    ContentHeight += FontStyle.LineSpace;
                ContentHeight += LineList[i].Height;
            }

            int iMargin = GetMargin();

            // 自动 fits the page to the content with a margin on each side, so width can never
            // overflow.
            if (pageInfo.Length == "自动")//长短，输出区域可能比边框大
            {
                ContentOffsetX = iMargin;
                Width = ContentWidth + iMargin * 2;
                OutOfWidthRange = false;
            }
            else
            {
                // A fixed length is the number after ControlChar.SepLength times 12, so 30 gives a
                // Width of 360; a missing part or non-number throws.
                int iLength = int.Parse(pageInfo.Length.Split(ControlChar.SepLength)[1]);

                Width = iLength *12;

                if (this.TextAlign == Data.TextAlign.居左)
                    ContentOffsetX = iMargin;
                else if (this.TextAlign == Data.TextAlign.居中)
                    ContentOffsetX = (Width - ContentWidth) / 2;
                // For an alignment other than these three, ContentOffsetX keeps its previous
                // value.
                if (this.TextAlign == Data.TextAlign.居右)
                    ContentOffsetX = Width - ContentWidth-iMargin;

                // Both margins count even when centered: Width 360 with ContentWidth 320 and
                // margin 24 needs 368, so it is flagged.
                OutOfWidthRange = Width < ContentWidth+iMargin*2;
            }

            // An underline adds UnderLineOffset below the content; a frame adds FrameMarginLeft on
            // each side and FrameMarginTop above and below, shifting the content by one margin.
            if (this.BorderStyle == Data.BorderStyle.下划线)
            {
                ContentOffsetY = this.FontStyle.UnderLineOffset;
                Height = ContentHeight + this.FontStyle.UnderLineOffset;
            }
            else if (this.BorderStyle == Data.BorderStyle.方框)
            {
                ContentOffsetX += FontStyle.FrameMarginLeft;
                ContentOffsetY = FontStyle.FrameMarginTop;
                Width += FontStyle.FrameMarginLeft * 2;
                Height = ContentHeight+FontStyle.FrameMarginTop *2;
            }
            else
            {
                ContentOffsetY = 0;
                Height = ContentHeight;
            }

            materialHeight = pageInfo.MaterialInfo.GetMaterialHeight();
            // Exceeding either the material height or the head height sets OutOfHeightRange and
            // skips centering.
            if (Height > materialHeight ||
                Height > PrinterInfo.PrinterHeaderHeight)//页高，不超过材料高度，须超过
            {
                OutOfHeightRange = true;
            }
            else
            {
                OutOfHeightRange=false;
                //不干胶&&id条，指定页位置垂直居中
                if (pageInfo.MaterialInfo.NameIndex == 1||pageInfo.MaterialInfo.NameIndex == 3)
                {
                    // For NameIndex 1 and 3, 贴纸 and id条 in the default table, the page is centered
                    // on the material when its top stays within the head. Material 72 with Height
                    // 40 gives 16 + 40 = 56, so the offset grows by 16.
                    if ((materialHeight - Height) / 2.0 + Height <= PrinterInfo.PrinterHeaderHeight)
                        ContentOffsetY += (materialHeight - Height) / 2;
                    else
                    {
                        // Material 144 with Height 60 gives 42 + 60 = 102, too tall, so 35 is
                        // added instead; the result is clamped at 0.
                        ContentOffsetY += PrinterInfo.PrinterHeaderHeight - Height -1;
                        ContentOffsetY = ContentOffsetY < 0 ? 0 : ContentOffsetY;
                    }
                }
            }
  
            this.calcAllItemLocation();
        }

        /// <summary>
        /// Side margin from the 4 by 8 MarginLeftRight table: row is the Material's NameIndex,
        /// column the font's index. NameIndex 1 with font index 4 gives 24; indices outside 0–3 or
        /// 0–7 throw IndexOutOfRangeException.
        /// </summary>
        private int GetMargin()
        {
            return this.MarginLeftRight[this.pageInfo.MaterialInfo.NameIndex, FontStyleConfigList.GetIndex(this.FontStyle)];
        }


    }
}
