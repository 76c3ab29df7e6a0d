using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace ZalneZa.Common.Extenders
{
	/// <summary>
	/// Common extenders such as double.Tryparse with default type
	/// </summary>
	public static class CommonExtenders
	{
		/// <summary>
		/// Try convert to double and return nullable wrap result 
		/// </summary>
		/// <param name="value">value that need to be convert</param>
		/// <returns>Nullable double</returns>
		public static double? TryParseDouble(this string value)
		{
			// NumberStyles.Any allows thousands separators, a currency symbol and parentheses; for
			// example "(1,000)" parses as -1000 in an en-US culture.
			return TryParseDouble(value, NumberStyles.Any, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Try convert to double and return nullable wrap result 
		/// </summary>
		/// <param name="value">value that need to be convert</param>
		/// <param name="info">culture info conversion </param>
		/// <returns>Nullable double</returns>
		public static double? TryParseDouble(this string value, CultureInfo info)
		{
			return TryParseDouble(value, NumberStyles.Any, info);
		}

		/// <summary>
		/// Try convert to double and return nullable wrap result 
		/// </summary>
		/// <param name="value">value that need to be convert</param>
		/// <param name="styles">conversio between string and numerric base </param>
		/// <param name="formatProvider">locale formatter provider when need to convert value</param>
		/// <returns>Nullable double</returns>
		public static double? TryParseDouble(this string value, NumberStyles styles, IFormatProvider formatProvider)
		{
			// Null, empty and whitespace input all give null, the same result as unparsable text.
			if (string.IsNullOrWhiteSpace(value))
			{
				return null;
			}

			double result;
			if (double.TryParse(value, styles, formatProvider, out result))
			{
				return result;
			}

			return null;
		}

		/// <summary>
		/// Try convert to int32 and return nullable wrap result 
		/// </summary>
		/// <param name="value">value that need to be convert</param>
		/// <returns>Nullable int32</returns>
		public static int? TryParseInt(this string value)
		{
			return TryParseInt(value, NumberStyles.Any, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Try convert to int and return nullable wrap result 
		/// </summary>
		/// <param name="value">value that need to be convert</param>
		/// <param name="info">culture info conversion </param>
		/// <returns>Nullable int</returns>
		public static int? TryParseInt(this string value, CultureInfo info)
		{
			return TryParseInt(value, NumberStyles.Any, info);
		}

		/// <summary>
		/// Try convert to int and return nullable wrap result 
		/// </summary>
		/// <param name="value">value that need to be convert</param>
		/// <param name="styles">conversio between string and numerric base </param>
		/// <param name="formatProvider">locale formatter provider when need to convert value</param>
		/// <returns>Nullable int</returns>
		public static int? TryParseInt(this string value, NumberStyles styles, IFormatProvider formatProvider)
		{
			if (string.IsNullOrWhiteSpace(value))
			{
				return null;
			}

			int result;
			// NumberStyles.Any allows a decimal point, but a value with a nonzero fraction, such
			// as "1.5", fails and gives null; values beyond Int32 also give null.
			if (int.TryParse(value, styles, formatProvider, out result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Try convert to boolean and return nullable wrap result
		/// </summary>
		/// <param name="value">value that need to be convert</param>
		/// <returns>Nullable boolean</returns>
		public static bool? TryParseBool(this string value)
		{
			if (string.IsNullOrWhiteSpace(value))
			{
				return null;
			}

			bool result;
			// Accepts only "True" or "False", ignoring case and surrounding whitespace; "1" and
			// "yes" give null.
			if (bool.TryParse(value, out result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Determines whether each element of the sequence is equal to the corresponding
		/// element of another sequence, without taking account of ordering.
		/// </summary>
		/// <typeparam name="T">The type of elements to compare</typeparam>
		/// <param name="first">The first collection of elements</param>
		/// <param name="second">The second collection of elements</param>
		/// <returns>true if corresponding elements are equal; false otherwise.</returns>
		public static bool SequenceEqualNoOrder<T>(this IEnumerable<T> first, IEnumerable<T> second)
		{
			// Two nulls, or the same instance, are equal. A null first with a non-null second
			// throws; a null second returns false.
			if (Equals(first, second))
			{
				return true;
			}

			if (first == null)
			{
				throw new ArgumentNullException("first");
			}
			if (second == null)
			{
				return false;
			}

			var list1 = first.ToList();
			var list2 = second.ToList();
			// Counts are compared first. The comparison sorts with the default comparer, so
			// duplicates must occur the same number of times: {1,1,2} matches {1,2,1} but not
			// {1,2,2}.
			if (list1.Count != list2.Count)
			{
				return false;
			}

			return list1.OrderBy(v => v).SequenceEqual(list2.OrderBy(v => v));
		}

		/// <summary>
		/// The empty list is a new instance each call, so adding to it does not change the caller's
		/// original null.
		/// </summary>
		public static IEnumerable<T> EnsureNotNull<T>(this IEnumerable<T> collection)
		{
			return collection ?? new List<T>();
		}

		public static ICollection<T> EnsureNotNull<T>(this ICollection<T> collection)
		{
			return collection ?? new List<T>();
		}

		public static IList<T> EnsureNotNull<T>(this IList<T> collection)
		{
			return collection ?? new List<T>();
		}

		public static string ToXml<T>(this List<T> list)
		{
			if (list == null)
			{
				throw new ArgumentNullException("list");
			}

			// DataContract serialization of List<T>; FromXml must use the same T to read the
			// result back.
			var serializer = new DataContractSerializer(typeof(List<T>));
			using (var sw = new StringWriter())
			{
				using (var w = new XmlTextWriter(sw))
				{
					serializer.WriteObject(w, list);
				}
				return sw.GetStringBuilder().ToString();
			}
		}

		public static List<T> FromXml<T>(string xml)
		{
			if (xml == null)
			{
				throw new ArgumentNullException("xml");
			}

			var serializer = new DataContractSerializer(typeof(List<T>));

			using (TextReader sr = new StringReader(xml))
			{
				// DTD processing is prohibited, so input with a DOCTYPE is rejected.
				using (XmlReader r = new XmlTextReader(sr) { DtdProcessing = DtdProcessing.Prohibit })
				{
					return (List<T>) serializer.ReadObject(r);
				}
			}
		}


		/// <summary>
		/// A null id is stored as an empty string, and GetObjectId reads that back as null.
		/// </summary>
		public static void AddValue(this SerializationInfo info, string name, ObjectId id)
		{
			info.AddValue(name, id != null ? id.ToString() : string.Empty);
		}

		public static ObjectId GetObjectId(this SerializationInfo info, string name)
		{
			var strVal = info.GetString(name);
			if (string.IsNullOrEmpty(strVal))
			{
				return null;
			}

			ObjectId objectId;
			// The result of TryParse is ignored, so an unparsable string gives whatever TryParse
			// leaves in its out argument.
			ObjectId.TryParse(strVal, out objectId);
			return objectId;
		}

		/// <summary>
		/// Compares numerically segment by segment: "1.10" against "1.9" gives 1. Only the segments
		/// of a are walked, so "1.2" against "1.2.5" gives 0, while "1.2.5" against "1.2" also
		/// gives 0 once b runs out.
		/// </summary>
		public static int? CompareVersions(string a, string b)
		{
			Validation.ArgumentValidator.IsNotNullOrWhiteSpace("a", a);
			Validation.ArgumentValidator.IsNotNullOrWhiteSpace("b", b);

			// int.Parse throws FormatException on a non-numeric or empty segment, for example
			// "1..2"; Split always yields at least one element.
			var aArr = a.Split('.').Select(int.Parse).ToArray();
			var bArr = b.Split('.').Select(int.Parse).ToArray();
			if (aArr.Length == 0 || bArr.Length == 0)
			{
				throw new ArgumentException("Versions is in incorrect format. Version must contain at least one number.");
			}
			if (aArr.SequenceEqual(bArr))
				return 0;
			for (var i = 0; i < aArr.Length; i++)
			{
				if (i >= bArr.Length)
				{
					 return 0;
				}
				if (aArr[i] > bArr[i])
				{
					return 1;
				}
				if (aArr[i] < bArr[i])
				{
					return -1;
				}
			}
			return 0;
		}
	}
}
