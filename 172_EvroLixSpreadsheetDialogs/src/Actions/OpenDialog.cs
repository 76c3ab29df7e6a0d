/*
 * Defines the OpenDialog action, a kind of Jump that reports its own action type and extends the
 * lists it inherits from Jump. It adds required settings for the dialog's title, position, size
 * and scrollbars, and forbids four more execution modes. Parameters and optional settings are
 * always allowed.
 */
#region Using directives
using System;
using System.Collections.Generic;
using EltaNor.Common;
#endregion

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// OpenDialog Action.
    /// </summary>
    internal class OpenDialog : Jump
    {
        #region Initialization
        /// <summary>
        /// Initializing.
        /// </summary>
        public OpenDialog(IApplicationConnection appConnection, ActionsList actionsList)
            :
            base(appConnection, actionsList)
        {    
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the type of action.
        /// </summary>
        public override ActionTypes Type
        {
            get
            {
                return ActionTypes.OpenDialog;
            }
        }

        public override List<ParameterTypes> RequiredSettings
        {
            get
            {
                // Takes Jump's required settings and appends the five dialog layout settings, so
                // callers get both sets.
                List<ParameterTypes> _settings = base.RequiredSettings;
                _settings.Add(ParameterTypes.DialogTitle);
                _settings.Add(ParameterTypes.Position);
                _settings.Add(ParameterTypes.Width);
                _settings.Add(ParameterTypes.Height);
                _settings.Add(ParameterTypes.ShowScrollbars);
                return _settings;
            }
        }

        /// <summary>
        /// Execution modes in which this action can not be used.
        /// </summary>
        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // Adds four modes to Jump's forbidden list: dialog cancel, selection change, cell
                // edit and printing.
                var modes = base.ForbiddenModes;
                modes.Add(ActionModes.DialogCancel);
                modes.Add(ActionModes.SelChange);
                modes.Add(ActionModes.CellEdited);
                modes.Add(ActionModes.WhenPrinted);

                return modes;
            }
        }

        /// <summary>
        /// Is parameters are allowed
        /// </summary>
        public override bool AllowParameters
        {
            // Always true, so every OpenDialog accepts parameters.
            get { return true; }
        }

        /// <summary>
        /// Is jump settings are allowed
        /// </summary>
        public override bool AllowOptSettings
        {
            // Always true, so optional jump settings are always accepted.
            get { return true; }
        }
        #endregion
    }
}
