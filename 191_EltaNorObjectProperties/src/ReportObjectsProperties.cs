/*
 * Exposes a collection of report objects to a property grid as one read-only count.
 * ReportObjectsProperties wraps the collection and holds an attached flag and a Refresh event, and
 * its TypeConverter attribute sends descriptor lookups to IReportObjectsTypeConverter. That
 * converter reads the collection from the grid context on every GetProperties call and returns a
 * single CountPropertyDescriptor bound to it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Resources;
using System.Drawing.Design;
using System.Xml.XPath;

using EltaNor.ObjectModel.bridaLor;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;

namespace EltaNor.ObjectProperties
{
    [TypeConverter(typeof(IReportObjectsTypeConverter))]
    internal class ReportObjectsProperties : IObjectProperties
    {
        private bool _attached = false;

        public IReportObjects IReportObjects;

        public ReportObjectsProperties(IReportObjects objects)
        {
            IReportObjects = objects;
            _attached = true;
        }

        /// <summary>
        /// Detach only clears the flag; the constructor subscribes to nothing, so there is nothing
        /// to remove.
        /// </summary>
        public void Detach()
        {
            if (_attached)
            {
                _attached = false;
            }
        }

        public event EventHandler Refresh;

        public string ObjectName
        {
            // Always null for this wrapper, unlike the single-object wrapper, which returns the
            // object's Name.
            get { return null; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        private void OnEventObjectsRefreshed(object sender, EventArgs e)
        {
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }
    }
    
    public class IReportObjectsTypeConverter : TypeConverter
    {
        #region Type Fields

        IReportObjects _type;

        #endregion
       
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

       public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The cast requires context.Instance to be a ReportObjectsProperties; a new descriptor
            // is built on each call, so it reads whichever collection is currently shown.
            _type = ((ReportObjectsProperties)context.Instance).IReportObjects;

            ArrayList arrayList = new ArrayList();

            arrayList.Add(new CountPropertyDescriptor(this, _type));

            PropertyDescriptor[] properties = (PropertyDescriptor[])arrayList.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(properties);
        }

        #region Nested Type: Property Descriptors

        private class CountPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportObjectsTypeConverter _parent;
            private IReportObjects _type;

            public CountPropertyDescriptor(IReportObjectsTypeConverter _parent, IReportObjects _type)
                : base(typeof(ReportObjectsProperties), TheResources.GetString("Name_Count"), typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_Count"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            /// <summary>
            /// Count is read at display time, so each grid refresh shows the collection's current
            /// size, returned as the int declared in the base constructor.
            /// </summary>
            public override object GetValue(object component)
            {
                return _type.Count;
            }

            /// <summary>
            /// Left empty because IsReadOnly always returns true.
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

    }
}
