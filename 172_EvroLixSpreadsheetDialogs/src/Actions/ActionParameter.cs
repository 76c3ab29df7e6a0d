/*
 * Defines the common base for a single action setting or parameter. Subclasses supply the name,
 * value, validation and XML form, while this class holds the owning action and a modified flag.
 * CreateParameter maps a ParameterTypes value to a new concrete parameter bound to an action.
 * Deserialize reads one parameter element and either fills an action setting or adds an optional
 * parameter to the action. IsValid builds on the abstract GetErrorInfo, and the subclasses shown
 * start their Equals from the runtime type check made here.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using QuateTo.Tools.Xml;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Base class for parameters of an action.
    /// Note: this is not a collection of settings of an action,
    /// but a single setting.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "tmpfix", TypeName = "ActionParameter2")]
    public abstract class ActionParameter : IActionParameter
    {
        /// <summary>
        /// Element and attribute names used when writing and reading parameters as XML. ParmType,
        /// ValidMemberName and ContextObjType all resolve to the same name "Type", so the element
        /// they sit on tells them apart: the parameter element or its Value child.
        /// </summary>
        internal static class XmlText
        {
            internal static string This { get { return "Parameter"; } }
            internal static string Value { get { return "Value"; } }
            internal static string Target { get { return "Target"; } }
            internal static string ParmType { get { return "Type"; } }
            internal static string ValidMemberName { get { return "Type"; } }
            internal static string ContextObjType { get { return "Type"; } }
            internal static string ContextObj { get { return "Name"; } }
            internal static string CustomAttribValue { get { return "CustomAttribValue"; } }
            internal static string UserDefinedValue { get { return "UserDefinedValue"; } }
            internal static string FormulaParameter { get { return "FormulaParameter"; } }
            internal static string ContextObjParameter { get { return "ContextObjParameter"; } }
            internal static string RefreshType { get { return "RefreshType"; } }
            internal static string Range { get { return "Range"; } }
        }

        #region Private fields

        /// <summary>
        /// Owning action, which subclasses use for formula validation, report lookup and recording
        /// XML errors.
        /// </summary>
        private IAction _action;
        /// <summary>
        /// Set to true by subclasses only when a value really changes.
        /// </summary>
        private bool _isModified;
        #endregion

        /// <summary>
        /// Always-true formula that formula parameters start with.
        /// </summary>
        internal static string AlwaysFormulaCondition { get { return "=TRUE"; } }
        /// <summary>
        /// Formula yielding an empty string; SelectedMemberParameter starts with it instead of the
        /// always-true one.
        /// </summary>
        internal static string EmptyFormulaCondition { get { return "=\"\""; } }
        /// <summary>
        /// Localized placeholder of selection combos; JumpTargetParameter reports a parameter name
        /// equal to it as not valid.
        /// </summary>
        internal static string SelectText { get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_SELECT; } }

        #region properties

        public abstract string Name { get; }
        public abstract string Value { get; }

        /// <summary>
        /// Checking parameter validity
        /// </summary>
        public virtual bool IsValid
        {
            // Runs the subclass validation with fromInputs set to false into a fresh list, so the
            // result is true exactly when no error was added; a new list is allocated on every
            // read.
            get
            {
                List<ErrorInfo> errorList = new List<ErrorInfo>();
                this.GetErrorInfo(ref errorList, false);
                return errorList.Count == 0;
            }
        }
        /// <summary>
        /// Each concrete parameter shown overrides this with its own type; Undefined is also a type
        /// for which CreateParameter returns null.
        /// </summary>
        public virtual ParameterTypes Type
        {
            get
            {
                return ParameterTypes.Undefined;
            }
        }
        public virtual IAction Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }
        public bool IsModified
        {
            get
            {
                return _isModified;
            }
            set
            {
                _isModified = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Binds the parameter to its action and starts it unmodified; a subclass constructor that
        /// assigns a value through its own setters can set IsModified again afterwards.
        /// </summary>
        protected ActionParameter(IAction action)
        {
            _action = action;
            _isModified = false;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Appends this parameter's problems to errors; the implementations shown create the list
        /// when it is null and pass fromInputs on to nested parameters.
        /// </summary>
        public abstract void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs);
        /// <summary>
        /// The implementations shown still write content that is not valid and record the problem
        /// on the owning action's error stack instead of throwing.
        /// </summary>
        public abstract void WriteXml(XmlBuilder builder, bool fromInputs);
        public abstract void ReadXml(XmlLoader loader, bool fromInputs);

        /// <summary>
        /// Passes no report, so a JumpTarget parameter created here starts in formula mode.
        /// </summary>
        public static IActionParameter CreateParameter(ParameterTypes type, IAction actionOwner, ParameterLocations location)
        {
            return CreateParameter(type, actionOwner, null, location);
        }

        /// <summary>
        /// Passes the action's SourceReport, so a JumpTarget parameter created here targets that
        /// report when it is not null.
        /// </summary>
        public static IActionParameter CreateParameter(ParameterTypes type, IAction actionOwner)
        {
            return CreateParameter(type, actionOwner, actionOwner.SourceReport, ParameterLocations.Undefined);
        }
        public static IActionParameter CreateParameter(ParameterTypes type, IAction actionOwner, IReportBase report, ParameterLocations location)
        {
            IActionParameter result;

            // Maps each type to a new parameter bound to actionOwner, and only JumpTarget uses
            // report. Report, LazyUser, Undefined and any unlisted type yield null.
            switch (type)
            {
                case ParameterTypes.Report:
                    result = null;
                    break;
                case ParameterTypes.CommandText:
                    result = new CommandTextParameter(actionOwner);
                    break;
                case ParameterTypes.DialogTitle:
                    result = new DialogTitleParameter(actionOwner);
                    break;
                case ParameterTypes.JumpTarget:
                    result = new JumpTargetParameter(actionOwner, report);
                    break;
                case ParameterTypes.SelectedMember:
                    result = new SelectedMemberParameter(actionOwner);
                    break;
                case ParameterTypes.LazyUser:
                    result = null;
                    break;
                case ParameterTypes.Optional:
                    result = new OptionalParameter(actionOwner);
                    break;
                case ParameterTypes.GlobalList:
                    result = new GlobalListParameter(actionOwner);
                    break;
                case ParameterTypes.ActionResult:
                    result = new ActionResultParameter(actionOwner);
                    break;
                case ParameterTypes.Variable:
                    result = new VariableParameter(actionOwner);
                    break;
                case ParameterTypes.ExportType:
                    result = new ExportTypeParameter(actionOwner);
                    break;
                case ParameterTypes.DialogResult:
                    result = new DialogResultParameter(actionOwner);
                    break;
                case ParameterTypes.FileExtension:
                    result = new FileExtensionParameter(actionOwner);
                    break;
                case ParameterTypes.Folder:
                    result = new FolderParameter(actionOwner);
                    break;
                case ParameterTypes.ShowPrintSettings:
                    result = new ShowPrintSettingsParameter(actionOwner);
                    break;
                case ParameterTypes.ElementsOutputFormat:
                    result = new ElementsOutputFormatParameter(actionOwner);
                    break;
                case ParameterTypes.Width:
                    result = new WidthParameter(actionOwner);
                    break;
                case ParameterTypes.Height:
                    result = new HeightParameter(actionOwner);
                    break;
                case ParameterTypes.Position:
                    result = new PositionParameter(actionOwner);
                    break;
                case ParameterTypes.ShowScrollbars:
                    result = new ShowScrollbarsParameter(actionOwner);
                    break;
                case ParameterTypes.EmailTo:
                    result = new EmailToParameter(actionOwner);
                    break;
                case ParameterTypes.EmailCc:
                    result = new EmailCcParameter(actionOwner);
                    break;
                case ParameterTypes.EmailBcc:
                    result = new EmailBccParameter(actionOwner);
                    break;
                case ParameterTypes.ExportDirectory:
                    result = new ExportDirectoryParameter(actionOwner);
                    break;

                case ParameterTypes.Undefined:
                default:
                    result = null;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reads the Type attribute of the current element, then dispatches on isSetting. For a
        /// setting, Optional and RefreshType create a new OptionalParameter that is added to the
        /// action. Any other setting type is read into the action's existing setting of that type,
        /// and the element is skipped when the action has none. For a parameter, the element is
        /// always read as an OptionalParameter and appended, whatever its Type.
        /// </summary>
        public static void Deserialize(IAction action, bool isSetting, XmlLoader loader)
        {
            ParameterTypes type;
            loader.ReadAttribute<ParameterTypes>(ActionParameter.XmlText.ParmType, out type);

            if (isSetting)
            {
                if (type == ParameterTypes.Optional || type == ParameterTypes.RefreshType)
                {
                    var optpar = new OptionalParameter(action);

                    if (type == ParameterTypes.RefreshType)
                    {
                        // RefreshType is kept as an optional parameter whose input is Refresh, set
                        // before ReadXml runs.
                        optpar.OptInput = OptionalInput.Refresh;
                    }
                    optpar.ReadXml(loader, isSetting);
                    action.AddSetting(optpar);
                    return;
                }

                var actSetting = action.GetSetting(type);
                if (actSetting == null)
                {
                    return;
                }
                actSetting.ReadXml(loader, isSetting);
            }
            else 
            {
                var parameter = new OptionalParameter(action);

                parameter.ReadXml(loader, isSetting);
                action.AddParameter(parameter);
            }
        }
        #endregion

        #region Object members

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two parameters are equal here whenever they have the same runtime type; values are
        /// compared only in subclass overrides.
        /// </summary>
        public override bool Equals(object obj)
        {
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

        /// <summary>
        /// A null left equals only a null right; otherwise the virtual Equals decides, so subclass
        /// comparisons apply.
        /// </summary>
        public static bool Equals(ActionParameter left, ActionParameter right)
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
