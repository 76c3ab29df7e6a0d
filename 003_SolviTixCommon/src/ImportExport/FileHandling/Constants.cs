/*
 * Holds the name of the table content XML entry.
 */
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.FileHandling
{
    public class Constants
    {
        public const string TABLE_CONTENT_ENTRY = "table-content.xml";       
    }
}
