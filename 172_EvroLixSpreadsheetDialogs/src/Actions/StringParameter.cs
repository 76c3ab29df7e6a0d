/*
 * Holds a text-valued action parameter with a display name, checks it, and saves or loads its
 * value as XML. StringParameter starts its text at the inherited SelectText value, which
 * GetErrorInfo treats as not filled in. Subclasses supply the name through SetName, because only
 * the type and value go to and come from XML. FileExtensionParameter replaces the checks with a
 * file-name character test.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
    public abstract class StringParameter : ActionParameter
    {
        private string _text;
        private string _name;

        public StringParameter(IAction action)
            : base(action)
        {
            // Starting at SelectText makes a newly built parameter fail the checks until a real
            // value is set.
            _text = SelectText;
        }

        public override string Name
        {
            get { return _name; }
        }

        public override string Value
        {
            get { return _text; }
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.String; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        protected void SetName(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Appends to the list instead of replacing it, and creates the list if the caller passed
        /// null. An empty value and an empty name each add one entry, as does a value or name still
        /// equal to SelectText, so a blank parameter yields two entries.
        /// </summary>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            if (errors == null)
                errors = new List<ErrorInfo>();

            if (string.IsNullOrEmpty(_text) || _text == SelectText)
            {
                errors.Add(new ErrorInfo(ValueErrorFlags.Value, Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
            }

            if (string.IsNullOrEmpty(_name) || _name == SelectText)
            {
                errors.Add(new ErrorInfo(ValueErrorFlags.Name, Strings.ACTIONS_ERROR_PARAMETER_NAMENOTVALID));
            }
        }

        public override void WriteXml(XmlBuilder builder, bool fromInputs)
        {
            builder.BeginElement(XmlText.This, XmlText.ParmType, Type);
            builder.BeginElement(XmlText.Value, _text);
            builder.EndElement();
            builder.EndElement();
        }

        /// <summary>
        /// Only the value is restored here; the name and type come from the concrete class.
        /// </summary>
        public override void ReadXml(XmlLoader loader, bool fromInputs)
        {
            loader.ReadElement(XmlText.Value, out _text);
        }
    }

    public class FileExtensionParameter : StringParameter
    {
        internal static readonly string PDF = "pdf";
        internal static readonly string HTML = "mht";
        internal static readonly string XML = "xml";

        public FileExtensionParameter(IAction action)
            : base(action)
        {
            SetName(Strings.ACTIONS_PARAMETER_NAME_FILEEXTENSION);
            Text = "extension";
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.FileExtension; }
        }

        /// <summary>
        /// Does not call the base check, so the name is never tested and an empty extension passes.
        /// Only text containing a character from Path.GetInvalidFileNameChars, such as "p/df", adds
        /// a value error.
        /// </summary>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            if (errors == null)
                errors = new List<ErrorInfo>();

            if (!string.IsNullOrEmpty(Text))
            {
                var chars = Path.GetInvalidFileNameChars();
                if (Text.IndexOfAny(chars) >= 0)
                {
                    errors.Add(new ErrorInfo(ValueErrorFlags.Value, Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
                }
            }
        }
    }
}
