using EltaNor.ObjectModel.bridaLor;
using Torvodex.Olap.ObjectModel;

namespace EvroLix.Forms.ReportWizard
{
    /// <summary>
    /// What one row of the parameter tree holds: the report parameter, the value chosen in the
    /// browser (an alias, cube, hierarchy, member name or text) and the variable value to write.
    /// A child row's structure context is its parent row's chosen value.
    /// </summary>
    internal class ReportParameterNodeData
    {
        private readonly IReportParameter _reportParameter;
        private readonly ReportParameterNodeData _parent;

        public ReportParameterNodeData(IReportParameter reportParameter, ReportParameterNodeData parent)
        {
            _reportParameter = reportParameter;
            _parent = parent;
            NewVariableValue = string.Empty;
        }

        public IReportParameter ReportParameter
        {
            get { return _reportParameter; }
        }

        public object BrowserItem { get; set; }

        public IList List { get; set; }

        public string NewVariableValue { get; set; }

        public object StructureContext
        {
            get { return _parent == null ? null : _parent.BrowserItem; }
        }
    }
}
