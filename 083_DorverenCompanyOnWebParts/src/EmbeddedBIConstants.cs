namespace Dorveren.CompanyOn.WebParts
{
    using Dorveren.CompanyOn.Core;

    /// <summary>
    /// The In-Context BI web part's own names: its resource file, log area, infrastructure switches and the
    /// application view id of its Application Studio request.
    /// </summary>
    public static class EmbeddedBIConstants
    {
        public static string EmbeddedBIResourceFile => "Dorveren.EmbeddedBI";

        public static string EmbeddedBIDiagnosticAreaCategoryName => Constants.DorverenCompanyOnLoggingAreaCategory;

        public static string EBI_SERVICE_REQUEST_VIEW_ID => "EBIServiceRequest";

        public static string Dorveren_Infrastructure_WebPart_In_ContextBI_Enabled => "Dorveren_Infrastructure_WebPart_In_ContextBI_Enabled";

        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled => Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
    }
}
