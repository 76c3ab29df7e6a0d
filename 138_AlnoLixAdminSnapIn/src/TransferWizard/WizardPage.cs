/*
 * Numbers the transfer wizard's four pages, Destination to Finish, and ties each to its page class
 * through WizardPageAttribute; IWizardPage returns these values as PreviousPage and NextPage.
 */
#region Using Directives

using System.Windows.Forms;
using QuateTo.Controls;

#endregion // Using Directives

namespace AlnoLix.Admin.SnapIn.TransferWizard
{
	#region internal enum WizardPage

	internal enum WizardPage
	{
		#region Unknown

		Unknown	= 0,
		#endregion // Unknown

		#region public enum WizardPage.Destination

		[WizardPageAttribute(typeof(DestinationPage))]
		Destination		= 1,
		#endregion // public enum WizardPage.Destination

		#region public enum WizardPage.SelectFile

		/// <summary>
		/// Page for selecting a file.
		/// </summary>
		[WizardPageAttribute(typeof(SelectFilePage))]
		SelectFile		= 2,
		#endregion // public enum WizardPage.SelectFile

		#region public enum WizardPage.ChangeName

		/// <summary>
		/// Page for renaming the new object.
		/// </summary>
		[WizardPageAttribute(typeof(ChangeNamePage))]
		ChangeName		= 3,
		#endregion // public enum WizardPage.ChangeName
		#region public enum WizardPage.Finish

		/// <summary>
		/// Page indicating completion.
		/// </summary>
		[WizardPageAttribute(typeof(FinishPage))]
		Finish			= 4,
		#endregion // public enum WizardPage.Finish
		#region PageCount
		/// <summary>
		/// PageCount is 5, one more than Finish, so it counts the values 0 to 4 with Unknown
		/// included; it has no page class.
		/// </summary>
		PageCount		= 5
		#endregion // PageCount


	}

	#endregion // internal enum WizardPage
}
