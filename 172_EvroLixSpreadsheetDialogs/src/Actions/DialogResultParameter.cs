/*
 * Holds an action parameter that picks how a dialog closes, either OK or Cancel. It backs a combo
 * box and saves itself to XML. The combo index and the enum are kept one apart: index 0 matches
 * the enum member whose value is 1. Undefined is reported as an error by GetErrorInfo.
 */
using System.Xml;
using System.Collections.Generic;
using System;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
	public class DialogResultParameter : ActionParameter, IComboBoxParameter
	{
		/// <summary>
		/// New parameters start as Ok, so they pass validation until a caller sets Undefined.
		/// </summary>
		private CloseDialogResult _result ;

		public DialogResultParameter(IAction action)
			: base(action)
		{
			_result = CloseDialogResult.Ok ;
		}

		public override string Name
		{
			get { return Resources.Strings.ACTIONS_PARAMETER_NAME_DIALOGRESULT ; }
		}
		public CloseDialogResult Result 
		{
			get { return _result; }
			set { _result = value; }
		}
		
		// Interface
		public override string Value
		{
			// Has no string form; the choice lives only in Result and in the XML Value element.
			get { return null; }
		}
		public override ParameterTypes Type
		{
			get	{ return ParameterTypes.DialogResult ; }
		}
		public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
		{
			// Creates the list when the caller passes null, so errors can always be added to it.
			if (errors == null)
			{
				errors = new List<ErrorInfo>();
			}
			if (_result == CloseDialogResult.Undefined )
			{
				errors.Add( new ErrorInfo(
					ValueErrorFlags.Name,
					Resources.Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID ));
			}
		}

		/// <summary>
		/// Static, so every instance shares one list, built on the first ComboValues call.
		/// </summary>
		private static List<ComboBoxData> _comboDialogResult = null;

		public List<ComboBoxData> ComboValues()
		{
			if (_comboDialogResult == null)
			{
				_comboDialogResult = new List<ComboBoxData>(2);
				// The list order sets the combo index: 0 is OK and 1 is Cancel.
				_comboDialogResult.Add(new ComboBoxData(Resources.Strings.TEXT_OK, 0 ));
				_comboDialogResult.Add(new ComboBoxData(Resources.Strings.TEXT_CANCEL, 1 ));
			}
			return _comboDialogResult;
		}
		public int ComboSelection
		{
			get 
			{
				if (_result == CloseDialogResult.Undefined )
				{
					// Undefined has no combo entry of its own, so it shows as the first entry.
					return 0;
				}
				else
				{
					return (int)_result - 1;
				}
			}
			// Reverses the getter: selection 1 stores (CloseDialogResult)2, and selection 0 stores
			// the member whose value is 1.
			set { _result = (CloseDialogResult)value + 1 ; }
		}
		public override void WriteXml(QuateTo.Tools.Xml.XmlBuilder builder, bool fromInputs)
		{
			// Writes the parameter type on the outer element and the enum under a nested Value
			// element.
			builder.BeginElement(XmlText.This, XmlText.ParmType, this.Type);
			builder.BeginElement(XmlText.Value, this._result);
			builder.EndElement();
			builder.EndElement();
		}
		public override void ReadXml(QuateTo.Tools.Xml.XmlLoader loader, bool fromInputs)
		{
			// Reads only the nested Value element; the type on the outer element isn't read here.
			loader.ReadElement( XmlText.Value, out this._result);
		}
	}
}
