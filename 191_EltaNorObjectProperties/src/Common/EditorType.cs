/*
 * Five named editor kinds, with Default as the zero value.
 */
namespace EltaNor.ObjectProperties.Common
{
    public enum EditorType
    {
        Default,
        StyleSheetBrowser,
        ReportBrowser ,
        SapVariables,
        TextsEditor
    }
}
