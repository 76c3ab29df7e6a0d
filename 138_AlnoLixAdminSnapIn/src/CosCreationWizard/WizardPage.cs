/*
 * Numbers every page of the COS creation wizard and ties each number to its page class through
 * WizardPageAttribute. Pages return these values from IWizardPage.PreviousPage and NextPage, so
 * navigation is expressed as moves between members of this enum rather than between page objects.
 * Values run without gaps from Welcome = 1 to CreationEnd = 14, with Unknown below that range and
 * PageCount above it.
 */
#region Using Directives

using System.Windows.Forms;
using QuateTo.Controls;

#endregion // Using Directives

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	#region internal enum WizardPage

	internal enum WizardPage
	{
		#region Unknown

		/// <summary>
		/// Unknown = 0 carries no attribute, so it maps to no page class; it is also the default
		/// value of any WizardPage field that was never set.
		/// </summary>
		Unknown	= 0,
		#endregion // Unknown

		#region public enum WizardPage.Welcome

		/// <summary>
		/// The attribute argument is the page class for this value; every member from Welcome to
		/// CreationEnd carries one.
		/// </summary>
		[WizardPageAttribute(typeof(WelcomePage))]
		Welcome	= 1,
		#endregion // public enum WizardPage.Welcome

		#region public enum WizardPage.Registrationname
		
		[WizardPageAttribute(typeof(RegistrationnamePage))]
		Registrationname    = 2,
		#endregion // public enum WizardPage.Registrationname

		#region public enum WizardPage.DatabaseType

		/// <summary>
		/// From here Sql and Oracle variants come in pairs (4/5, 6/7, 8/9, 10/11); the enum does
		/// not pick between them, that is left to each page's NextPage.
		/// </summary>
		[WizardPageAttribute(typeof(DatabaseTypePage))]
		DatabaseType		= 3,
		#endregion // public enum WizardPage.DatabaseType

		#region public enum WizardPage.SqlConnection

		[WizardPageAttribute(typeof(SqlConnectionPage))]
		SqlConnection		= 4,
		#endregion // public enum WizardPage.SqlConnection

		#region public enum WizardPage.OracleConnection

		[WizardPageAttribute(typeof(OracleConnectionPage))]
		OracleConnection	= 5,
		#endregion // public enum WizardPage.OracleConnection

		#region public enum WizardPage.SqlConnectionOptions

		[WizardPageAttribute(typeof(SqlConnectionOptionsPage))]
		SqlConnectionOptions = 6,
		#endregion // public enum WizardPage.SqlConnectionOptions

		#region public enum WizardPage.OracleConnectionOptions

		[WizardPageAttribute(typeof(OracleConnectionOptionsPage))]
		OracleConnectionOptions = 7,
		#endregion // public enum WizardPage.OracleCOnnectionOption

		#region public enum WizardPage.SqlDatabaseName

		[WizardPageAttribute(typeof(SqlDatabaseNamePage))]
		SqlDatabaseName			= 8,
		#endregion // public enum WizardPage.SqlDatabaseName

		#region public enum WizardPage.OracleDatabaseName

		[WizardPageAttribute(typeof(OracleDatabaseNamePage))]
		OracleDatabaseName		= 9,
		#endregion // public enum WizardPage.OracleDatabaseName

		#region public enum WizardPage.SqlSelectDatabaseFile

		[WizardPageAttribute(typeof(SqlSelectDatabaseFilePage))]
		SqlSelectDatabaseFile	= 10,
		#endregion // public enum WizardPage.SqlSelectDatabaseFile

		#region public enum WizardPage.OracleSelectDatabaseFile

		[WizardPageAttribute(typeof(OracleSelectDatabaseFilePage))]
		OracleSelectDatabaseFile	= 11,
		#endregion // public enum WizardPage.OracleSelectDatabaseFile

		#region public enum WizardPage.COSAuthentication

		/// <summary>
		/// COSAuthentication and the pages after it have a single member each, with no Sql or
		/// Oracle variant.
		/// </summary>
		[WizardPageAttribute(typeof(COSAuthenticationPage))]
		COSAuthentication   = 12,
		#endregion // public enum WizardPage.COSAuthentication

		#region public enum WizardPage.AuthenticationSystems

		[WizardPageAttribute(typeof(AuthenticationSystemsPage))]
		AuthenticationSystems = 13,
		#endregion // public enum WizardPage.AuthenticationSystems

		#region public enum WizardPage.CreationEnd

		[WizardPageAttribute(typeof(CreationEndPage))]
		CreationEnd			= 14,
		#endregion // public enum WizardPage.CreationEnd

		#region PageCount
		/// <summary>
		/// PageCount is 15, one more than CreationEnd, so it counts the values 0 through 14 with
		/// Unknown included; it has no page class.
		/// </summary>
		PageCount			= 15
		#endregion // PageCount


	}

	#endregion // internal enum WizardPage
}
