/*
 * TypeConverters that store an object as the text of its ObjectId. The abstract base handles the
 * string conversions and the blank and null cases, and each sealed subclass only maps between an
 * object and its id. Conversions involving other types go to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using ZalneZa.Common.Security;

namespace ZalneZa.Common.Utils.Converters
{
    /// <summary>
    /// Converts an object known by its ObjectId to and from the text of that id, so settings and
    /// property grids can store it as a string.
    /// </summary>
    public abstract class IdentifiedTypeConverter<T> : TypeConverter where T : class
    {
        /// <summary>
        /// Maps a non-null object to its id; ConvertTo handles null before calling this.
        /// </summary>
        protected abstract ObjectId GetId(T value);

        /// <summary>
        /// Maps a parsed id back to an object; its result is returned as it is.
        /// </summary>
        protected abstract T FromId(ObjectId id);

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            // Blank text gives null. Other text is trimmed and parsed, so " abc " is parsed as
            // "abc".
            return string.IsNullOrWhiteSpace(text) ? null : FromId(ObjectId.Parse(text.Trim()));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Null gives an empty string, the reverse of the blank case above. A value of another
            // type goes to the base converter.
            if (destinationType == typeof(string) && (value == null || value is T))
                return value == null ? string.Empty : GetId((T)value).ToString();

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public sealed class ObjectIdTypeConverter : IdentifiedTypeConverter<ObjectId>
    {
        /// <summary>
        /// Maps ObjectId to itself, so only the string parsing and formatting remain.
        /// </summary>
        protected override ObjectId GetId(ObjectId value) { return value; }

        protected override ObjectId FromId(ObjectId id) { return id; }
    }

    public sealed class ApplicationDescriptorTypeConverter : IdentifiedTypeConverter<ApplicationDescriptor>
    {
        protected override ObjectId GetId(ApplicationDescriptor value) { return value.Id; }

        /// <summary>
        /// Looks the application up by id through Applications.Get.
        /// </summary>
        protected override ApplicationDescriptor FromId(ObjectId id) { return Applications.Get(id); }
    }

    public sealed class ApplicationRealmTypeConverter : IdentifiedTypeConverter<ApplicationRealm>
    {
        protected override ObjectId GetId(ApplicationRealm value) { return value.Id; }

        /// <summary>
        /// Looks the realm up by id through ApplicationRealm.Get.
        /// </summary>
        protected override ApplicationRealm FromId(ObjectId id) { return ApplicationRealm.Get(id); }
    }

    public sealed class AuthenticationSystemTypeConverter : IdentifiedTypeConverter<AuthenticationSystem>
    {
        protected override ObjectId GetId(AuthenticationSystem value) { return value.Id; }

        /// <summary>
        /// Looks the system up by id through AuthenticationSystems.Get.
        /// </summary>
        protected override AuthenticationSystem FromId(ObjectId id) { return AuthenticationSystems.Get(id); }
    }
}
