/*
 * Formula parameter for the selected member that starts from an empty-string formula.
 */
using System;
using EltaNor.Common;
using QuateTo.Tools.Xml;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class SelectedMemberParameter : FormulaParameterBase
    {
        #region Constructor

        public SelectedMemberParameter(IAction action)
            : base(action)
        {
            // Replacing the always-true default through Formula counts as a change, so a new
            // instance starts with IsModified true.
            this.Formula = EmptyFormulaCondition;
        }

        #endregion

        public override string Name
        {
            get
            {
                return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_PARAMETER_NAME_SELECTMEMBER;
            }
        }

        public override ParameterTypes Type
        {
            get
            {
                return ParameterTypes.SelectedMember;
            }
        }
    }
}
