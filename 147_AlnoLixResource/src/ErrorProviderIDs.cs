using QuateTo.Tools;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Contains the resource identifiers that are needed by the client (typically applications) for accessing language-dependent resources.
	/// <para>
	/// These identifiers correspond to the entries in DWClientApplicationResource.xml and DWViewerApplicationResource.xml.
	/// This class holds error messages that are loaded from the error provider resource.
	/// </para>
	/// </summary>
	public class ErrorProviderIDs
	{
		#region Copy Wizard

		/// <summary>
		/// "No COSs with enabled project written sharing available.".
		/// </summary>
		public const string Err_CopyWizard_StepSelectDestination_NoDestinationCosAvailable = @"Err_CopyWizard_StepSelectDestination_NoDestinationCosAvailable";

		#endregion Copy Wizard

		#region ExtendedProperty

		/// <summary>
		/// "'%1' is not a valid name for an extended property. Please enter another name.".
		/// </summary>
		public const string Err_ExtendedProperty_InvalidName = @"Err_ExtendedProperty_InvalidName";

		#endregion ExtendedProperty

		#region Security

		/// <summary>
		/// "The security settings 'Use LDAP' (value = '%1') and 'SSO Provider=%2' are conflicting!".
		/// </summary>
		public const string Err_SSOProviderNotFound = @"Err_SSOProviderNotFound";


		#endregion Security

		/// <summary>
		/// "At least one COS must be selected.".
		/// </summary>
		public const string Err_One_COS_must_be_selected = @"Err_One_COS_must_be_selected";

		/// <summary>
		/// "Error".
		/// </summary>
		public const string Err_ErrorTitle = @"Err_ErrorTitle";

		#region Advanced Security Params

		/// <summary>
		/// "Maximum length can not be lower than minimal length."
		/// </summary>
		public const string Err_AdvanceSecurity_MinLenghtMaxLenght = @"Err_AdvanceSecurity_MinLenghtMaxLenght";

		/// <summary>
		/// "Password life time should be greater than 0."
		/// </summary>
		public const string Err_AdvanceSecurity_LifeTime = @"Err_AdvanceSecurity_LifeTime";

		#endregion Advanced Security Params
	}
}
