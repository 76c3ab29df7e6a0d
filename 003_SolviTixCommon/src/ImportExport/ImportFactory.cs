/*
 * Keeps one static tables cache for the whole process; ImportStarter sets it at the start of each
 * import, and it stays null until the first import sets it.
 */
namespace SolviTix.Common.ImportExport {
    /// <summary>
    /// Tools for importing selected records (XML).
    /// </summary>
    public class ImportFactory {

        private static SolviTix.Common.ImportExport.ImporterClasses.ITablesCache _tablesCache;

        /// <summary>
        /// Returns a new starter on each call.
        /// </summary>
        public static SolviTix.Common.ContentImport.IImportStarter GetImportStarter() {
            return new SolviTix.Common.ContentImport.ImportStarter();
        }

        internal static SolviTix.Common.ImportExport.ImporterClasses.ITablesCache GetTablesCache {
            get { return _tablesCache; }
        }

        internal static void SetTablesCacheInstance(SolviTix.Common.ImportExport.ImporterClasses.ITablesCache cache) {
            _tablesCache = cache;
        }

    } //Class
} //Namespace
