/*
 * Presents a report object as a context object. Type, ID, name and parent are read straight from
 * the report object on every call, so only the property list is held here. The parent context
 * object is the one held by the report object's parent. One property, Text, is offered, looked up
 * by index or by a name matched without regard to case.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportObjectContextObject : IContextObject, IContextObjectProperties
    {
        private ReportObject reportObject;
        private List<IContextObjectProperty> properties;

        public ReportObjectContextObject(ReportObject _reportObject)
        { 
            reportObject = _reportObject;
            properties = new List<IContextObjectProperty>(1);
            properties.Add(new ContextObjectProperty(this, "Text"));
        }

        #region IContextObject Members

        public ContextObjectType Type
        {
            // The type is taken from the report object's ID rather than fixed, unlike the other
            // context objects.
            get { return reportObject.ID.Type; }
        }

        public IContextObject Parent
        {
            // reportObject.Parent must be set, since its ContextObject is read here.
            get { return reportObject.Parent.ContextObject; }
        }

        public ContextObjectID ID
        {
            get { return reportObject.ID; }
        }

        public string UniqueName
        {
            get { return reportObject.Name; }
        }
        public string ContextName
        {
            // Built with the report object's Name; for example, namespace FullName Ns and name
            // Chart1 give Ns.Chart1.
            get { return String.Format("{0}.{1}", ContextObjectNamespaces.GetNamespace(this.Type).FullName, this.reportObject.Name); }
        }

        public object InnerObject
        {
            get { return reportObject; }
        }

        public IContextObjectProperties Properties
        {
            get { return this; }
        }

        public void CopyInnerObject(XmlBuilder builder, ContextObjectIDManager coManager)
        {
            // Any call throws NotImplementedException.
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
                // Out-of-range indices, negatives included, give null.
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
