using System;
using System.Collections.Generic;
using QuateTo.Tools.Xml;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    internal class CloseDialog : Action
    {
        #region Constructor

        /// <summary>
        /// Settings are added first and IsModified is cleared afterwards, so building the default
        /// settings does not mark a new action as modified.
        /// </summary>
        public CloseDialog(IApplicationConnection appConnection, ActionsList actionsList)
            : base(appConnection, actionsList)
        {
            Condition = DefaultCondition;
            foreach (IActionParameter parameter in GetDefaultSettings())
            {
                AddSetting(parameter);
            }

            IsModified = false;
        }

        #endregion // Constructor

        #region Public properties

        /// <summary>
        /// Returns the action type
        /// </summary>
        public override ActionTypes Type
        {
            get { return ActionTypes.CloseDialog; }
        }

        /// <summary>
        /// Gets the action's required settings
        /// </summary>
        public override List<ParameterTypes> RequiredSettings
        {
            get
            {
                // Extends the base list, so a close action also needs a dialog result setting on
                // top of the base requirements.
                List<ParameterTypes> settings = base.RequiredSettings;
                settings.Add(ParameterTypes.DialogResult);
                return settings;
            }
        }

        /// <summary>
        /// Gets the forbidden execution modes
        /// </summary>
        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // Adds to the base list the modes in which a dialog close is not allowed to run.
                List<ActionModes> forbidden = base.ForbiddenModes;
                forbidden.Add(ActionModes.Drag);
                forbidden.Add(ActionModes.OnReportLoaded);
                forbidden.Add(ActionModes.CellEdited);
                forbidden.Add(ActionModes.DialogOk);
                forbidden.Add(ActionModes.DialogCancel);
                forbidden.Add(ActionModes.WhenPrinted);
                return forbidden;
            }
        }

        /// <summary>
        /// Indicates whether the action suports parameters
        /// </summary>
        public override bool AllowParameters
        {
            get { return true; }
        }

        /// <summary>
        /// Indicates whether the action suports optional settings
        /// </summary>
        public override bool AllowOptSettings
        {
            get { return false; }
        }
        #endregion // Public properties

        #region Methods

        /// <summary>
        /// Returns a hashcode for this object
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares this object with the passed one
        /// </summary>
        /// <param name="obj">The compared object</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality adds only an exact type match to the base comparison, so a subclass
            // instance never equals a CloseDialog.
            if (!base.Equals(obj))
                return false;

            if (obj == null)
                return false;

            if (GetType() != obj.GetType())
                return false;

            return true;
        }

        /// <summary>
        /// Compares 2 objects
        /// </summary>
        /// <param name="left">The first instance</param>
        /// <param name="right">The second instance</param>
        /// <returns></returns>
        public static bool Equals(Jump left, Jump right)
        {
            // Two null references are equal; a null left side with a non-null right side is not.
            if (Object.ReferenceEquals(left, null))
                return Object.ReferenceEquals(right, null);

            return left.Equals(right);
        }
        #endregion // Methods
    }
}
