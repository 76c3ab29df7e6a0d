/*
 * Holds query axes as a list kept in ascending Position order, with at most one axis per position.
 * Add finds the insertion point by a linear scan, so a list index reflects position order rather
 * than the order of adding. IndexOfPosition looks an axis up by its Position. The typed Add,
 * IndexOf and Remove work on InnerList directly, so the CollectionBase hooks below only run when
 * the collection is used through its IList interface.
 */
using System;
using System.Collections;

namespace Ixritra.PM.Database
{
	public class MDXAxisCollection : CollectionBase
    {
        #region Indexers

        public MDXAxis this[int index]
        {
            get
            {
                return (MDXAxis)InnerList[index]; 
            }
        }

        #endregion
		
        #region Methods

        /// <summary>
        /// Example: the held positions are [-1, 0, 2]. Adding position 1 stops at index 2 because 1
        /// &lt; 2, inserts there and returns 2. Adding 0 meets the equal entry at index 1 and
        /// throws. A position larger than every held one falls through the loop and is appended.
        /// </summary>
        public int Add(MDXAxis axis)
        {
            if (axis == null)
            {
                throw new ArgumentNullException("axis");
            }
            if (InnerList.Count == 0)
            {
                return InnerList.Add(axis);
            }
            
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (axis.Position < ((MDXAxis)InnerList[i]).Position)
                {
                    InnerList.Insert(i, axis);
                    return i;
                }
                else if (axis.Position == ((MDXAxis)InnerList[i]).Position)
                {
                    throw new ArgumentException("An attempt was made to add an axis at a position that was already added.", "axis");
                }
            }
            return InnerList.Add(axis);
        }

        public int IndexOf(MDXAxis axis)
        {
            if (axis == null)
            {
                throw new ArgumentNullException("axis");
            }
            return InnerList.IndexOf(axis); 
        }

        /// <summary>
        /// Linear scan that returns -1 when no axis has that position, for example
        /// IndexOfPosition(MDXAxis.Slicer) when no slicer axis was added.
        /// </summary>
        public int IndexOfPosition(int position)
        {
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (((MDXAxis)InnerList[i]).Position == position)
                {
                    return i;
                }
            }
            return -1;
        }

        public void Remove(MDXAxis axis)
        {
            if (axis == null)
            {
                throw new ArgumentNullException("axis");
            }
            InnerList.Remove(axis); 
        }

        public bool Contains(MDXAxis axis)
        {
            return InnerList.Contains(axis);
        }
        #endregion
		
        #region Overridables 

        /// <summary>
        /// These type checks apply to inserts, sets and removes made through IList or List. Null
        /// passes them, and the typed Add is where null is refused.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value != null)
            {
                if (!(value is MDXAxis))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXAxis.", "value"); 
                }
            }
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                if (!(newValue is MDXAxis))
                {
                    throw new ArgumentException("The new value must be of type namespace Ixritra.PM.MDXAxis.", "newValue"); 
                }
            }
        }

        protected override void OnValidate(object value)
        {
            if (value != null)
            {
                if (!(value is MDXAxis))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXAxis."); 
                }
            }
        }
        #endregion
    }
}
