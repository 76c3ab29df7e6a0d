using System.Xml;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
	/// <summary>
	/// Provides access to LogService specific settings.
	/// </summary>
	public class LogService
	{
		#region Constants
		/// <summary>
		/// Full qualified name of LogService sink class
		/// </summary>
		public const string LogServiceSinkClass = "AlnoLix.LogService.LogServiceSink";
		#endregion

		#region Members
		/// <summary>
		/// Default listening port when none is configured or loaded.
		/// </summary>
		private int			_port = 1000;
		#endregion

		#region Instance Management
		/// <summary>
		/// Creates a new instance of <see cref="LogService"/> with default settings.
		/// </summary>
		public LogService()
		{
			LogServiceSinks = new LogServiceSinks();
			Filters = new Filters();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the listening port
		/// </summary>
		public int ListeningPort
		{
			get { return _port; }
			set 
			{
				// Only 0 is rejected, since no int exceeds int.MaxValue; negative values pass.
				if (value == 0 || value > int.MaxValue)
					throw new InvalidPortNumberException();
				_port = value; 
			}
		}

		/// <summary>
		/// Returns a collection of all LogService specific sinks.
		/// </summary>
		/// <remarks>
		/// To add or remove sinks, use the collection methods.
		/// </remarks>
		public LogServiceSinks LogServiceSinks { get; private set; }

		/// <summary>
		/// Returns a collection of all log filters.
		/// </summary>
		/// <remarks>
		/// To add or remove filter, use the collection methods.
		/// </remarks>
		public Filters Filters { get; private set; }
		#endregion

		#region Xml Operations
		internal LogService DeepCopy()
		{
			// The setter check runs again here, so a copy of a LogService with port 0 cannot be
			// made.
			return new LogService
				{
					ListeningPort		= _port,
					LogServiceSinks		= this.LogServiceSinks.DeepCopy(),
					Filters				= this.Filters.DeepCopy(),
				};
		}
		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("LogService");
			builder.AddElement<int>("ListeningPort", ListeningPort);
			LogServiceSinks.Save(builder);
			Filters.Save(builder);
			builder.EndElement();
		}
		internal void Load(XmlLoader loader)
		{
			if (loader.SelectElement("LogService"))
			{
				// Reads straight into the field, so a loaded port skips the setter check.
				loader.ReadElement("ListeningPort", out _port);
				LogServiceSinks.Load(loader);
				Filters.Load(loader);
				loader.UnselectElement();
			}
		}
		#endregion
	}
}
