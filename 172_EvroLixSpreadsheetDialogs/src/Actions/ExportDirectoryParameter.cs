/*
 * Describes the export directory parameter of an action as a formula parameter. Its formula starts
 * as ActionParameter.EmptyFormulaCondition, its display name comes from the resource strings, and
 * its type is always ExportDirectory.
 */
using System;
namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class ExportDirectoryParameter : FormulaParameterBase
    {
        #region Constructors
        public ExportDirectoryParameter(IAction action) : base(action) 
        {
            Formula = ActionParameter.EmptyFormulaCondition;
        }
        #endregion
        #region Properties
        public override string Name
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_PARAMETER_NAME_EXPORTDIRECTORY; }
        }
        public override ParameterTypes Type
        {
            get { return ParameterTypes.ExportDirectory; }
        }
        #endregion
    }
}
