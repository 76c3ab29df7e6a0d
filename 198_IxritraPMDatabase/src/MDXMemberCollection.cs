/*
 * Holds members in order and indexes them by UniqueName in a dictionary, so name lookups need no
 * scan. Each unique name may occur once, and Add and Insert refuse null, empty or repeated names.
 * The typed methods keep both structures in step themselves. OnSet, OnRemoveComplete and OnClear
 * cover the indexer, RemoveAt and Clear, which route through CollectionBase. Except removes, by
 * name, every member of another collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixritra.PM.Database
{
	public class MDXMemberCollection : CollectionBase
	{
        
        #region Private

        private Dictionary<string, MDXMember> _uniqueNamesToMembers;
        #endregion

        public MDXMemberCollection()
        {
            _uniqueNamesToMembers = new Dictionary<string,MDXMember>(); 
        }

        /// <summary>
        /// Presizes both the list and the dictionary for the expected member count.
        /// </summary>
        public MDXMemberCollection(int capacity)
        {
            _uniqueNamesToMembers = new Dictionary<string, MDXMember>(capacity);
            this.Capacity = capacity;
        }
 
        #region Indexers

        public MDXMember this[int index]
        {
            get
            {
                return (MDXMember)InnerList[index]; 
            }

            set
            {
                // Goes through List rather than InnerList, so OnValidate and OnSet run and update
                // the name map.
                List[index] = value; 
            }
        }
        #endregion
		
        #region Methods

        public int Add(MDXMember member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            // Validate that this doesn't break the uniquename key concept 
            if (string.IsNullOrEmpty(member.UniqueName)) 
            { 
                throw new ArgumentNullException("uniquename"); 
            } 
 
            // Dictionary.Add throws ArgumentException on a name already present, before the list
            // changes, so a failed Add leaves the collection as it was. Names are compared
            // case-sensitively.
            _uniqueNamesToMembers.Add(member.UniqueName, member);

            return InnerList.Add(member);
        }

        public int IndexOf(MDXMember member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            return InnerList.IndexOf(member); 
        }

        public int IndexOf(string uniqueName)
        {
            MDXMember member = null;
            // A null uniqueName throws ArgumentNullException from TryGetValue.
            _uniqueNamesToMembers.TryGetValue(uniqueName, out member);
            if (member == null)
            {
                return -1;
            }
            return InnerList.IndexOf(member); 
        }

        public void Insert(int index, MDXMember member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            // Validate that this doesn't break the uniquename key concept 
            if (string.IsNullOrEmpty(member.UniqueName)) 
            { 
                throw new ArgumentNullException("uniquename"); 
            } 
 
            // As in Add, the duplicate check comes before the list insert.
            _uniqueNamesToMembers.Add(member.UniqueName, member);

            InnerList.Insert(index, member); 
        }

        public void Remove(MDXMember member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

        
            // Validate that this doesn't break the uniquename key concept 
            if (string.IsNullOrEmpty(member.UniqueName)) 
            { 
                throw new ArgumentNullException("uniquename"); 
            } 
 
            // Removes by name first, then from the list. InnerList.Remove skips OnRemoveComplete,
            // so the map has to be updated here.
            _uniqueNamesToMembers.Remove(member.UniqueName);

            InnerList.Remove(member); 
        }

        public void Remove(string uniqueName)
        {
            if (string.IsNullOrEmpty(uniqueName))
            {
                throw new ArgumentNullException("uniquename");
            }

            if (_uniqueNamesToMembers.ContainsKey(uniqueName) == false)
            {
                // A name that is not present is an error here, whereas Except checks Contains
                // first and skips such names.
                throw new ArgumentOutOfRangeException("uniqueName", uniqueName, "The member to be deleted was not in the collection.");
            }

            MDXMember temp = _uniqueNamesToMembers[uniqueName];
            _uniqueNamesToMembers.Remove(uniqueName);
            InnerList.Remove(temp);
        }

        // Remove the members in the named collection from this collection 
        public void Except(MDXMemberCollection members)
        {
            if (members == null)
            {
                throw new ArgumentNullException("members");
            }

            // Matching is by unique name, not by instance, so a different object with the same
            // name still removes this collection's entry. Example: this holds A, B, C and members
            // holds B and D; B is removed and D is ignored, leaving A, C.
            foreach (MDXMember m in members)
            {
                if (this.Contains(m.UniqueName))
                {
                    Remove(m.UniqueName);
                }
            }
        }
        
        public bool Contains(MDXMember member)
        {
            // Uses ArrayList.Contains, which compares with Equals rather than the name map.
            // Contains(string) is the lookup by name.
            return InnerList.Contains(member);
        }

        public bool Contains(string uniqueName)
        {
            return _uniqueNamesToMembers.ContainsKey(uniqueName);
        }

        #endregion
        #region Overridables 

        protected override void OnInsert(int index, object value)
        {
            if (value != null)
            {
                if (!(value is MDXMember))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXMember.", "value"); 
                }
            }
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                if (!(newValue is MDXMember))
                {
                    throw new ArgumentException("The new value must be of type namespace Ixritra.PM.MDXMember.", "newValue"); 
                }
            }

            MDXMember oldMember = oldValue as MDXMember;
            MDXMember newMember = newValue as MDXMember;
            // Reached from the indexer setter through List. The old member's name is unmapped and
            // the new one's is mapped by assignment, so a name already held by another member is
            // repointed here. An empty name is never mapped.
            if (oldMember != null && !string.IsNullOrEmpty(oldMember.UniqueName))
            {
                _uniqueNamesToMembers.Remove(oldMember.UniqueName);
            }
            if (newMember != null && !string.IsNullOrEmpty(newMember.UniqueName))
            {
                _uniqueNamesToMembers[newMember.UniqueName] = newMember;
            }
        }

        protected override void OnValidate(object value)
        {
            if (value != null)
            {
                if (!(value is MDXMember))
                {
                    throw new ArgumentException("The value must be of type namespace Ixritra.PM.MDXMember."); 
                }
            }
        }

        /// <summary>
        /// Runs from CollectionBase.Clear before the list is emptied.
        /// </summary>
        protected override void OnClear()
        {
            _uniqueNamesToMembers.Clear();
        }

        /// <summary>
        /// Fires after RemoveAt or IList.Remove. Removing a key that is already absent has no
        /// effect.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            MDXMember member = value as MDXMember;
            if (member != null && !string.IsNullOrEmpty(member.UniqueName))
            {
                _uniqueNamesToMembers.Remove(member.UniqueName);
            }
        }
        #endregion
    }
}
