/*
 * Presents a report variable as a context object of type ReportVariable with a single Text
 * property. The ID is built once from the variable's ID, the names are read from the variable on
 * each call, and the parent context object is the one held by the variable's parent. Unlike the
 * other context objects, it supports copying: the variable writes itself into an XmlBuilder unless
 * the ID manager already holds its ID.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportVariableContextObject : IContextObject, IContextObjectProperties
    {
        private IReportVariable variable;
        private ContextObjectID id;
        private List<IContextObjectProperty> properties;

        public ReportVariableContextObject(IReportVariable _variable)
        {
            variable = _variable;
            // Captured once, so a later change to variable.ID does not change ID.
            id = new ContextObjectID(Common.ContextObjectType.ReportVariable, variable.ID);
            properties = new List<IContextObjectProperty>(1);
            properties.Add(new ContextObjectProperty(this, "Text"));
        }

        #region IContextObject Members

        public ContextObjectType Type
        {
            get { return ContextObjectType.ReportVariable; }
        }

        public IContextObject Parent
        {
            // The variable's Parent must be set, since its ContextObject is read here.
            get { return variable.Parent.ContextObject; }
        }

        public ContextObjectID ID
        {
            get { return id; }
        }

        public string UniqueName
        {
            get { return variable.UniqueName ; }
        }
        
        public string ContextName
        {
            // For example, namespace FullName Ns and unique name Rate give Ns.Rate.
            get
            { return String.Format("{0}.{1}", ContextObjectNamespaces.GetNamespace(this.Type).FullName, this.variable.UniqueName); }
        }

        public object InnerObject
        {
            get { return variable; }
        }

        public IContextObjectProperties Properties
        {
            get { return this; }
        }

        public void CopyInnerObject(XmlBuilder builder, ContextObjectIDManager coManager)
        {
            // The copy is skipped when coManager already contains the ID, and nothing is added to
            // coManager here. The check reads the variable's ContextObject ID rather than the id
            // field.
            if (coManager.Contains(this.variable.ContextObject.ID) == false)
            {
                variable.Copy(builder);
            }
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
                    if (String.Compare(name, property.Name, true) == 0)
                    {
                        // The first case-insensitive match wins; with only Text in the list, any
                        // other name gives null.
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
