// The texts of the convertor pages, read from Strings.restext (the part's .resx is absent).
using System.Globalization;
using System.Resources;

namespace EltaNor.Convertor.Resources
{
	internal class Strings
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("EltaNor.Convertor.Resources.Strings", typeof(Strings).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string Wizard_Caption
		{
			get { return ResourceManager.GetString("Wizard_Caption", resourceCulture); }
		}

		internal static string Button_Close
		{
			get { return ResourceManager.GetString("Button_Close", resourceCulture); }
		}

		internal static string Button_Start
		{
			get { return ResourceManager.GetString("Button_Start", resourceCulture); }
		}

		internal static string LanguageSelection_Caption
		{
			get { return ResourceManager.GetString("LanguageSelection_Caption", resourceCulture); }
		}

		internal static string LanguageSelection_Description
		{
			get { return ResourceManager.GetString("LanguageSelection_Description", resourceCulture); }
		}

		internal static string VersionSelection_Caption
		{
			get { return ResourceManager.GetString("VersionSelection_Caption", resourceCulture); }
		}

		internal static string VersionSelection_Description
		{
			get { return ResourceManager.GetString("VersionSelection_Description", resourceCulture); }
		}

		internal static string COSSelection_Source_Caption
		{
			get { return ResourceManager.GetString("COSSelection_Source_Caption", resourceCulture); }
		}

		internal static string COSSelection_Source_Description
		{
			get { return ResourceManager.GetString("COSSelection_Source_Description", resourceCulture); }
		}

		internal static string COSSelection_Target_Caption
		{
			get { return ResourceManager.GetString("COSSelection_Target_Caption", resourceCulture); }
		}

		internal static string COSSelection_Target_Description
		{
			get { return ResourceManager.GetString("COSSelection_Target_Description", resourceCulture); }
		}

		internal static string ProjectSelection_Caption
		{
			get { return ResourceManager.GetString("ProjectSelection_Caption", resourceCulture); }
		}

		internal static string ProjectSelection_Description
		{
			get { return ResourceManager.GetString("ProjectSelection_Description", resourceCulture); }
		}

		internal static string Conversion_Caption
		{
			get { return ResourceManager.GetString("Conversion_Caption", resourceCulture); }
		}

		internal static string Conversion_Description
		{
			get { return ResourceManager.GetString("Conversion_Description", resourceCulture); }
		}

		internal static string EnableDBInterfaceForm_Caption
		{
			get { return ResourceManager.GetString("EnableDBInterfaceForm_Caption", resourceCulture); }
		}

		internal static string Item_AllProjects
		{
			get { return ResourceManager.GetString("Item_AllProjects", resourceCulture); }
		}

		internal static string Error_CommandLineHelp
		{
			get { return ResourceManager.GetString("Error_CommandLineHelp", resourceCulture); }
		}

		internal static string Error_COSEmpty
		{
			get { return ResourceManager.GetString("Error_COSEmpty", resourceCulture); }
		}

		internal static string Error_COSEnumerationFailed
		{
			get { return ResourceManager.GetString("Error_COSEnumerationFailed", resourceCulture); }
		}

		internal static string Error_COSSchemaNotUpdated
		{
			get { return ResourceManager.GetString("Error_COSSchemaNotUpdated", resourceCulture); }
		}

		internal static string Error_ConversionFailed
		{
			get { return ResourceManager.GetString("Error_ConversionFailed", resourceCulture); }
		}

		internal static string Error_Error
		{
			get { return ResourceManager.GetString("Error_Error", resourceCulture); }
		}

		internal static string Error_ForceCheckIn
		{
			get { return ResourceManager.GetString("Error_ForceCheckIn", resourceCulture); }
		}

		internal static string Error_IncorrectCatalogVersion
		{
			get { return ResourceManager.GetString("Error_IncorrectCatalogVersion", resourceCulture); }
		}

		internal static string Error_IncorrectProjectVersion
		{
			get { return ResourceManager.GetString("Error_IncorrectProjectVersion", resourceCulture); }
		}

		internal static string Error_ListDefinitionContainsFormula
		{
			get { return ResourceManager.GetString("Error_ListDefinitionContainsFormula", resourceCulture); }
		}

		internal static string Error_LogOnFailed
		{
			get { return ResourceManager.GetString("Error_LogOnFailed", resourceCulture); }
		}

		internal static string Error_NoCOS
		{
			get { return ResourceManager.GetString("Error_NoCOS", resourceCulture); }
		}

		internal static string Error_NoProject
		{
			get { return ResourceManager.GetString("Error_NoProject", resourceCulture); }
		}

		internal static string Error_NotCOSAdmin
		{
			get { return ResourceManager.GetString("Error_NotCOSAdmin", resourceCulture); }
		}

		internal static string Error_PendingOperations
		{
			get { return ResourceManager.GetString("Error_PendingOperations", resourceCulture); }
		}

		internal static string Error_ProjectEnumerationFailed
		{
			get { return ResourceManager.GetString("Error_ProjectEnumerationFailed", resourceCulture); }
		}

		internal static string Error_UserNamePasswordEmpty
		{
			get { return ResourceManager.GetString("Error_UserNamePasswordEmpty", resourceCulture); }
		}

		internal static string Error_WrongRepositoryVersion
		{
			get { return ResourceManager.GetString("Error_WrongRepositoryVersion", resourceCulture); }
		}

		internal static string Info_ConversionSucceeded
		{
			get { return ResourceManager.GetString("Info_ConversionSucceeded", resourceCulture); }
		}

		internal static string Info_Initialization
		{
			get { return ResourceManager.GetString("Info_Initialization", resourceCulture); }
		}

		internal static string Info_PhaseDone
		{
			get { return ResourceManager.GetString("Info_PhaseDone", resourceCulture); }
		}

		internal static string Info_PhaseDoneTime
		{
			get { return ResourceManager.GetString("Info_PhaseDoneTime", resourceCulture); }
		}

		internal static string Info_UpdateTo10
		{
			get { return ResourceManager.GetString("Info_UpdateTo10", resourceCulture); }
		}

		internal static string Info_UpdateTo103
		{
			get { return ResourceManager.GetString("Info_UpdateTo103", resourceCulture); }
		}

		internal static string Info_UpdateTo52
		{
			get { return ResourceManager.GetString("Info_UpdateTo52", resourceCulture); }
		}

		internal static string Msg_CurrentProgress
		{
			get { return ResourceManager.GetString("Msg_CurrentProgress", resourceCulture); }
		}

		internal static string Msg_UpdatingDBAliases
		{
			get { return ResourceManager.GetString("Msg_UpdatingDBAliases", resourceCulture); }
		}

		internal static string Msg_UpdatingLists
		{
			get { return ResourceManager.GetString("Msg_UpdatingLists", resourceCulture); }
		}

		internal static string Msg_UpdatingVariables
		{
			get { return ResourceManager.GetString("Msg_UpdatingVariables", resourceCulture); }
		}

		internal static string Question_CheckInObjects
		{
			get { return ResourceManager.GetString("Question_CheckInObjects", resourceCulture); }
		}

		internal static string SaveDialog_Filter
		{
			get { return ResourceManager.GetString("SaveDialog_Filter", resourceCulture); }
		}

		internal static string Warning_Warning
		{
			get { return ResourceManager.GetString("Warning_Warning", resourceCulture); }
		}
	}
}
