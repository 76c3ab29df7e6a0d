using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using QuateTo.Tools.Xml;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.Actions 
{
    /// <summary>
    /// Class for the graphics height parameter.
    /// </summary>
    public class HeightParameter:SizeParameter
    {
        /// <summary>
        /// Constructor of the HeightParameter.
        /// </summary>
        /// <param name="action">
        /// Parent action of the height parameter
        /// </param>
        public HeightParameter(IAction action):base(action)
        {
            // Explicit heights must lie between 40 and 800. The default is -1, meaning Automatic.
            minimum = 40;
            maximum = 800;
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
                return Strings.ACTIONS_PARAMETER_NAME_HEIGHT;
            }
        }
        /// <summary>
        /// HeightParameter
        /// </summary>
        public override ParameterTypes Type
        {
            get
            {
                return ParameterTypes.Height;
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
            //The base class level method check the value of the height for the valid range.
            base.GetErrorInfo(ref errors, fromInputs);

            //Get the width setting
            WidthParameter width = Action.GetSetting(ParameterTypes.Width) as WidthParameter;

            //Look for the height being automatic while the width has a value, this is an error
            if (width != null && Integer < 0 && width.Integer >= 0)
            {
                // The mirror of the width check. Each side reports only its own Automatic case, so
                // a mismatch yields exactly one error.
                errors.Add(new ErrorInfo(ValueErrorFlags.Value, Strings.ACTIONS_ERROR_BOTHTOVALUEORAUTOMATIC));
            }
        }
        #endregion
    }
}
