using System;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// An enumeration of content open modes.
    /// </summary>
    public enum ContentOpenMode
    {
        /// <summary>
        /// Single click mode.
        /// </summary>
        SingleClick,
        /// <summary>
        /// Double click mode.
        /// </summary>
        DoubleClick
    }
}
