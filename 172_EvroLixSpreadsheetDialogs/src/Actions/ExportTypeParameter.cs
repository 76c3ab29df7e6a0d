/*
 * Holds the export format chosen for an action, offers it as a four-entry combo box and saves it
 * to XML. Changing the format also rewrites the action's FileExtensionParameter to the matching
 * extension. It does this only while that text is still one of the three predefined extensions, so
 * a custom extension typed by the user is left alone. GetErrorInfo reports an Undefined format as
 * an invalid value.
 */
using System;
using System.Collections.Generic;

using EltaNor.Common;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class ExportTypeParameter : ActionParameter, IComboBoxParameter
    {
        private ExportType _exportType;
        private static List<ComboBoxData> _comboExportTypes;

        public ExportTypeParameter(IAction action)
            : base(action)
        {
            //set default export type
            _exportType = ExportType.Undefined;
        }

        public override string Name
        {
            get { return Resources.Strings.ACTIONS_PARAMETER_NAME_EXPORTTYPE; }
        }

        public ExportType ExportType
        {
            get { return _exportType; }
            set
            {
                // Only a real change triggers the extension update, so assigning the same value
                // again leaves the extension untouched.
                if (_exportType != value)
                {
                    _exportType = value;
                    SetCorespondingFileExtension();
                }
            }
        }

        /// <summary>
        /// Example: if the current text matches PDF ignoring case and the format becomes Html, the
        /// text becomes HTML. If the text were a custom extension, nothing would change. Excel and
        /// ExcelPrintOut both map to XML.
        /// </summary>
        private void SetCorespondingFileExtension()
        {
            if (_exportType == ExportType.Undefined)
                return;

            // Returns early when the action has no file extension setting or the setting is of
            // another type, because the as cast then yields null.
            var fileExtensionParameter = Action.GetSetting(ParameterTypes.FileExtension)
                as FileExtensionParameter;

            if (fileExtensionParameter == null)
                return;

            if (!IsOneOfPredefinedFileExtension(fileExtensionParameter.Text))
                return;

            switch (_exportType)
            {
                default: return;
                case ExportType.Excel:
                case ExportType.ExcelPrintOut:
                    fileExtensionParameter.Text = FileExtensionParameter.XML;
                    return;
                case ExportType.Html:
                    fileExtensionParameter.Text = FileExtensionParameter.HTML;
                    return;
                case ExportType.Pdf:
                    fileExtensionParameter.Text = FileExtensionParameter.PDF;
                    return;
            }

        }

        private bool IsOneOfPredefinedFileExtension(string fileExtension)
        {
            if (string.Compare(fileExtension, FileExtensionParameter.HTML, true) == 0)
                return true;

            if (string.Compare(fileExtension, FileExtensionParameter.XML, true) == 0)
                return true;

            if (string.Compare(fileExtension, FileExtensionParameter.PDF, true) == 0)
                return true;

            return false;
        }

        public override string Value
        {
            // Returns null. The selected format is exposed through ExportType and ComboSelection
            // instead.
            get { return null; }
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.ExportType; }
        }

        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            // Creates the list when the caller passes null, so errors can be appended.
            if (errors == null)
                errors = new List<ErrorInfo>();

            if (_exportType == ExportType.Undefined)
                errors.Add(new ErrorInfo(
                    ValueErrorFlags.Name, Resources.Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
        }

        public List<ComboBoxData> ComboValues()
        {
            if (_comboExportTypes == null)
            {
                _comboExportTypes = new List<ComboBoxData>(3);
                //warning! order of these item is important.
                _comboExportTypes.Add(new ComboBoxData(Resources.Strings.ACTIONS_EXPORTTYPE_HTML, 0));
                _comboExportTypes.Add(new ComboBoxData(Resources.Strings.ACTIONS_EXPORTTYPE_PDF, 1));
                _comboExportTypes.Add(new ComboBoxData(Resources.Strings.ACTIONS_EXPORTTYPE_EXCEL, 2));
                _comboExportTypes.Add(new ComboBoxData(Resources.Strings.ACTIONS_EXPORTTYPE_EXCELPRINTOUT, 3));
            }
            return _comboExportTypes;
        }

        /// <summary>
        /// Combo index i corresponds to enum value i + 1, so the list order in ComboValues must
        /// follow the enum's numbering. For example, setting index 2 assigns (ExportType)3.
        /// Undefined is shown as index 0, the first entry, but the stored value stays Undefined
        /// until the setter runs.
        /// </summary>
        public int ComboSelection
        {
            get 
            {
                if (_exportType == ExportType.Undefined)
                    return 0;
                else
                    return ((int)_exportType) - 1; 
            }
            set { ExportType = (ExportType)(value + 1); }
        }

        public override void WriteXml(XmlBuilder builder, bool fromInputs)
        {
            builder.BeginElement(XmlText.This, XmlText.ParmType, this.Type);

            builder.BeginElement(XmlText.Value, _exportType);
            builder.EndElement();

            builder.EndElement();
        }

        public override void ReadXml(XmlLoader loader, bool fromInputs)
        {
            ExportType tmpValue;
            loader.ReadElement<ExportType>(XmlText.Value, out tmpValue);
            // Assigned through the property rather than the field, so a loaded format that differs
            // from the current one also updates the file extension.
            this.ExportType = tmpValue;
        }
    }
}
