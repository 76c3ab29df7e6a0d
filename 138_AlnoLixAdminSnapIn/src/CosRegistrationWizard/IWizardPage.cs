/*
 * Contract for a wizard page: whether it is valid, its previous and next pages, whether it is the
 * last page, and the WizardResult it is initialized with and returns.
 */
namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
	#region internal interface IWizardPage

	internal interface IWizardPage
	{
		bool IsValid { get; }
		WizardPage PreviousPage { get; }
		WizardPage NextPage { get; }
		bool IsLastPage { get; }
		void Initialize(WizardResult wizardResult);
		WizardResult Result { get; }
	}

	#endregion // internal interface IWizardPage
}
