namespace EvroLix.ConvertorWizard.Resources
{
	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Strings
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Strings()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvroLix.ConvertorWizard.Resources.Strings", typeof(Strings).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string Error_CallingExternalConvertor
		{
			get { return ResourceManager.GetString("Error_CallingExternalConvertor", resourceCulture); }
		}

		internal static string Error_CatalogConversionFailed
		{
			get { return ResourceManager.GetString("Error_CatalogConversionFailed", resourceCulture); }
		}

		internal static string Error_CatalogNotConvertable
		{
			get { return ResourceManager.GetString("Error_CatalogNotConvertable", resourceCulture); }
		}

		internal static string Error_CommandLineHelp
		{
			get { return ResourceManager.GetString("Error_CommandLineHelp", resourceCulture); }
		}

		internal static string Error_FailedEnableDBInterface
		{
			get { return ResourceManager.GetString("Error_FailedEnableDBInterface", resourceCulture); }
		}

		internal static string Error_IncorrectCatalogVersion52
		{
			get { return ResourceManager.GetString("Error_IncorrectCatalogVersion52", resourceCulture); }
		}

		internal static string Error_IncorrectRepositoryVersion
		{
			get { return ResourceManager.GetString("Error_IncorrectRepositoryVersion", resourceCulture); }
		}

		internal static string Error_NoCatalog
		{
			get { return ResourceManager.GetString("Error_NoCatalog", resourceCulture); }
		}

		internal static string Error_ProjectConversionFailed
		{
			get { return ResourceManager.GetString("Error_ProjectConversionFailed", resourceCulture); }
		}

		internal static string Error_ProjectNotConvertable
		{
			get { return ResourceManager.GetString("Error_ProjectNotConvertable", resourceCulture); }
		}

		internal static string Error_ReportConversion
		{
			get { return ResourceManager.GetString("Error_ReportConversion", resourceCulture); }
		}

		internal static string Error_ReportUpdate
		{
			get { return ResourceManager.GetString("Error_ReportUpdate", resourceCulture); }
		}

		internal static string Error_UnableStartApplication
		{
			get { return ResourceManager.GetString("Error_UnableStartApplication", resourceCulture); }
		}

		internal static string Error_Unknown
		{
			get { return ResourceManager.GetString("Error_Unknown", resourceCulture); }
		}

		internal static string FolderName
		{
			get { return ResourceManager.GetString("FolderName", resourceCulture); }
		}

		internal static string Info_CatalogConversion
		{
			get { return ResourceManager.GetString("Info_CatalogConversion", resourceCulture); }
		}

		internal static string Info_ConversionCanceled
		{
			get { return ResourceManager.GetString("Info_ConversionCanceled", resourceCulture); }
		}

		internal static string Info_ConvertingFolderPrint
		{
			get { return ResourceManager.GetString("Info_ConvertingFolderPrint", resourceCulture); }
		}

		internal static string Info_ConvertingFolderPrints
		{
			get { return ResourceManager.GetString("Info_ConvertingFolderPrints", resourceCulture); }
		}

		internal static string Info_ConvertingReport
		{
			get { return ResourceManager.GetString("Info_ConvertingReport", resourceCulture); }
		}

		internal static string Info_CurrentStep
		{
			get { return ResourceManager.GetString("Info_CurrentStep", resourceCulture); }
		}

		internal static string Info_DSNConversion
		{
			get { return ResourceManager.GetString("Info_DSNConversion", resourceCulture); }
		}

		internal static string Info_ProjectConversion
		{
			get { return ResourceManager.GetString("Info_ProjectConversion", resourceCulture); }
		}

		internal static string Info_UpdatingFolders
		{
			get { return ResourceManager.GetString("Info_UpdatingFolders", resourceCulture); }
		}

		internal static string Info_UpdatingPOVs
		{
			get { return ResourceManager.GetString("Info_UpdatingPOVs", resourceCulture); }
		}

		internal static string Info_UpdatingReportObjects
		{
			get { return ResourceManager.GetString("Info_UpdatingReportObjects", resourceCulture); }
		}

		internal static string Info_UpdatingReports
		{
			get { return ResourceManager.GetString("Info_UpdatingReports", resourceCulture); }
		}

		internal static string Info_UpdatingScripts
		{
			get { return ResourceManager.GetString("Info_UpdatingScripts", resourceCulture); }
		}

		internal static string Info_UpdatingSettings
		{
			get { return ResourceManager.GetString("Info_UpdatingSettings", resourceCulture); }
		}

		internal static string Question_DropHistory
		{
			get { return ResourceManager.GetString("Question_DropHistory", resourceCulture); }
		}

		internal static string ReportName
		{
			get { return ResourceManager.GetString("ReportName", resourceCulture); }
		}

		internal static string Warning_FolderWithoutName
		{
			get { return ResourceManager.GetString("Warning_FolderWithoutName", resourceCulture); }
		}

		internal static string Warning_NoProjectToConvert
		{
			get { return ResourceManager.GetString("Warning_NoProjectToConvert", resourceCulture); }
		}

		internal static string Warning_POVHasNoName
		{
			get { return ResourceManager.GetString("Warning_POVHasNoName", resourceCulture); }
		}

		internal static string Warning_ReportChangedFolderToStandard
		{
			get { return ResourceManager.GetString("Warning_ReportChangedFolderToStandard", resourceCulture); }
		}

		internal static string Warning_ReportChangedFolderToTemplate
		{
			get { return ResourceManager.GetString("Warning_ReportChangedFolderToTemplate", resourceCulture); }
		}

		internal static string Warning_ReportChangedToStyle
		{
			get { return ResourceManager.GetString("Warning_ReportChangedToStyle", resourceCulture); }
		}

		internal static string Warning_ReportWithoutName
		{
			get { return ResourceManager.GetString("Warning_ReportWithoutName", resourceCulture); }
		}

		internal static string Warning_UnableCreationTemporaryCosConfig
		{
			get { return ResourceManager.GetString("Warning_UnableCreationTemporaryCosConfig", resourceCulture); }
		}

		internal static string Warning_UnknownProjectName
		{
			get { return ResourceManager.GetString("Warning_UnknownProjectName", resourceCulture); }
		}
	}
}
