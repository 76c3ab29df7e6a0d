/*
 * Defines the action that delivers a report book, built on the shared Action base. The constructor
 * loads the default condition and default settings and then marks the new action as unmodified.
 * RequiredSettings adds the e-mail To, Cc and Bcc recipients and an export directory to the base
 * requirements. ForbiddenModes adds hyperlink, popup, drag-and-drop, cell edit, report load,
 * button click, selection change, chart and dialog OK/Cancel triggers, so the action is blocked in
 * all of these. It also turns off parameter checks and turns on optional settings.
 */
using System;
using System.Collections.Generic;


namespace EvroLix.SpreadsheetDialogs.Actions
{
    class DeliverReportBook : Action
    {
        public DeliverReportBook(EltaNor.Common.IApplicationConnection appConnection, ActionsList actionsList)
            : base(appConnection, actionsList)
        {
            //
            // Set default values.
            //
            this.Condition = Action.DefaultCondition ;
            // Each default setting is added one by one through AddSetting, so it goes through the
            // same path as a setting added later.
            System.Collections.ObjectModel.ReadOnlyCollection<IActionParameter> params1 = this.GetDefaultSettings();
            foreach (IActionParameter prm in params1)
            {
                this.AddSetting(prm);
            }

            // Cleared last, so an action that holds only its defaults starts out unmodified, even
            // though settings were just added to it.
            this.IsModified = false;
        }

        // Interface
        public override ActionTypes Type
        {
            get { return ActionTypes.DeliverReportBook; }
        }
        public override List<ParameterTypes> RequiredSettings
        {
            get 
            { 
                // Adds to whatever list the base property returns, so the base requirements come
                // first and these four follow.
                List<ParameterTypes> ret = base.RequiredSettings; 
                ret.Add(ParameterTypes.EmailTo);
                ret.Add(ParameterTypes.EmailCc);
                ret.Add(ParameterTypes.EmailBcc);
                ret.Add(ParameterTypes.ExportDirectory);
                return ret;
            }
        }
        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // Same extension pattern as RequiredSettings: the base forbidden modes are kept
                // and the interactive triggers listed below are added to them.
                List<ActionModes> ret = base.ForbiddenModes;
                ret.Add(ActionModes.Hyperlink);
                ret.Add(ActionModes.HyperlinkLPopup);
                ret.Add(ActionModes.HyperlinkRPopup);
                ret.Add(ActionModes.RPopup);
                ret.Add(ActionModes.Drag);
                ret.Add(ActionModes.Drop);
                ret.Add(ActionModes.CellEdited);
                ret.Add(ActionModes.OnReportLoaded);
                ret.Add(ActionModes.ButtonClick);
                ret.Add(ActionModes.SelChange);
                ret.Add(ActionModes.Chart);
                ret.Add(ActionModes.DialogOk);
                ret.Add(ActionModes.DialogCancel);
                return ret;
            }
        }
        /// <summary>
        /// Indicates if external library functions can be called to see
        /// if the current action is valid. This is required because some
        /// libraries don't want to allow this. They give warnings about
        /// recursive action handling scenarios.
        /// </summary>
        public override bool AllowParameters
        {
            get { return false; }
        }
        public override bool AllowOptSettings
        {
            // Unlike AllowParameters, optional settings stay enabled for this action.
            get { return true; }
        }
    }
}
