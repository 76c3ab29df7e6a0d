/*
 * Lets a property grid show and edit Analysis Services settings by name and offer a fixed choice
 * of values for each. The two wrapper classes each hold one enum value, and their ToString gives
 * the enum name that the grid displays. Their converters turn that text back into a new wrapper
 * through Enum.Parse, and supply the drop-down list as fresh wrappers. The language converter
 * works on plain int LCIDs. It shows each LCID by its culture's display name and accepts a number,
 * a display name or a culture name when text is typed. The version captions map the known versions
 * to fixed texts.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using EltaNor.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Wraps the unique name style so the grid shows it by name.
    /// </summary>
    internal sealed class TUniqueNameStyle
    {
        /// <summary>
        /// The only state of the wrapper; it is set once by the constructor and read back by the
        /// implicit conversion and by ToString.
        /// </summary>
        private UniqueNameStyleType eValue;

        public TUniqueNameStyle(UniqueNameStyleType eValue)
        {
            this.eValue = eValue;
        }

        /// <summary>
        /// Implicit, so a wrapper can be used wherever a UniqueNameStyleType is expected; a null
        /// wrapper throws NullReferenceException here.
        /// </summary>
        public static implicit operator UniqueNameStyleType(TUniqueNameStyle value)
        {
            return value.eValue;
        }

        /// <summary>
        /// The enum name returned here is the text the grid shows, and it is the same text that
        /// ConvertFrom parses back into a wrapper.
        /// </summary>
        public override string ToString()
        {
            return eValue.ToString();
        }
    }

    /// <summary>
    /// The grid offers the known unique name styles only.
    /// </summary>
    internal sealed class UniqueNameStyleTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        /// <summary>
        /// Exclusive, so the grid offers only a drop-down list of the standard values and no free
        /// text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Enum.Parse is case sensitive and throws ArgumentException on a name it does not
            // know; a numeric string is also accepted as the underlying value.
            if (value is string)
                return new TUniqueNameStyle((UniqueNameStyleType)Enum.Parse(typeof(UniqueNameStyleType), (string)value));
            return base.ConvertFrom(context, culture, value);
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list order is the drop-down order, and each call builds new wrapper instances.
            return new StandardValuesCollection(new ArrayList
            {
                new TUniqueNameStyle(UniqueNameStyleType.Default),
                new TUniqueNameStyle(UniqueNameStyleType.KeyPath),
                new TUniqueNameStyle(UniqueNameStyleType.NamePath),
                new TUniqueNameStyle(UniqueNameStyleType.Version7X),
            });
        }
    }

    /// <summary>
    /// Wraps where the queries are executed so the grid shows it by name.
    /// </summary>
    internal sealed class TExecutionLocationType
    {
        private ExecutionLocationType eValue;

        public TExecutionLocationType(ExecutionLocationType eValue)
        {
            this.eValue = eValue;
        }

        /// <summary>
        /// Explicit, unlike the unique name style wrapper, so callers must cast to get the
        /// ExecutionLocationType out.
        /// </summary>
        public static explicit operator ExecutionLocationType(TExecutionLocationType value)
        {
            return value.eValue;
        }

        public override string ToString()
        {
            return eValue.ToString();
        }
    }

    /// <summary>
    /// The grid offers the known execution locations only.
    /// </summary>
    internal sealed class ExecutionLocationTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        /// <summary>
        /// Exclusive, so only Default, ClientSide and ServerSide can be chosen.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The same parsing rules as for the unique name style apply: the match is case
            // sensitive, and unknown names throw ArgumentException.
            if (value is string)
                return new TExecutionLocationType((ExecutionLocationType)Enum.Parse(typeof(ExecutionLocationType), (string)value));
            return base.ConvertFrom(context, culture, value);
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new ArrayList
            {
                new TExecutionLocationType(ExecutionLocationType.Default),
                new TExecutionLocationType(ExecutionLocationType.ClientSide),
                new TExecutionLocationType(ExecutionLocationType.ServerSide),
            });
        }
    }

    /// <summary>
    /// Shows a language identifier (LCID) by its culture's name and offers the installed cultures.
    /// </summary>
    internal sealed class LanguageTypeConverter : TypeConverter
    {
        private DatabaseAliasTypeConverter typeConverter;

        public LanguageTypeConverter(DatabaseAliasTypeConverter typeConverter)
        {
            this.typeConverter = typeConverter;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        /// <summary>
        /// Not exclusive, so the user may type a value that is not in the list; ConvertFrom then
        /// resolves it as an LCID number or a culture name.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return false; }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            int lcid;
            // Numeric text is returned as the LCID as it stands, without checking that a culture
            // with that LCID exists.
            if (int.TryParse(text, out lcid))
                return lcid;
            // Other text is matched against all cultures by display name or by name, and the first
            // match wins; for example "fr-FR" matches by Name. If nothing matches, a
            // FormatException carrying the text is thrown.
            CultureInfo match = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .FirstOrDefault(c => c.DisplayName == text || c.Name == text);
            if (match == null)
                throw new FormatException(text);
            return match.LCID;
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Zero is left to the base conversion, so it is shown as "0" and not by any culture's
            // name.
            if (destinationType == typeof(string) && value is int && (int)value != 0)
            {
                try
                {
                    return CultureInfo.GetCultureInfo((int)value).DisplayName;
                }
                catch (CultureNotFoundException)
                {
                    // An LCID with no culture on this machine is shown as its digits, so the grid
                    // can still display it.
                    return value.ToString();
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Only specific cultures are offered, so neutral cultures never appear in the list;
            // Distinct removes repeated LCIDs, because several cultures can report the same one.
            return new StandardValuesCollection(CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => c.LCID).Distinct().ToArray());
        }
    }

    /// <summary>
    /// Shows the writeback mode wrapper (AllowWriteback) by its text and offers the three modes.
    /// </summary>
    internal sealed class WritebackTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        /// <summary>
        /// Writeback values are parsed from text by AllowWriteback's string constructor and shown
        /// through its conversion to string; this converter adds no parsing of its own.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return new AllowWriteback((string)value);
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is AllowWriteback)
                return (string)(AllowWriteback)value;
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // One AllowWriteback is built from each mode, so the list order is Default, Enabled,
            // Disabled.
            return new StandardValuesCollection(new ArrayList
            {
                new AllowWriteback(WritebackMode.Default),
                new AllowWriteback(WritebackMode.Enabled),
                new AllowWriteback(WritebackMode.Disabled),
            });
        }
    }

    /// <summary>
    /// The texts of the Analysis Services versions.
    /// </summary>
    internal static class ASVersionExtender
    {
        /// <summary>
        /// Any version other than the three listed, including values added to ASVersion later, gets
        /// the caption "Unknown".
        /// </summary>
        internal static string Caption(this ASVersion version)
        {
            switch (version)
            {
                case ASVersion.V2000: return "Analysis Services 2000";
                case ASVersion.V2005: return "Analysis Services 2005";
                case ASVersion.V2008: return "Analysis Services 2008";
                default: return "Unknown";
            }
        }
    }
}
