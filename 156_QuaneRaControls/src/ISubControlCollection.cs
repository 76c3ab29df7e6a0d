using System;
using System.Collections;
using System.Windows.Forms;


namespace QuaneRaControls
{
    /// <summary>
    /// Collection of SubControls for use with columns and nodes. See <see cref="IListViewTree.AddSubControl(ColumnType)"/>
    /// </summary>
    public interface ISubControlCollection
    {
        /// <summary>
        /// Subcontrols get ids unique within the collection; overloads without an id generate one.
        /// </summary>
        IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of subcontrols in the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets subcontrol at the specified index.
        /// </summary>
        /// <param name="id">Index to retrieve</param>
        /// <returns>The type at the specified index or ERROR_TYPE if index is invalid</returns>
        ISubControlData this[int id] { get; }

        #region create

        /// <summary>
        /// Adds a subcontrol to the collection.
        /// </summary>
        /// <param name="type">Type of subcontrol</param>
        /// <returns>SubControl data with unique id</returns>
        ISubControlData AddSubControl(ColumnType type);
        /// <summary>
        /// Items fill a combo box type; other types ignore them.
        /// </summary>
        ISubControlData AddSubControl(ColumnType type, ICollection items);
        /// <summary>
        /// Creates a NumericUpDown with the given range and step.
        /// </summary>
        ISubControlData AddSubControl(decimal minimum, decimal maximum, decimal step);
        /// <summary>
        /// Creates a DateTimeSelector limited to the range with the given format.
        /// </summary>
        ISubControlData AddSubControl(DateTime start, DateTime end, DateTimePickerFormat format);
        /// <summary>
        /// Overloads with an id use that id instead of a generated one; duplicates are not caught
        /// here.
        /// </summary>
        ISubControlData AddSubControl(int id, ColumnType type);
        ISubControlData AddSubControl(int id, ColumnType type, ICollection items);
        ISubControlData AddSubControl(int id, decimal minimum, decimal maximum, decimal step);
        ISubControlData AddSubControl(int id, DateTime start, DateTime end, DateTimePickerFormat format);
        #endregion


        #region Remove And Clear
        /// <summary>
        /// Removes a subcontrol from the collection 
        /// </summary>
        /// <param name="id">The id of the subcontrol previously returned by <see cref="AddSubControl(ColumnType)"/></param>
        void RemoveSubControl(int id);

        /// <summary>
        /// Removes all subcontrols from the collection
        /// </summary>
        void RemoveAll();
        #endregion
    }
}
