/*
 * Holds an optional validity window, where DateTime.MinValue as start and MaxValue as end mean
 * unset, and checks a moment against it. Serialize writes a header line, a version, a member count
 * and both dates as ticks, one per line, as UTF-8 text. Deserialize resets both dates and reads
 * that layout back.
 */
using System;
using System.Text;
using System.IO;

namespace AlnoLix.Tools.SSO
{
	public sealed class ValidityDate
	{
		private const int VERSION = 1;
		private const string HEADER = "+COS-EXPIRATION+";

		private DateTime m_StartDate = DateTime.MinValue;
		private DateTime m_EndDate = DateTime.MaxValue;

		public ValidityDate()
		{
		}

		public DateTime StartDate  {get {return m_StartDate;} set {m_StartDate = value;}}
		public bool IsStartSet {get {return m_StartDate != DateTime.MinValue;}}
		public void SetStartDateToDefault()
		{
			m_StartDate = DateTime.MinValue;
		}
		public DateTime EndDate {get {return m_EndDate;} set {m_EndDate = value;}}
		public bool IsEndSet {get {return m_EndDate != DateTime.MaxValue;}}
		public void SetEndDateToDefault()
		{
			m_EndDate = DateTime.MaxValue;
		}
		public bool IsValidDate(DateTime currentdate)
		{
			bool _valid = true;
			// Both bounds are inclusive and an unset bound is skipped; with only EndDate set, a
			// moment equal to EndDate is valid and any later one is not.
			if (IsStartSet) _valid = _valid && StartDate <= currentdate;
			if (IsEndSet) _valid = _valid && currentdate <= EndDate;
			return _valid;
		}


		public string Serialize()
		{
			string serializedString = string.Empty;
			using(MemoryStream memoryStream = new MemoryStream())
			{
				using(StreamWriter streamWriter = new StreamWriter(memoryStream))
				{
					streamWriter.WriteLine(HEADER);
					streamWriter.WriteLine(VERSION.ToString());
					streamWriter.WriteLine("1");
					streamWriter.WriteLine(m_StartDate.Ticks.ToString());
					streamWriter.WriteLine(m_EndDate.Ticks.ToString());
					streamWriter.Close();
				}
				serializedString = Encoding.UTF8.GetString(memoryStream.ToArray());
				memoryStream.Close();
			}
			return serializedString;
		}

		public void Deserialize(string input)
		{
			SetStartDateToDefault();
			SetEndDateToDefault();
			if(input != null && input.Length > 0)
			{
				using(MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(input)))
				{
					using(StreamReader streamReader = new StreamReader(memoryStream))
					{
						string line = streamReader.ReadLine();
						// A missing or different first line throws, and both dates stay at their
						// defaults.
						if(line != HEADER) throw new DWCoreNotSupportedArgumentException("input", input);
						line = streamReader.ReadLine();
						// A missing version line converts to 0, which skips the rest; a
						// non-numeric one throws FormatException. Versions above 1 are read with
						// the same layout.
						int version = Convert.ToInt32(line);
						if(version >= 1)
						{
							line = streamReader.ReadLine();
							int membersCount = Convert.ToInt32(line);
							// A member count other than 1 leaves both dates at their defaults.
							if(membersCount == 1)
							{
								line = streamReader.ReadLine();
								Int64 ticks = Convert.ToInt64(line);
								StartDate = new DateTime(ticks);
								
								line = streamReader.ReadLine();
								ticks = Convert.ToInt64(line);
								EndDate = new DateTime(ticks);
							}
						}

						streamReader.Close();
					}
					memoryStream.Close();
				}
			}
		}

	}
}
