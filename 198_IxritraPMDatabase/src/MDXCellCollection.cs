/*
 * A typed list of result cells in the order they are added, with no uniqueness rule. The
 * constructor that takes a capacity presizes the underlying list. The typed methods reject null
 * and go straight to InnerList, so the type-check hooks below apply only through the IList
 * interface.
 */
using System;
using System.Collections;

namespace Ixritra.PM.Database
{
	public class MDXCellCollection : CollectionBase
    {
        #region Constructors

        public MDXCellCollection()
        {
        }

        public MDXCellCollection(int capacity)
        {
            this.Capacity = capacity;
        }
        #endregion

        #region Indexers

        public MDXCell this[int index]
        {
            get
            {
                return (MDXCell)InnerList[index]; 
            }
            set
            {
                // Writes InnerList directly, so OnValidate and OnSet are not called.
                InnerList[index] = value; 
            }
        }

        #endregion
		
        #region Methods

        public int Add(MDXCell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException("cell");
            }
            return InnerList.Add(cell);
        }

        public int IndexOf(MDXCell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException("cell");
            }
            // ArrayList.IndexOf compares with MDXCell.Equals, so this returns the first cell
            // holding the same member instances in every slot, not necessarily the same cell
            // object.
            return InnerList.IndexOf(cell); 
        }

        public void Insert(int index, MDXCell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException("cell");
            }
            InnerList.Insert(index, cell); 
        }

        public void Remove(MDXCell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException("cell");
            }
            // Removes the first cell that is equal by slot members, through MDXCell.Equals. A cell
            // that is absent is ignored.
            InnerList.Remove(cell); 
        }

        public bool Contains(MDXCell cell)
        {
            // Matches through MDXCell.Equals. A null argument returns true only if a null was
            // stored.
            return InnerList.Contains(cell);
        }
        #endregion
		
        #region Overridables 

        /// <summary>
        /// Null passes this check. The typed Add and Insert are where nulls are refused.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value != null)
            {
                if (!(value is MDXCell))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXCell.", "value"); 
                }
            }
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                if (!(newValue is MDXCell))
                {
                    throw new ArgumentException("The new value must be of type namespace Ixritra.PM.MDXCell.", "newValue"); 
                }
            }
        }

        protected override void OnValidate(object value)
        {
            if (value != null)
            {
                if (!(value is MDXCell))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXCell."); 
                }
            }
        }
        #endregion
    }
}
