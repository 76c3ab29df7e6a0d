using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using QuateTo.Tools.Xml;
using Torvodex.Olap.ObjectModel;
using EvroLix.ObjectModel;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Class for the elements output format parameter.
    /// </summary>
    public class ElementsOutputFormatParameter : ActionParameter
    {
        #region Private Data members
        private EOutputCellValue _outputValue;
        private string _customAttribValue;
        private string _userDefinedValue;

        ElementsDisplayFormats _displayFormats;
        string _lastCaption;
        #endregion

        /// <summary>
        /// Constructor of the ElementsOutputFormatParameter
        /// </summary>
        /// <param name="action">
        /// Parent action of the parameter
        /// </param>
        public ElementsOutputFormatParameter(IAction action)
            : base(action)
        {
            // The default output is the element ID, with no custom attribute or user formula.
            _outputValue = EOutputCellValue.eOCVUniqueName;
            _customAttribValue = null;
            _userDefinedValue = null;

            // This assumes the parent action is an Action. Any other IAction gives a null
            // reference here.
            _displayFormats = new ElementsDisplayFormats((action as Action).AppConnection);
            // Special format strings are disabled for this parameter's format list.
            _displayFormats.AllowSpecialFormatString = false;

            _lastCaption = null;
        }

        #region IActionParameter Members
        /// <summary>
        /// The name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                return Strings.ACTIONS_PARAMETER_NAME_ELEMENTSOUTPUTFORMAT;
            }
        }
        /// <summary>
        /// Value string for this output format.
        /// </summary>
        public override string Value
        {
            get
            {
                return Caption;
            }
        }

        /// <summary>
        /// Text output format options type.
        /// </summary>
        public override ParameterTypes Type
        {
            get
            {
                return ParameterTypes.ElementsOutputFormat;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Get/Set the output cell value.
        /// </summary>
        public EOutputCellValue OutputValue
        {
            get
            {
                return _outputValue;
            }
            set
            {
                _outputValue = value;
            }
        }

        /// <summary>
        /// Get/Set the custom attribute output format internal name.
        /// </summary>
        public string CustomAttribValue
        {
            get
            {
                return _customAttribValue;
            }
            set
            {
                _customAttribValue = value;
            }
        }

        /// <summary>
        /// Get/Set the user defined output format value.
        /// </summary>
        public string UserDefinedValue
        {
            get
            {
                return _userDefinedValue;
            }
            set
            {
                _userDefinedValue = value;
            }
        }

        /// <summary>
        /// Get the caption for the current selection.
        /// </summary>
        public string Caption
        {
            get
            {
                // A user-defined formula shows the caption from the assistant, falling back to the
                // raw formula after a reload.
                if (OutputValue == EOutputCellValue.UserDefinedFormula)
                {
                    if (_lastCaption != null)
                    {
                        return _lastCaption;
                    }
                    else
                    {
                        return _userDefinedValue;
                    }
                }

                int selection = ComboSelection;
                // Negative indexes skip the plain list caption. Attribute outputs then
                // fall back to the stored captions or names.
                if (selection >= 0)
                {
                    // The index comes from GetDisplayFormatIndex, so it points into the same
                    // StringList.
                    return _displayFormats.StringList[selection];
                }

                if (OutputValue == EOutputCellValue.eOCVCustomAttrib
                    || OutputValue == EOutputCellValue.TransitionalAttribute)
                {
                    if (_lastCaption != null)
                    {
                        return _lastCaption;
                    }
                    else
                    {
                        return _customAttribValue;
                    }
                }

                // Returns null when nothing matches. Value, which uses Caption, is null then too.
                return null;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Produce validation errors and/or warnings.
        /// </summary>
        /// <param name="errors">List of errors or warnings.  If null, the errors list is instantiated
        /// in this procedure, otherwise, new errors are added to the passed list.</param>
        /// <param name="fromInputs">True if the parameters are being retrieved from the
        /// configuration inputs list, false if the parameters are being retrieved from
        /// spreadsheet annotations.</param>
        /// <remarks>
        /// See the IAction interface documentation for the ValidateParameters method for more
        /// information on the validity rules that apply to this parameter.
        /// 
        /// Note: The errors list is instantiated here rather simply checking for a null
        /// list.  In case it is null at entry, it still needs to be set to null on return
        /// in case one of the caller's errors is non-null.  If the list is not null, then
        /// it is not changed.
        /// </remarks>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            //Instantiate the error list if needed, non-errors still need
            //errors to be returned, one of which may have a valid error
            if (errors == null)
            {
                errors = new List<ErrorInfo>();
            }

            //Check for value in range
            if (ComboSelection < 0)
            {
                // A negative index means the stored output value or attribute is not among the
                // current formats, for example an attribute that no longer exists.
                errors.Add(new ErrorInfo(ValueErrorFlags.Value, "Invalid output format selection."));
            }
        }

        #region Private
        /// <summary>
        /// Get the global list if the parameter-setting action has proper parameter.
        /// </summary>
        private Torvodex.Olap.ObjectModel.IList globalList
        {
            get
            {
                GlobalListParameter param = Action.GetSetting(ParameterTypes.GlobalList)
                    as GlobalListParameter;

                // The global list only exists when the action has a GlobalList parameter that
                // points at a context object.
                if (param != null && param.ContextObj != null)
                {
                    Torvodex.Olap.ObjectModel.IOlapSubSystem olap =
                        (Action as Action).AppConnection.OlapSubSystem;

                    // The list is looked up by the guid inside the context object ID.
                    return olap.Lists[param.ContextObj.ID.ID];
                }

                return null;
            }
        }

        private void UpdateDisplayFormats()
        {
            IList global = globalList;
            // A user-defined format is offered only when a global list is set.
            _displayFormats.AllowUserDefined = global != null;

            _displayFormats.Update(global);
        }
        #endregion

        /// <summary>
        /// Create the list of acceptable output format types, for display in a combo-box or list.
        /// </summary>
        /// <returns>The output format items with their index as user data.</returns>
        public List<ComboBoxData> ComboOutputTypes()
        {
            // Refreshed first so that the combo reflects the current global list. Item indexes are
            // then the same indexes ChangeComboSelection expects.
            UpdateDisplayFormats();

            List<ComboBoxData> types = new List<ComboBoxData>();
            int i = 0;
            foreach (string caption in _displayFormats.StringList)
            {
                types.Add(new ComboBoxData(caption, i));
                ++i;
            }

            return types;
        }

        /// <summary>
        /// Change settings to account for the new combo box selection.
        /// </summary>
        /// <param name="newSelection">New combo box selection value.</param>
        /// <param name="owner">Owner window of the assistant.</param>
        /// <returns>False if the user defined value assistant was cancelled, true otherwise.</returns>
        public bool ChangeComboSelection(int newSelection, IWin32Window owner)
        {
            // Cleared first so a stale caption never outlives a change of selection.
            _lastCaption = null;
            EOutputCellValue value = _displayFormats.GetOutputCellValue(newSelection);
            if (value == EOutputCellValue.UserDefinedFormula
                || value == EOutputCellValue.UserDefinedIndentFormula)
            {
                string caption;

                ActionsList actionsList = (Action as Action).ActionsList;
                EltaNor.Common.IContextObject contextObj = actionsList
                    .Source.ReportDefinitionContext.ContextObject;

                // The assistant edits _userDefinedValue by reference. On cancel, the method
                // returns before _outputValue changes.
                if (!_displayFormats.GetUserDefinedValue(actionsList.Engine, contextObj, ref _userDefinedValue,
                    out caption, owner, value == EOutputCellValue.UserDefinedIndentFormula,
                    new SpreadsheetParser(actionsList.EngineContext,
                    actionsList.CellRow, actionsList.CellColumn)))
                {
                    return false;
                }

                // The assistant's caption is kept for display, because the raw formula is not user
                // friendly.
                _lastCaption = caption;
            }
            else if (value == EOutputCellValue.eOCVCustomAttrib
                || value == EOutputCellValue.TransitionalAttribute)
            {
                _customAttribValue = _displayFormats.GetCustomAttribUniqueName(newSelection);
                // The display caption is taken from the list at the same index as the chosen
                // attribute.
                _lastCaption = _displayFormats.StringList[newSelection];
            }

            // This is only reached on success, so a cancelled assistant leaves the previous output
            // type in place.
            _outputValue = value;
            return true;
        }

        /// <summary>
        /// Get the combo selection.
        /// </summary>
        public int ComboSelection
        {
            get
            {
                return _displayFormats.GetDisplayFormatIndex(_outputValue, 
                    _customAttribValue, true, globalList);
            }
        }

        /// <summary>
        /// Write an xml representation of the parameter to the
        /// supplied XmlBuilder object.
        /// </summary>
        /// <param name="builder">XmlBuilder to use to build the xml.</param>
        /// <param name="fromInputs">True if parameters will be during a fetch from inputs, false for
        /// a fetch from annotations.</param>
        /// <remarks>
        /// This method is implemented to produce the output format xml element of the parameter with
        /// the option representation.
        /// </remarks>
        public override void WriteXml(QuateTo.Tools.Xml.XmlBuilder builder, bool fromInputs)
        {
            //Write the parameter type
            builder.BeginElement<ParameterTypes>(XmlText.This, XmlText.ParmType, Type);
            
                //Write the output cell values
                builder.AddElement<EOutputCellValue>(XmlText.Value, _outputValue);

                //Create the custom attribute element
                if (_outputValue == EOutputCellValue.eOCVCustomAttrib || _outputValue == EOutputCellValue.TransitionalAttribute)
                {
                    // The custom attribute is written only for attribute outputs. For other
                    // outputs any stale value is not saved.
                    builder.AddElement<string>(XmlText.CustomAttribValue, _customAttribValue);
                }

                //Create the user defined value element if it's not an emtpy string.
                if (!string.IsNullOrEmpty(_userDefinedValue) && !_userDefinedValue.Equals("="))
                {
                    builder.AddElement<string>(XmlText.UserDefinedValue, 
                        FormulaParameterBase.FormulaToRC(_userDefinedValue, Action as Action));
                }

            builder.EndElement();
        }
        /// <summary>
        /// Read a serialized parameter from the xml reader provided and construct
        /// this output format parameter.
        /// </summary>
        /// <param name="loader">XmlLoader object to use to read the xml parameter.</param>
        /// <param name="fromInputs">True if we are reading from inputs, false if 
        /// reading from annotations</param>
        /// <remarks>
        /// This method is implemented to read the saved output format option representation.
        /// </remarks>
        public override void ReadXml(QuateTo.Tools.Xml.XmlLoader loader, bool fromInputs)
        {
            //The xml is supposed to be positioned at the element with
            //the parameter element already processed.

            loader.ReadElement<EOutputCellValue>(XmlText.Value, out _outputValue);
            loader.ReadElement<string>(XmlText.CustomAttribValue, out _customAttribValue);
            // The attribute and formula elements are read even though WriteXml can omit them. The
            // loader must tolerate missing elements.
            loader.ReadElement<string>(XmlText.UserDefinedValue, out _userDefinedValue);

            // Mirrors WriteXml: only non-empty formulas other than "=" are converted back from RC
            // form.
            if (!string.IsNullOrEmpty(_userDefinedValue) && !_userDefinedValue.Equals("="))
            {
                _userDefinedValue = FormulaParameterBase.FormulaFromRC(_userDefinedValue, Action as Action);
            }
        }
        #endregion
    }

    /// <summary>
    /// To make Text/UserData pair in the combo box.
    /// </summary>
    public class ComboBoxData
    {
        #region Private Data Members
        string _text;
        object _userData;
        #endregion

        #region Public Properties
        /// <summary>
        /// Text in combo item.
        /// </summary>
        public string Text { get { return _text; } }
        /// <summary>
        /// User data in combo item.
        /// </summary>
        public object UserData { get { return _userData; } }
        #endregion

        #region Consturctor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="text">Text in combo item</param>
        /// <param name="userData">User data in combo item</param>
        public ComboBoxData(string text, object userData)
        {
            _text = text;
            // UserData holds the item's index in the format list, as set by ComboOutputTypes.
            _userData = userData;
        }
        #endregion

        #region Override
        /// <summary>
        /// Override the ToString() method so that the text in this object
        /// is returned when just this object is being displayed in
        /// the combo box list.
        /// </summary>
        /// <returns>The text of the combo item.</returns>
        public override string ToString()
        {
            return _text;
        }
        #endregion
    }
}
