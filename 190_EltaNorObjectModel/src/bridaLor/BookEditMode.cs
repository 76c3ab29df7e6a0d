using System;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Defines the editing mode.
    /// </summary>
    [Flags]
    public enum BookEditMode
    {
        /// <summary>
        /// Flags; All is the combination of Reports, Parameters and Layout.
        /// </summary>
        None,
        Reports = 1,
        Parameters = 2,
        Layout = 4,

        All = Reports | Parameters | Layout
    }
}
