using System;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Provides support for basic data type conversion and data-specific commands.
    /// </summary>
    public abstract class DatabaseGlobals : IDatabaseGlobals
    {
        /// <summary>
        /// When overridden in a derived class, gets the command to use when getting a new object timestamp.
        /// </summary>
        /// <returns>
        /// The database-specific timestamp command.
        /// </returns>
        public abstract string TimestampCommand();

        /// <summary>
        /// When overridden in a derived class, gets the character to add to the parameter name, for example ':' in an Oracle database.
        /// </summary>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <returns>
        /// The character to be placed in front of the parameter name.
        /// </returns>
        public abstract string AddParameterMark(string parameterName);

        /// <summary>
        /// When overridden in a derived class, gets a string representation of the given DateTime value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>A string that representes the given DateTime value.</returns>
        public abstract string ConvertDateTime(DateTime value);

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseGlobals"/> class.
        /// </summary>
        protected DatabaseGlobals()
        {
            // Every option is on by default, so dates become expressions, strings get quotes and
            // nulls become DBNull unless a caller clears flags.
            DefaultFormattingOptions = FormattingOptions.All;
            DefaultConversionOptions = ConversionOptions.All;
        }

        /// <summary>
        /// Gets or sets the default formatting options used when values are formatted.
        /// </summary>
        /// <value>The default formatting options.</value>
        public FormattingOptions DefaultFormattingOptions { get; set; }

        /// <summary>
        /// Gets or sets the default conversion options used when values are converted.
        /// </summary>
        /// <value>The default conversion options.</value>
        public ConversionOptions DefaultConversionOptions { get; set; }

        /// <summary>
        /// Formats the given value into a database-specific string representation. For example DateTime values can be given string representations, and the method adds quotes around strings.
        /// </summary>
        /// <param name="value">The value to be formatted.</param>
        /// <param name="options">The options that describes how the formatting is done. 
        /// If this is null, DefaultFormattingOptions is used.</param>
        /// <returns>A database-specific string representation of the given value.</returns>
        public virtual string FormatValue(object value, FormattingOptions? options = null)
        {
            // A null value formats as an empty string, not as the SQL NULL keyword.
            if (value == null)
            {
                return string.Empty;
            }

            FormattingOptions formattingOptions = DefaultFormattingOptions;
            if (options != null)
            {
                formattingOptions = options.Value;
            }

            // With DateTimeAsExpression set the provider's own date syntax is used and no quotes
            // are added; without it the date is turned into text and quoted like a string.
            if (value is DateTime && (formattingOptions & FormattingOptions.DateTimeAsExpression) == FormattingOptions.DateTimeAsExpression)
            {
                return ConvertDateTime((DateTime)value);
            }
            // The product's identifier types are turned into text first so they get quoted like
            // strings below.
            if(value is Tenant || value is ObjectId || value is SessionId || value is DateTime)
            {
                value = value.ToString();
            }

            if (value is string && (formattingOptions & FormattingOptions.EncloseStringWithQuotes) == FormattingOptions.EncloseStringWithQuotes)
            {
                return string.Format("'{0}'", ((string)value).Replace("'", "''"));
            }
            // Enums are written as their integer value when the EnumsAsIntegers flag is set, for
            // example a member with value 2 is written as "2".
            if (value is Enum && (formattingOptions & FormattingOptions.EnumsAsIntegers) == FormattingOptions.EnumsAsIntegers)
            {
                return ((int)value).ToString();
            }

            return value.ToString();
        }

        /// <summary>
        /// Converts the given value into a suitable type for use by the database provider.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        /// <param name="options">The options that describes how the conversion is done. 
        /// If this is NULL, DefaultConversionOptions is used.</param>
        /// <returns>A database provider-specific object.</returns>
        public virtual object ConvertValue(object value, ConversionOptions? options = null)
        {
            ConversionOptions conversionOptions = DefaultConversionOptions;
            if (options != null)
            {
                conversionOptions = options.Value;
            }

            // Null becomes DBNull.Value only when NullToDbNull is set; otherwise null is returned
            // unchanged.
            if (value == null && (conversionOptions & ConversionOptions.NullToDbNull) == ConversionOptions.NullToDbNull)
            {
                return DBNull.Value;
            }
            if (value == null)
            {
                return null;
            }

            // An enum is cast to int here, so an enum whose underlying type is not int would fail
            // this cast.
            if (value is Enum && (conversionOptions & ConversionOptions.EnumsAsIntegers) == ConversionOptions.EnumsAsIntegers)
            {
                return (int)value;
            }

            // ObjectId is checked before the general string rule, so with both flags set it
            // becomes a Guid, not a string.
            if (value is ObjectId && (conversionOptions & ConversionOptions.ObjectIdAsQuid) == ConversionOptions.ObjectIdAsQuid)
            {
                return new Guid(value.ToString());
            }

            if (value is Tenant || value is ObjectId || value is SessionId)
            {
                if ((conversionOptions & ConversionOptions.DorverenTypesAsString) == ConversionOptions.DorverenTypesAsString)
                    return value.ToString();
            }
            
            if (value is bool && (conversionOptions & ConversionOptions.BoolAsChar) == ConversionOptions.BoolAsChar)
            {
                // True becomes the char '1' and false '0', for single-character boolean columns.
                return (bool)value ? '1' : '0';
            }

            return value;
        }
    }
}
