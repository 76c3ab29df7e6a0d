/*
 * A type converter lets TypedBool values be typed as text, for example in a property grid. Text
 * that parses as a boolean becomes a literal; any other text is kept as a formula. ConvertTo gives
 * back the value's StringValue.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// Converts a TypedBool to and from its text: "true"/"false" are literals, any other text a formula.
    /// </summary>
    public class TypedBoolConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            bool literal;
            // Boolean.TryParse ignores case and surrounding white space, so " TRUE " becomes a
            // literal true. Text such as "Amount > 0" fails to parse and becomes a formula.
            if (Boolean.TryParse(text, out literal))
                return new TypedBool(literal);
            return new TypedBool(text, ValueType.Formula);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            TypedBool typedBool = value as TypedBool;
            if (destinationType == typeof(string) && typedBool != null)
                return typedBool.StringValue;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
