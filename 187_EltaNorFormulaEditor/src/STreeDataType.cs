namespace EltaNor.FormulaEditor
{
    using System;
    using System.Windows.Forms;
    using EltaNor.Controls;

    /// <summary>
    /// A value type, so copies of a node's data never share changes. The display name and unique
    /// name may differ, so lookups should use the unique name.
    /// </summary>
    internal struct STreeDataType
    {
        /// <summary>
        /// The node name that is to be displayed... 
        /// </summary>
        public string strDisplayName;

        /// <summary>
        /// The node name as per the unique name 
        /// </summary>
        public string strUniqueName;

        /// <summary>
        /// Data Type of this Node
        /// </summary>
        public CustomDataType dataType;
    }
}
