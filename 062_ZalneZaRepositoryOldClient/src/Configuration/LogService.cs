using System;
using System.Linq;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// The configuration for the LogService, if an own process for
    /// logging purpose should be used.
    /// </summary> 
    public class LogService
    {
        /// <summary>
        /// Defines the serive sink class name
        /// </summary>
        public const string LogServiceSinkClass = "AlnoLix.LogService.LogServiceSink";

        int _port;

        /// <summary>
        /// Constructor
        /// </summary>
        public LogService()
        {
            LogServiceSinks = new LogServiceSinks();
            Filters = new Filters();
            // Port 1000 applies until a loaded configuration or the setter replaces it.
            _port = 1000; //Log Service default Port
        }

        /// <summary>
        /// Specify a TCP port number on which the LogService should listen to
        /// for log messages 
        /// </summary> 
        public int ListeningPort
        {
            get { return _port; }
            set
            {
                // An int can never exceed Int32.MaxValue, so only zero is rejected here and
                // negative values pass.
                if ((value == 0) || (value > Int32.MaxValue)) ConfigurationExceptionThrower.InvalidPortNumber(GetType());
                _port = value;
            }
        }

        /// <summary>
        /// Gets the targets for the LogService 
        /// </summary>
        public LogServiceSinks LogServiceSinks { get; private set; }

        /// <summary>
        /// Gets the configured message filters for the LogService
        /// </summary>
        public Filters Filters { get; private set; }

		/// <summary>
		/// Returns a deep copy of the object
		/// </summary>
		/// <returns>A deep copy of the object</returns>
        internal LogService DeepCopy()
        {
            return new LogService
            {
                ListeningPort = _port,
                LogServiceSinks = LogServiceSinks.DeepCopy(),
                Filters = Filters.DeepCopy()
            };
        }

		/// <summary>
		/// Save the configuration to the <see cref="XmlBuilder"/>
		/// </summary>
		internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("LogService");
            builder.AddElement<int>("ListeningPort", ListeningPort);
            LogServiceSinks.Save(builder);
            Filters.Save(builder);
            builder.EndElement();
        }

		/// <summary>
		/// Load the configuration from the <see cref="XmlLoader"/>
		/// </summary>
		internal void Load(XmlLoader loader)
        {
            if (loader.SelectElement("LogService"))
            {
                // Load writes the field directly, bypassing the port check in the setter.
                loader.ReadElement<int>("ListeningPort", out _port);
                LogServiceSinks.Load(loader);
                Filters.Load(loader);
                loader.UnselectElement();
            }
        }
    }
}
