/*
 * Holds the settings used to build a simple property descriptor: display texts, the component,
 * property, converter and real property types, editor choices, the reflected PropertyInfo, the
 * owning pane item and a read-only delegate. It has no behavior, and every member is a plain
 * settable property.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace EltaNor.ObjectProperties.Common
{
    class SimpleDescriptorInitializer
    {
        public string Description { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public Type ComponentType { get; set; }
        public Type ConverterType { get; set; }
        public Type PropertyType { get; set; }
        public Type RealPropertyType { get; set; }
        public PropertiesPaneItem Parent { get; set; }
        public EditedStringProperty EditedStringProperty { get; set; }
        public EditorType EditorType { get; set; }
        public PropertyInfo PropertyInfo { get; set; }
        public ReadOnlyDelegate ReadOnly { get; set; }

    }
}
