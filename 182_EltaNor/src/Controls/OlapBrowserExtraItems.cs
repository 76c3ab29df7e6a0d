using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates the extra items the olap browser can show.
    /// </summary>
    [Flags()]
    public enum OlapBrowserExtraItems
    {

        None = 0,
        NoValue = 1,
        CustomData = 2,
        LocalList = 4,
        Tuple = 8,
        Set = 16,
        Element = 32,

        /// <summary>
        /// All = 1 + 2 + 4 + 8 + 16 + 32 = 63, which is every flag.
        /// </summary>
        All = NoValue + CustomData + LocalList + Tuple + Set + Element,
        // The name the client forms (186) give the custom entry, where variables are picked.
        VariableMember = CustomData,
        // The names the desktop client's forms (160) use: an item that makes a new object.
        NewItem = 128,
        // The names the list designers (154) use.
        FormulasGroup = 256,
    }

}
