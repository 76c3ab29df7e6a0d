/*
 * Wraps a project shared string as a parentless context object with one property, "Text". The
 * constructor builds the ID from the ProjectSharedString type and the string's own ID and fills
 * the property list. The indexers and enumerators read that list, and Properties returns the
 * object itself. CopyInnerObject writes the string into an XML builder unless the ID manager
 * already holds it.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using EltaNor.Common;
using QuateTo.ObjectModel;

namespace QuateTo.ObjectModel
{
    internal class ProjectSharedStringContextObject : IContextObject, IContextObjectProperties
    {
        #region Properties

        public ContextObjectType Type
        {
            get
            {
                return ContextObjectType.ProjectSharedString;
            }
        }

        public IContextObject Parent
        {
            get
            {
                return null;
            }
        }

        public ContextObjectID ID
        {
            get
            {
                return id;
            }
        }

        public string UniqueName
        {
            get
            {
                return sharedString.Name;
            }
        }

        /// <summary>
        /// Joins this type's namespace and the string's name with a dot, so a namespace FullName of
        /// "A.B" and a name "Title" give "A.B.Title".
        /// </summary>
        public string ContextName
        {
            get
            {
                return string.Format("{0}.{1}", ContextObjectNamespaces.GetNamespace(Type).FullName, sharedString.Name);
            }
        }

        public object InnerObject
        {
            get
            {
                return sharedString;
            }
        }

        public IContextObjectProperties Properties
        {
            get
            {
                return this;
            }
        }
        #endregion



        #region Methods

        /// <summary>
        /// Writes the shared string only when coManager lacks the ID of the string's own
        /// ContextObject, so an entry the manager already knows is not written twice.
        /// </summary>
        public void CopyInnerObject(XmlBuilder builder, ContextObjectIDManager coManager)
        {
            if (!coManager.Contains(sharedString.ContextObject.ID))
            {
                sharedString.Copy(builder);
            }
        }

        #endregion



        #region Indexers

        public int Count 
        { 
            get
            {
                return properties.Count;
            }
        }

        public IContextObjectProperty this[int index]
        {
            get
            {
                // An index outside 0..Count-1 yields null instead of throwing; with the one "Text"
                // property, only index 0 returns a value.
                if (index < 0 || index >= properties.Count)
                {
                    return null;
                }
                return properties[index];
            }
        }

        public IContextObjectProperty this[string name]
        {
            get
            {
                foreach (IContextObjectProperty p in properties)
                {
                    // The comparison ignores case and the first match wins, so "text" finds
                    // "Text"; an unknown name falls through to null.
                    if (string.Compare(name, p.Name, true) == 0)
                    {
                        return p;
                    }
                }
                return null;
            }
        }
        #endregion


        #region IEnumerable<IContextObjectProperty> Members

        public IEnumerator<IContextObjectProperty> GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return properties.GetEnumerator();
        }
        #endregion

        public ProjectSharedStringContextObject(ProjectSharedStringEx _sharedString)
        {
            sharedString = _sharedString;
            id = new ContextObjectID(ContextObjectType.ProjectSharedString, sharedString.ID);

            // Capacity 1 fits the single "Text" property, which is given this object as its owner.
            this.properties = new List<IContextObjectProperty>(1);
            properties.Add(new ContextObjectProperty(this, "Text"));
        }

        #region Membres

        private ProjectSharedStringEx sharedString;
        private ContextObjectID id;
        private List<IContextObjectProperty> properties;
        
        #endregion
    }
}
