using System;
using System.Collections;

namespace EltaNor.CollapsiblePanels
{
    /// <summary>
    /// This class implements a strongly typed collection which can hold panels.
    /// </summary>
    public class CollapsiblePanelCollection : CollectionBase
    {
        /// <summary>
        /// Constructor for initializing the panel collection.
        /// </summary>
        public CollapsiblePanelCollection()
        {
        }

        /// <summary>
        /// Adds the specified panel to the end of the collection.
        /// </summary>
        /// <param name="panel">the panel to insert</param>
        public void AddPanel(CollapsiblePanel panel)
        {
            // List routes through CollectionBase, so the OnInsert and OnValidate hooks run; the
            // parameter type only keeps other types out at compile time.
            List.Add(panel);
        }

        /// <summary>
        /// Inserts a panel at a specified position.
        /// </summary>
        /// <param name="index">the index where to insert the panel</param>
        /// <param name="panel">the panel to insert</param>
        public void InsertPanel(int index, CollapsiblePanel panel)
        {
            // An index from 0 to Count is valid, so inserting at Count appends; anything outside
            // throws ArgumentOutOfRangeException from the list.
            List.Insert(index, panel);
        }

        /// <summary>
        /// Removes the panel at the specified position.
        /// </summary>
        /// <param name="index">the index of the panel to remove</param>
        public void RemovePanel(int index)
        {
            // Checked here so a bad index throws IndexOutOfRangeException instead of the list's
            // ArgumentOutOfRangeException; an empty collection rejects every index.
            if (index >= Count || index < 0)
            {
                throw new IndexOutOfRangeException("The specified index is out of range");
            }
            List.RemoveAt(index);
        }

        /// <summary>
        /// Returns the panel at the specified position.
        /// </summary>
        /// <param name="index">the index of the panel to return</param>
        /// <returns>the panel in the specified position</returns>
        public CollapsiblePanel GetPanel(int index)
        {
            // Same bounds rule as RemovePanel: with Count 3, only 0 to 2 pass.
            if (index >= Count || index < 0)
            {
                throw new IndexOutOfRangeException("The specified index is out of range");
            }
            // The cast cannot fail for panels added through this class.
            return (CollapsiblePanel) List[index];
        }

        /// <summary>
        /// Returns the index of the specified panel.
        /// </summary>
        /// <param name="panel">the panel for which to return the index</param>
        /// <returns>the index of the specified panel</returns>
        public int IndexOfPanel(CollapsiblePanel panel)
        {
            // Returns -1 when the panel is absent; with duplicates, gives the first match.
            return List.IndexOf(panel);
        }
    }
}
