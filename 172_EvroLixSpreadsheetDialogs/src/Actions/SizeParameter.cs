using System;
using System.Collections.Generic;

using QuateTo.ObjectModel;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.Actions 
{
    /// <summary>
    /// Class for the graphics size parameter.
    /// </summary>
    public abstract class SizeParameter:IntegerParameter
    {
        /// <summary>
        /// Minimum allowable image size when size specified.
        /// </summary>
        protected int minimum = Int32.MinValue;
        /// <summary>
        /// Maximum allowable image size when size specified.
        /// </summary>
        protected int maximum = Int32.MaxValue;

        /// <summary>
        /// Constructor of the size parameter.
        /// </summary>
        /// <param name="action">
        /// Parent action of the size parameter
        /// </param>
        public SizeParameter(IAction action):base(action)
        {
        }

        #region IActionParameter Members
        /// <summary>
        /// Get the value of the parameter, if it is -1, technically we want width exclusively
        /// specified and it will be adjusted automatically.  This is known as the value 'Automatic'
        /// to the user and therefore that value is returned, otherwise the parameter value is
        /// its string representation.
        /// </summary>
        public override String Value
        {
            get
            {
                // Any negative stored value means Automatic. The setter normalises negatives to
                // -1.
                if (Integer < 0)
                {
                    return Strings.ACTIONS_PARAMETER_VALUE_AUTOMATIC;
                }
                else
                {
                    return base.Value;
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Setter for the integer value, negative values are stored as -1 (automatic).
        /// </summary>
        public override int Integer 
        {
            // Every negative input is stored as -1. For example, -5 becomes -1, shown as
            // Automatic, and is never range-checked.
            set { base.Integer = (value < 0? -1: value); }
        }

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
        /// 
        /// Note: this is the base class overriding method which is implemented to instantiate
        /// the error list if needed in addition to the checks defined here.
        /// </remarks>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            //Instantiate the error list if needed, non-errors still need
            //errors to be returned, one of which may have a valid error
            if (errors == null)
            {
                // Created before the checks so that errors.Add below never meets a null list.
                errors = new List<ErrorInfo>();
            }

            //Check for value in range
            if (Integer >= 0)
            {
                // Only explicit sizes are checked against the subclass limits. With the default
                // Int32 bounds, nothing is ever out of range.
                if (Integer < minimum || Integer > maximum)
                {
                    errors.Add(new ErrorInfo(ValueErrorFlags.Value,
                        String.Format(Strings.ACTIONS_ERROR_VALUEOUTOFRANGE,
                        minimum, maximum)));
                }
            }
        }
        #endregion
    }
}
