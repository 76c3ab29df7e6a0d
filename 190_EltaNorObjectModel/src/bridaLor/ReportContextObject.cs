/*
 * Presents a report context as a context object of type Report that doubles as its own property
 * collection. The ID and names come from the report behind the context, parent.Parent, while
 * InnerObject hands back the context itself. The ID is fixed when the object is built; the names
 * are read anew on each call.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportContextObject : IContextObject, IContextObjectProperties
    {
        private IReportContext parent;
        private ContextObjectID id;
        private List<IContextObjectProperty> properties;

        public ReportContextObject(IReportContext _parent)
        {
            parent = _parent;
            id = new ContextObjectID(Common.ContextObjectType.Report, parent.Parent.ID);
            // No property is ever added, so Count is 0 and both indexers return null for every
            // index and every name.
            properties = new List<IContextObjectProperty>();
        }

        #region IContextObject Members

        public ContextObjectType Type
        {
            get { return ContextObjectType.Report; }
        }

        public IContextObject Parent
        {
            // Null: a report has no parent context object.
            get { return null; }
        }

        public ContextObjectID ID
        {
            get { return id; }
        }

        public string UniqueName
        {
            get { return parent.Parent.UniqueName; }
        }

        public string ContextName
        {
            get
            { return String.Format("{0}.{1}", ContextObjectNamespaces.GetNamespace(this.Type).FullName, this.parent.Parent.UniqueName); }
        }

        public object InnerObject
        {
            // Returns the IReportContext rather than the report, whereas ID, UniqueName and
            // ContextName use the report.
            get { return parent;  }
        }

        public IContextObjectProperties Properties
        {
            get { return this; }
        }

        public void CopyInnerObject(XmlBuilder builder, ContextObjectIDManager coManager)
        {
            // Any call throws NotImplementedException, so report contexts cannot be copied into an
            // XmlBuilder this way.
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
                // An index outside 0 to Count-1 gives null instead of an exception.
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
