/*
 * Defines the action that changes a selected axis member. On top of the base settings, it requires
 * GlobalList, SelectedMember, ActionResult and ElementsOutputFormat settings. It also forbids
 * eight trigger modes and accepts both parameters and optional settings. The axis it works on is
 * held in a GlobalList setting, which ContextObj reads, creating it on demand, and replaces.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Selected axis member modification
    /// </summary>
    public class SelectMember : Action
    {
        #region .ctor
        /// <summary>
        /// Adds the default settings after setting the condition, then clears IsModified so a
        /// freshly built action does not count as changed by its own setup.
        /// </summary>
        public SelectMember(IApplicationConnection appConnection, ActionsList actionsList)
            : base(appConnection, actionsList)
        {
            Condition = Action.DefaultCondition;
            ReadOnlyCollection<IActionParameter> parameters = GetDefaultSettings();
            foreach (IActionParameter par in parameters)
            {
                this.AddSetting(par);
            }
            this.IsModified = false;
        }
        #endregion

        #region properties
        public override ActionTypes Type
        {
            get
            {
                return ActionTypes.SelectMember;
            }
        }
        /// <summary>
        /// Gets the parameter types required by this type of action
        /// </summary>
        public override System.Collections.Generic.List<ParameterTypes> RequiredSettings
        {
            get
            {
                // Extends the list returned by the base class with the four settings this action
                // needs.
                List<ParameterTypes> par = base.RequiredSettings;
                par.Add(ParameterTypes.GlobalList);
                par.Add(ParameterTypes.SelectedMember);
                par.Add(ParameterTypes.ActionResult);
                par.Add(ParameterTypes.ElementsOutputFormat);
                return par;
            }
        }
        /// <summary>
        /// Gets the action modes not allowed for this type of action
        /// </summary>
        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // Adds drag, drop, cell edit, report load, selection change, both dialog results
                // and printing to the base forbidden modes.
                List<ActionModes> mode = base.ForbiddenModes;
                mode.Add(ActionModes.Drag);
                mode.Add(ActionModes.Drop);
                mode.Add(ActionModes.CellEdited);
                mode.Add(ActionModes.OnReportLoaded);
                mode.Add(ActionModes.SelChange);
                mode.Add(ActionModes.DialogOk);
                mode.Add(ActionModes.DialogCancel);
                mode.Add(ActionModes.WhenPrinted);
                return mode;
            }
        }
        /// <summary>
        /// Defines if the action type takes into account the action parameters list
        /// </summary>
        public override bool AllowParameters
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Defines if the action type takes into account the action settings list
        /// </summary>
        public override bool AllowOptSettings
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Context object of the GlobalList setting; the getter creates and adds a GlobalList
        /// setting when none exists, so reading it can change the action's settings.
        /// </summary>
        private IContextObject ContextObj
        {
            get
            {
                GlobalListParameter par = GetSetting(ParameterTypes.GlobalList) as GlobalListParameter;
                if (par == null)
                {
                    par = ActionParameter.CreateParameter(ParameterTypes.GlobalList, this) as GlobalListParameter;
                    AddSetting(par);
                }
                return par.ContextObj;
            }
            set
            {
                // Only axis context objects are accepted, and others are ignored without error; an
                // accepted one goes into a new GlobalList setting passed to AddSetting with true.
                if (value.Type != ContextObjectType.Axis)
                {
                    return;
                }
                GlobalListParameter par = ActionParameter.CreateParameter(ParameterTypes.GlobalList, this) as GlobalListParameter;
                par.ContextObj = value;
                AddSetting(par, true);
            }
        }
        #endregion

        #region Object members

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Adds no comparison of its own beyond base.Equals and the runtime type check.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            if (obj == null)
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            return true;
        }

        public static bool Equals(SelectMember left, SelectMember right)
        {
            if (left == null)
            {
                return right == null;
            }
            return left.Equals(right);
        }
        #endregion
    }
}
