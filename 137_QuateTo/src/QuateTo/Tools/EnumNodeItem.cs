#region NameSpaces

using System;

#endregion

namespace QuateTo.Tools
{
    /// <summary>
    /// Predefined Enum node items.
    /// </summary>
    /// <typeparam name="T">Type of Enum.</typeparam>
    public sealed class EnumNodeItem<T> : NodeItem<T>
        where T : struct
    {
        #region Fields

        private string name;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EnumNodeItem class.
        /// </summary>
        /// <param name="itemValue">Value of this node item.</param>
        /// <param name="itemName">Name of this node item.</param>
        public EnumNodeItem(T itemValue, string itemName)
            : base(itemValue, null)
        {
            this.name   = itemName;
            // The name is captured once and returned for any value. The display text therefore
            // belongs to the item, not to the value it holds.
            getName     = (v) => name;
        }

        #endregion
    }
}
