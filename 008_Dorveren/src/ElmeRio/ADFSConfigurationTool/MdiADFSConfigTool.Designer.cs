namespace Dorveren.ElmeRio.ADFSConfigurationTool
{
    partial class MdiADFSConfigTool
    {
        private System.Windows.Forms.MenuStrip mnuMain;

        private void InitializeComponent()
        {
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            System.Windows.Forms.ToolStripMenuItem configurationsMenuItem = new System.Windows.Forms.ToolStripMenuItem("Configurations");
            configurationsMenuItem.DropDownItems.Add("Existing Configurations (Advanced)", null, new System.EventHandler(this.AdvancedMenuItem_Click));
            configurationsMenuItem.DropDownItems.Add("Existing Configurations (Manual)", null, new System.EventHandler(this.ManualMenuItem_Click));
            this.mnuMain.Items.Add(configurationsMenuItem);
            this.mnuMain.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Window") { Name = "windowMenuItem" });
            this.mnuMain.MdiWindowListItem = (System.Windows.Forms.ToolStripMenuItem)this.mnuMain.Items[1];
            // 
            // MdiADFSConfigTool
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.mnuMain);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mnuMain;
            this.Name = "MdiADFSConfigTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dorveren ADFS Configuration Tool";
            this.Load += new System.EventHandler(this.MdiADFSConfigTool_Load);
        }
    }
}
