/*
 * Describes the To parameter of an action as a formula parameter. Its formula starts as
 * ActionParameter.EmptyFormulaCondition, its display name comes from the resource strings, and its
 * type is always EmailTo.
 */
using System;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class EmailToParameter : FormulaParameterBase
    {
        #region Constructors
        public EmailToParameter(IAction action) : base(action) 
        {
            Formula = ActionParameter.EmptyFormulaCondition;
        }
        #endregion

        #region Properties
        public override string Name
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_PARAMETER_NAME_EMAILTO; }
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.EmailTo; }
        }
        #endregion
    }
}
