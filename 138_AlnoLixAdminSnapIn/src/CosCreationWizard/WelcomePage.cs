/*
 * Shows a fixed welcome text as the creation wizard's first page and always lets the user go on to
 * the registration name page. Its previous page is Unknown, and Result returns the WizardResult
 * from Initialize unchanged.
 */
using System.Windows.Forms;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// First page of the creation wizard: says what the wizard does; the name page follows.
	/// </summary>
	public class WelcomePage : UserControl, IWizardPage
	{
		private WizardResult m_Result;

		public WelcomePage()
		{
			Label lblWelcome = new Label();
			lblWelcome.Dock = DockStyle.Fill;
			lblWelcome.Text = "This wizard creates a new Common Object Store database on SQL Server or Oracle and registers it.";
			Controls.Add(lblWelcome);
			Name = "WelcomePage";
		}

		bool IWizardPage.IsValid { get { return true; } }
		WizardPage IWizardPage.PreviousPage { get { return WizardPage.Unknown; } }
		WizardPage IWizardPage.NextPage { get { return WizardPage.Registrationname; } }
		bool IWizardPage.IsLastPage { get { return false; } }
		void IWizardPage.Initialize(WizardResult wizardResult) { m_Result = wizardResult; }
		WizardResult IWizardPage.Result { get { return m_Result; } }
	}
}
