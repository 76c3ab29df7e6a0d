/*
 * Wraps a system log name that must be at most 64 characters and not blank after trimming, and
 * saves or loads it as a "SystemLogSink" XML element.
 */
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
	public class SystemLogSink
	{
		public const int LogNameMaximumLength = 64;

		private string _logName;

		internal SystemLogSink()
		{
		}

		public SystemLogSink(string logName)
		{
			LogName = logName;
		}

		public string LogName
		{
			get { return _logName; }
			set
			{
				if (value.IsNullOrEmptyAfterTrim())
				{
					throw new ValueIsNullOrEmptyException();
				}
				if (value.Length > LogNameMaximumLength)
				{
					throw new StringValueIsTooLongException(LogNameMaximumLength);
				}
				_logName = value;
			}
		}

		internal SystemLogSink DeepCopy()
		{
			return new SystemLogSink(_logName);
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("SystemLogSink");
			builder.AddElement("LogName", _logName);
			builder.EndElement();
		}

		internal bool Load(XmlLoader loader)
		{
			if (!loader.SelectElement("SystemLogSink"))
			{
				return false;
			}
			// The name is read straight into the field, so a loaded name skips the setter's length
			// and blank checks; Load returns false when the element is absent.
			loader.ReadElement("LogName", out _logName);
			loader.UnselectElement();
			return true;
		}
	}
}
