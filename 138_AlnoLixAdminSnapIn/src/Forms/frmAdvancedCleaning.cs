using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Controls;
using AlnoLix.Tree;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// The advanced cleaning of a connected repository in a dialog (the ctlProtocolAdvancedCleaning control).
	/// </summary>
	public class frmAdvancedCleaning : Form
	{
		public frmAdvancedCleaning(Root treeRoot)
		{
			Text = AlnoLix.Resource.StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_AdvancedCleaning");
			ctlProtocolAdvancedCleaning cleaning = new ctlProtocolAdvancedCleaning(null);
			cleaning.Dock = DockStyle.Fill;
			Controls.Add(cleaning);
			cleaning.Initialize(treeRoot);
			ClientSize = new Size(700, 480);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
