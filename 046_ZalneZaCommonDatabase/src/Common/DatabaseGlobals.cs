/*
 * Turns .NET values into SQL literal text (FormatValue) or into parameter values (ConvertValue),
 * steered by flag sets whose defaults both start as All. A per-call options value replaces the
 * defaults entirely rather than being merged with them. Provider subclasses supply the date
 * literal, the parameter mark and the timestamp command.
 */
namespace ZalneZa.Common.Database.Common
{
	using System;

	public abstract class DatabaseGlobals : IDatabaseGlobals
	{
		protected DatabaseGlobals()
		{
			DefaultFormattingOptions = FormattingOptions.All;
			DefaultConversionOptions = ConversionOptions.All;
		}

		public FormattingOptions DefaultFormattingOptions { get; set; }

		public ConversionOptions DefaultConversionOptions { get; set; }

		public virtual string FormatValue(object value, FormattingOptions? options= null)
		{
			if (value == null)
				return string.Empty;

			var formattingOptions = DefaultFormattingOptions;
			if (options.HasValue)
			{
				formattingOptions = options.Value;
			}

			// The date check comes first. With DateTimeAsExpression the subclass's ConvertDateTime
			// builds the literal; otherwise the date becomes its ToString text and is quoted below
			// like any string.
			if (value is DateTime && formattingOptions.HasFlag(FormattingOptions.DateTimeAsExpression))
			{
				return ConvertDateTime((DateTime)value);
			}

			if (value is Tenant || value is ObjectId || value is SessionId || value is DateTime)
			{
				value = value.ToString();
			}

			if (value is string && formattingOptions.HasFlag(FormattingOptions.EncloseStringWithQuotes))
			{
				// Single quotes are doubled, so O'Brien becomes 'O''Brien'.
				return string.Format("'{0}'", ((string)value).Replace("'", "''"));
			}
			// With EnumsAsIntegers set, enums are written as their integer value. For example, an
			// enum member with value 3 is written as "3".
			if (value is Enum && formattingOptions.HasFlag(FormattingOptions.EnumsAsIntegers))
			{
				return ((int)value).ToString();
			}
			return value.ToString();
		}

		public virtual object ConvertValue(object value, ConversionOptions? options = null)
		{
			var conversionOptions = DefaultConversionOptions;
			if (options.HasValue)
			{
				conversionOptions = options.Value;
			}

			// Null becomes DBNull.Value only when NullToDbNull is set; otherwise it stays null.
			if (value == null && conversionOptions.HasFlag(ConversionOptions.NullToDbNull))
			{
				return DBNull.Value;
			}

			if (value == null)
			{
				return null;
			}

			if (value is Enum && conversionOptions.HasFlag(ConversionOptions.EnumsAsIntegers))
			{
				return (int)value;
			}

			// This check comes before the string option, so with both flags set an ObjectId
			// becomes a Guid parsed from its text.
			if ((value is ObjectId) && (conversionOptions.HasFlag(ConversionOptions.ObjectIdAsQuid)))
			{
				return new Guid(value.ToString());
			}

			if (value is Tenant || value is ObjectId || value is SessionId)
			{
				if (conversionOptions.HasFlag(ConversionOptions.DorverenTypesAsString))
				{
					return value.ToString();
				}
			}

			if (value is bool && conversionOptions.HasFlag(ConversionOptions.BoolAsChar))
			{
				// Booleans become the characters '1' or '0'.
				return ((bool)value) ? '1' : '0';
			}
			return value;
		}

		public abstract string TimestampCommand();
		public abstract string AddParameterMark(string parameterName);
		public abstract string ConvertDateTime(DateTime value);
	}
}
