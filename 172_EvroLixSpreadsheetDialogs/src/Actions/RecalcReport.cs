/*
 * Defines the action that recalculates a report and holds a reference to the report it targets.
 * Both constructors take the default settings, restrict each command-text parameter to report
 * members, add each parameter as a setting, and then set IsModified to false. The first
 * constructor targets the base SourceReport, and the second targets a report passed in by the
 * caller. Drag, report-loaded and when-printed modes are forbidden, parameters are allowed and
 * optional settings are not.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class RecalcReport : Action
    {
        IReportBase _report;

        /// <summary>
        /// Creates a default action that updates the source report
        /// </summary>
        public RecalcReport(IApplicationConnection appConnection, ActionsList actionsList)
            : base(appConnection, actionsList)
        {
            _report = SourceReport;

            // If a CommandText-typed parameter is not a CommandTextParameter, the constructor
            // returns at once, so the defaults after it are not added and IsModified is not reset.
            foreach (IActionParameter parameter in GetDefaultSettings())
            {
                if (parameter.Type == ParameterTypes.CommandText)
                {
                    CommandTextParameter textParam = parameter as CommandTextParameter;
                    if (textParam == null)
                        return;

                    textParam.ValidMember = ValidMembers.IReport;
                }

                AddSetting(parameter);
            }

            IsModified = false;
        }

        /// <summary>
        /// Creates a default action that updates a report and stores a reference to the
        /// underlying report object
        /// </summary>
        /// <param name="report">must not be null</param>
        public RecalcReport(IApplicationConnection appConnection, ActionsList actionsList, IReportBase report)
            : base(appConnection, actionsList)
        {
            _report = report;

            foreach (IActionParameter parameter in GetDefaultSettings())
            {
                if (parameter.Type == ParameterTypes.CommandText)
                {
                    CommandTextParameter textParam = parameter as CommandTextParameter;
                    if (textParam == null)
                        return;

                    textParam.ValidMember = ValidMembers.IReport;
                }

                AddSetting(parameter);
            }
            IsModified = false;
        }

        public override ActionTypes Type
        {
            get { return ActionTypes.RecalcReport; }
        }

        public override List<ParameterTypes> RequiredSettings
        {
            get
            {
                // No settings are required beyond those of the base class.
                List<ParameterTypes> retVal = base.RequiredSettings;
                return retVal;
            }
        }

        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // Takes the base list and adds the three modes this action cannot run in.
                List<ActionModes> retVal = base.ForbiddenModes;
                retVal.Add(ActionModes.Drag);
                retVal.Add(ActionModes.OnReportLoaded);
                retVal.Add(ActionModes.WhenPrinted);
                return retVal;
            }
        }


        public override bool AllowParameters
        {
            get
            {
                return true;
            }
        }

        public override bool AllowOptSettings
        {
            // Optional Parameters no longer supported.
            get { return false; }
        }

        public IReportBase Report
        {
            get { return _report; }
        }

        #region Methods Overriden
        /// <summary>
        /// The hash comes from the base alone, which stays consistent with Equals, since objects
        /// equal here must also be equal by base.Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Objects are equal only when the base comparison holds, the runtime types match, and
            // the target reports are equal by the report's own Equals.
            if (!base.Equals(obj))
                return false;

            if (obj == null)
                return false;

            if(this.GetType() != obj.GetType()) 
                return false;

            RecalcReport right = (RecalcReport)obj;

            if (!_report.Equals(right._report)) return false;

            return true;
        }

        /// <summary>
        /// A null-aware comparison of two optional parameters: two nulls are equal, and a null left
        /// side equals only a null right side.
        /// </summary>
        public static bool Equals(OptionalParameter left, OptionalParameter right)
        {
            if (left == null)
                return right == null;

            return left.Equals(right);
        }

        #endregion
    }
}
