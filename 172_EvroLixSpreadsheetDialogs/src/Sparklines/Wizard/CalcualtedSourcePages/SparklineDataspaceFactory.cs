/*
 * Supplies dataspace objects to a dataspace control from a single DataspaceAdapter built around
 * the helper. CreateNewDataspace returns that same adapter on every call, while each
 * CreateNewDimension call creates a new DimensionAdapter attached to it.
 */
using QuaneRa.Executor.ListObjectModel;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    internal class SparklineDataspaceFactory : IDataspaceFactory
    {
        private readonly DataspaceAdapter _dataspaceAdapter;

        public SparklineDataspaceFactory(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
            _dataspaceAdapter = new DataspaceAdapter(dataspaceFillInfoHelper);
        }

        public DataspaceAdapter DataspaceAdapter
        {
            get
            {
                return _dataspaceAdapter;
            }
        }

        /// <summary>
        /// Repeated calls share one adapter and its state.
        /// </summary>
        public Dataspace CreateNewDataspace()
        {
            return DataspaceAdapter;
        }

        public Dimension CreateNewDimension()
        {
            return new DimensionAdapter(DataspaceAdapter);
        }
    }
}
