/*
 * Presents a point of view as a context object, with the instance itself acting as the property
 * collection. The ID is fixed at construction from the PointOfView type and the point of view's
 * ID, while the names are read from the point of view on each call. Its only property is Text. The
 * indexers return null instead of throwing for an unknown index or name.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class PointOfViewContextObject : IContextObject, IContextObjectProperties
    {
        private PointOfViewBase pov;
        private ContextObjectID id;
        private List<IContextObjectProperty> properties;

        public PointOfViewContextObject(PointOfViewBase _pov)
        { 
            pov = _pov;
            // The ID is built once here, so a later change to pov.ID is not reflected in ID.
            id = new ContextObjectID(Common.ContextObjectType.PointOfView, pov.ID);
            properties = new List<IContextObjectProperty>(1);
            properties.Add(new ContextObjectProperty(this, "Text"));
        }

        #region IContextObject Members

        public ContextObjectType Type
        {
            get { return ContextObjectType.PointOfView; }
        }

        public IContextObject Parent
        {
            // Null marks a point of view as having no parent context object.
            get { return null; }
        }

        public ContextObjectID ID
        {
            get { return id; }
        }

        public string UniqueName
        {
            get { return pov.UniqueName; }
        }

        public string ContextName
        {
            // Joins the namespace FullName for the PointOfView type and the unique name with a
            // dot; for example, namespace Ns and name Q1 give Ns.Q1.
            get
            { return String.Format("{0}.{1}", ContextObjectNamespaces.GetNamespace(this.Type).FullName, this.pov.UniqueName); }
        }

        public object InnerObject
        {
            get { return pov; }
        }

        public IContextObjectProperties Properties
        {
            get { return this; }
        }

        public void CopyInnerObject(XmlBuilder builder, ContextObjectIDManager coManager)
        {
            // Any call throws, so point of view context objects cannot be copied through this
            // method.
            throw new NotImplementedException();
        }

        #endregion

        #region IContextObjectProperties Members

        public int Count
        {
            get { return properties.Count; }
        }

        public IContextObjectProperty this[int index]
        {
            get
            {
                if (index < 0 || index >= properties.Count) return null;
                return properties[index];
            }
        }

        public IContextObjectProperty this[string name]
        {
            get
            {
                foreach (IContextObjectProperty property in properties)
                {
                    // The comparison ignores case, so "text" and "TEXT" both find the Text
                    // property.
                    if (String.Compare(name, property.Name, true) == 0)
                    {
                        return property;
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
    }
}
