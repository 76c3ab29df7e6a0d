/*
 * Numbers the pages of the COS registration wizard and ties each value to its page class through
 * WizardPageAttribute; IWizardPage returns these values as PreviousPage and NextPage. Values run
 * without gaps from Welcome = 1 to RegistrationEnd = 9.
 */
#region Using Directives

using System.Windows.Forms;
using QuateTo.Controls;

#endregion // Using Directives

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
	#region internal enum WizardPage

	internal enum WizardPage
	{
		#region Unknown

		Unknown	= 0,
		#endregion // Unknown

		#region public enum WizardPage.Welcome

		[WizardPageAttribute(typeof(WelcomePage))]
		Welcome	= 1,
		#endregion // public enum WizardPage.Welcome

		#region public enum WizardPage.DatabaseType

		[WizardPageAttribute(typeof(DatabaseTypePage))]
		DatabaseType		= 2,
		#endregion // public enum WizardPage.DatabaseType

		#region public enum WizardPage.SqlConnection

		/// <summary>
		/// Sql and Oracle variants come in pairs (3/4, 5/6); the enum leaves the choice between
		/// them to each page's NextPage.
		/// </summary>
		[WizardPageAttribute(typeof(SqlConnectionPage))]
		SqlConnection		= 3,
		#endregion // public enum WizardPage.SqlConnection

		#region public enum WizardPage.OracleConnection

		[WizardPageAttribute(typeof(OracleConnectionPage))]
		OracleConnection	= 4,
		#endregion // public enum WizardPage.OracleConnection

		#region public enum WizardPage.SqlConnectionOptions

		[WizardPageAttribute(typeof(SqlConnectionOptionsPage))]
		SqlConnectionOptions = 5,
		#endregion // public enum WizardPage.SqlConnectionOptions

		#region public enum WizardPage.OracleConnectionOptions

		[WizardPageAttribute(typeof(OracleConnectionOptionsPage))]
		OracleConnectionOptions = 6,
		#endregion // public enum WizardPage.OracleCOnnectionOption
        
		#region public enum WizardPage.COSLogonInformation

		/// <summary>
		/// From COSLogonInformation on, each page has one member with no database-specific variant;
		/// RegistrationName comes after the connection pages here, while the creation wizard
		/// numbers its Registrationname page 2.
		/// </summary>
		[WizardPageAttribute(typeof(COSLogonInformationPage))]
		COSLogonInformation   = 7,
		#endregion // public enum WizardPage.COSLogonInformation
		
		#region public enum WizardPage.RegistrationName

		[WizardPageAttribute(typeof(RegistrationNamePage))]
		RegistrationName = 8,
		#endregion // public enum WizardPage.RegistrationName

		#region public enum WizardPage.RegistrationEnd

		[WizardPageAttribute(typeof(RegistrationEndPage))]
		RegistrationEnd			= 9,
		#endregion // public enum WizardPage.RegistrationEnd

		#region PageCount
		/// <summary>
		/// PageCount is 10, one more than RegistrationEnd, counting the values 0 to 9 with Unknown
		/// included; it has no page class.
		/// </summary>
		PageCount			= 10
		#endregion // PageCount


	}

	#endregion // internal enum WizardPage
}
