/*
 * Exposes a report-variables object to the property grid as a single read-only Count entry.
 * GetProperties takes the IReportVariables from the ReportVariablesProperties instance, keeps it
 * in a field and builds a one-item descriptor collection around it. The nested descriptor reads
 * the count live from that object and ignores writes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ReportObjectModel = EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
    public class IReportVariablesTypeConverter : TypeConverter
    {
        private EltaNor.ObjectModel.bridaLor.IReportVariables _type;

         public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
         {
                //Always return true to show the properties tab 
             return true;
         }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The instance is cast directly, so any other instance type throws; the field is
            // overwritten on each call and holds the most recent variables.
            _type = ((ReportVariablesProperties)context.Instance).IReportVariables;
            // An ArrayList is filled and copied into a typed array because the collection
            // constructor needs a PropertyDescriptor array.
            PropertyDescriptor[] array = (PropertyDescriptor[])(new ArrayList
            {
                new CountPropertyDescriptor(this, _type)
            }).ToArray(typeof(PropertyDescriptor));

            return new PropertyDescriptorCollection(array);
        }

        #region Nested type: CountPropertyDescriptor

        #region TCPMCountPropertyDescriptor
        private class CountPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariablesTypeConverter _parent;
            private EltaNor.ObjectModel.bridaLor.IReportVariables _type;

            public CountPropertyDescriptor(IReportVariablesTypeConverter _parent,
                EltaNor.ObjectModel.bridaLor.IReportVariables _type)
                : base(typeof(ReportVariablesProperties),
                     TheResources.GetString("Name_Count"), typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_Count"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            /// <summary>
            /// Count is derived from the variables, so the entry is always read-only and SetValue
            /// discards any value.
            /// </summary>
            public override bool IsReadOnly
            {
                get { return true; }
            }

            #endregion
            #region PropertyDescriptor Members
            public override object GetValue(object component)
            {
                // Read from the stored variables each time the grid asks.
                return _type.Count;
            }

            public override void SetValue(object component, object value)
            {
                return;
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
