/*
 * Data contract of log service limits. The constructor sets every time span to zero and
 * MaxCursorEntries to -1, and these values stay until they are set.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Log.DataContracts
{
	[DataContract]
	public class LogServiceSettings
	{

		public LogServiceSettings()
		{
			LogEntryLifetime = TimeSpan.Zero;
			LogEntryCursorTimeout = TimeSpan.Zero;
			MaxLogFilterLifetime = TimeSpan.Zero;
			MaxCursorEntries = -1;
		}

		[DataMember]
		public TimeSpan LogEntryLifetime { get; set; }
		[DataMember]
		public TimeSpan MaxLogFilterLifetime { get; set; }
		[DataMember]
		public TimeSpan LogEntryCursorTimeout { get; set; }
		[DataMember]
		public int MaxCursorEntries { get; set; }
	}
}
