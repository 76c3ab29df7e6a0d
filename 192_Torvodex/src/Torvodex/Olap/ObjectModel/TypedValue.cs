/*
 * Wraps the data provider's typed values for an export service parameter. Each TypedValue reads
 * its type from the parent parameter and forwards the raw accessors to the provider value. Caption
 * is derived by switching on that type, and a hierarchy value is resolved once to a node of the
 * parameter's lookup dimension and cached. TypedValues wraps a whole provider sequence this way,
 * keeping its order.
 */
using System;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// One value of an export service parameter (a bound, a list entry or a lookup value): the
    /// provider's value read in the parameter's data type.
    /// </summary>
    internal class TypedValue : ITypedValue
    {
        private ExportServiceParameter parent;
        private global::Dorveren.Reporting.DataProvider.ITypedValue value;
        /// <summary>
        /// Cache for HierarchyValue; it stays null until a lookup finds a node.
        /// </summary>
        private MDMHierarchyNode valueNode;

        public TypedValue(ExportServiceParameter _parent, global::Dorveren.Reporting.DataProvider.ITypedValue _value)
        {
            parent = _parent;
            value = _value;
        }

        public ExportServiceDataType Type
        {
            // Read from the parent on every call, so Caption follows the parameter's current type.
            get { return parent.Type; }
        }

        /// <summary>
        /// The value in the parameter's type as ParameterValue shows it; a hierarchy value shows
        /// its node's name, and an unresolved node an empty caption.
        /// </summary>
        public string Caption
        {
            get
            {
                switch (this.Type)
                {
                    case ExportServiceDataType.Decimal:
                        // Decimal, date and integer values use ToString with the current culture,
                        // so 1.5 may show as "1,5".
                        return this.DecimalValue.ToString();
                    case ExportServiceDataType.Datetime:
                        return this.DateTimeValue.ToString();
                    case ExportServiceDataType.Boolean:
                        return this.BooleanValue ? global::EltaNor.OlapObjectModel.Resources.Strings.TrueCaption : global::EltaNor.OlapObjectModel.Resources.Strings.FalseCaption;
                    case ExportServiceDataType.Integer:
                        return this.IntValue.ToString();
                    case ExportServiceDataType.Text:
                        return this.TextValue;
                    case ExportServiceDataType.Hierarchy:
                        if (this.HierarchyValue != null)
                            return this.HierarchyValue.DisplayName;
                        // An unresolved node breaks out to the empty caption, as does any type not
                        // listed.
                        break;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// These accessors forward without checking Type; which one is meaningful depends on the
        /// parent's type.
        /// </summary>
        public int IntValue { get { return value.IntValue; } }
        public decimal DecimalValue { get { return value.DecimalValue; } }
        public string TextValue { get { return value.TextValue; } }
        public bool BooleanValue { get { return value.BooleanValue; } }
        public DateTime DateTimeValue { get { return value.DateTimeValue; } }

        public IMDMHierarchyNode HierarchyValue
        {
            get
            {
                // Needs the parameter's LookupDimension to be an MDMDimension. A null result is
                // not cached, so the lookup runs again on the next read.
                if (valueNode == null)
                    valueNode = (parent.LookupDimension as MDMDimension).GetNode(value.LookupValue);
                return valueNode;
            }
        }

        public override string ToString()
        {
            // Gives the provider value's own text, not Caption.
            return value.ToString();
        }
    }

    /// <summary>
    /// The list values of an export service parameter.
    /// </summary>
    internal class TypedValues : ITypedValues
    {
        private List<ITypedValue> values = new List<ITypedValue>();

        public TypedValues(ExportServiceParameter parent, IEnumerable<global::Dorveren.Reporting.DataProvider.ITypedValue> bisValues)
        {
            // A null sequence gives an empty list with Count 0.
            if (bisValues != null)
                foreach (global::Dorveren.Reporting.DataProvider.ITypedValue bisValue in bisValues)
                    values.Add(new TypedValue(parent, bisValue));
        }

        public int Count { get { return values.Count; } }

        /// <summary>
        /// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public ITypedValue this[int index] { get { return values[index]; } }

        public IEnumerator<ITypedValue> GetEnumerator() { return values.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
    }
}
