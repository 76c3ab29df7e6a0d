/*
 * Presents the current value of an export service parameter. Raw scalars and the type, range and
 * list flags are read through the parent ExportServiceParameter and its BISValue. Caption turns
 * that into display text, choosing range, list, shortcut or per-type formatting in that order. The
 * minimum, maximum, list and hierarchy node wrappers are created on first read and cached in
 * fields, while the scalar accessors read through to BISValue on every call.
 */
using System;
using System.Linq;
using System.Text;

namespace Torvodex.Olap.ObjectModel
{
    class ParameterValue : IParameterValue
    {
        private ExportServiceParameter parent;

        private TypedValue minimum;

        private TypedValue maximum;

        private TypedValues values;

        /// <summary>
        /// Holds the node resolved from the lookup value and stays null until HierarchyValue is
        /// first read.
        /// </summary>
        private MDMHierarchyNode valueNode;

        public ParameterValue(ExportServiceParameter _parent)
        {
            parent = _parent;
        }

        public IExportServiceParameter Parameter
        {
            get
            {
                return parent;
            }
        }

        public string Caption
        {
            get
            {
                // The range check comes before the list check, so a parameter flagged as both is
                // captioned as a range.
                if (this.IsRange)
                {
                    // A range with a shortcut shows only the minimum's text and never joins the
                    // two bounds.
                    if (this.Parameter.HasShortcutValue)
                    {
                        return MinimumValue.TextValue;
                    }

                    // For example, a minimum caption of Jan and a maximum caption of Mar give "Jan
                    // - Mar".
                    return MinimumValue.Caption + " - " + MaximumValue.Caption;
                }

                if (this.IsList)
                {
                    StringBuilder sb = new StringBuilder();

                    foreach (TypedValue value in this.Values)
                    {
                        // The separator goes only between items, so values A, B, C give "A, B, C"
                        // and an empty list gives an empty string.
                        if (sb.Length > 0)
                        {
                            sb.Append(", ");
                        }

                        sb.Append(value.Caption);
                    }

                    return sb.ToString();
                }

                // A single value with a shortcut shows its raw text, whatever Type says.
                if (this.Parameter.HasShortcutValue)
                {
                    return TextValue;
                }

                switch (this.Type)
                {
                    case ExportServiceDataType.Decimal:
                        // This uses the parameterless ToString, so the formatting follows the
                        // current culture.
                        return this.DecimalValue.ToString();
                    case ExportServiceDataType.Datetime:
                        return this.DateTimeValue.ToString();
                    case ExportServiceDataType.Boolean:
                        return this.BooleanValue ? global::EltaNor.OlapObjectModel.Resources.Strings.TrueCaption : global::EltaNor.OlapObjectModel.Resources.Strings.FalseCaption;
                    case ExportServiceDataType.Integer:
                        return this.IntValue.ToString();
                    case ExportServiceDataType.Text:
                        return this.TextValue;
                    // A hierarchy value whose node is not found falls through to the empty string
                    // below. So does any type not listed in this switch.
                    case ExportServiceDataType.Hierarchy:
                        if (this.HierarchyValue != null)
                        {
                            return this.HierarchyValue.DisplayName;
                        }

                        break;
                }

                return string.Empty;
            }
        }

        public ExportServiceDataType Type
        {
            get
            {
                return parent.Type;
            }
        }

        public bool IsRange
        {
            get
            {
                return parent.HasRangeValue;
            }
        }

        public bool IsList
        {
            get
            {
                return parent.HasListValue;
            }
        }

        public int IntValue
        {
            get
            {
                return parent.BISValue.IntValue;
            }
        }

        public decimal DecimalValue
        {
            get
            {
                return parent.BISValue.DecimalValue;
            }
        }

        public string TextValue
        {
            get
            {
                return parent.BISValue.TextValue;
            }
        }

        public bool BooleanValue
        {
            get
            {
                return parent.BISValue.BooleanValue;
            }
        }

        public DateTime DateTimeValue
        {
            get
            {
                return parent.BISValue.DateTimeValue;
            }
        }

        public IMDMHierarchyNode HierarchyValue
        {
            get
            {
                // A null result from GetNode is not remembered, so a missing node is looked up
                // again on each read.
                if (valueNode == null)
                {
                    // The lookup dimension is cast to MDMDimension to reach GetNode, which
                    // receives the raw lookup value from BISValue.
                    valueNode = (parent.LookupDimension as MDMDimension).GetNode(parent.BISValue.LookupValue);
                }

                return valueNode;
            }
        }

        public ITypedValue MinimumValue
        {
            get
            {
                if (minimum == null)
                {
                    // This wraps the bound in a TypedValue tied to the parent, then reuses it on
                    // later reads. MaximumValue and Values follow the same pattern.
                    minimum = new TypedValue(parent, parent.BISValue.MinimumValue);
                }

                return minimum;
            }
        }

        public ITypedValue MaximumValue
        {
            get
            {
                if (maximum == null)
                {
                    maximum = new TypedValue(parent, parent.BISValue.MaximumValue);
                }

                return maximum;
            }
        }

        public ITypedValues Values
        {
            get
            {
                if (values == null)
                {
                    values = new TypedValues(parent, parent.BISValue.Values);
                }

                return values;
            }
        }

        /// <summary>
        /// This returns the underlying value's own text, which can differ from Caption.
        /// </summary>
        public override string ToString()
        {
            return parent.BISValue.ToString();
        }

        public ExportServiceParameter Parent
        {
            get
            {
                return parent;
            }
        }
    }
}
