/*
 * Shows a fixed welcome text as the registration wizard's first page and always lets the user go
 * on to the database type page. PreviousPage is Unknown because nothing comes before it, and
 * Result returns the WizardResult from Initialize unchanged.
 */
using System.Windows.Forms;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
	/// <summary>
	/// First page of the registration wizard: says what it does; the database type page follows.
	/// </summary>
	public class WelcomePage : UserControl, IWizardPage
	{
		private WizardResult m_Result;

		public WelcomePage()
		{
			Label lblWelcome = new Label();
			lblWelcome.Dock = DockStyle.Fill;
			lblWelcome.Text = "This wizard registers an existing Common Object Store database on SQL Server or Oracle.";
			Controls.Add(lblWelcome);
			Name = "WelcomePage";
		}

		bool IWizardPage.IsValid { get { return true; } }
		WizardPage IWizardPage.PreviousPage { get { return WizardPage.Unknown; } }
		WizardPage IWizardPage.NextPage { get { return WizardPage.DatabaseType; } }
		bool IWizardPage.IsLastPage { get { return false; } }
		void IWizardPage.Initialize(WizardResult wizardResult) { m_Result = wizardResult; }
		WizardResult IWizardPage.Result { get { return m_Result; } }
	}
}
