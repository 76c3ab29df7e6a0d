/*
 * Supplies shared boolean list items with localized True/False and Yes/No labels, built as
 * EnumNodeItem instances whose label is fixed when the item is constructed rather than derived
 * from its value.
 */
using System;
using EltaNor.Controls.Resources;

namespace EltaNor.Controls
{
    /// <summary>
    /// TreeNodeValueList item definitions for Boolean values.
    /// </summary>
    public static class BooleanNodeItems
    {
        /// <summary>
        /// Runs once before first use; True and Yes both carry the value true but are separate item
        /// objects with different labels, and the same holds for False and No.
        /// </summary>
        static BooleanNodeItems()
        {
            True = new EnumNodeItem<bool>(true, Strings.ComboItems_True);
            False = new EnumNodeItem<bool>(false, Strings.ComboItems_False);
            Yes = new EnumNodeItem<bool>(true, Strings.ComboItems_Yes);
            No = new EnumNodeItem<bool>(false, Strings.ComboItems_No);
        }
        public static EnumNodeItem<bool> True { get; private set; }
        public static EnumNodeItem<bool> False { get; private set; }
        public static EnumNodeItem<bool> Yes { get; private set; }
        public static EnumNodeItem<bool> No { get; private set; }
    }

    /// <summary>
    /// TreeNodeValueList item for enum types.
    /// </summary>
    public sealed class EnumNodeItem<T> : NodeItem<T> where T : struct
    {
        string name;

        public EnumNodeItem(T itemValue, string itemName)
            : base(itemValue, null)
        {
            name = itemName;
            // The base gets null as its second argument; getName is set here so the item reports
            // the label passed in, whatever value it is asked about.
            this.getName = delegate(T v) { return name; };
        }
    }
}
