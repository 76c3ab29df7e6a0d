/*
 * Walks a list model or structure selection by reflection and records typed values as
 * TypedProperty pairs. Each pair is tagged with the kind taken from the ListProperty attribute of
 * the property where it was found. The scan runs once, in the constructor. The Formulas, Members,
 * Levels and MemberProperties enumerables then filter that recorded list lazily on each
 * enumeration. Unless flat mode is on, nested objects and list items are scanned recursively. The
 * admission delegate chooses what is recorded, and by default it keeps formula values only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace QuaneRa.Executor.ListObjectModel
{
    internal class ListModelScanner : IListModelScanner
    {
        /// <summary>
        /// Filled only during construction, in the order values are met.
        /// </summary>
        private readonly List<ITypedProperty> _typedProperties = new List<ITypedProperty>();
        /// <summary>
        /// When true, only the root object's own properties are examined, and lists and nested
        /// objects are not entered.
        /// </summary>
        private readonly bool _flatMode;
        private readonly ListScannerCanAdd _canBeAddedMethod;
        /// <summary>
        /// Null means every runtime type is scanned.
        /// </summary>
        private readonly ListScannerCanScan _canScanMethod;

        public ListModelScanner(ListModel listModel, bool flatMode, ListScannerCanAdd canBeAddedMethod)
            : this(listModel, flatMode, canBeAddedMethod, null)
        {
        }

        public ListModelScanner(ListModel listModel, bool flatMode, ListScannerCanAdd canBeAddedMethod, ListScannerCanScan canScanMethod)
        {
            _flatMode = flatMode;
            _canScanMethod = canScanMethod;

            if (canBeAddedMethod == null)
            {
                _canBeAddedMethod = DefaultCanAddProperty;
            }
            else
            {
                _canBeAddedMethod = canBeAddedMethod;
            }

            InternalScan(listModel);
        }

        /// <summary>
        /// Structure-selection scan: nested values are always walked, and Member or Level values
        /// are recorded whether they are plain values or formulas.
        /// </summary>
        public ListModelScanner(StructureSelection structureSelection)
        {
            _flatMode = false;
            _canScanMethod = delegate { return true; };

            _canBeAddedMethod =
                delegate(ListPropertyValueType type, TypedBase value)
                {
                    return type == ListPropertyValueType.Member || type == ListPropertyValueType.Level;
                };


            InternalScan(structureSelection);
        }

        public List<ITypedProperty> Properties
        {
            get { return _typedProperties; }
        }

        /// <summary>
        /// Yields every formula-typed value whatever its kind.
        /// </summary>
        public IEnumerable<TypedBase> Formulas
        {
            get
            {
                foreach (TypedProperty typedProperty in _typedProperties)
                {
                    if (typedProperty.Property.Type == ValueType.Formula)
                    {
                        yield return typedProperty.Property;
                    }
                }
            }
        }

        /// <summary>
        /// Yields plain values of the four member kinds. Any such value that is not a TypedString
        /// comes back as null through the as-cast.
        /// </summary>
        public IEnumerable<TypedString> Members
        {
            get
            {
                foreach (TypedProperty typedProperty in _typedProperties)
                {
                    if (typedProperty.Property.Type == ValueType.Value)
                    {
                        if (typedProperty.Type == ListPropertyValueType.Member 
                             || typedProperty.Type == ListPropertyValueType.DataspaceMember
                             || typedProperty.Type == ListPropertyValueType.DescendantsMember
                             || typedProperty.Type == ListPropertyValueType.PeriodsToDateMember )
                        {
                            yield return typedProperty.Property as TypedString;
                        }
                    }
                }
            }
        }

        public IEnumerable<TypedString> Levels
        {
            get
            {
                foreach (TypedProperty typedProperty in _typedProperties)
                {
                    if (typedProperty.Property.Type == ValueType.Value && typedProperty.Type == ListPropertyValueType.Level)
                    {
                        yield return typedProperty.Property as TypedString;
                    }
                }
            }
        }

        public IEnumerable<TypedString> MemberProperties
        {
            get
            {
                foreach (TypedProperty typedProperty in _typedProperties)
                {
                    if (typedProperty.Property.Type == ValueType.Value && typedProperty.Type == ListPropertyValueType.MemberProperty)
                    {
                        yield return typedProperty.Property as TypedString;
                    }
                }
            }
        }


        /// <summary>
        /// Objects that are not of a class type are ignored. Value-type properties are skipped.
        /// Indexed properties throw TargetParameterCountException when read without arguments and
        /// are skipped.
        /// </summary>
        private void InternalScan(object listModel)
        {
            if (listModel == null || !listModel.GetType().IsClass)
            {
                return;
            }

            PropertyInfo[] propertyInfos = listModel.GetType().GetProperties();

            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                if (!propertyInfo.PropertyType.IsClass)
                {
                    continue;
                }

                object value = null;
                try
                {
                    value = propertyInfo.GetValue(listModel, null);
                }
                catch (TargetParameterCountException)
                {
                    continue;
                }

                ScanListModelProperty(propertyInfo, value, null);
            }
        }

        /// <summary>
        /// The type filter is applied to each value's runtime type before anything else. TypedBase
        /// values are recorded and not looked into. List items receive the tag of the property that
        /// holds the list. Any other object is rescanned, and its properties use their own
        /// attributes.
        /// </summary>
        private void ScanListModelProperty(ICustomAttributeProvider listModelProperty, object listModelPropertyValue, ListPropertyValueType? parentListModelPropertyValueType)
        {
            if (listModelPropertyValue == null)
            {
                return;
            }

            if (_canScanMethod != null && !_canScanMethod.Invoke(listModelPropertyValue.GetType()))
            {
                return;
            }

            TypedBase typedValue = listModelPropertyValue as TypedBase;
            IList list = listModelPropertyValue as IList;

            if (typedValue != null)
            {
                if (parentListModelPropertyValueType != null)
                {
                    ScanListModelTypedValuePropertyForVariable(typedValue, parentListModelPropertyValueType.Value);
                }
                else
                {
                    ScanListModelTypedValuePropertyForVariable(typedValue, GetListModelPropertyValueType(listModelProperty));
                }
                return;
            }

            if (!_flatMode)
            {
                if (list != null)
                {
                    // List items arrive with no property to read an attribute from, so a tag
                    // inherited from an outer list takes precedence.
                    ListPropertyValueType _listModelPropertyValueType = parentListModelPropertyValueType ?? GetListModelPropertyValueType(listModelProperty);
                    foreach (object item in list)
                    {
                        // Null and value-type items are skipped.
                        if (item != null && item.GetType().IsClass)
                        {
                            ScanListModelProperty(null, item, _listModelPropertyValueType);
                        }
                    }
                }
                else if (listModelPropertyValue.GetType().IsClass)
                {
                    // Nested objects lose any inherited tag: their properties are tagged from
                    // their own attributes.
                    InternalScan(listModelPropertyValue);
                }
            }
        }

        /// <summary>
        /// Exactly one ListProperty attribute gives its kind, and any other count yields Generic.
        /// </summary>
        private static ListPropertyValueType GetListModelPropertyValueType(ICustomAttributeProvider listModelProperty)
        {
            object[] attributes = listModelProperty.GetCustomAttributes(typeof(ListPropertyAttribute), true);
            if (attributes.Length == 1)
            {
                ListPropertyAttribute listPropertyAttribute = attributes[0] as ListPropertyAttribute;
                return listPropertyAttribute.PropertyValueType;
            }
            return ListPropertyValueType.Generic;
        }

        private void ScanListModelTypedValuePropertyForVariable(TypedBase listModelPropertyTypedValue, ListPropertyValueType listModelPropertyValueType)
        {
            // Ignore-tagged values are never recorded, even when the admission delegate would
            // accept them.
            if (listModelPropertyTypedValue == null || listModelPropertyValueType == ListPropertyValueType.Ignore)
            {
                return;
            }
            if (_canBeAddedMethod(listModelPropertyValueType, listModelPropertyTypedValue))
            {
                _typedProperties.Add(new TypedProperty(listModelPropertyTypedValue, listModelPropertyValueType));
            }
        }

        private static bool DefaultCanAddProperty(ListPropertyValueType type, TypedBase value)
        {
            return value.Type == ValueType.Formula;
        }
    }
}
