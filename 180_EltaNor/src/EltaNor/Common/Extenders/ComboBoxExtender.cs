using System;
using System.Linq;

using System.Windows.Forms;

namespace EltaNor.Common.Extenders
{
    /// <summary>
    /// Searches combo box items with a typed predicate.
    /// </summary>
    public static class ComboBoxExtender
    {
        /// <summary>
        /// Return item from combobox items based on condition criteria. 
        /// 
        /// Example: combobox.FindItem(x=>x.Name == "Name to find")
        /// </summary>
        public static T FindItem<T>(this ComboBox combo, Func<T, Boolean> func)
        {
            // Every item is cast to T, so an item of another type throws an InvalidCastException
            // instead of being skipped.
            foreach (T item in combo.Items)
            {
                if (func(item))
                    return item;
            }
            // For reference types a miss returns null; for value types it returns the zero value,
            // which looks the same as a real match.
            return default(T); // not found
        }
    }
}
