using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates the extra items the member browser can show.
    /// </summary>
    [Flags()]
    public enum MemberBrowserExtraItems
    {

        None = 0,
        NoValue = 1,
        Inherit = 2,
        CurrentValue = 4,
        FirstElement = 8,
        AllElements = 16,
        CustomData = 32,
        CustomElements = 64,

        /// <summary>
        /// All = 1 + 2 + 4 + 8 + 16 = 31. CustomData (32) and CustomElements (64) must be added
        /// explicitly.
        /// </summary>
        All = NoValue + Inherit + CurrentValue + FirstElement + AllElements,
        // The names the desktop client's forms (160) use: the entry shown while members load.
        Loading = 128,

        // The names the list designers (154) use.
        VariablesFolderList = 256,
    }

}
