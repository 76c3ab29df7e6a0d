using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>
    /// This class implements the ExporterBase
    /// Uses in the delete section, where full state is needed for the deletion data
    /// </summary>
    class DeletionContentCreator : ExporterBase
    {
        string _alias;
        RowClass _row;

        public DeletionContentCreator(DbHandler dbHandler, Transport transport, string alias, RowClass row)
            : base(dbHandler, transport)
        {
            _row = row;
            _alias = alias;
        }

        protected override string TableAlias
        {
            get
            {
                return _alias;
            }
        }

        /// <summary>
        /// Each exported table content is appended to the row passed in, so repeated exports pile
        /// up on that row for the delete section instead of going into the transport.
        /// </summary>
        protected override void AddTableContentToTransport(TableContentClass content)
        {
            _row.TableContent = TransportTools.AddItemToArray<TableContentClass>(_row.TableContent, content);
        }        
    }
}
