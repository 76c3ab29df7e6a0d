using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using QuateTo.Tools.Xml;

namespace EvroLix.SpreadsheetDialogs.Actions 
{
    /// <summary>
    /// Class defining a parameter whose value should be an integer.
    /// </summary>
    /// <remarks>
    /// This class does no range checking on the integer value.
    /// </remarks>
    public abstract class IntegerParameter:ActionParameter 
    {
        #region Private Member Variables
        /// <summary>
        /// No range is enforced here. Subclasses add their own limits and meanings for negative
        /// values.
        /// </summary>
        private int _integer;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the integer parameter.
        /// </summary>
        /// <param name="action">
        /// Parent action of the parameter
        /// </param>
        public IntegerParameter(IAction action):base(action)
        {
        }
        #endregion

        #region IActionParameter Members
        /// <summary>
        /// Get the value of the parameter as a string
        /// </summary>
        public override string Value 
        {
            // This uses the current culture's integer formatting.
            get { return _integer.ToString(); }
        }

        /// <summary>
        /// Integer type.
        /// </summary>
        public override ParameterTypes Type
        {
            get { return ParameterTypes.Integer; }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Get/Set the integer value.
        /// </summary>
        public virtual int Integer
        {
            get { return _integer; }
            // Virtual so that subclasses can normalise the stored value, for example SizeParameter
            // maps negatives to -1.
            set { _integer = value; }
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
            //There are no checks on the range of the integer value.

            //Instantiate the error list if needed, non-errors still need
            //errors to be returned, one of which may have a valid error
            if (errors == null)
            {
                // The list is created even when no errors are added, so callers always get a
                // non-null list back.
                errors = new List<ErrorInfo>();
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
        /// This method is implemented to produce the parameter element which
        /// contains the type of parameter and a value element holding the integer.
        /// </remarks>
        public override void WriteXml(QuateTo.Tools.Xml.XmlBuilder builder, bool fromInputs)
        {
            //Write the parameter type
            builder.BeginElement<ParameterTypes>(XmlText.This, XmlText.ParmType, Type);

                //Write the integer value
                builder.BeginElement<int>(XmlText.Value, _integer);
                // Closes the Value element. The next EndElement closes the parameter element, so
                // the order must match the BeginElement calls.
                builder.EndElement();

            builder.EndElement();
        }
        /// <summary>
        /// Read a serialized parameter from the xml reader provided and construct
        /// this integer parameter.
        /// </summary>
        /// <param name="loader">XmlLoader object to use to read the xml parameter.</param>
        /// <param name="fromInputs">True if we are reading from inputs, false if 
        /// reading from annotations</param>
        public override void ReadXml(QuateTo.Tools.Xml.XmlLoader loader, bool fromInputs)
        {
            // Only the Value element is read. The parameter element is expected to be already
            // consumed by the caller.
            loader.ReadElement<int>(XmlText.Value, out _integer);
        }
        #endregion
    }
}
