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
        DoubleClick,
        // The names the client's panes (169) use.
        Manual = DoubleClick, OpenOnSelectDisplayOnlyFolder = SingleClick
    }
}
