/*
 * Immutable value tying an application's title, logical ID prefix and ERP version to one view ID
 * and its URL template.
 */
namespace Dorveren.Alravia
{
    public struct ApplicationViewData
    {
        public readonly string Title;
        public readonly string LogicalIDPrefix;
        public readonly string ERPVersion;
        public readonly string ViewID;
        public readonly string URLTemplate;

        /// <summary>
        /// Arguments are stored unchanged in declaration order, and nothing is validated.
        /// </summary>
        public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
        {
            Title = title;
            LogicalIDPrefix = logicalIDPrefix;
            ERPVersion = erpVersion;
            ViewID = viewID;
            URLTemplate = urlTemplate;
        }
    }
}
