/*
 * Holds a SQL Server data source as a host and an optional port in "host,port" form. Parse splits
 * the text on its comma, and ToString joins the parts back together.
 */
using System;

namespace ZalneZa.Common.Database.Connection
{
	using Exceptions;

	/// <summary>
	/// MSSQL data source wrapper object.
	/// </summary>
	public sealed class SqlServerDataSourceDescription : DataSourceDescriptionBase
	{
		public override string ToString()
		{
			// A null, zero or negative port is left out: host "srv" with port 1433 gives
			// "srv,1433", and with port 0 it gives just "srv".
			if (Port == null || Port <= 0)
				return Host;

			return string.Format("{0},{1}", Host, Port.Value);
		}

		#region Properties

		public override string Host
		{
			get { return _host; }
			set {
				ValidateHost(value);
				_host = ConvertLocalHostToDnsName(value); 
			}
		}

		public override int? Port
		{
			get; set;
		}

		#endregion


		#region Parse

		protected override void Parse(string dataSource)
		{
			string[] tokens = dataSource.Split(new[] { ',' });

			// More than one comma, as in "a,b,c", gives three tokens and is rejected.
			if (tokens.Length > 2)
			{
				throw new InvalidOperationException(string.Format("Invalida data source format - '{0}'. Data source should at most contain only single comma.", dataSource));
			}

			if (tokens.Length > 0)
			{
				_host = ConvertLocalHostToDnsName(tokens[0].Trim());
			}

			if (tokens.Length > 1)
			{
				string portText = tokens[1].Trim();
				// An empty port part, as in "srv,", sets no port.
				if (!string.IsNullOrEmpty(portText))
				{
					try
					{
						Port = int.Parse(portText);
					}
					catch (Exception)
					{
						// A non-numeric or out-of-range port is rethrown as
						// InvalidOperationException naming the port text and the host.
						throw new InvalidOperationException(
							string.Format(
								"Failed to parse port value - '{0}' for data source - '{1}'.",
								portText, _host));
					}
				}
			}
		}
		private void ValidateHost(string hostName)
		{
			if (string.IsNullOrEmpty(hostName)) return;

			if (hostName.IndexOf(',') >= 0)
			{
				throw new CommonException(GetType(), "Host doesn't have to contain ',' character.");
			}
		}

		#endregion

		private string _host;
	}
}
