namespace Dorveren.WebParts.AppStudioContainer
{
    using Dorveren.CompanyOn.Core;

    /// <summary>
    /// The App Studio container's own names: its resource file, log area, infrastructure switches and the
    /// application view ids of its App Studio service request.
    /// </summary>
    public static class AppStudioContainerConstants
    {
        public static string AppStudioContainerResourceFile => "Dorveren.AppStudioContainer";

        public static string AppStudioContainerDiagnosticAreaCategoryName => Constants.DorverenCompanyOnLoggingAreaCategory;

        public static string APPSTUDIO_SERVICE_REQUEST_VIEW_ID => "AppStudioServiceRequest";

        public static string APPSTUDIO_SERVICE_REQUEST_VIEW_ID_FOR_IFS_AUTHENTICATION => "AppStudioServiceRequestIFS";

        public static string Dorveren_Infrastructure_WebPart_AppStudioContainer_Enabled => "Dorveren_Infrastructure_WebPart_AppStudioContainer_Enabled";

        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled => Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
    }
}
