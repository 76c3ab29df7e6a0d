/*
 * Turns a DetailedTraceData into one line of text: optional bracketed sections for date and time,
 * category, process and thread IDs, file and line, and class and method, followed directly by the
 * possibly indented message. CreateString builds a composite format string piece by piece and adds
 * a section only when its fields are set, while each placeholder keeps a fixed index from {0} to
 * {9}. String.Format then receives all ten values, and values for omitted sections simply go
 * unused. Field values are passed as arguments rather than inserted into the format, so braces
 * inside them are not read as placeholders.
 */
using System;

using Ixritra.PM.Diagnostics;


namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// A <see cref="DetailedTraceFormatter"/> that outputs all the values of a detailed trace data message
	/// in text format.  You need to specify kinds of log files as LogFormatType.Custom_TextOnly or
	/// LogFormatType.Custom_XmlAndText in order to produce log files which can be created by this class.
	/// </summary>
	public class DetailedTraceTextFormatter :
		DetailedTraceFormatter
	{
		private const string SectionStart = "[";
		private const string SectionEnd = "]";
		private const string SectionSeparator = " ";
		/// <summary>
		/// Category text is padded on the right to this width so that later sections line up; a
		/// longer category is kept whole, not cut.
		/// </summary>
		private const int CategoryCharacterWidth = 12;
		private const char IndentCharacter = ' ';

		/// <summary>
		/// Creates a string that represents the specified <see cref="DetailedTraceData"/>.
		/// </summary>
		/// <param name="detailedTraceData">
		/// The <see cref="DetailedTraceData"/> to use to build the string.
		/// </param>
		/// <param name="indentLevel">
		/// The number of logical indents to insert before writing the message.
		/// </param>
		/// <param name="indentSize">
		/// The number of spaces to use for each indent.
		/// </param>
		public override string CreateString(
			DetailedTraceData detailedTraceData,
			int indentLevel,
			int indentSize)
		{
			if (detailedTraceData == null)
			{
				throw new ArgumentNullException("detailedTraceData");
			}
			else if (indentLevel < 0)
			{
				throw new ArgumentOutOfRangeException(
					"indentLevel",
					indentLevel,
					"The indent level must be 0 or greater.");
			}
			else if (indentSize < 0)
			{
				throw new ArgumentOutOfRangeException(
					"indentSize",
					indentSize,
					"The indent size must be 0 or greater.");
			}
				
			string dateString = null;
			string timeString = null;

			string format = String.Empty;
		
			// DateTime.MinValue marks an unset date or time. The section appears if either is set:
			// a date alone gives "[{0}]", and both give "[{0} {1}]".
			if ((detailedTraceData.Date != DateTime.MinValue) ||
				(detailedTraceData.Time != DateTime.MinValue))
			{
				if (format.Length > 0)
				{
					format += DetailedTraceTextFormatter.SectionSeparator;
				}
				format += DetailedTraceTextFormatter.SectionStart;
				
				if (detailedTraceData.Date != DateTime.MinValue)
				{
					dateString = this.GetDate(detailedTraceData.Date);
					format += "{0}";

					if (detailedTraceData.Time != DateTime.MinValue)
					{
						format += DetailedTraceTextFormatter.SectionSeparator;
					}
				}
				if (detailedTraceData.Time != DateTime.MinValue)
				{
					timeString = this.GetTime(detailedTraceData.Time);
					format += "{1}"; 
				}
					
				format += DetailedTraceTextFormatter.SectionEnd;
			}

			string categoryString = String.Empty;
			
			if (detailedTraceData.Category != null)
			{
				if (format.Length > 0)
				{
					format += DetailedTraceTextFormatter.SectionSeparator;
				}
				
				categoryString = detailedTraceData.Category.PadRight(DetailedTraceTextFormatter.CategoryCharacterWidth);
				
				format += DetailedTraceTextFormatter.SectionStart;
					format += "{2}";
				format += DetailedTraceTextFormatter.SectionEnd;
			}
			
			// Negative IDs mean unset. D4 pads to four digits, so process 12 and thread 5 give
			// "[0012:0005]"; larger values print in full.
			if (detailedTraceData.ProcessID >= 0 ||
				detailedTraceData.ThreadID >= 0)
			{
				if (format.Length > 0)
				{
					format += DetailedTraceTextFormatter.SectionSeparator;
				}
				format += DetailedTraceTextFormatter.SectionStart;
				
				if (detailedTraceData.ProcessID >= 0)
				{
					format += "{3:D4}";

					if (detailedTraceData.ThreadID >= 0)
					{
					
						format += ":";
					}
				}
				
				if (detailedTraceData.ThreadID >= 0)
				{
					format += "{4:D4}";
				}
				
				format += DetailedTraceTextFormatter.SectionEnd;
			}
			
			if (detailedTraceData.FileName != null ||
				detailedTraceData.LineNumber >= 0)
			{
				if (format.Length > 0)
				{
					format += DetailedTraceTextFormatter.SectionSeparator;
				}
				format += DetailedTraceTextFormatter.SectionStart;
				if (detailedTraceData.FileName != null)
				{
					format += "{5}";

					if (detailedTraceData.LineNumber >= 0)
					{
						format += ":";
					}
				}
				
				if (detailedTraceData.LineNumber >= 0)
				{
					format += "{6:D4}";
				}
				
				format += DetailedTraceTextFormatter.SectionEnd;
			}
			
			// Class and method are joined with a dot only when both are present.
			if (detailedTraceData.Class != null ||
				detailedTraceData.Method != null)
			{
				if (format.Length > 0)
				{
					format += DetailedTraceTextFormatter.SectionSeparator;
				}
				format += DetailedTraceTextFormatter.SectionStart;
				
				if (detailedTraceData.Class != null)
				{
					format += "{7}";

					if (detailedTraceData.Method != null)
					{
						format += ".";
					}
				}
				
				if (detailedTraceData.Method != null)
				{
					format += "{8}";
				}
				
				format += DetailedTraceTextFormatter.SectionEnd;
			}

			// The message follows the last section with no separator, for example
			// "[0012:0005]Started".
			format += "{9}";

			string message = detailedTraceData.Message;
				
			// The indent is added to the message only, after all sections, so the bracketed
			// headers keep their position.
			if (indentLevel > 0 && indentSize > 0)
			{
				message =
					this.GetIndentString(indentLevel, indentSize) +
					message;
			}
			
			string detailedTraceDataString = String.Format(
				format, 
				dateString,
				timeString,
				categoryString,
				detailedTraceData.ProcessID, 
				detailedTraceData.ThreadID, 
				detailedTraceData.FileName, 
				detailedTraceData.LineNumber, 
				detailedTraceData.Class,
				detailedTraceData.Method, 
				message);

			return detailedTraceDataString;
		}

		/// <summary>
		/// Month and day are padded to two digits. The year gets at least two digits, so a
		/// four-digit year prints whole, giving month/day/year.
		/// </summary>
		private string GetDate(DateTime date)
		{
			string dateString = 
				String.Format(
					"{0:00}/{1:00}/{2:00}",
					date.Month,
					date.Day,
					date.Year);

			return (dateString);
		}

		private string GetTime(DateTime time)
		{
			DateTime adjustedTime = time.Date;
			adjustedTime = adjustedTime.AddHours(time.Hour);
			adjustedTime = adjustedTime.AddMinutes(time.Minute);
			adjustedTime = adjustedTime.AddSeconds(time.Second);
			
			// The sub-second remainder in ticks (100 ns each) divided by 1000 gives
			// ten-thousandths of a second, from 0 to 9999, which matches the four-digit field. For
			// example, a remainder of 0.25 s is 2,500,000 ticks, which becomes 2500 and prints as
			// ".2500".
			long milliseconds = time.Ticks - adjustedTime.Ticks;
			milliseconds = milliseconds / 1000;

			string timeString = 
				String.Format(
					"{0:00}:{1:00}:{2:00}.{3:0000}",
					time.Hour,
					time.Minute,
					time.Second,
					milliseconds);

			return (timeString);
		}

		private string GetIndentString(int indentLevel, int indentSize)
		{
			if (indentLevel < 0)
			{
				throw new ArgumentOutOfRangeException(
					"indentLevel",
					indentLevel,
					"The indent level must be 0 or greater.");
			}
			else if (indentSize < 0)
			{
				throw new ArgumentOutOfRangeException(
					"indentSize",
					indentSize,
					"The indent size must be 0 or greater.");
			}

			// The indent is indentLevel times indentSize spaces: level 2 with size 4 gives eight
			// spaces.
			string indentString = new string(DetailedTraceTextFormatter.IndentCharacter, indentLevel * indentSize);
			
			return (indentString);
		}
	}
}
