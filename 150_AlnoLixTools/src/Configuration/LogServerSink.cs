/*
 * LogServerSink holds the computer name and TCP port of a remote log service, saves and loads them
 * as a LogServiceSink XML element, and can test the service over .NET Remoting. The public
 * constructor checks both values, while Load and DeepCopy set or pass the fields without the
 * setters' checks.
 */
using System;
using System.Linq;

using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;
using AlnoLix.LogAPI;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;

namespace AlnoLix.Tools.Configuration
{
	public class LogServerSink
	{
		private string _computerName;
		private int _port;

		internal LogServerSink()
		{
		}

		public LogServerSink(string computerName, int port)
		{
			ComputerName = computerName;
			TcpPort = port;
		}

		public string ComputerName
		{
			get { return _computerName; }
			set
			{
				if (value.IsNullOrEmptyAfterTrim())
					throw new InvalidComputerForLogServiceException();
				_computerName = value;
			}
		}

		public int TcpPort
		{
			get { return _port; }
			set
			{
				// Only 0 throws here; any other int value, negatives included, is stored.
				if (value == 0 || value > int.MaxValue)
					throw new InvalidPortNumberException();
				_port = value;
			}
		}

		public bool TestLogService()
		{
			// Reuses the first registered TcpChannel and registers a new one, with security off,
			// only when none exists.
			var channel = ChannelServices.RegisteredChannels.OfType<TcpChannel>().FirstOrDefault();
			if (channel == null)
			{
				channel = new TcpChannel();
            		ChannelServices.RegisterChannel(channel, false);
			}
			string url = String.Format("tcp://{0}:{1}/{2}", ComputerName,TcpPort, "AlnoLix.LogService.LogServiceSink");
			// GetObject only builds a proxy; reading LogType below is the first remote call, so a
			// missing service throws there rather than returning false.
			var sink = Activator.GetObject(typeof(ILogSink), url) as ILogSink;

			//Invokes "test" of the LogService
			var sinkLogType = sink.LogType;
			return true;
		}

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
			// Without the element, false is returned and the fields keep their values.
			if (!loader.SelectElement("LogServiceSink"))
				return false;

			loader.ReadElement("ComputerName", out _computerName);
			loader.ReadElement("TcpPort", out _port);

			// Pairs with the SelectElement call above so the loader goes back to the enclosing
			// element.
			loader.UnselectElement();
			return true;
		}
	}
}
