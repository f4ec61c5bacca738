namespace talviTra
{
  partial class FrmStatistics
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmStatistics));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exportToExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exportToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.chartGraphViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.koreanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.chineseSimplifiedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pnlMain = new System.Windows.Forms.Panel();
      this.tabMain = new System.Windows.Forms.TabControl();
      this.tabPageImgTypeReport = new System.Windows.Forms.TabPage();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.ucImageTypeReportGridView1 = new talviTra.ucImageTypeReportGridView();
      this.ucImageTypeReportSearchBar1 = new talviTra.ucImageTypeReportSearchBar();
      this.menuStrip1.SuspendLayout();
      this.pnlMain.SuspendLayout();
      this.tabMain.SuspendLayout();
      this.tabPageImgTypeReport.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      resources.ApplyResources(this.menuStrip1, "menuStrip1");
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.HelpToolStripMenuItem});
      this.menuStrip1.Name = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToExcelToolStripMenuItem,
            this.exportToCSVToolStripMenuItem,
            this.exitToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      // 
      // exportToExcelToolStripMenuItem
      // 
      resources.ApplyResources(this.exportToExcelToolStripMenuItem, "exportToExcelToolStripMenuItem");
      this.exportToExcelToolStripMenuItem.Name = "exportToExcelToolStripMenuItem";
      this.exportToExcelToolStripMenuItem.Click += new System.EventHandler(this.exportToExcelToolStripMenuItem_Click);
      // 
      // exportToCSVToolStripMenuItem
      // 
      resources.ApplyResources(this.exportToCSVToolStripMenuItem, "exportToCSVToolStripMenuItem");
      this.exportToCSVToolStripMenuItem.Name = "exportToCSVToolStripMenuItem";
      this.exportToCSVToolStripMenuItem.Click += new System.EventHandler(this.exportToCSVToolStripMenuItem_Click);
      // 
      // exitToolStripMenuItem
      // 
      resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
      // 
      // viewToolStripMenuItem
      // 
      resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
      this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chartGraphViewToolStripMenuItem,
            this.languageToolStripMenuItem});
      this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
      // 
      // chartGraphViewToolStripMenuItem
      // 
      resources.ApplyResources(this.chartGraphViewToolStripMenuItem, "chartGraphViewToolStripMenuItem");
      this.chartGraphViewToolStripMenuItem.Name = "chartGraphViewToolStripMenuItem";
      this.chartGraphViewToolStripMenuItem.Click += new System.EventHandler(this.chartGraphViewToolStripMenuItem_Click);
      // 
      // languageToolStripMenuItem
      // 
      resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
      this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.koreanToolStripMenuItem,
            this.chineseSimplifiedToolStripMenuItem});
      this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
      // 
      // englishToolStripMenuItem
      // 
      resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
      this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
      this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
      // 
      // koreanToolStripMenuItem
      // 
      resources.ApplyResources(this.koreanToolStripMenuItem, "koreanToolStripMenuItem");
      this.koreanToolStripMenuItem.Name = "koreanToolStripMenuItem";
      this.koreanToolStripMenuItem.Click += new System.EventHandler(this.koreanToolStripMenuItem_Click);
      // 
      // chineseSimplifiedToolStripMenuItem
      // 
      resources.ApplyResources(this.chineseSimplifiedToolStripMenuItem, "chineseSimplifiedToolStripMenuItem");
      this.chineseSimplifiedToolStripMenuItem.Name = "chineseSimplifiedToolStripMenuItem";
      this.chineseSimplifiedToolStripMenuItem.Click += new System.EventHandler(this.chineseSimplifiedToolStripMenuItem_Click);
      // 
      // HelpToolStripMenuItem
      // 
      resources.ApplyResources(this.HelpToolStripMenuItem, "HelpToolStripMenuItem");
      this.HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoToolStripMenuItem});
      this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
      // 
      // infoToolStripMenuItem
      // 
      resources.ApplyResources(this.infoToolStripMenuItem, "infoToolStripMenuItem");
      this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
      this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
      // 
      // pnlMain
      // 
      resources.ApplyResources(this.pnlMain, "pnlMain");
      this.pnlMain.Controls.Add(this.tabMain);
      this.pnlMain.Name = "pnlMain";
      // 
      // tabMain
      // 
      resources.ApplyResources(this.tabMain, "tabMain");
      this.tabMain.Controls.Add(this.tabPageImgTypeReport);
      this.tabMain.Name = "tabMain";
      this.tabMain.SelectedIndex = 0;
      // 
      // tabPageImgTypeReport
      // 
      resources.ApplyResources(this.tabPageImgTypeReport, "tabPageImgTypeReport");
      this.tabPageImgTypeReport.Controls.Add(this.tableLayoutPanel1);
      this.tabPageImgTypeReport.Name = "tabPageImgTypeReport";
      this.tabPageImgTypeReport.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.ucImageTypeReportGridView1, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.ucImageTypeReportSearchBar1, 0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // ucImageTypeReportGridView1
      // 
      resources.ApplyResources(this.ucImageTypeReportGridView1, "ucImageTypeReportGridView1");
      this.ucImageTypeReportGridView1.dtDetail = null;
      this.ucImageTypeReportGridView1.Name = "ucImageTypeReportGridView1";
      this.ucImageTypeReportGridView1.subtitleColor = System.Drawing.Color.Empty;
      this.ucImageTypeReportGridView1.titleColor = System.Drawing.Color.Empty;
      // 
      // ucImageTypeReportSearchBar1
      // 
      resources.ApplyResources(this.ucImageTypeReportSearchBar1, "ucImageTypeReportSearchBar1");
      this.ucImageTypeReportSearchBar1.Name = "ucImageTypeReportSearchBar1";
      // 
      // FrmStatistics
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlMain);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "FrmStatistics";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmStatistics_FormClosing);
      this.Load += new System.EventHandler(this.FrmStatistics_Load);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.pnlMain.ResumeLayout(false);
      this.tabMain.ResumeLayout(false);
      this.tabPageImgTypeReport.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem HelpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
    private System.Windows.Forms.Panel pnlMain;
    private System.Windows.Forms.TabControl tabMain;
    private System.Windows.Forms.TabPage tabPageImgTypeReport;
    private ucImageTypeReportGridView ucImageTypeReportGridView1;
    private ucImageTypeReportSearchBar ucImageTypeReportSearchBar1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem chartGraphViewToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem koreanToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exportToExcelToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exportToCSVToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem chineseSimplifiedToolStripMenuItem;
  }
}
