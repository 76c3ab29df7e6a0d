/*
 * Keeps hierarchies in an ordered list plus a dictionary from UniqueName to hierarchy, so lookups
 * by name need no scan. The typed Add, Insert and Remove update both structures themselves. The
 * CollectionBase hooks at the end keep the dictionary in step when removal or clearing goes
 * through RemoveAt, Clear or IList. Unique names are case-sensitive dictionary keys, and Add and
 * Insert refuse a name already present.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixritra.PM.Database
{
	public class MDXHierarchyCollection : CollectionBase
	{
        private Dictionary<string, MDXHierarchy> _uniqueNamesToHierarchies = new Dictionary<string, MDXHierarchy>();

        #region Indexers

        public MDXHierarchy this[int index]
        {
            get
            {
                return (MDXHierarchy)InnerList[index]; 
            }

            // Moves the dictionary entry from the old hierarchy's name to the new one's. It
            // assigns rather than adds, so a new name already used by another entry repoints that
            // key to this hierarchy. Writing InnerList directly skips OnSet.
            set
            {
                MDXHierarchy old = (MDXHierarchy)InnerList[index];
                if (old != null && old.UniqueName != null)
                {
                    _uniqueNamesToHierarchies.Remove(old.UniqueName);
                }
                if (value != null && value.UniqueName != null)
                {
                    _uniqueNamesToHierarchies[value.UniqueName] = value;
                }
                InnerList[index] = value; 
            }
        }

        public MDXHierarchy this[string uniqueName]
        {
            get
            {
                MDXHierarchy h = null;
                // TryGetValue leaves h null when the name is absent. A null uniqueName throws
                // ArgumentNullException from the dictionary.
                _uniqueNamesToHierarchies.TryGetValue(uniqueName, out h);
                return h;
            }
        }
        #endregion
		
        #region Methods

        public int Add(MDXHierarchy hierarchy)
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }

            // Validate that this doesn't break the uniquename key concept 
            if (string.IsNullOrEmpty(hierarchy.UniqueName)) 
            { 
                throw new ArgumentNullException("uniquename"); 
            } 
 
            // Dictionary.Add throws ArgumentException on a repeated unique name before the list is
            // touched, so a failed Add leaves both structures unchanged.
            _uniqueNamesToHierarchies.Add(hierarchy.UniqueName, hierarchy);

            return InnerList.Add(hierarchy);
        }

        public int IndexOf(MDXHierarchy hierarchy)
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            return InnerList.IndexOf(hierarchy); 
        }

        public int IndexOf(string uniqueName)
        {
            MDXHierarchy h = null;
            if (_uniqueNamesToHierarchies.TryGetValue(uniqueName, out h) == false)
            {
                return -1;
            }
            // Scans the list for the instance found by name, and returns -1 when the name is
            // unknown.
            return InnerList.IndexOf(h); 
        }

        public void Insert(int index, MDXHierarchy hierarchy)
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("member");
            }

            // Validate that this doesn't break the uniquename key concept 
            if (string.IsNullOrEmpty(hierarchy.UniqueName)) 
            { 
                throw new ArgumentNullException("uniquename"); 
            } 
 
            // Same order as Add: a repeated name throws before the list changes.
            _uniqueNamesToHierarchies.Add(hierarchy.UniqueName, hierarchy);

            InnerList.Insert(index, hierarchy); 
        }

        public void Remove(MDXHierarchy hierarchy)
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }

        
            // Validate that this doesn't break the uniquename key concept 
            if (string.IsNullOrEmpty(hierarchy.UniqueName)) 
            { 
                throw new ArgumentNullException("uniquename"); 
            } 
 
            // Removes the map entry by name, then the list entry. InnerList.Remove bypasses
            // OnRemoveComplete, so the map has to be updated here.
            _uniqueNamesToHierarchies.Remove(hierarchy.UniqueName);

            InnerList.Remove(hierarchy); 
        }

        public void Remove(string uniqueName)
        {
            if (string.IsNullOrEmpty(uniqueName))
            {
                throw new ArgumentNullException("uniquename");
            }

            if (_uniqueNamesToHierarchies.ContainsKey(uniqueName) == false)
            {
                // A missing name raises a plain Exception here, where MDXMemberCollection uses
                // ArgumentOutOfRangeException.
                throw new Exception("The member to be deleted was not in the collection.");
            }

            MDXHierarchy temp = _uniqueNamesToHierarchies[uniqueName];
            _uniqueNamesToHierarchies.Remove(uniqueName);
            InnerList.Remove(temp);
        }

        public bool Contains(MDXHierarchy hierarchy)
        {
            return InnerList.Contains(hierarchy);
        }

        /// <summary>
        /// Case-sensitive lookup in the map, not a scan of the list.
        /// </summary>
        public bool Contains(string uniqueName)
        {
            return _uniqueNamesToHierarchies.ContainsKey(uniqueName);
        }

        #endregion
		
        #region Overridables 

        protected override void OnInsert(int index, object value)
        {
            if (value != null)
            {
                if (!(value is MDXHierarchy))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.Database.MDXHierarchy.", "value"); 
                }
            }
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                if (!(newValue is MDXHierarchy))
                {
                    throw new ArgumentException("The new value must be of type namespace Ixritra.PM.Database.MDXHierarchy.", "newValue"); 
                }
            }
        }

        protected override void OnValidate(object value)
        {
            if (value != null)
            {
                if (!(value is MDXHierarchy))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.Database.MDXHierarchy."); 
                }
            }
        }

        /// <summary>
        /// Runs after RemoveAt or IList.Remove, which the typed Remove does not use, so the map
        /// stays in step on those paths too.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            MDXHierarchy h = value as MDXHierarchy;
            if (h != null && h.UniqueName != null)
            {
                _uniqueNamesToHierarchies.Remove(h.UniqueName);
            }
        }

        /// <summary>
        /// Called by CollectionBase.Clear before the list is emptied. MDXSet.Clear relies on this
        /// to reset the name map.
        /// </summary>
        protected override void OnClear()
        {
            _uniqueNamesToHierarchies.Clear();
        }
        #endregion
    }
}
