/*
 * Configures a BatchPrint action. The constructor sets the default condition, adds every default
 * setting and then clears IsModified, so a freshly built action counts as unmodified. Its required
 * settings extend the base list with Folder and ShowPrintSettings. It cannot be used in the Drag,
 * Drop or WhenPrinted modes, and it takes optional settings but no parameters.
 */
using System.Collections.Generic;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Action that prints a report book (named by its command text) to a folder, optionally showing the print settings.
    /// </summary>
    public class BatchPrint : Action
    {
        public BatchPrint(EltaNor.Common.IApplicationConnection appConnection, ActionsList actionsList)
            : base(appConnection, actionsList)
        {
            this.Condition = Action.DefaultCondition;
            foreach (IActionParameter prm in this.GetDefaultSettings())
            {
                this.AddSetting(prm);
            }

            // IsModified is cleared only after the defaults are in place, so only later edits
            // count as modifications.
            this.IsModified = false;
        }

        public override ActionTypes Type
        {
            get { return ActionTypes.BatchPrint; }
        }

        public override List<ParameterTypes> RequiredSettings
        {
            get
            {
                // The result is the base list with Folder and then ShowPrintSettings appended, in
                // that order.
                List<ParameterTypes> ret = base.RequiredSettings;
                ret.Add(ParameterTypes.Folder);
                ret.Add(ParameterTypes.ShowPrintSettings);
                return ret;
            }
        }

        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // Three modes are added to whatever the base already forbids.
                List<ActionModes> ret = base.ForbiddenModes;
                ret.Add(ActionModes.Drag);
                ret.Add(ActionModes.Drop);
                ret.Add(ActionModes.WhenPrinted);
                return ret;
            }
        }

        public override bool AllowParameters
        {
            get { return false; }
        }

        public override bool AllowOptSettings
        {
            get { return true; }
        }
    }
}
