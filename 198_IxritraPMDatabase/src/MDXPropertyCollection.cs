/*
 * A typed, ordered list of properties. Besides the plain list operations it offers Equivalent
 * variants that scan with MDXProperty's == operator, which matches by name, unique name and value
 * text rather than by instance. The plain Contains and Remove go through ArrayList, which calls
 * Equals, and MDXProperty overrides Equals with the same content test.
 */
using System;
using System.Collections;
namespace Ixritra.PM.Database
{
	public class MDXPropertyCollection : CollectionBase
    {
        #region Indexers

        public MDXProperty this[int index]
        {
            get
            {
                return (MDXProperty)InnerList[index]; 
            }

            set
            {
                // Writes InnerList directly, so OnSet does not run.
                InnerList[index] = value; 
            }
        }

        #endregion
		
        #region Methods

        public int Add(MDXProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            return InnerList.Add(property);
        }

        public int IndexOf(MDXMember property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            return InnerList.IndexOf(property); 
        }

        /// <summary>
        /// Linear scan that returns the first index whose entry matches by content. Example: the
        /// list holds {Name "Color", Value "Red"} at index 2; a new object named "color" with value
        /// "RED" and the same unique name returns 2.
        /// </summary>
        public int IndexOfEquivalentProperty(MDXProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            for (int i = 0; i < InnerList.Count; i++)
            {
                // property is never null here, so == reaches PropertiesAreTheSame with a non-null
                // left side, and a stored null entry compares unequal.
                if (property == (MDXProperty)InnerList[i])
                {
                    return i;
                }
            }
            return -1;
        }

        public void Insert(int index, MDXProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            InnerList.Insert(index, property); 
        }

        public void Remove(MDXProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            InnerList.Remove(property); 
        }

        public void RemoveEquivalentProperty(MDXProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            for (int i = 0; i < InnerList.Count; i++)
            {
                if (property == (MDXProperty)InnerList[i])
                {
                    // InnerList.Remove finds its target through Equals, which is the same content
                    // test, so it removes the first equivalent entry, the one the scan found.
                    InnerList.Remove(property); 
                    break;
                }
            }
        }

        public bool Contains(MDXProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            // ArrayList.Contains calls Equals, so this already matches by content, like
            // ContainsEquivalentProperty.
            return InnerList.Contains(property);
        }

        public bool ContainsEquivalentProperty(MDXProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            for (int i = 0; i < InnerList.Count; i++)
            {
                if (property == (MDXProperty)InnerList[i])
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
		
        #region Overridables 

        /// <summary>
        /// Null passes; any other type is refused when added through IList.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value != null)
            {
                if (!(value is MDXProperty))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXProperty.", "value"); 
                }
            }
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                if (!(newValue is MDXProperty))
                {
                    throw new ArgumentException("The new value must be of type namespace Ixritra.PM.MDXProperty.", "newValue"); 
                }
            }
        }

        protected override void OnValidate(object value)
        {
            if (value != null)
            {
                if (!(value is MDXProperty))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXProperty."); 
                }
            }
        }
        #endregion
    }
}
