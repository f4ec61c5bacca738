/*
 * Shows scan counts grouped by scan type and model in a summary grid, with subtotal and total
 * rows, next to a detail grid of individual scans. The caller fills the summary rows through
 * UpdateMainDataGridView and supplies dtDetail. Selecting a summary row filters dtDetail through a
 * DataView into the detail grid. Cell formatting finds subtotal and total rows by their localized
 * label text, colours them with subtitleColor or titleColor, and attaches context menus that let
 * the user pick those colours. The rows shown in the detail grid can be exported to CSV or to an
 * Excel workbook, and UpdateUIResource reapplies the localized texts after the culture changes.
 */
namespace talviTra
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class ucImageTypeReportGridView : UserControl
    {
        /// <summary>
        /// Holds designer components; Dispose releases it when it is not null.
        /// </summary>
        private IContainer components;
        private SplitContainer splitContainer1;
        private DataGridViewTextBoxColumn ScanDate;
        private DataGridViewTextBoxColumn ScanTime;
        private DataGridViewTextBoxColumn ScanType;
        private DataGridViewTextBoxColumn ModelName;
        private DataGridViewTextBoxColumn Count;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridView dataGridViewMain;
        private DataGridView dataGridViewDetail;
        /// <summary>
        /// Both menu strips are created here rather than added to components, so Dispose must
        /// release them itself.
        /// </summary>
        private ContextMenuStrip subTotalRowMenuStrip = new ContextMenuStrip();
        private ContextMenuStrip totalRowMenuStrip = new ContextMenuStrip();
        /// <summary>
        /// Looks up strings in the "talviTra.ucImageTypeReportGridView" resources of the executing
        /// assembly for the current UI culture. The same lookups give the menu texts and the labels
        /// that identify subtotal and total rows.
        /// </summary>
        private ResourceManager m_ResourceManager = new ResourceManager("talviTra.ucImageTypeReportGridView", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Builds the two context menus: subTotalRowMenuStrip is attached to subtotal rows and
        /// totalRowMenuStrip to the total row during cell formatting.
        /// </summary>
        public ucImageTypeReportGridView()
        {
            this.InitializeComponent();
            // Detail columns are bound by DataPropertyName only, so extra columns in dtDetail stay
            // hidden.
            this.dataGridViewDetail.AutoGenerateColumns = false;
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = this.m_ResourceManager.GetString("MenuSubTotalRowColorSetting");
            item.Click += new EventHandler(this.subTotalRowColorMenuItem_Click);
            this.subTotalRowMenuStrip.Items.Add(item);
            item = new ToolStripMenuItem();
            item.Text = this.m_ResourceManager.GetString("MenuTotalRowColorSetting");
            item.Click += new EventHandler(this.totalRowColorMenuItem_Click);
            this.totalRowMenuStrip.Items.Add(item);
        }

        /// <summary>
        /// col is a 1-based sheet column; the row-1 cell is only a handle to reach the whole
        /// column.
        /// </summary>
        public void AutoFitColumn(Excel.Worksheet workSheet, int col)
        {
            ((Excel.Range)workSheet.Cells[1, col]).EntireColumn.AutoFit();
        }

        private void dataGridViewMain_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView view = (DataGridView)sender;
            string scanType = "";
            string modelName = "";
            // The detail grid is cleared before anything else, so an empty selection leaves it
            // blank instead of showing the previous group.
            this.dataGridViewDetail.DataSource = null;
            if (view.SelectedRows.Count < 1)
            {
                return;
            }
            // A null cell leaves the value as an empty string, so a row with no model filters on
            // an empty model name.
            if (view.SelectedRows[0].Cells["ScanType"].Value != null)
            {
                scanType = view.SelectedRows[0].Cells["ScanType"].Value.ToString();
            }
            if (view.SelectedRows[0].Cells["ModelName"].Value != null)
            {
                modelName = view.SelectedRows[0].Cells["ModelName"].Value.ToString();
            }
            // The total row is recognised by its localized label, so the label in the resources
            // must match the text the caller puts into the grid, or the total row will be filtered
            // as an ordinary type.
            if (scanType == this.m_ResourceManager.GetString("TotalText"))
            {
                this.dataGridViewDetail.DataSource = this.dtDetail;
                return;
            }
            if (modelName == this.m_ResourceManager.GetString("subTotalText"))
            {
                // A subtotal row carries only the scan type, so the detail view is filtered on
                // modality alone; doubling single quotes keeps a type name containing an
                // apostrophe from breaking the RowFilter expression.
                DataView subTotalView = new DataView(this.dtDetail, "modality_t = '" + scanType.Replace("'", "''") + "'", "modality_t asc", DataViewRowState.CurrentRows);
                this.dataGridViewDetail.DataSource = subTotalView;
                return;
            }
            // An ordinary row filters on both modality and model name, each with its quotes
            // doubled for the same reason.
            DataView detailView = new DataView(this.dtDetail, "modality_t = '" + scanType.Replace("'", "''") + "' and manufacutrermodelnm_t = '" + modelName.Replace("'", "''") + "'", "modality_t asc", DataViewRowState.CurrentRows);
            this.dataGridViewDetail.DataSource = detailView;
        }

        private void dataGridViewDetail_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView view = (DataGridView)sender;
            // The brush takes the row header's fore colour so the number matches the header text.
            // A new brush is made and disposed for every painted row.
            using (SolidBrush brush = new SolidBrush(view.RowHeadersDefaultCellStyle.ForeColor))
            {
                // Draws a 1-based row number in the row header, offset 20 px right and 4 px down from
                // the row's top-left corner; row index 0 shows as "1".
                e.Graphics.DrawString((e.RowIndex + 1).ToString(CultureInfo.CurrentUICulture), view.Font, brush, e.RowBounds.Location.X + 20, e.RowBounds.Location.Y + 4);
            }
        }

        private void dataGridViewDetail_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the Valid column is coloured; any value containing "del" turns red.
            if ((this.dataGridViewDetail.Columns[e.ColumnIndex].Name == "Valid") && (e.Value != null) && e.Value.ToString().Contains("del"))
            {
                e.CellStyle.ForeColor = Color.Red;
            }
        }

        private void dataGridViewMain_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (this.dataGridViewMain.Columns[e.ColumnIndex].Name == "ModelName")
            {
                // Subtotal and total rows are found by their localized label text, so this must
                // run after the UI language is applied or the colours and menus will not attach.
                if ((e.Value != null) && e.Value.ToString().Contains(this.m_ResourceManager.GetString("subTotalText")))
                {
                    this.dataGridViewMain.Rows[e.RowIndex].ContextMenuStrip = this.subTotalRowMenuStrip;
                    // The colour is read at paint time, so a colour picked from the menu shows on
                    // the next repaint of the row, not at once.
                    this.dataGridViewMain.Rows[e.RowIndex].DefaultCellStyle.BackColor = this.subtitleColor;
                }
            }
            else if ((this.dataGridViewMain.Columns[e.ColumnIndex].Name == "ScanType") && (e.Value != null) && e.Value.ToString().Contains(this.m_ResourceManager.GetString("TotalText")))
            {
                this.dataGridViewMain.Rows[e.RowIndex].ContextMenuStrip = this.totalRowMenuStrip;
                this.dataGridViewMain.Rows[e.RowIndex].DefaultCellStyle.BackColor = this.titleColor;
            }
        }

        /// <summary>
        /// Only OK changes subtitleColor; cancelling keeps the current colour.
        /// </summary>
        private void subTotalRowColorMenuItem_Click(object sender, EventArgs args)
        {
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.subtitleColor = dialog.Color;
            }
        }

        /// <summary>
        /// Same as the subtotal handler, but sets titleColor for the total row.
        /// </summary>
        private void totalRowColorMenuItem_Click(object sender, EventArgs args)
        {
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.titleColor = dialog.Color;
            }
        }

        /// <summary>
        /// The menu strips are released only when disposing is true, together with components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                this.subTotalRowMenuStrip.Dispose();
                this.totalRowMenuStrip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Name values set here ("ScanType", "ModelName") are the keys the handlers use to find
        /// cells, so renaming a column breaks them. DataPropertyName ties the detail columns to
        /// dtDetail fields. The detail columns are added in display order, and the exports follow
        /// the same order. ApplyResources fills in the localized layout and header text.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucImageTypeReportGridView));
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            DataGridViewCellStyle style5 = new DataGridViewCellStyle();
            DataGridViewCellStyle style6 = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.dataGridViewMain = new DataGridView();
            this.ScanType = new DataGridViewTextBoxColumn();
            this.ModelName = new DataGridViewTextBoxColumn();
            this.Count = new DataGridViewTextBoxColumn();
            this.dataGridViewDetail = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.ScanDate = new DataGridViewTextBoxColumn();
            this.ScanTime = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewMain).BeginInit();
            ((ISupportInitialize)this.dataGridViewDetail).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewMain);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewDetail);
            resources.ApplyResources(this.dataGridViewMain, "dataGridViewMain");
            this.dataGridViewMain.AllowUserToAddRows = false;
            this.dataGridViewMain.AllowUserToDeleteRows = false;
            this.dataGridViewMain.AllowUserToResizeColumns = false;
            this.dataGridViewMain.AllowUserToResizeRows = false;
            this.dataGridViewMain.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style3.BackColor = SystemColors.Control;
            style3.Font = new Font("굴림", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            style3.ForeColor = SystemColors.WindowText;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.dataGridViewMain.ColumnHeadersDefaultCellStyle = style3;
            this.dataGridViewMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewMain.Columns.AddRange(new DataGridViewColumn[] { this.ScanType, this.ModelName, this.Count });
            this.dataGridViewMain.MultiSelect = false;
            this.dataGridViewMain.Name = "dataGridViewMain";
            this.dataGridViewMain.ReadOnly = true;
            this.dataGridViewMain.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewMain.RowTemplate.Height = 0x17;
            this.dataGridViewMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMain.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewMain_CellFormatting);
            this.dataGridViewMain.SelectionChanged += new EventHandler(this.dataGridViewMain_SelectionChanged);
            this.ScanType.DataPropertyName = "modality_t";
            this.ScanType.FillWeight = 200f;
            resources.ApplyResources(this.ScanType, "ScanType");
            this.ScanType.Name = "ScanType";
            this.ScanType.ReadOnly = true;
            this.ScanType.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ModelName.DataPropertyName = "manufacutrermodelnm_t";
            this.ModelName.FillWeight = 420f;
            resources.ApplyResources(this.ModelName, "ModelName");
            this.ModelName.Name = "ModelName";
            this.ModelName.ReadOnly = true;
            this.ModelName.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Count.DataPropertyName = "cnt";
            style.Alignment = DataGridViewContentAlignment.MiddleRight;
            style.Padding = new Padding(0, 0, 3, 0);
            this.Count.DefaultCellStyle = style;
            resources.ApplyResources(this.Count, "Count");
            this.Count.Name = "Count";
            this.Count.ReadOnly = true;
            this.Count.SortMode = DataGridViewColumnSortMode.NotSortable;
            resources.ApplyResources(this.dataGridViewDetail, "dataGridViewDetail");
            this.dataGridViewDetail.AllowUserToAddRows = false;
            this.dataGridViewDetail.AllowUserToDeleteRows = false;
            this.dataGridViewDetail.AllowUserToResizeColumns = false;
            this.dataGridViewDetail.AllowUserToResizeRows = false;
            this.dataGridViewDetail.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            style4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style4.BackColor = SystemColors.Control;
            style4.Font = new Font("굴림", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            style4.ForeColor = SystemColors.WindowText;
            style4.SelectionBackColor = SystemColors.Highlight;
            style4.SelectionForeColor = SystemColors.HighlightText;
            style4.WrapMode = DataGridViewTriState.True;
            this.dataGridViewDetail.ColumnHeadersDefaultCellStyle = style4;
            this.dataGridViewDetail.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewDetail.Columns.AddRange(new DataGridViewColumn[] { this.dataGridViewTextBoxColumn1, this.dataGridViewTextBoxColumn2, this.dataGridViewTextBoxColumn3, this.dataGridViewTextBoxColumn4, this.ScanDate, this.ScanTime });
            this.dataGridViewDetail.MultiSelect = false;
            this.dataGridViewDetail.Name = "dataGridViewDetail";
            this.dataGridViewDetail.ReadOnly = true;
            this.dataGridViewDetail.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewDetail.RowTemplate.Height = 0x17;
            this.dataGridViewDetail.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDetail.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewDetail_CellFormatting);
            this.dataGridViewDetail.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridViewDetail_RowPostPaint);
            this.dataGridViewTextBoxColumn1.DataPropertyName = "modality_t";
            this.dataGridViewTextBoxColumn1.FillWeight = 140f;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "manufacutrermodelnm_t";
            this.dataGridViewTextBoxColumn2.FillWeight = 320f;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "chartno_t";
            this.dataGridViewTextBoxColumn3.FillWeight = 90f;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "patientnm_t";
            this.dataGridViewTextBoxColumn4.FillWeight = 90f;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.ScanDate.DataPropertyName = "scandate";
            style5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style5.NullValue = null;
            this.ScanDate.DefaultCellStyle = style5;
            this.ScanDate.FillWeight = 105f;
            resources.ApplyResources(this.ScanDate, "ScanDate");
            this.ScanDate.Name = "ScanDate";
            this.ScanDate.ReadOnly = true;
            this.ScanTime.DataPropertyName = "scantime";
            style6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style6.NullValue = null;
            this.ScanTime.DefaultCellStyle = style6;
            this.ScanTime.FillWeight = 105f;
            resources.ApplyResources(this.ScanTime, "ScanTime");
            this.ScanTime.Name = "ScanTime";
            this.ScanTime.ReadOnly = true;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.splitContainer1);
            base.Name = "ucImageTypeReportGridView";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridViewMain).EndInit();
            ((ISupportInitialize)this.dataGridViewDetail).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Exports only the rows the detail grid shows now, that is, the set filtered by the
        /// selected summary row.
        /// </summary>
        public void SaveToExcel()
        {
            // RowCount is checked first so an empty result shows a message and no file dialog.
            if (this.dataGridViewDetail.RowCount == 0)
            {
                MessageBox.Show("Search result is not found.", "Export to Excel...", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Excel Documents (*.xls)|*.xls";
                dialog.FileName = "export.xls";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.ToExcel(this.dataGridViewDetail, dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Follows the same empty check and dialog flow as SaveToExcel, but writes a
        /// comma-separated text file.
        /// </summary>
        public void SaveToCsv()
        {
            if (this.dataGridViewDetail.RowCount == 0)
            {
                MessageBox.Show("Search result is not found.", "Export to CSV...", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "CSV files (*.csv)|*.csv";
                dialog.FileName = "export.csv";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.ToCsv(this.dataGridViewDetail, dialog.FileName);
                }
            }
        }

        /// <summary>
        /// width is given in Excel's ColumnWidth units, which count characters of the standard
        /// font, not pixels.
        /// </summary>
        public void SetColumnWidth(Excel.Worksheet workSheet, int col, int width)
        {
            ((Excel.Range)workSheet.Cells[1, col]).EntireColumn.ColumnWidth = width;
        }

        /// <summary>
        /// Makes the whole sheet row bold, not just the filled header cells.
        /// </summary>
        public void SetHeaderBold(Excel.Worksheet workSheet, int row)
        {
            ((Excel.Range)workSheet.Cells[row, 1]).EntireRow.Font.Bold = true;
        }

        /// <summary>
        /// Values are joined with commas without quoting, so a comma or line break inside a header
        /// or cell shifts the columns of that line.
        /// </summary>
        private void ToCsv(DataGridView dgv, string fileName)
        {
            // The whole file is built in memory by string concatenation before anything is
            // written.
            string csv = "";
            string line = "";
            // Every grid column, visible or not, gets a header in grid order, with no comma after
            // the last one.
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                line = line + Convert.ToString(dgv.Columns[i].HeaderText);
                if (i < (dgv.Columns.Count - 1))
                {
                    line = line + ",";
                }
            }
            csv = csv + line + "\r\n";
            // IsNewRow is skipped so the blank entry row, when present, is not written.
            for (int j = 0; j < dgv.RowCount; j++)
            {
                if (dgv.Rows[j].IsNewRow)
                {
                    continue;
                }
                line = "";
                for (int k = 0; k < dgv.Rows[j].Cells.Count; k++)
                {
                    line = line + Convert.ToString(dgv.Rows[j].Cells[k].Value);
                    if (k < (dgv.Rows[j].Cells.Count - 1))
                    {
                        line = line + ",";
                    }
                }
                csv = csv + line + "\r\n";
            }
            // The text is encoded with the system ANSI code page, so characters outside it do not
            // survive the round trip.
            byte[] bytes = Encoding.Default.GetBytes(csv);
            // FileMode.Create replaces an existing file of the same name.
            FileStream output = new FileStream(fileName, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(output);
            writer.Write(bytes, 0, bytes.Length);
            writer.Flush();
            writer.Close();
            output.Close();
        }

        /// <summary>
        /// Writes the headers (bold) and the cell values of dgv into a new workbook, one sheet row
        /// per grid row, and saves it as fileName.
        /// </summary>
        private void ToExcel(DataGridView dgv, string fileName)
        {
            // Starts a new Excel instance through COM interop, so Excel must be installed on the
            // machine.
            Excel.Application excelApp = new Excel.Application();
            Excel.Workbook workBook = excelApp.Workbooks.Add();
            Excel.Worksheet workSheet = (Excel.Worksheet)workBook.ActiveSheet;
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // Excel cells are 1-based. Headers fill row 1 and grid row j goes to sheet row j +
                // 2, so grid row 0 lands on sheet row 2.
                workSheet.Cells[1, i + 1] = dgv.Columns[i].HeaderText;
            }
            this.SetHeaderBold(workSheet, 1);
            for (int j = 0; j < dgv.RowCount; j++)
            {
                for (int k = 0; k < dgv.Rows[j].Cells.Count; k++)
                {
                    // Raw cell values are assigned, not the formatted text the grid displays.
                    workSheet.Cells[j + 2, k + 1] = dgv.Rows[j].Cells[k].Value;
                }
            }
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // Columns are auto-fitted only after all rows are written, so the widths fit the
                // data as well as the headers.
                this.AutoFitColumn(workSheet, i + 1);
            }
            workBook.SaveAs(fileName);
            workBook.Close();
            // The workbook is closed before Quit so the Excel instance can shut down.
            excelApp.Quit();
        }

        /// <summary>
        /// Each element of rows must itself be an object array whose values follow the column order
        /// type, model, count; a null argument leaves the grid untouched.
        /// </summary>
        public void UpdateMainDataGridView(object[] rows)
        {
            if (rows != null)
            {
                // Old rows are removed only when a new array arrives. An empty array clears the
                // grid and selects nothing.
                this.dataGridViewMain.Rows.Clear();
                foreach (object[] row in rows)
                {
                    // Rows.Add spreads the inner array across the cells in column order. For
                    // example, {"CT", "X", 12} fills ScanType, ModelName and Count.
                    this.dataGridViewMain.Rows.Add(row);
                }
                // AllowUserToAddRows is false, so Count holds only the added rows. With 5 rows,
                // index 4 is selected.
                int count = this.dataGridViewMain.Rows.Count;
                if (count > 0)
                {
                    // Selecting the last row raises SelectionChanged, which fills the detail grid;
                    // when the total row comes last this shows every scan.
                    this.dataGridViewMain.Rows[count - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Reapplies localized header and menu texts after the UI culture changes; both strips must
        /// still hold their single item.
        /// </summary>
        public void UpdateUIResource()
        {
            // The keys match those ApplyResources used in InitializeComponent, so each header is
            // read again from the same resource entries for the current UI culture.
            this.ScanType.HeaderText = this.m_ResourceManager.GetString("ScanType.HeaderText");
            this.ModelName.HeaderText = this.m_ResourceManager.GetString("ModelName.HeaderText");
            this.Count.HeaderText = this.m_ResourceManager.GetString("Count.HeaderText");
            this.dataGridViewTextBoxColumn1.HeaderText = this.m_ResourceManager.GetString("dataGridViewTextBoxColumn1.HeaderText");
            this.dataGridViewTextBoxColumn2.HeaderText = this.m_ResourceManager.GetString("dataGridViewTextBoxColumn2.HeaderText");
            this.dataGridViewTextBoxColumn3.HeaderText = this.m_ResourceManager.GetString("dataGridViewTextBoxColumn3.HeaderText");
            this.dataGridViewTextBoxColumn4.HeaderText = this.m_ResourceManager.GetString("dataGridViewTextBoxColumn4.HeaderText");
            this.ScanDate.HeaderText = this.m_ResourceManager.GetString("ScanDate.HeaderText");
            this.ScanTime.HeaderText = this.m_ResourceManager.GetString("ScanTime.HeaderText");
            this.subTotalRowMenuStrip.Items[0].Text = this.m_ResourceManager.GetString("MenuSubTotalRowColorSetting");
            this.totalRowMenuStrip.Items[0].Text = this.m_ResourceManager.GetString("MenuTotalRowColorSetting");
        }

        /// <summary>
        /// Source for the detail grid; it must hold modality_t and manufacutrermodelnm_t columns
        /// for the row filters to work.
        /// </summary>
        public DataTable dtDetail { get; set; }

        /// <summary>
        /// The back colour for subtotal rows. Until it is set it holds Color.Empty, which leaves
        /// those rows with the grid's inherited back colour.
        /// </summary>
        public Color subtitleColor { get; set; }

        /// <summary>
        /// The back colour for the total row, applied in the same way as subtitleColor.
        /// </summary>
        public Color titleColor { get; set; }
    }
}
