using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;
using AlnoLix.LogAPI;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Contains definition for a log server sink.
	/// </summary>
	public class LogServerSink
	{
		#region Fields

		private string _computerName;
		private int _port;

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets log service computer name.
		/// </summary>
		public string ComputerName
		{
			get
			{
				return _computerName;
			}
			set
			{
				if (value.IsNullOrEmptyAfterTrim())
				{
					ConfigurationExceptionThrower.InvalidComputerForLogService(GetType());
				}
				_computerName = value;
			}
		}

		/// <summary>
		/// Gets or sets TCP port number for connecting to log service.
		/// </summary>
		public int TcpPort
		{
			get
			{
				return _port;
			}
			set
			{
				// Only 0 is rejected; negative ports pass, and the int.MaxValue comparison can
				// never be true.
				if (value == 0 || value > int.MaxValue)
				{
					ConfigurationExceptionThrower.InvalidPortNumber(GetType());
				}
				_port = value;
			}
		}
		#endregion
		#region Ctor

		internal LogServerSink()
		{
		}

		/// <summary>
		/// Creates a server sink with specified connection data.
		/// </summary>
		/// <param name="computerName">Computer name of the server.</param>
		/// <param name="port">TCP port number of the server.</param>
		public LogServerSink(string computerName, int port)
		{
			ComputerName = computerName;
			TcpPort = port;
		}
		#endregion
		#region Public methods

		/// <summary>
		/// Determines whether the log service can be contacted with specified connection data.
		/// </summary>
		/// <returns>True - if the log can be contacted with specified data, false - otherwise.</returns>
		public bool TestLogService()
		{
			// Reuses any TCP channel already registered, since registering a second one with the
			// same name fails.
			TcpChannel channel = ChannelServices.RegisteredChannels.OfType<TcpChannel>().FirstOrDefault();
			if (channel == null)
			{
				channel = new TcpChannel();
				ChannelServices.RegisterChannel(channel, false);
			}

			string url = string.Format("tcp://{0}:{1}/{2}", ComputerName, TcpPort, "AlnoLix.LogService.LogServiceSink");
			// Activator.GetObject only builds a proxy; the LogType read below makes the first real
			// remote call, so an unreachable server throws there and is reported as false.
			try
			{
				var logService = Activator.GetObject(typeof(ILogSink), url) as ILogSink;
				LogType distributorLogType = logService.LogType;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion
		#region Internal methods

		internal LogServerSink DeepCopy()
		{
			return new LogServerSink(_computerName, _port);
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("LogServiceSink");
			builder.AddElement("ComputerName", _computerName);
			builder.AddElement("TcpPort", _port);
			builder.EndElement();
		}

		internal bool Load(XmlLoader loader)
		{
			if (!loader.SelectElement("LogServiceSink"))
			{
				return false;
			}

			// Reads straight into the fields, skipping the name and port checks in the setters.
			loader.ReadElement("ComputerName", out _computerName);
			loader.ReadElement("TcpPort", out _port);

			loader.UnselectElement();
			return true;
		}

		internal bool Refresh(XmlLoader loader)
		{
			return Load(loader);
		}
		#endregion
	}
}
