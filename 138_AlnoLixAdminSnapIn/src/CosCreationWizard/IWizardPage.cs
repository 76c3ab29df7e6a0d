/*
 * Contract for one creation wizard page: its validity, its neighbouring pages, whether it is last,
 * and the WizardResult it is initialized with and returns.
 */
namespace AlnoLix.Admin.SnapIn.CosCreationWizard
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
