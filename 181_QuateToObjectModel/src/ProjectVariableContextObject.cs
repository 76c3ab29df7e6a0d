/*
 * Wraps a project variable as a parentless context object with a single "Text" property. The
 * constructor forms the ID from the ProjectVariable type and the variable's ID, then fills the
 * property list. Count, both indexers and the enumerators read that list, and Properties returns
 * this same instance. CopyInnerObject adds the variable to an XML builder unless the ID manager
 * already holds it.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using EltaNor.Common;
using QuateTo.ObjectModel;

namespace QuateTo.ObjectModel
{
    internal class ProjectVariableContextObject : IContextObject, IContextObjectProperties
    {
        #region Properties

        public ContextObjectType Type
        {
            get
            {
                return ContextObjectType.ProjectVariable;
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
                return variable.Name;
            }
        }

        /// <summary>
        /// Prefixes the variable's name with the full name of the namespace registered for
        /// ProjectVariable; namespace "N" and variable "Speed" give "N.Speed".
        /// </summary>
        public string ContextName
        {
            get
            {
                return string.Format("{0}.{1}", ContextObjectNamespaces.GetNamespace(Type).FullName, variable.Name);
            }
        }

        public object InnerObject
        {
            get
            {
                return variable;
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
        /// Copying is skipped when coManager already contains the ID of the variable's own
        /// ContextObject, which keeps the builder from receiving the same variable twice.
        /// </summary>
        public void CopyInnerObject(XmlBuilder builder, ContextObjectIDManager coManager)
        {
            if (!coManager.Contains(variable.ContextObject.ID))
            {
                variable.Copy(builder);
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
                // Out-of-range indexes, negative ones included, return null; since the list holds
                // one property, only 0 is valid.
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
                // Names are matched case-insensitively, and the first match is returned; any name
                // other than "Text" in some casing gives null.
                foreach (IContextObjectProperty p in properties)
                {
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

        public ProjectVariableContextObject(ProjectVariableEx _variable)
        {
            variable = _variable;
            // The variable's ID is read here, so _variable must not be null.
            id = new ContextObjectID(ContextObjectType.ProjectVariable, variable.ID);

            this.properties = new List<IContextObjectProperty>(1);
            properties.Add(new ContextObjectProperty(this, "Text"));
        }

        #region Membres

        private ProjectVariableEx variable;
        private ContextObjectID id;
        private List<IContextObjectProperty> properties;
        
        #endregion
    }
}
