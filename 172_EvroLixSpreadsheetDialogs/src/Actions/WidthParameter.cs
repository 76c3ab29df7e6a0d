using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using QuateTo.Tools.Xml;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.Actions 
{
    /// <summary>
    /// Class for the graphics width parameter.
    /// </summary>
    public class WidthParameter:SizeParameter
    {
        /// <summary>
        /// Constructor of the WidthParameter
        /// </summary>
        /// <param name="action">
        /// Parent action of the width parameter
        /// </param>
        public WidthParameter(IAction action):base(action)
        {
            // Explicit widths must lie between 150 and 1200. The default is -1, meaning Automatic.
            minimum = 150;
            maximum = 1200;
            Integer = -1;
        }

        #region IActionParameter Members
        /// <summary>
        /// The name of this parameter.
        /// </summary>
        public override string Name
        {
            get 
            {
                return Strings.ACTIONS_PARAMETER_NAME_WIDTH;
            }
        }
        /// <summary>
        /// WidthParameter
        /// </summary>
        public override ParameterTypes Type
        {
            get
            {
                return ParameterTypes.Width;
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
            //The base class level method check the value of the width for the valid range.
            base.GetErrorInfo(ref errors, fromInputs);

            //Get the height setting
            HeightParameter height = Action.GetSetting(ParameterTypes.Height) as HeightParameter;

            //Look for the width being automatic while the height has a value, this is an error
            if (height != null && Integer < 0 && height.Integer >= 0)
            {
                // Width and height must both be explicit or both be Automatic. Here width is
                // Automatic while height has a value, for example -1 and 300.
                errors.Add(new ErrorInfo(ValueErrorFlags.Value, Strings.ACTIONS_ERROR_BOTHTOVALUEORAUTOMATIC));
            }
        }
        #endregion
    }
}
