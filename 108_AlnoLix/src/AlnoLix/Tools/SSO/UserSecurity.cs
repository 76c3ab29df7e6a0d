/*
 * Holds a nullable password policy and converts it to and from a line-based UTF-8 text block.
 * Serialize writes a header line, the version, six integer settings and six boolean settings, one
 * per line. An unset value is written as a single space, true as "1" and false as "0". Deserialize
 * reads the same lines in the same order, so the field order in both methods must stay in step;
 * property declaration order plays no part.
 */
using System;
using System.Text;
using System.IO;

namespace AlnoLix.Tools.SSO
{
	public sealed class UserSecurity
	{
		/// <summary>
		/// Current version of serialization code.
		/// </summary>
		private const int VERSION = 1;
		/// <summary>
		/// Serialization header.
		/// </summary>
		private const string HEADER = "+COS-USERSECURITY+";
		/// <summary>
		/// NULL string format.
		/// </summary>
		private const string NULLSTRING = " ";
		/// <summary>
		/// Boolean true format.
		/// </summary>
		private const string TRUESTRING = "1";
		/// <summary>
		/// Boolean false format.
		/// </summary>
		private const string FALSESTRING = "0";

		/// <summary>
		/// Every setting starts as null, meaning unset, and null values survive a round trip as a
		/// single-space line.
		/// </summary>
		private int? m_MinimumPasswordLength = null;
		private int? m_MaximumPasswordLength = null;
		private int? m_MaximumBadLoginAttemps = null;
		private int? m_MaximumPasswordLifeTime = null;
		private int? m_MaximumPasswordHistorySize = null;
		private int? m_MaximumNumberOfRepeatedCharacters = null;
		private bool? m_UseCaseSensitivePassword = null;
		private bool? m_RequestLowerCharInPassword = null;
		private bool? m_RequestUpperCharInPassword = null;
		private bool? m_RequestNumberInPassword = null;
		private bool? m_RequestSpeacialCharInPassword = null;
		private bool? m_AllowNameAsPassword = null;

		#region Construct

		public UserSecurity()
		{			
		}

		#endregion

		#region properties


		public int? MinimumPasswordLength
		{
			get { return m_MinimumPasswordLength; }
			set { m_MinimumPasswordLength = value; }
		}

		public int? MaximumPasswordLength
		{
			get { return m_MaximumPasswordLength; }
			set { m_MaximumPasswordLength = value; }
		}

		public int? MaximumBadLoginAttemps
		{
			get { return m_MaximumBadLoginAttemps; }
			set { m_MaximumBadLoginAttemps = value; }
		}

		public int? MaximumPasswordLifeTime
		{
			get { return m_MaximumPasswordLifeTime; }
			set { m_MaximumPasswordLifeTime = value; }
		}

		public int? MaximumPasswordHistorySize
		{
			get { return m_MaximumPasswordHistorySize; }
			set { m_MaximumPasswordHistorySize = value; }
		}

		public bool? UseCaseSensitivePassword
		{
			get { return m_UseCaseSensitivePassword; }
			set { m_UseCaseSensitivePassword = value; }
		}

		public int? MaximumNumberOfRepeatedCharacters
		{
			get { return m_MaximumNumberOfRepeatedCharacters; }
			set { m_MaximumNumberOfRepeatedCharacters = value; }
		}

		public bool? RequestLowerCharInPassword
		{
			get { return m_RequestLowerCharInPassword; }
			set { m_RequestLowerCharInPassword = value; }
		}

		public bool? RequestUpperCharInPassword
		{
			get { return m_RequestUpperCharInPassword; }
			set { m_RequestUpperCharInPassword = value; }
		}

		public bool? RequestNumberInPassword
		{
			get { return m_RequestNumberInPassword; }
			set { m_RequestNumberInPassword = value; }
		}

		public bool? RequestSpecialCharInPassword
		{
			get { return m_RequestSpeacialCharInPassword; }
			set { m_RequestSpeacialCharInPassword = value; }
		}

		public bool? AllowNameAsPassword
		{
			get { return m_AllowNameAsPassword; }
			set { m_AllowNameAsPassword = value; }
		}

		#endregion
	
		#region Private Functions

		/// <summary>
		/// Example: 8 becomes "8" and null becomes " ".
		/// </summary>
		private string NumberToString(Int32? number)
		{
			if (number == null)
				return NULLSTRING;

			return number.Value.ToString();
		}

		private Int32? StringToNumber(string text)
		{
			Int32? result;
			result = null;

			// Only the exact single-space line means null. Any other text goes to Convert.ToInt32,
			// which throws FormatException on non-numeric text and returns 0 for a null line past
			// the end of the input.
			if (text != NULLSTRING)
			{
				result = Convert.ToInt32(text);
			}

			return result;
		}

		private string BooleanToString(bool? boolean)
		{
			if (boolean == null)
				return NULLSTRING;
			
			if (boolean.Value == true)
				return TRUESTRING;
			else
				return FALSESTRING;
		}

		private bool? StringToBoolean(string text)
		{
			bool? result;
			result = null;

			if (text != NULLSTRING)
			{
				// Any text other than "1", including "true" or a missing line, reads as false.
				result = (text == TRUESTRING);
			}

			return result;
		}

		#endregion

		public string Serialize()
		{

			string result = string.Empty;

			using (MemoryStream ms = new MemoryStream())
			{
				// The default StreamWriter encoding is UTF-8 without a byte order mark, which
				// matches the UTF8.GetString decode below.
				using (StreamWriter sw = new StreamWriter(ms))
				{
					// Example: with only MinimumPasswordLength = 8 and UseCaseSensitivePassword =
					// true set, the output is the header, "1", "8", five " " lines, "1", then five
					// more " " lines, each ending in a newline.
					sw.WriteLine(HEADER);
					sw.WriteLine(VERSION.ToString());
					sw.WriteLine(NumberToString(m_MinimumPasswordLength));
					sw.WriteLine(NumberToString(m_MaximumPasswordLength));
					sw.WriteLine(NumberToString(m_MaximumBadLoginAttemps));
					sw.WriteLine(NumberToString(m_MaximumPasswordLifeTime));
					sw.WriteLine(NumberToString(m_MaximumPasswordHistorySize));
					sw.WriteLine(NumberToString(m_MaximumNumberOfRepeatedCharacters));
					sw.WriteLine(BooleanToString(m_UseCaseSensitivePassword));
					sw.WriteLine(BooleanToString(m_RequestLowerCharInPassword));
					sw.WriteLine(BooleanToString(m_RequestUpperCharInPassword));
					sw.WriteLine(BooleanToString(m_RequestNumberInPassword));
					sw.WriteLine(BooleanToString(m_RequestSpeacialCharInPassword));
					sw.WriteLine(BooleanToString(m_AllowNameAsPassword));

					// Closing the writer flushes its buffer into the stream; without this, ToArray
					// could return missing or empty text. MemoryStream.ToArray still works after
					// the stream is closed.
					sw.Close();
				}

				// convert memory stream to string
				result = Encoding.UTF8.GetString(ms.ToArray());
				ms.Close();

			}

			return result;
		}

		/// <summary>
		/// Overwrites all twelve settings from text produced by Serialize; null or empty input
		/// leaves the object unchanged.
		/// </summary>
		public void Deserialize(string input)
		{
			// check for related input (avoid empty parameters in calls deserialize)
			if (input != null && input.Length > 0)
			{
				// open memory stream with property text as source
				using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(input)))
				{
					// open reader
					using (StreamReader sr = new StreamReader(ms))
					{
						// get header
						string line = sr.ReadLine();

						// check for good header, otherwise throw error. Protection against bad data
						if (line != HEADER)
						{
							// Thrown when the first line is not the exact header, before any
							// setting is changed.
							throw new DWCoreNotSupportedArgumentException("input", input);
						}
						// get version
						line = sr.ReadLine();
						// A non-numeric version line makes Convert.ToInt32 throw FormatException.
						int version = Convert.ToInt32(line);

						// A newer version is read with the version-1 layout, and any lines after
						// the twelfth setting are ignored. An older version leaves every setting
						// as it was.
						if (version >= VERSION)
						{
							// Reads in exactly the order Serialize writes; reordering one side
							// alone shifts every later value.
							m_MinimumPasswordLength = StringToNumber(sr.ReadLine());
							m_MaximumPasswordLength = StringToNumber(sr.ReadLine());
							m_MaximumBadLoginAttemps = StringToNumber(sr.ReadLine());
							m_MaximumPasswordLifeTime = StringToNumber(sr.ReadLine());
							m_MaximumPasswordHistorySize = StringToNumber(sr.ReadLine());
							m_MaximumNumberOfRepeatedCharacters = StringToNumber(sr.ReadLine());
							m_UseCaseSensitivePassword = StringToBoolean(sr.ReadLine());
							m_RequestLowerCharInPassword = StringToBoolean(sr.ReadLine());
							m_RequestUpperCharInPassword = StringToBoolean(sr.ReadLine());
							m_RequestNumberInPassword = StringToBoolean(sr.ReadLine());
							m_RequestSpeacialCharInPassword = StringToBoolean(sr.ReadLine());
							m_AllowNameAsPassword = StringToBoolean(sr.ReadLine());
						}
						sr.Close();
					}
					ms.Close();
				}
			}
		}
	}
}
