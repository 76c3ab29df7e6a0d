using System;
using System.Collections.Generic;
using QuateTo.Tools.Xml;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Encapsulates the target's position during a jump to action
    /// </summary>
    public class PositionParameter : ActionParameter, IComboBoxParameter
    {
        #region Constructors
        /// <summary>
        /// Creates a new instance of <see cref="PositionParameter"/>
        /// </summary>
        /// <param name="action">The action containing this instance</param>
        public PositionParameter(IAction action)
            : base(action)
        {
            // Starts on Center so a freshly created parameter passes GetErrorInfo.
            _position = Position.Center;
        }
        #endregion // Constructors

        #region Public properties
        /// <summary>
        /// Returns the parameter name
        /// </summary>
        public override string Name
        {
            get { return Strings.ACTIONS_PARAMETER_NAME_POSITION; }
        }

        /// <summary>
        /// Gets ot sets the position
        /// </summary>
        public Position Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        /// <summary>
        /// Gets the parameter's value
        /// </summary>
        public override string Value
        {
            // The position travels through Position and the XML value element, not as a string
            // value.
            get { return null; }
        }

        /// <summary>
        /// Returns the parameter type
        /// </summary>
        public override ParameterTypes Type
        {
            get { return ParameterTypes.Position; }
        }
        #endregion // Public properties

        #region Public methods
        /// <summary>
        /// Gets any error information associated with this parameter.
        /// </summary>
        /// <param name="errors">The list describing the error information.</param>
        /// <param name="fromInputs"> true = fromInputs false= getFromOutputs </param>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            if (errors == null)
                errors = new List<ErrorInfo>();

            // An unset position counts as invalid, so a parameter never assigned a position
            // reports a value error.
            if (_position == default(Position))
            {
                errors.Add(new ErrorInfo(ValueErrorFlags.Name, Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
            }
        }
        /// <summary>
        /// Returns the combobox values.
        /// </summary>
        /// <returns></returns>
        public List<ComboBoxData> ComboValues()
        {
            // The list is static and built once, so every instance shares the same two entries;
            // combo index 0 is Center and 1 is next to the opening object.
            if (_comboValues == null)
            {
                _comboValues = new List<ComboBoxData>(3);
                _comboValues.Add(new ComboBoxData(Strings.ACTIONS_POSITION_CENTER, 0));
                _comboValues.Add(new ComboBoxData(Strings.ACTIONS_POSITION_NEXTTOOPENINGOBJECT, 1));
            }
            return _comboValues;
        }
        /// <summary>
        /// Selects a combobox item.
        /// </summary>
        public int ComboSelection
        {
            // Combo indexes are one below the enum values, so the enum's default value has no
            // combo entry and shows as the first item.
            get
            {
                if (_position == default(Position))
                    return 0;
                return (int)_position - 1;
            }
            set
            {
                // Index 0 stores the value one above the enum default; index 1 stores the value
                // two above it.
                _position = ((Position)value + 1);
            }
        }
        #endregion // Public methods

        #region Xml
        /// <summary>
        /// Writes the current object to XML
        /// </summary>
        /// <param name="builder">The XmlBuilder</param>
        /// <param name="fromInputs"> true = fromInputs false= getFromOutputs </param>
        public override void WriteXml(XmlBuilder builder, bool fromInputs)
        {
            builder.BeginElement(XmlText.This, XmlText.ParmType, this.Type);
            builder.BeginElement(XmlText.Value, _position);
            builder.EndElement();
            builder.EndElement();
        }

        /// <summary>
        /// Reads the current object from XML
        /// </summary>
        /// <param name="loader">The XmlLoader</param>
        /// <param name="fromInputs"> true = fromInputs false= getFromOutputs </param>
        public override void ReadXml(XmlLoader loader, bool fromInputs)
        {
            // Reads only the value element; the parameter type written by WriteXml is expected to
            // be handled by the caller.
            loader.ReadElement(XmlText.Value, out _position);
        }
        #endregion // Xml

        #region Private fields
        private Position _position;
        static List<ComboBoxData> _comboValues;
        #endregion // Private fields
    }
}
