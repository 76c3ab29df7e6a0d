/*
 * Describes the Bcc parameter of an action as a formula parameter. Its formula starts as
 * ActionParameter.EmptyFormulaCondition, its display name comes from the resource strings, and its
 * type is always EmailBcc.
 */
using System;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class EmailBccParameter : FormulaParameterBase
    {
        #region Constructors
        public EmailBccParameter(IAction action) : base(action) 
        {
            Formula = ActionParameter.EmptyFormulaCondition;
        }
        #endregion
        #region Properties
        public override string Name
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_PARAMETER_NAME_EMAILBCC; }
        }
        public override ParameterTypes Type
        {
            get { return ParameterTypes.EmailBcc; }
        }
        #endregion
    }
}
