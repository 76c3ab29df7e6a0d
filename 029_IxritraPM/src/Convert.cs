using System;
using System.Drawing;

namespace Ixritra.PM
{
	/// <summary>
	/// Because this class is named Convert, an unqualified Convert inside it means this class. The
	/// one-argument overloads therefore call the two-argument ones here, and the real conversion
	/// has to name System.Convert explicitly.
	/// </summary>
	public class Convert
	{
		public Convert()
		{
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system int32.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return -1.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system int32 or -1 if OriginalValue was null or System.DBNull.Value.</returns>
		public static int ToInt32(object originalValue)
		{
			// The -1 only marks null or DBNull; callers cannot tell it apart from a real -1 in the
			// data.
			int int32 = Convert.ToInt32(originalValue, -1);
			return int32; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system int32.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return defaultValue.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system int32 or defaultValue if OriginalValue was null or System.DBNull.Value.</returns>
		public static int ToInt32(object originalValue, int defaultValue)
		{
			int retInt32 = defaultValue;
			// DBNull.Value is a singleton, so a reference comparison catches database nulls. Any
			// other value goes to System.Convert and can still throw FormatException,
			// InvalidCastException or OverflowException.
			if (originalValue != null && originalValue != System.DBNull.Value)
			{
				retInt32 = System.Convert.ToInt32(originalValue);
			}
			return retInt32; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system int64.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return -1.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system int64 or -1 if OriginalValue was null or System.DBNull.Value.</returns>
		public static long ToInt64(object originalValue)
		{
			long int64 = Convert.ToInt64(originalValue, -1);
			return int64; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system int64.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return defaultValue.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system int64 or defaultValue if OriginalValue was null or System.DBNull.Value.</returns>
		public static long ToInt64(object originalValue, long defaultValue)
		{
			long retInt64 = defaultValue;
			if (originalValue != null && originalValue != DBNull.Value)
			{
				retInt64 = System.Convert.ToInt64(originalValue);
			}
			return retInt64; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system decimal.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return -1.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system decimal or -1 if OriginalValue was null or System.DBNull.Value.</returns>
		public static decimal ToDecimal(object originalValue)
		{
			decimal dValue = Convert.ToDecimal(originalValue, -1);
			return dValue; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system decimal.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return defaultValue.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system decimal or defaultValue if OriginalValue was null or System.DBNull.Value.</returns>
		public static decimal ToDecimal(object originalValue, decimal defaultValue)
		{
			decimal retDecimal = defaultValue;
			if (originalValue != null && originalValue != System.DBNull.Value)
			{
				retDecimal = System.Convert.ToDecimal(originalValue);
			}
			return retDecimal; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system double.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return -1.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system double or -1 if OriginalValue was null or System.DBNull.Value.</returns>
		public static double ToDouble(object originalValue)
		{
			double dValue = Convert.ToDouble(originalValue, -1);
			return dValue; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system double.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return defaultValue.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system double or defaultValue if OriginalValue was null or System.DBNull.Value.</returns>
		public static double ToDouble(object originalValue, double defaultValue)
		{
			double retDouble = defaultValue;
			if (originalValue != null && originalValue != System.DBNull.Value)
			{
				retDouble = System.Convert.ToDouble(originalValue);
			}
			return retDouble; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system string.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return null.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system string or null if OriginalValue was null or System.DBNull.Value.</returns>
		public static string ToString(object originalValue)
		{
			string retString = Convert.ToString(originalValue, null);
			return retString; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system string.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return defaultValue.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system string or defaultValue if OriginalValue was null or System.DBNull.Value.</returns>
		public static string ToString(object originalValue, string defaultValue)
		{
			string retString = defaultValue;
			if (originalValue != null && originalValue != System.DBNull.Value)
			{
				retString = System.Convert.ToString(originalValue);
			}
			return retString; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system bool.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return false.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system bool or false if OriginalValue was null or System.DBNull.Value.</returns>
		public static bool ToBoolean(object originalValue)
		{
			bool retBool = Convert.ToBoolean(originalValue, false);
			return retBool; // Best effort.
		}

		/// <summary>
		/// Force conversion of OrginalValue to a system bool.<para>
		/// Convert is good at this, but what happens if OriginalValue is System.DBNull.Value? This method will
		/// return defaultValue.</para>
		/// </summary>
		/// <param name="originalValue">OriginalValue to convert</param>
		/// <returns>A system bool or defaultValue if OriginalValue was null or System.DBNull.Value.</returns>
		public static bool ToBoolean(object originalValue, bool defaultValue)
		{
			bool retBool = defaultValue;
			if (originalValue != null && originalValue != System.DBNull.Value)
			{
				retBool = System.Convert.ToBoolean(originalValue);
			}
			return retBool; // Best effort.
		}


		/// <summary>
		/// Convert byteCount (octets) to number of bits.
		/// </summary>
		public static long B2b(long byteCount)
		{
			// This runs unchecked, so a count above long.MaxValue / 8 wraps without an exception.
			return byteCount * 8;
		}

		/// <summary>
		/// Convert base10 bitCount to number of bytes (octets). Does not include mantissa only integer component.
		/// </summary>
		public static long b2B(long bitCount)
		{
			// Integer division truncates toward zero: 15 bits gives 1 byte, and -1 bit gives 0.
			return bitCount / 8;
		}

		/// <summary>
		/// Convert base10 bitCount to number of Kbits. Does not include mantissa only integer component.
		/// </summary>
		public static long b2Kb(long bitCount)
		{
			// Shifts use powers of two, so a kilo here is 1024, not 1000. 2047 bits gives 1, and
			// 3145728 bytes gives 3 MB. Right shifts round toward negative infinity, so -1 >> 10
			// is -1.
			return bitCount >> 10;
		}

		/// <summary>
		/// Convert Kilobits to base10 bits. (Does not include mantissa only integer component.)
		/// </summary>
		public static long Kb2b(long kiloBitCount)
		{
			// Left shifts drop high bits without an exception, so results past long.MaxValue come
			// back wrong or negative.
			return kiloBitCount << 10;
		}

		/// <summary>
		/// Convert base10 byteCount to number of MB
		/// </summary>
		public static long B2MB(long byteCount)
		{
			return byteCount >> 20;
		}

		/// <summary>
		/// Convert base10 byteCount to number of KB
		/// </summary>
		public static long B2KB(long byteCount)
		{
			return byteCount >> 10;
		}

		/// <summary>
		/// Convert base10 Kb to number of MB
		/// </summary>
		public static long KB2MB(long kiloByteCount)
		{
			return kiloByteCount >> 10;
		}

		/// <summary>
		/// Convert base10 kB to number of Bytes
		/// </summary>
		public static long KB2B(long kiloByteCount)
		{
			return kiloByteCount << 10;
		}

		/// <summary>
		/// Convert megaByteCount to Kilobytes
		/// </summary>
		public static long MB2KB(long megaByteCount)
		{
			return megaByteCount << 10;
		}

		/// <summary>
		/// Convert megaByteCount to Bytes
		/// </summary>
		public static long MB2B(long megaByteCount)
		{
			return megaByteCount << 20;
		}

		/// <summary>
		/// Convert a string containing Hex values for R G and B to a System.Drawing.Color value.
		/// </summary>
		/// <param name="hexColor">The hex string containing 8 bit RGB define. For example - [FF][FF][FF] etc. [FF] = [Red][Green][Blue]</param>
		/// <returns>Color object if successful, Color.Empty if a conversion error occurs.</returns>
		public static Color HexStringToColor(string hexColor)
		{
			// Remove non-Hex Chars.
			string cleanHex = ExtractHexDigits(hexColor);
			// Exactly six digits must remain after stripping. "#FF8000" becomes FF8000 and maps to
			// (255, 128, 0). "0xFF8000" keeps its leading 0, leaves seven digits and returns
			// Color.Empty.
			if (cleanHex.Length != 6)
			{	// 3 bytes (2 hex char each) RGB
				return Color.Empty;
			}

			string rString = cleanHex.Substring(0,2);
			string gString = cleanHex.Substring(2,2);
			string bString = cleanHex.Substring(4,2);

			Color newColor = Color.Empty;
			
			// Is this really a valid string?
			try
			{
				// \d in the filter also matches non-ASCII decimal digits. Hex parsing rejects
				// those with FormatException, and the catch turns that into Color.Empty.
				int red = System.Int32.Parse(rString, System.Globalization.NumberStyles.HexNumber);
				int green = System.Int32.Parse(gString, System.Globalization.NumberStyles.HexNumber);
				int blue = System.Int32.Parse(bString, System.Globalization.NumberStyles.HexNumber);
				// FromArgb with three components always gives an alpha of 255.
				newColor = Color.FromArgb(red, green, blue);
			}
			catch
			{
				return Color.Empty;
			}
			return newColor;
		}

        /// <summary>
        /// Each character is tested alone, so it is kept when it is 0-9, a-f, A-F or any other
        /// decimal digit.
        /// </summary>
        static System.Text.RegularExpressions.Regex RemoveInvalidCharsRegex = new System.Text.RegularExpressions.Regex("[abcdefABCDEF\\d]+", System.Text.RegularExpressions.RegexOptions.Compiled);

		/// <summary>
		/// Strips anything out of the string that is not a valid Hex digit.
		/// </summary>
        public static string ExtractHexDigits(string input)
        {
            string newVal = "";
            
            // A null input throws NullReferenceException here; an empty input returns an empty
            // string.
            foreach (char c in input)
            {
                if (RemoveInvalidCharsRegex.IsMatch(c.ToString()))
                {
                    newVal += c.ToString();
                }
            }
            
            return newVal;
        }
	}
}
