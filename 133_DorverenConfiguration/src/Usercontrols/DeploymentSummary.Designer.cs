namespace Dorveren.Configuration.Usercontrols
{
    partial class DeploymentSummary
    {
        private System.Windows.Forms.ListView lvSummary;

        private void InitializeComponent()
        {
            this.lvSummary = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lvSummary
            // 
            this.lvSummary.Columns.Add("Solution", 420);
            this.lvSummary.Columns.Add("Status", 200);
            this.lvSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSummary.FullRowSelect = true;
            this.lvSummary.Name = "lvSummary";
            this.lvSummary.View = System.Windows.Forms.View.Details;
            // 
            // DeploymentSummary
            // 
            this.Controls.Add(this.lvSummary);
            this.Name = "DeploymentSummary";
            this.Size = new System.Drawing.Size(676, 300);
            this.ResumeLayout(false);
        }
    }
}
