/*
 * Keeps exported table content for the given alias in a field, read through TableContent, instead
 * of adding it to the transport. It also turns any failure in exporting non-delete operations into
 * a null row.
 */
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>
    /// This class implements the ExporterBase
    /// Uses in the OverwriteEnqueuer
    /// </summary>
    class OverwriteContentCreator : ExporterBase
    {
        string _alias;
        TableContentClass _content;
        RowClass _row;

        public OverwriteContentCreator(DbHandler dbHandler, Transport transport, string alias)
            : base(dbHandler, transport)
        {           
            _alias = alias;
            _row = new RowClass();
        }

        protected override string TableAlias
        {
            get
            {
                return _alias;
            }
        }

        protected override void AddTableContentToTransport(TableContentClass content)
        {
            // Replaces any earlier content, so only the last one passed in is kept.
            _content = content;
        }

        protected override RowClass ExportNonIndicateDeleteOperations(TableClass table, string id)
        {
            // Any exception thrown by the base export is swallowed and null is returned, so
            // callers have to check for a null row rather than catch an error.
            try
            {
                return base.ExportNonIndicateDeleteOperations(table, id);
            }
            catch
            {
                return null;
            }
        }

        public TableContentClass TableContent
        {
            get
            {
                return _content;
            }
        }
    }
}
