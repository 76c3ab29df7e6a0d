using System;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.FormulaEditor;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using EvroLix.ObjectModel;
using EvroLix.Forms;
using QuaneRaControls;
using EltaNor.Controls;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Actions;


using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Action setting that holds either a custom localized string or a value implied by the action
    /// type; ValidMember records which of these the setting currently uses.
    /// </summary>
    public class CommandTextParameter : ActionParameter
    {
        public CommandTextParameter(IAction action) : base(action)
        {
            this._name = Strings.ACTIONS_SETTING_COMMANDTEXT_NAME;

            this._validMember = this.DefaultValidMember;
        }

        #region Private Members

        private string _name;
        private IString _customText;
        private ValidMembers _validMember;

        #endregion

        #region Public Properties

        public override string Name
        {
            get { return this._name; }
        }

        /// <summary>
        /// The text shown depends on the active member; IString with no text, and any other member,
        /// fall back to SelectText.
        /// </summary>
        public override string Value
        {
            get
            {
                switch (this._validMember)
                {
                    case ValidMembers.IString:
                        if (this._customText != null)
                            return this._customText.LocalizedText;
                        break;

                    case ValidMembers.ActionType:
                        return global::EvroLix.SpreadsheetDialogs.Actions.Action.GetTypeString(this.Action.Type);
                }

                return ActionParameter.SelectText;
            }
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.CommandText; }
        }

        /// <summary>
        /// When the action changes, the current member may no longer be allowed for the new action
        /// type, so it is reset to that type's default.
        /// </summary>
        public override IAction Action
        {
            get { return base.Action; }
            set 
            {
                base.Action = value;
                if (!this.IsValidMember(this._validMember))
                    this._validMember = this.DefaultValidMember;
            }
        }

        /// <summary>
        /// The member a new setting starts with for each action type; any type not listed gives
        /// None, which GetErrorInfo reports as an error.
        /// </summary>
        private ValidMembers DefaultValidMember
        {
            get
            {
                switch (this.Action.Type)
                {
                    case ActionTypes.Jump:
                    case ActionTypes.OpenDialog:
                        return ValidMembers.IReport;

                    case ActionTypes.SetParameters: 
                    case ActionTypes.RecalcReport: 
                    case ActionTypes.SelectMember:
                    case ActionTypes.ExportReport:
                    case ActionTypes.CloseDialog:
                        return ValidMembers.ActionType;

                    case ActionTypes.BatchPrint:
                        return ValidMembers.BookName;
                }
                return ValidMembers.None;
            }
        }

        /// <summary>
        /// Setting a different text also switches the active member to IString and marks the
        /// setting as modified.
        /// </summary>
        public IString CustomText
        {
            get { return this._customText; }
            set
            {
                if (this._customText != value)
                {
                    this._validMember = ValidMembers.IString;

                    this._customText = value;

                    this.IsModified = true;
                }
            }
        }

        /// <summary>
        /// A member that the action type does not allow is stored as None instead of being
        /// rejected.
        /// </summary>
        public ValidMembers ValidMember
        {
            get { return this._validMember; }
            set
            {
                if (this.IsValidMember(value))
                    this._validMember = value;
                else
                    this._validMember = ValidMembers.None;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// IString is accepted for every action type; SelectMember also accepts ListName and
        /// BatchPrint also accepts BookName besides ActionType.
        /// </summary>
        private bool IsValidMember(ValidMembers member)
        {
            if (member == ValidMembers.IString) return true;

            switch (this.Action.Type)
            {
                case ActionTypes.Jump:
                case ActionTypes.OpenDialog:
                    return (member == ValidMembers.IReport);

                case ActionTypes.SetParameters:
                case ActionTypes.RecalcReport:
                case ActionTypes.ExportReport:
                case ActionTypes.CloseDialog:
                    return (member == ValidMembers.ActionType);

                case ActionTypes.SelectMember:
                    return (member == ValidMembers.ActionType ||
                        member == ValidMembers.ListName);

                case ActionTypes.BatchPrint:
                    return (member == ValidMembers.ActionType ||
                        member == ValidMembers.BookName);
            }

            return false;
        }

        /// <summary>
        /// A null list is created here, so callers may pass null; errors are appended to the list
        /// and never cleared.
        /// </summary>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            if (errors == null)
                errors = new List<ErrorInfo>();

            switch (this._validMember)
            { 
                case ValidMembers.IString:
                    if (this._customText == null)
                        errors.Add(new ErrorInfo(ValueErrorFlags.Value, Strings.ACTIONS_ERROR_STRING_NOTVALID));
                    break;

                case ValidMembers.None:
                    errors.Add(new ErrorInfo(ValueErrorFlags.Value, Strings.ACTIONS_ERROR_VALUE_NOTSET));
                    break;
            }
        }

        protected void SetName(string name)
        {
            this._name = name;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Writes the parameter element with the string ID as the value text, or an empty value
        /// when the member is not IString. An ID that the action cannot resolve is still written
        /// but adds a stack error.
        /// </summary>
        public override void WriteXml(XmlBuilder builder, bool fromInputs)
        {
            builder.BeginElement(ActionParameter.XmlText.This,
                ActionParameter.XmlText.ParmType, this.Type);

            string id = string.Empty;
            switch (this._validMember)
            {
                case ValidMembers.IString:
                    if (this._customText != null)
                        id = this._customText.ID.ToString();
                    else
                        id = string.Empty;
                    if (this.Action.FindCustomString(id) == null)
                        this.Action.AddStackError(Strings.ACTIONS_ERROR_XML_CUSTOMSTRING_NOTVALID);
                    break;
            }

            builder.BeginElement(ActionParameter.XmlText.Value, id);
            builder.AddAttribute(ActionParameter.XmlText.ValidMemberName,
                this._validMember);

            builder.EndElement(); //	Value
            builder.EndElement(); //	This
        }

        /// <summary>
        /// The member attribute is read first, because the ID is only needed when the member is
        /// IString.
        /// </summary>
        public override void ReadXml(XmlLoader loader, bool fromInputs)
        {
            loader.SelectElement(ActionParameter.XmlText.Value);

            loader.ReadAttribute(ActionParameter.XmlText.ValidMemberName,
                out this._validMember);

            loader.UnselectElement();

            if (this._validMember == ValidMembers.IString)
            {
                string id;
                // Going through CustomText sets IsModified, so the previous flag is saved and
                // restored; loading should not mark the setting as changed.
                bool ismodified = this.IsModified;

                loader.ReadElement(ActionParameter.XmlText.Value, out id);
                IString temp = this.Action.FindCustomString(id);

                if (temp != null)
                    this.CustomText = temp;
                else
                    this.Action.AddStackError(Strings.ACTIONS_ERROR_XML_CUSTOMSTRING_NOTVALID);

                this.IsModified = ismodified;
            }
        }

        #endregion

        #region Public Equals and GetHashCode Methods

        /// <summary>
        /// Gets the hash code for the instance.
        /// </summary>
        /// <returns>The hash code for the instance.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object instances are considered equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True, if both objects are considered equal; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(obj, null))
                return (object.ReferenceEquals(this, null));

            // If obj is not of correct type, return false.
            if (this.GetType() != obj.GetType())
                return false;

            // If properties are not equal, return false.
            CommandTextParameter other = (CommandTextParameter)obj;
            if (this._name != other._name)
                return false;
            // The custom text is compared by reference, not by its content.
            if (this._customText != other._customText)
                return false;
            if (this._validMember != other._validMember)
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether the specified object instances are considered equal.
        /// </summary>
        /// <param name="left">The object, shall be compared.</param>
        /// <param name="right">The object, shall be compared.</param>
        /// <returns>True, if both objects are considered equal; otherwise false.</returns>
        public static bool Equals(CommandTextParameter left, CommandTextParameter right)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(left, null))
                return (object.ReferenceEquals(left, right));

            return left.Equals(right);
        }
        #endregion
    }

    /// <summary>
    /// Same behaviour as CommandTextParameter, with a dialog-title name and type.
    /// </summary>
    public class DialogTitleParameter : CommandTextParameter
    {
        public DialogTitleParameter(IAction action) : base(action)
        {
            this.SetName(Strings.ACTIONS_PARAMETER_NAME_DIALOGTITLE);
        }

        #region Public Properties
        public override ParameterTypes Type
        {
            get { return ParameterTypes.DialogTitle; }
        }
        #endregion
    }
}
