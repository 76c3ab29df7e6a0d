/*
 * Exposes a project list to the context-object model, giving it a typed ID, a namespaced context
 * name and one property named Text. The object is its own property collection, so Properties
 * returns this, and the indexers and enumerator read the one-item list built in the constructor.
 * The list's type flags decide the context type and whether a parent context is reported.
 */
using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
    internal class ProjectListContextObject : IContextObject, IContextObjectProperties
    {
        private IList list;
        private ContextObjectID id;
        private List<IContextObjectProperty> properties;

        private IContextObject parentContext;

        public ProjectListContextObject(IList _list, IContextObject _parentContext)
        {
            list = _list;
            parentContext = _parentContext;
            // A list whose type has the Global flag set becomes a (project) List context object;
            // every other list becomes a ReportList, keyed by the list's ID.
            id = new ContextObjectID(
                (list.Type & ListType.Global) == ListType.Global ? ContextObjectType.List : ContextObjectType.ReportList,
                list.ID);

            // Capacity is one because Text is the only property; the property keeps a reference
            // back to this object.
            properties = new List<IContextObjectProperty>(1);
            properties.Add(new ContextObjectProperty(this, "Text"));
        }

        #region IContextObject Members

        public ContextObjectType Type
        {
            get { return id.Type; }
        }

        public IContextObject Parent
        {
            // Only lists flagged Local report the parent context passed in; every other list, a
            // global one included, has no parent.
            get { return ((list.Type & ListType.Local) == ListType.Local) ? parentContext : null; }
        }

        public ContextObjectID ID
        {
            get { return id; }
        }

        public string UniqueName
        {
            get { return list.UniqueName; }
        }

        public string ContextName
        {
            // Joins the full namespace for this context type with the list's unique name, so
            // namespace "N" and list "Regions" give "N.Regions".
            get { return string.Format("{0}.{1}", ContextObjectNamespaces.GetNamespace(Type).FullName, list.UniqueName); }
        }

        public object InnerObject
        {
            get { return list; }
        }

        #endregion

        #region IContextObjectProperties Members

        public IContextObjectProperties Properties
        {
            get { return this; }
        }

        public int Count
        {
            get { return properties.Count; }
        }

        public IContextObjectProperty this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                return (index >= 0 && index < properties.Count) ? properties[index] : null;
            }
        }

        public IContextObjectProperty this[string name]
        {
            get
            {
                // Linear, case-insensitive match on name, so "text" finds Text; null when nothing
                // matches.
                foreach (var property in properties)
                {
                    if (string.Compare(name, property.Name, true) == 0)
                        return property;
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
