/*
 * Keeps exported table content in a field instead of adding it to the transport, so the caller can
 * read it through TableContent afterwards. The alias given to the constructor is returned as
 * TableAlias.
 */
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>
    /// This class implements the ExporterBase
    /// Uses in the UpRef follow up ref set exporter
    /// </summary>
    class FollowUpRefSetCreator : ExporterBase
    {
        string _alias;
        TableContentClass _content;

        public FollowUpRefSetCreator(DbHandler dbHandler, Transport transport, string alias)
            : base(dbHandler, transport)
        {
            _alias = alias;   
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
            // Each call replaces the earlier content, so TableContent returns only the last one
            // passed in, or null if none was.
            _content = content;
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
