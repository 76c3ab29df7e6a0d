/*
 * Configures an ExportReport action the same way as the other actions: default condition, all
 * default settings added, then IsModified cleared. It requires ExportType, FileExtension and
 * Folder on top of the base settings. It is forbidden in the Drag, Drop and WhenPrinted modes, and
 * it allows optional settings but not parameters.
 */
using System.Collections.Generic;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Action that exports the report in the chosen format (type and file extension) to a folder.
    /// </summary>
    public class ExportReport : Action
    {
        public ExportReport(EltaNor.Common.IApplicationConnection appConnection, ActionsList actionsList)
            : base(appConnection, actionsList)
        {
            this.Condition = Action.DefaultCondition;
            foreach (IActionParameter prm in this.GetDefaultSettings())
            {
                this.AddSetting(prm);
            }

            // IsModified is cleared after the defaults are added, so a new action starts
            // unmodified.
            this.IsModified = false;
        }

        public override ActionTypes Type
        {
            get { return ActionTypes.ExportReport; }
        }

        public override List<ParameterTypes> RequiredSettings
        {
            get
            {
                // Three entries are appended to the base list in this order: ExportType,
                // FileExtension, Folder.
                List<ParameterTypes> ret = base.RequiredSettings;
                ret.Add(ParameterTypes.ExportType);
                ret.Add(ParameterTypes.FileExtension);
                ret.Add(ParameterTypes.Folder);
                return ret;
            }
        }

        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // These are the same three forbidden modes as BatchPrint, on top of the base list.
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
