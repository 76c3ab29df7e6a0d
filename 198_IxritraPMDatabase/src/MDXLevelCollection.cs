/*
 * A typed, ordered list of levels with no uniqueness or ordering rule of its own. The typed
 * members reject null and work on InnerList, so the type-check hooks only run when the collection
 * is reached as an IList.
 */
using System;
using System.Collections;

namespace Ixritra.PM.Database
{
	public class MDXLevelCollection : CollectionBase
    {
        #region Indexers

        public MDXLevel this[int index]
        {
            get
            {
                return (MDXLevel)InnerList[index]; 
            }

            set
            {
                // Writes InnerList directly: OnSet is skipped and null is accepted.
                InnerList[index] = value; 
            }
        }

        #endregion
		
        #region Methods

        public int Add(MDXLevel level)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            return InnerList.Add(level);
        }

        public int IndexOf(MDXLevel level)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            // Found through ArrayList's Equals comparison; returns -1 when absent.
            return InnerList.IndexOf(level); 
        }

        public void Insert(int index, MDXLevel level)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            // index may equal Count to append. A larger or negative index throws
            // ArgumentOutOfRangeException.
            InnerList.Insert(index, level); 
        }

        public void Remove(MDXLevel level)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            // Removes only the first match. A level that is absent is ignored without error.
            InnerList.Remove(level); 
        }

        public bool Contains(MDXLevel level)
        {
            // A null argument is allowed here, unlike the other members, and returns true only if
            // a null was stored.
            return InnerList.Contains(level);
        }
        #endregion
		
        #region Overridables 

        /// <summary>
        /// Null passes; any other non-level type is refused when added through IList.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value != null)
            {
                if (!(value is MDXLevel))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXLevel.", "value"); 
                }
            }
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                if (!(newValue is MDXLevel))
                {
                    throw new ArgumentException("The new value must be of type namespace Ixritra.PM.MDXLevel.", "newValue"); 
                }
            }
        }

        protected override void OnValidate(object value)
        {
            if (value != null)
            {
                if (!(value is MDXLevel))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXLevel."); 
                }
            }
        }
        #endregion
    }
}
