/*
 * Keeps a table of printable materials and answers the default font and material height for the
 * current selection. Each row is keyed by a material-group index and a size index within that
 * group. The constructor loads the table from MeterialInfo.xml beside the executable. When that
 * file is absent, ResumeDefault builds the built-in table and writes it there, so later runs read
 * the file instead. Callers set NameIndex and DiameterIndex, then call GetDefaultFont or
 * GetMaterialHeight, which filter the table by that pair.
 */
using System.Windows.Forms;
using System.Data;

namespace LinePrint.Data
{
    public class Material
    {
        public string Name;
        public string Diameter;
        /// <summary>
        /// NameIndex picks the material group and DiameterIndex the size within it; the pair is the
        /// key both lookups filter on. PageData also uses NameIndex as the row of its margin table
        /// and to decide vertical centering.
        /// </summary>
        public int NameIndex;
        public int DiameterIndex;
        public string DefaultFontName;
        public int MaterialHeight;
       
        /// <summary>
        /// Either built by ResumeDefault or the first table read from the XML file; the constructor
        /// fills it before anything else runs.
        /// </summary>
        private DataTable dt;

       
        /// <summary>
        /// Loads the table first, then selects group 0, size 0. Name and Diameter are literals
        /// equal to the first row ResumeDefault writes; they are not read from the loaded table.
        /// </summary>
        public Material()
        {
            LoadMaterialList();

            NameIndex = 0;
            Name = "套管";

            DiameterIndex = 0;
            Diameter = "0.5毫米";
        }

        /// <summary>
        /// Rebuilds the table from scratch and overwrites MeterialInfo.xml with it. Rows are added
        /// group by group: 套管 gets eight sizes, 贴纸 three, 热缩管 five and id条 one, 17 rows in all,
        /// with NameIndex 0 to 3 in that order.
        /// </summary>
        public void ResumeDefault()
        {
           
            dt = new DataTable("MaterialList");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("NameIndex", typeof(int));
            dt.Columns.Add("Diameter", typeof(string));
            dt.Columns.Add("DiameterIndex", typeof(int));
            dt.Columns.Add("DefaultFontName", typeof(string));
            dt.Columns.Add("MaterialHeight", typeof(int));
          
            // iDiameterIndex is bumped after every row and reset to 0 when a group starts, while
            // iNameIndex is bumped once per group, so each pair is unique; the 12.0毫米 贴纸 row gets
            // 1,2.
            int iNameIndex = 0;
            int iDiameterIndex = 0;
            DataRow dr;

            //套管类
            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "0.5毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 98;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "0.75毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 66;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "1.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 72;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "1.5毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 80;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "2.5毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 90;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "4.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 100;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "5.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 110;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "套管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "6.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 120;
            dt.Rows.Add(dr);
            iDiameterIndex++;
            iNameIndex++;
            iDiameterIndex = 0;

            //不干胶贴纸
            dr = dt.NewRow();
            dr["Name"] = "贴纸";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "6.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 72;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "贴纸";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "9.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 108;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "贴纸";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "12.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 144;
            dt.Rows.Add(dr);
            iDiameterIndex++;
            iNameIndex++;

            iDiameterIndex = 0;
            //热缩管
            dr = dt.NewRow();
            dr["Name"] = "热缩管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "Φ 2.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 80;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "热缩管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "Φ 3.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 90;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "热缩管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "Φ 4.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 100;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "热缩管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "Φ 5.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 110;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            dr = dt.NewRow();
            dr["Name"] = "热缩管";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "Φ 6.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 120;
            dt.Rows.Add(dr);
            iDiameterIndex++;
            iNameIndex++;

            iDiameterIndex = 0;
            //id条
            dr = dt.NewRow();
            dr["Name"] = "id条";
            dr["NameIndex"] = iNameIndex;
            dr["Diameter"] = "4.0毫米";
            dr["DiameterIndex"] = iDiameterIndex;
            dr["DefaultFontName"] = "4号字";
            dr["MaterialHeight"] = 48;
            dt.Rows.Add(dr);
            iDiameterIndex++;

            // WriteXml with only a path writes no schema, so when the file is read back the
            // columns are inferred as text rather than int.
            DataSet ds = new DataSet("ConfigParams");
            ds.Tables.Add(dt);

            string exeDir = Application.StartupPath;
            ds.WriteXml(exeDir + "//MeterialInfo.xml");
        }

        /// <summary>
        /// Replaces dt with the contents of MeterialInfo.xml, or falls back to ResumeDefault when
        /// the file does not exist. ResumeDefault both sets dt and creates the file, which is why
        /// the method returns right after it.
        /// </summary>
        public void LoadMaterialList()
        {
            DataSet ds = new DataSet("ConfigParams");

            string exeDir = Application.StartupPath;
            //首次运行还没有物料文件时，生成默认物料表
            if (!System.IO.File.Exists(exeDir + "//MeterialInfo.xml"))
            {
                ResumeDefault();
                return;
            }
            ds.ReadXml(exeDir + "//MeterialInfo.xml");

            dt = ds.Tables[0];
        }

        /// <summary>
        /// Copies DefaultFontName from the first row matching the current NameIndex and
        /// DiameterIndex; with no match the field keeps its previous value.
        /// </summary>
        public void GetDefaultFont()
        {
            DataView view1 = dt.DefaultView;
            // RowFilter is set on dt.DefaultView, the single view the table shares, so the filter
            // stays in place after the call until the next lookup replaces it.
            view1.RowFilter = "NameIndex = " + NameIndex.ToString() + " and DiameterIndex = " + DiameterIndex.ToString();

            foreach (DataRowView dataRowView in view1)
            {
                DefaultFontName = dataRowView["DefaultFontName"].ToString();
                break;
            }
        }

        /// <summary>
        /// Returns MaterialHeight of the first row matching the current selection; with the default
        /// table, NameIndex 1 and DiameterIndex 2 give 144.
        /// </summary>
        public int GetMaterialHeight()
        {
            DataView view1 = dt.DefaultView;
            view1.RowFilter = "NameIndex = " + NameIndex.ToString() + " and DiameterIndex = " + DiameterIndex.ToString();

            foreach (DataRowView dataRowView in view1)
            {
                // ToString followed by int.Parse reads the cell whether it holds an int from
                // ResumeDefault or text from a reloaded file.
                return int.Parse(dataRowView["MaterialHeight"].ToString());
            }

            // No matching row, for instance a DiameterIndex past the end of its group, falls back
            // to the printer head height.
            return PrinterInfo.PrinterHeaderHeight;

        }


    }
}
