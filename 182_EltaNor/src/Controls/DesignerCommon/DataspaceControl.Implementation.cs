/*
 * Creates the single tree view that fills the control and applies its localized layout resources.
 */
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.Tools;
using QuaneRaControls;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.Controls.Resources;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Controls.DesignerCommon
{
	public partial class DataspaceControl
	{
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (DataspaceControl));
			this.viewDimensions = new QuaneRaControls.ListViewTree();
			this.SuspendLayout();
			// 
			// viewDimensions
			// 
			this.viewDimensions.CaptionText = "Data Area";
			resources.ApplyResources(this.viewDimensions, "viewDimensions");
			this.viewDimensions.FitLastColumn = true;
			this.viewDimensions.Header = true;
			this.viewDimensions.HelpIcons = false;
			this.viewDimensions.Name = "viewDimensions";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.viewDimensions);
			this.Name = "DataspaceControl";
			this.ResumeLayout(false);
		}
	}
}
