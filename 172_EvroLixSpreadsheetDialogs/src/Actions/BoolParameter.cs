/*
 * Provides a yes/no action parameter that appears as a two-entry combo box and is stored in XML as
 * a single boolean Value element. Subclasses give their name through SetName and a distinct
 * ParameterTypes through Type, and set their own default in the constructor; the base default is
 * false. Combo index 0 means yes and index 1 means no.
 */
using System;
using System.Collections.Generic;

using EltaNor.Common;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
    public abstract class BoolParameter : ActionParameter, IComboBoxParameter
    {
        private string _name;
        private bool _bool;
        /// <summary>
        /// Shared by every BoolParameter instance and built on the first ComboValues call, so the
        /// resource texts are read only once.
        /// </summary>
        private static List<ComboBoxData> _comboTexts;

        public BoolParameter(IAction action)
            : base(action)
        {
            _bool = false;
        }

        /// <summary>
        /// Name returns null until a subclass calls this.
        /// </summary>
        protected void SetName(string name)
        {
            _name = name;
        }

        public override string Name
        {
            get { return _name; }
        }

        public override string Value
        {
            get { return _bool ? Resources.Strings.TEXT_YES : Resources.Strings.TEXT_NO; }
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.Bool; }
        }


        public List<ComboBoxData> ComboValues()
        {
            if (_comboTexts == null)
            {
                _comboTexts = new List<ComboBoxData>(2);
                _comboTexts.Add(new ComboBoxData(Resources.Strings.TEXT_YES, 0));
                _comboTexts.Add(new ComboBoxData(Resources.Strings.TEXT_NO, 1));
            }
            return _comboTexts;
        }

        /// <summary>
        /// Maps true to index 0 and false to 1. The setter treats any index other than 0 as no, not
        /// just 1, so for example 5 sets Bool to false.
        /// </summary>
        public int ComboSelection
        {
            get
            {
                if (Bool)
                    return 0;
                else
                    return 1;
            }
            set
            {
                Bool = (value == 0);
            }
        }

        public bool Bool
        {
            get { return _bool; }
            set
            {
                _bool = value;
            }
        }

        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        { 
        }

        public override void WriteXml(XmlBuilder builder, bool fromInputs)
        {
            // The outer element is tagged with this.Type, so it records a subclass's override of
            // Type, with the boolean nested inside it as Value.
            builder.BeginElement(XmlText.This, XmlText.ParmType, this.Type);

            builder.BeginElement(XmlText.Value, _bool);
            builder.EndElement();

            builder.EndElement();
        }

        public override void ReadXml(XmlLoader loader, bool fromInputs)
        {
            // Only the nested Value element is read, and it goes straight into the field.
            loader.ReadElement<bool>(XmlText.Value, out _bool);
        }
    }

    public class ShowPrintSettingsParameter : BoolParameter
    { 
        
        public ShowPrintSettingsParameter(IAction action)
            : base(action)
        {
            //set default state to true
            Bool = true;
            SetName(Resources.Strings.ACTIONS_PARAMETER_NAME_SHOWPRINTSETTINGS);
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.ShowPrintSettings; }
        }
    }

    public class ShowScrollbarsParameter : BoolParameter
    {
        public ShowScrollbarsParameter(IAction action)
            : base(action)
        {
            //set default state to true
            Bool = true;
            SetName(Resources.Strings.ACTIONS_PARAMETER_NAME_SHOWSCROLLBARS);
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.ShowScrollbars; }
        }
    }
}
