using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Common
{
	/// <summary>
	/// Static helpers that turn raw column values from an IDataRecord into typed values. Most
	/// overloads treat null and DBNull alike, but the Convert&lt;T&gt; and ToEnum&lt;T&gt;
	/// overloads without a default do not.
	/// </summary>
	public static class DataConversion
	{
		#region String

		/// <summary>
		/// Converts the value to a string using the following rules:
		/// * Null returns null
		/// * DBNull returns null
		/// * Everything else uses .ToString()
		/// </summary>
		public static string ToString(this IDataRecord data, string columnName)
		{
			return ToString(data[columnName]);
		}

		/// <summary>
		/// Converts the value to a string using the following rules:
		/// * Null returns null
		/// * DBNull returns null
		/// * Everything else uses .ToString()
		/// </summary>
		/// <param name="obj">The object to convert.</param>
		public static string ToString(object obj)
		{
			if (obj == null || obj == DBNull.Value)
				return null;

			return obj.ToString();
		}

		#endregion

		#region Boolean

		/// <summary>
		/// Converts the colum value to a boolean using the following rules:
		/// * Null or DBNull returns false
		/// * If a string is there, uses the value "0" to be false and "1" to be true and any other value will use use Convert.ToBoolean to convert the string to boolean.
		/// * If not a string, uses Convert.ToBoolean(...) to convert the data value to boolean.
		/// </summary>
		public static bool ToBoolean(this IDataRecord data, string columnName)
		{
			return ToBoolean(data[columnName]);
		}

		/// <summary>
		/// Converts the value to a boolean using the following rules:
		/// * Null or DBNull returns false
		/// * If a string is there, uses the value "0" to be false and "1" to be true and any other value will use use Convert.ToBoolean to convert the string to boolean.
		/// * If not a string, uses Convert.ToBoolean(...) to convert the data value to boolean.
		/// </summary>
		public static bool ToBoolean(this object obj)
		{
			// Null and DBNull count as false, so a missing flag reads as unset rather than
			// throwing.
			if (obj == null || obj == DBNull.Value)
				return false;

			// Strings "0" and "1" are handled here because Convert.ToBoolean only accepts
			// "True"/"False" text and would throw on them.
			if (obj is string)
			{
				string text = obj.ToString();
				if (text == "0")
					return false;
				else if (text == "1")
					return true;
			}

			// Any other string such as "yes", and any non-convertible type, makes
			// Convert.ToBoolean throw.
			return System.Convert.ToBoolean(obj);
		}

		#endregion

		#region DateTime

		/// <summary>
		/// Reads the column as a DateTime and, when kind is given, only relabels its Kind without
		/// shifting the clock value.
		/// </summary>
		public static DateTime Convert(this IDataRecord data, string columnName, DateTimeKind? kind = null)
		{
			DateTime result = Convert<DateTime>(data, columnName);
			if (kind.HasValue)
				result = DateTime.SpecifyKind(result, kind.Value);

			return result;
		}

		#endregion

		#region Generic

		public static T Convert<T>(this IDataRecord data, string columnName)
		{
			return Convert<T>(data[columnName]);
		}

		public static T Convert<T>(object value)
		{
			// There is no DBNull check here, so a DBNull or null value makes ChangeType throw or
			// yields no usable value. Use TryConvert when the column can be empty.
			return (T) System.Convert.ChangeType(value, typeof(T));
		}

		public static T TryConvert<T>(this IDataRecord data, string columnName, T defaultValue)
		{
			return TryConvert<T>(data[columnName], defaultValue);
		}

		/// <summary>
		/// Returns defaultValue for null, DBNull or any conversion failure, so a bad value is never
		/// reported to the caller.
		/// </summary>
		public static T TryConvert<T>(object value, T defaultValue)
		{
			if (value == null || value == DBNull.Value)
				return defaultValue;

			try
			{
				return (T) System.Convert.ChangeType(value, typeof(T));
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		#endregion

		#region Object

		public static ObjectId ToObjectId(this IDataRecord data, string columnName)
		{
			return ToObjectId(data[columnName]);
		}

		public static ObjectId ToObjectId(this IDataRecord data, int columnIndex)
		{
			return ToObjectId(data[columnIndex]);
		}

		/// <summary>
		/// Only strings, Guids and ObjectIds are recognised. Any other type, such as an int,
		/// returns null just as DBNull does.
		/// </summary>
		public static ObjectId ToObjectId(this object obj)
		{
			if (obj == null || obj == DBNull.Value)
				return null;

			if (obj is string)
			{
				string id = obj.ToString();
				return new ObjectId(id);
			}

			if (obj is Guid)
			{
				return new ObjectId((Guid) obj);
			}

			if (obj is ObjectId)
			{
				return (ObjectId) obj;
			}

			return null;
		}

		#endregion

		#region Enum

		public static T ToEnum<T>(this IDataRecord data, string columnName, T defaultValue) where T : struct
		{
			return ToEnum<T>(data[columnName], defaultValue);
		}

		public static T ToEnum<T>(object obj, T defaultValue) where T : struct
		{
			//Enum.Parse returns a boxed value to an object so we can't (directly?) return the value from that method.  We'll do our own stuff.
			if (obj == null || obj == DBNull.Value)
				return defaultValue;

			// TryParse ignores case and also accepts numeric text, so "2" parses even if no member
			// has that value.
			T result; //<-- Doing it this way, assigns value to result or to default(T) if the operation parsing fails.
			string value = ToString(obj);

			if (value != null && Enum.TryParse<T>(value, true, out result))
				return result;

			return defaultValue;
		}

		public static T ToEnum<T>(this IDataRecord data, string columnName) where T : struct
		{
			return ToEnum<T>(data[columnName]);
		}

		/// <summary>
		/// Unlike the overload with a default, this throws on null or DBNull, since ToString yields
		/// null and Enum.Parse rejects it, and it is case-sensitive.
		/// </summary>
		public static T ToEnum<T>(object obj) where T : struct
		{
			return (T) Enum.Parse(typeof(T), ToString(obj));
		}

		#endregion

		#region Tenant

		public static Tenant ToTenant(this IDataRecord data, string columnName)
		{
			return ToTenant(data[columnName]);
		}

		/// <summary>
		/// Null and DBNull give a null Tenant instead of being passed to Tenant.Create.
		/// </summary>
		public static Tenant ToTenant(object obj)
		{
			string temp = ToString(obj);
			if (temp == null)
				return null;

			return Tenant.Create(ToString(obj));
		}
		#endregion

		#region SessionId

		public static SessionId ToSessionId(this IDataRecord data, string columnName)
		{
			return ToSessionId(data[columnName]);
		}

		public static SessionId ToSessionId(object obj)
		{
			string temp = ToString(obj);
			if (temp == null)
				return null;

			return new SessionId(temp);
		}
		#endregion
        
        /// <summary>
        /// Char.IsNumber also accepts non-ASCII digits and numeric symbols. An empty string returns
        /// true, and a null argument throws.
        /// </summary>
        public static bool IsNumeric(string numberString)
        {
            var chars = numberString.ToCharArray();
            return chars.All(Char.IsNumber);
        }
        /// <summary>
        /// compare 2 double values
        /// </summary>
        public static bool Equals(double a, double b)
        {
            // double.Epsilon is the smallest positive double, so this is true only for exactly
            // equal values, with no tolerance for rounding.
            return Math.Abs(a - b) < double.Epsilon;
        }

		public static T Convert<T>(this IDataRecord data, Func<IDataRecord, T> convertor)
		{
			ArgumentValidator.IsNotNull("data", data);
			ArgumentValidator.IsNotNull("convertor", convertor);

			return convertor(data);
		}

		/// <summary>
		/// Reads the whole reader eagerly into a list, so the result is still usable after the
		/// reader is closed.
		/// </summary>
		public static IEnumerable<T> Convert<T>(this IDataReader reader, Func<IDataRecord, T> convertor)
		{
			ArgumentValidator.IsNotNull("reader", reader);
			ArgumentValidator.IsNotNull("convertor", convertor);

			List<T> results = new List<T>();
			while (reader.Read())
				results.Add(convertor(reader));

			return results;
		}

		public static IEnumerable<T> Convert<T>(this DataTable table, Func<IDataRecord, T> converter)
		{
			ArgumentValidator.IsNotNull("converter", converter);

			if (table == null)
				return Enumerable.Empty<T>();

			// The eager list from reader.Convert is what makes disposing the reader here safe. A
			// lazy iterator would fail after the using block ends.
			using (DataTableReader reader = table.CreateDataReader())
				return reader.Convert(converter);
		}
	}
}
