using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>Settings used for the Windows System Log sink.</summary>
	/// <exception cref="ValueIsNullOrEmptyException"><para>Thrown if value for LogName is null, empty or consist solely of whitespaces.</para></exception>
	/// <exception cref="StringValueIsTooLongException"><para>Thrown if the value for LogName exceeds the maximim string length.</para></exception>
	public class SystemLogSink
	{
		#region Public constants

		/// <summary>The maximum length of the module name string (64)</summary>
		public const int LogNameMaximumLength = 64; // Maximum size for a string name in an Windows event log trace

		#endregion

		#region Private attributes

		/// <summary>Name of the Windows Event Log</summary>
		private string _logName;

		#endregion

		#region Constructors

		/// <summary>Default constructor to implicitly allow class deserialization.</summary>
		internal SystemLogSink()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="SystemLogSink"/> class.</summary>
		/// <param name="logName">Name of the Windows Event Log</param>
		public SystemLogSink(string logName)
		{
			LogName = logName;
		}

		#endregion

		#region Public properties


		/// <summary>Gets / sets the name of the target Windows Event Log.</summary>
		/// <value>For example, Application, System etc</value>
		/// <exception cref="ValueIsNullOrEmptyException"><para>Thrown if value is null, empty or consist solely of whitespaces.</para></exception>
		/// <exception cref="StringValueIsTooLongException"><para>Thrown if value exceedes the maximum string length.</para></exception>
		public string LogName
		{
			get { return _logName; }
			set
			{
				// Empty or whitespace-only names throw. A null value also goes through
				// IsNullOrEmptyAfterTrim before Length is read.
				if (value.IsNullOrEmptyAfterTrim())
				{
					ArgumentValidator.IsNotNullOrWhiteSpace("value", value);
				}
				else if (value.Length > SystemLogSink.LogNameMaximumLength)
				{
					ArgumentValidator.HasMaxLength("value", value, SystemLogSink.LogNameMaximumLength);
				}
				_logName = value;
			}
		}

		#endregion

		#region Internal methods


		/// <summary>
		/// Creates and retrives a copy of this configuration environment.
		/// </summary>
		/// <returns>A new SystemLogSink object that is a deep copy of this configuration environment.</returns>
		internal SystemLogSink DeepCopy()
		{
			// This goes through the public constructor, so the copy is validated again. A value
			// loaded without validation may throw here.
			return new SystemLogSink(_logName);
		}


		/// <summary>
		/// Serializes this object using a XmlBuilder.
		/// </summary>
		/// <param name="builder">The builder used to serialize this object.</param>
		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("SystemLogSink");

			builder.AddElement<string>("LogName", this._logName);

			builder.EndElement();
		}


		/// <summary>
		/// Deserializes this object using a XmlLoader.
		/// </summary>
		/// <param name="loader">The loader used to deserialize this object.</param>
		/// <returns>True if this object was succesfully deserialized, otherwise false.</returns>
		internal bool Load(XmlLoader loader)
		{
			if (loader.SelectElement("SystemLogSink") == false)
				return false;

			// The value is read straight into the field, bypassing the LogName checks, so a loaded
			// name may be empty or longer than 64.
			loader.ReadElement<string>("LogName", out this._logName);

			loader.UnselectElement();

			return true;
		}

		#endregion
	}
}
