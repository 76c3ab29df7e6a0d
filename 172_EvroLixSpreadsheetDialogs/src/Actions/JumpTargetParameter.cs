/*
 * Holds the jump target of an action, which is either a report identified by its unique name or a
 * formula. ValidMember records which one is active. The report setters switch to report mode and
 * blank the formula, while the formula setters switch to formula mode and drop the report name.
 * Value, validation, XML and equality all branch on that mode, and the report is looked up through
 * the owning action each time rather than kept as an object.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel;

using QuateTo.Tools.Xml;
using EltaNor.Common;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;


namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Parameter of type JumpTarget.
    /// </summary>
    public class JumpTargetParameter : ActionParameter
    {
        #region Private fields

        /// <summary>
        /// Unique name of the target report; null in formula mode or when no report was given.
        /// </summary>
        private string _reportTechnicalName;
        /// <summary>
        /// Nested formula parameter bound to the same action; it exists in both modes, so the
        /// report setters can clear it.
        /// </summary>
        private FormulaParameter _formula;
        /// <summary>
        /// Which of the report name and the formula is currently active.
        /// </summary>
        private ValidMembers _validMember;

        #endregion

        #region .ctor

        /// <summary>
        /// Starts in formula mode with no report name.
        /// </summary>
        public JumpTargetParameter(IAction action)
            : base(action)
        {
            this.Init(action, null);
        }

        /// <summary>
        /// Starts in report mode when report is not null, and in formula mode otherwise.
        /// </summary>
        public JumpTargetParameter(IAction action, IReportBase report)
            : base(action)
        {
            this.Init(action, report);
        }
        #endregion

        #region public properties

        public override string Name
        {
            get
            {
                return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_PARAMETER_NAME_TARGETREPORT;
            }
        }
        public override ParameterTypes Type
        {
            get
            {
                return ParameterTypes.JumpTarget;
            }
        }

        public override string Value
        {
            get
            {
                // In report mode returns the report's localized name, or an empty string when the
                // stored name no longer resolves; any other mode gives an empty string.
                switch (_validMember)
                {
                    case ValidMembers.Formula:
                        return this._formula.Formula;
                    case ValidMembers.IReport:
                        if (Report != null)
                        {
                            return Report.Name.LocalizedText;
                        }
                        return string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        public IReportBase Report
        {
            // Resolved through the action on every read, so it returns null once the name is no
            // longer found.
            get
            {
                return this.Action.FindReport(_reportTechnicalName);
            }
            // Compares unique names, not objects, so setting null while no name is stored changes
            // nothing and a parameter in formula mode stays in formula mode. Any real change
            // switches to report mode and sets the formula to an empty string.
            set
            {
                string techName = null;
                if (value != null)
                {
                    techName = value.UniqueName;
                }
                if (!object.Equals(_reportTechnicalName, techName))
                {
                    _validMember = ValidMembers.IReport;
                    _reportTechnicalName = techName;
                    _formula.Formula = string.Empty;
                    IsModified = true;
                }
            }
        }
        /// <summary>
        /// Same switching rules as Report, but takes the unique name directly without checking that
        /// it resolves.
        /// </summary>
        public string ReportUniqueName
        {
            get
            {
                return _reportTechnicalName;
            }
            set
            {
                if (!object.Equals(_reportTechnicalName, value))
                {
                    _validMember = ValidMembers.IReport;
                    _reportTechnicalName = value;
                    _formula.Formula = string.Empty;
                    IsModified = true;
                }
            }
        }



        public string FormulaRC
        {
            get
            {
                return _formula.FormulaRC;
            }
            // Compared in R1C1 form; a change switches to formula mode, drops the report name and
            // marks the parameter modified.
            set
            {
                if (this._formula.FormulaRC != value)
                {
                    this._validMember = ValidMembers.Formula;
                    this._formula.FormulaRC = value;
                    _reportTechnicalName = null;
                    IsModified = true;
                }
            }
        }

        public string Formula
        {
            get
            {
                return this._formula.Formula;
            }
            // Same rules as FormulaRC, but in current notation.
            set
            {
                if (this._formula.Formula != value)
                {
                    this._validMember = ValidMembers.Formula;
                    this._formula.Formula = value;
                    _reportTechnicalName = null;
                    IsModified = true;
                }
            }
        }

        public ValidMembers ValidMember
        {
            get
            {
                return _validMember;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// In formula mode, delegates to the nested formula parameter; in report mode, adds a Value
        /// error when the name does not resolve. The Name check afterwards uses the fixed resource
        /// name, so it adds an error only if that resource is empty or equals the select
        /// placeholder.
        /// </summary>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            if (errors == null)
            {
                errors = new List<ErrorInfo>();
            }
            IActionParameter param = null;
            switch (_validMember)
            {
                case ValidMembers.Formula:
                    param = this._formula;
                    break;
                case ValidMembers.IReport:
                    if (this.Report == null)
                    {
                        errors.Add(new ErrorInfo(ValueErrorFlags.Value, EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_REPORT_NOTVALID));
                    }
                    break;
                default:
                    param = null;
                    break;
            }
            if (param != null)
            {
                param.GetErrorInfo(ref errors, fromInputs);
            }

            if (string.IsNullOrEmpty(this.Name) || this.Name == ActionParameter.SelectText)
            {
                errors.Add(new ErrorInfo(ValueErrorFlags.Name, EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_PARAMETER_NAMENOTVALID));
            }


        }

        /// <summary>
        /// Writes a Parameter element of type JumpTarget with a Value child. The child's text is
        /// the report name or the R1C1 formula, and its Type attribute holds the mode. An
        /// unresolved report or an invalid formula is still written and recorded on the action's
        /// error stack; in any other mode the text is empty.
        /// </summary>
        public override void WriteXml(XmlBuilder builder, bool fromInputs)
        {
            builder.BeginElement<ParameterTypes>(ActionParameter.XmlText.This, ActionParameter.XmlText.ParmType, this.Type);

            string value = string.Empty;
            switch (this._validMember)
            {
                case ValidMembers.IReport:
                    // A null name is looked up as an empty string, so a report-mode parameter
                    // without a name still records an error.
                    if (_reportTechnicalName != null)
                    {
                        value = _reportTechnicalName;
                    }
                    else
                    {
                        value = string.Empty;
                    }

                    if (this.Action.FindReport(value) == null)
                    {
                        this.Action.AddStackError(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_REPORT_NOTVALID);
                    }
                    break;
                case ValidMembers.Formula:
                    value = this._formula.FormulaRC;
                    if (FormulaValidErrors.NoError != this.Action.IsFormulaValid(_formula.Formula, true))
                    {
                        this.Action.AddStackError(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_PARAMETER_FORMULA_NOTVALID);
                    }
                    break;
            }
            // The Value element stays open so the mode attribute lands on it; it is then closed,
            // followed by the Parameter element.
            builder.BeginElement<string>(ActionParameter.XmlText.Value, value);
            builder.AddAttribute<ValidMembers>(ActionParameter.XmlText.ValidMemberName, this._validMember);
            builder.EndElement();
            builder.EndElement();
        }

        public override void ReadXml(XmlLoader loader, bool fromInputs)
        {
            // The Value child is selected to read its Type attribute as the mode, because the
            // parent's Type attribute holds the parameter type; it is unselected again before its
            // text is read.
            loader.SelectElement(ActionParameter.XmlText.Value);
            loader.ReadAttribute<ValidMembers>(ActionParameter.XmlText.ValidMemberName, out this._validMember);
            loader.UnselectElement();
            string value;
            loader.ReadElement<string>(ActionParameter.XmlText.Value, out value);
            switch (_validMember)
            {
                case ValidMembers.IReport:
                    // An empty name leaves the stored report name as it was, for example one given
                    // to the constructor.
                    if (!string.IsNullOrEmpty(value))
                    {
                        this._reportTechnicalName = value;
                        if (this.Report == null)
                        {
                            this.Action.AddStackError(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_REPORT_NOTVALID);
                        }
                    }
                    break;
                case ValidMembers.Formula:
                    // Going through FormulaRC converts to current notation, clears the report name
                    // and marks the parameter modified when the formula differs.
                    this.FormulaRC = value;
                    if (FormulaValidErrors.NoError != this.Action.IsFormulaValid(this.Formula, true))
                    {
                        this.Action.AddStackError(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_PARAMETER_FORMULA_NOTVALID);
                    }
                    break;
            }

        }

        #endregion

        #region Object members

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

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

            JumpTargetParameter other = (JumpTargetParameter)obj;
            // Equality also requires the same report name (ordinal string comparison), matching
            // formulas unless this formula is not valid, and the same mode.
            if (_reportTechnicalName != other._reportTechnicalName)
            {
                return false;
            }

            if (!_formula.Equals(other._formula)
                && FormulaValidErrors.NoError == this.Action.IsFormulaValid(_formula.Formula, false))
            {
                return false;
            }

            if (_validMember != other._validMember)
            {
                return false;
            }
            return true;
        }

        public static bool Equals(JumpTargetParameter left, JumpTargetParameter right)
        {
            if (left == null)
            {
                return right == null;
            }
            return left.Equals(right);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Called by both constructors; the nested formula parameter shares the owning action for
        /// conversion and validation.
        /// </summary>
        private void Init(IAction action, IReportBase report)
        {
            this._formula = new FormulaParameter(action);
            // Whether a report is given picks the starting mode; a given report's unique name is
            // stored as the report name.
            this._validMember = report == null ? ValidMembers.Formula : ValidMembers.IReport;
            this._reportTechnicalName = report == null ? null : report.UniqueName;
        }
        #endregion
    }
}
