/*
 * Event data naming the variable whose usage is being checked. It inherits Cancel from
 * CancelEventArgs, which a handler can set.
 */
namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class VariableUsageCheckEventArgs : System.ComponentModel.CancelEventArgs
    {
        private string _variableId;

        public VariableUsageCheckEventArgs(string variableId)
        {
            _variableId = variableId;
        }

        public string VariableId
        {
            get { return _variableId; }
        }
    }

}
