/*
 * Lets a property grid expand a NamedObjectProperties wrapper into three string rows over its
 * Object: DisplayName, Description and UniqueName. Their labels, descriptions and the General
 * category are read from resources by key. GetProperties reads the wrapper from context.Instance
 * on each call and keeps it in _objectProperties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties.TypeConverters
{
    class NamedObjectTypeConverter : TypeConverter
    {
        private PropertiesWrappers.NamedObjectProperties _objectProperties;

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        private string this[string key]
        {
            get
            {
                // Looks up a localized string by resource key through TheResources.
                return TheResources.GetString(key);
            }
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            _objectProperties = context.Instance as PropertiesWrappers.NamedObjectProperties;
            // UniqueName is shown under the Name_ID and Description_ID resource labels.
            PropertyDescriptor[] propertyDescriptors = new ArrayList()
                                                           {
                                                               new PropertyDescriptor<string>(_objectProperties.Object, "DisplayName", true, this["Name_Name"], this["Description_Name"], this["Category_General"]),
                                                               new PropertyDescriptor<string>(_objectProperties.Object, "Description", true, this["Name_Description"], this["Description_Description"], this["Category_General"]),
                                                               new PropertyDescriptor<string>(_objectProperties.Object, "UniqueName", true, this["Name_ID"], this["Description_ID"], this["Category_General"]),
                                                           }
                                                   .ToArray(typeof(PropertyDescriptor)) as PropertyDescriptor[];

            return new PropertyDescriptorCollection(propertyDescriptors);
        }
    }
}
