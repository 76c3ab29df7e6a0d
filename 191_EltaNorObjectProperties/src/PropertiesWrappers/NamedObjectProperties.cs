/*
 * Property wrapper for a named object, shown under the object's DisplayName and converted for
 * display by NamedObjectTypeConverter.
 */
using EltaNor.ObjectProperties.TypeConverters;
using System.ComponentModel;

namespace EltaNor.ObjectProperties.PropertiesWrappers
{
    [TypeConverter(typeof(NamedObjectTypeConverter))]
    class NamedObjectProperties : ObjectProperties<Torvodex.Olap.ObjectModel.INamedObject>
    {
        public NamedObjectProperties(Torvodex.Olap.ObjectModel.INamedObject obj)
            : base(obj)
        {
        }

        public override string ObjectName
        {
            get { return Object.DisplayName; }
        }
    }
}
