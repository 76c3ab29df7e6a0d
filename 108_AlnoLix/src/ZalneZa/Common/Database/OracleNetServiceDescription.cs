/*
 * Reads and writes Oracle Net connect descriptors. TryParse uppercases the text, finds each key
 * such as PROTOCOL= by its first occurrence, and takes the characters up to the next closing
 * parenthesis. The protocol decides which keys it reads, and it assigns the properties only after
 * every value has been extracted. ToString goes the other way: it fills the template for the
 * protocol and then removes or fills the SERVER and SERVICE_NAME slots. Any exception while
 * parsing is swallowed and reported as false.
 */
using System;
using System.Net;
using System.Text;

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Keeps information for standard Oracle connections.
	/// </summary>
	public class OracleNetServiceDescription
	{
		private const string KeyProtocol = "PROTOCOL=";

		private const string KeyHost = "HOST=";

		private const string KeyPort = "PORT=";

		private const string KeyServiceName = "SERVICE_NAME=";

		private const string KeySid = "SID=";

		private const string KeyServer = "SERVER=";

		private const string KeyPipe = "PIPE=";

		private const string KeyKey = "KEY=";

		/// <summary>
		/// Includes the CONNECT_DATA prefix, so only a SERVER entry directly inside CONNECT_DATA is
		/// read as the connection type, not the SERVER= of a named-pipes address.
		/// </summary>
		private const string KeyConnectionType = "(CONNECT_DATA=(SERVER=";

		private const string TcpConnectionTemplate =
			"(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(HOST=)(PORT=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";

		/// <summary>
		/// Server= and Pipe= are mixed case, so the case-sensitive StringBuilder.Replace in
		/// ToString fills them without touching the uppercase SERVER= slot of CONNECT_DATA.
		/// </summary>
		private const string NamedPipesConnectionTemplate =
			"(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(Server=)(Pipe=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";

		private const string IpcConnectionTemplate =
			"(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(Key=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";

		public OracleNetServiceDescription()
		{
			Port = 1521;
			ConnectionType = OracleConnectionType.Default;
		}

		public string OracleNetServiceId { get; set; }

		public OracleNetServiceProtocol Protocol { get; set; }

		public string Host { get; set; }

		public int Port { get; set; }

		public string ServiceName { get; set; }

		public string Sid { get; set; }

		public OracleConnectionType ConnectionType { get; set; }

		public string Key { get; set; }

		public string Server { get; set; }

		public string Pipe { get; set; }

		public bool TryParse(string input)
		{
			var oracleNetServiceId = string.Empty;
			var host = string.Empty;
			// This default is kept when the protocol is not TCP or TCPS, so NMP and IPC
			// descriptors set Port to 1521.
			var port = "1521";
			var serviceName = string.Empty;
			var sid = string.Empty;
			var server = string.Empty;
			var pipe = string.Empty;
			var key = string.Empty;
			var connectionType = string.Empty;
			string element;
			int position;

			try
			{
				// A descriptor prefixed with an alias, as in "prod = (DESCRIPTION=...)", yields
				// the trimmed text before the first "=" as OracleNetServiceId, in its original
				// case. With no "=", Substring throws and the method returns false.
				if (!input.Trim().StartsWith("("))
				{
					oracleNetServiceId = input.Substring(0, input.IndexOf("=")).Trim();
				}

				// Uppercasing makes the key search case-insensitive, but every extracted value,
				// such as host and service name, comes back in uppercase.
				input = input.ToUpperInvariant();
				position = input.IndexOf(KeyProtocol);
				element = input.Substring(position, input.Length - position);
				// PROTOCOL= is required, because a missing key gives position -1 and Substring
				// throws. Example: for "(PROTOCOL=tcp)(HOST=db1)" the element starts at
				// "PROTOCOL=TCP)", the closing parenthesis is at index 12, and the value is the 12
				// - 9 = 3 characters "TCP".
				var oracleNetServiceProtocol = element.Substring(KeyProtocol.Length, element.IndexOf(")") - KeyProtocol.Length).Trim();

				if (oracleNetServiceProtocol.ToUpperInvariant() == "TCP" || oracleNetServiceProtocol.ToUpperInvariant() == "TCPS")
				{
					position = input.IndexOf(KeyHost);
					element = input.Substring(position, input.Length - position);
					host = element.Substring(KeyHost.Length, element.IndexOf(")") - KeyHost.Length).Trim();
					position = input.IndexOf(KeyPort);
					element = input.Substring(position, input.Length - position);
					port = element.Substring(KeyPort.Length, element.IndexOf(")") - KeyPort.Length).Trim();
				}
				else if (oracleNetServiceProtocol.ToUpperInvariant() == "NMP")
				{
					position = input.IndexOf(KeyServer);
					element = input.Substring(position, input.Length - position);
					server = element.Substring(KeyServer.Length, element.IndexOf(")") - KeyServer.Length).Trim();
					position = input.IndexOf(KeyPipe);
					element = input.Substring(position, input.Length - position);
					pipe = element.Substring(KeyPipe.Length, element.IndexOf(")") - KeyPipe.Length).Trim();
				}
				else if (oracleNetServiceProtocol.ToUpperInvariant() == "IPC")
				{
					position = input.IndexOf(KeyKey);
					element = input.Substring(position, input.Length - position);
					key = element.Substring(KeyKey.Length, element.IndexOf(")") - KeyKey.Length).Trim();
				}

				// Optional keys are tested with > 0, so a key at index 0 would be skipped; a
				// descriptor starting with "(" cannot have one there.
				if (input.IndexOf(KeyConnectionType) > 0)
				{
					position = input.IndexOf(KeyConnectionType);
					element = input.Substring(position, input.Length - position);
					connectionType = element.Substring(KeyConnectionType.Length, element.IndexOf(")") - KeyConnectionType.Length).Trim();
				}

				// SERVICE_NAME wins, and SID is read only when no SERVICE_NAME is present, so at
				// most one of the two ends up non-empty.
				if (input.IndexOf(KeyServiceName) > 0)
				{
					position = input.IndexOf(KeyServiceName);
					element = input.Substring(position, input.Length - position);
					serviceName = element.Substring(KeyServiceName.Length, element.IndexOf(")") - KeyServiceName.Length).Trim();
				}
				else if (input.IndexOf(KeySid) > 0)
				{
					position = input.IndexOf(KeySid);
					element = input.Substring(position, input.Length - position);
					sid = element.Substring(KeySid.Length, element.IndexOf(")") - KeySid.Length).Trim();

				}

				// Properties are assigned in this order, so a failure in the port conversion below
				// leaves OracleNetServiceId, Protocol and Host already changed.
				OracleNetServiceId = oracleNetServiceId;
				Protocol = new OracleNetServiceProtocol(oracleNetServiceProtocol);
				Host = ConvertLocalHostToDnsName(host);
				// The port is converted to Int16, so a port above 32767 or an empty port text
				// throws, and TryParse returns false.
				Port = Convert.ToInt16(port);
				Server = server;
				Pipe = pipe;
				Key = key;
				ServiceName = serviceName;
				Sid = sid;

				// An unrecognised SERVER value, such as POOLED, leaves ConnectionType at its
				// previous value.
				if (connectionType == string.Empty)
				{
					ConnectionType = OracleConnectionType.Default;
				}
				else if (connectionType.ToUpperInvariant() == "DEDICATED")
				{
					ConnectionType = OracleConnectionType.Dedicated;
				}
				else if (connectionType.ToUpperInvariant() == "SHARED")
				{
					ConnectionType = OracleConnectionType.Shared;
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		public override string ToString()
		{
			var tns = new StringBuilder();

			// Protocols other than TCP, TCPS, NMP and IPC produce an empty string.
			if (Protocol.Value == OracleProtocol.Tcp || Protocol.Value == OracleProtocol.TcpSecured)
			{
				// Example: TCP, host db1, port 1521, the Default type and service ORCL give
				// (DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=db1)(PORT=1521)))(CONNECT_DATA=(SERVICE_NAME=ORCL))).
				tns.Append(TcpConnectionTemplate.Replace(KeyProtocol, KeyProtocol + GetProtocolKeyword(Protocol.Value)));
				tns.Replace(KeyHost, KeyHost + Host);
				tns.Replace(KeyPort, KeyPort + Port);

				if (ConnectionType == OracleConnectionType.Default)
				{
					// Default drops the SERVER element entirely instead of writing an empty one.
					tns.Replace("(SERVER=)", string.Empty);
				}
				else if (ConnectionType == OracleConnectionType.Shared)
				{
					tns.Replace("(SERVER=)", "(SERVER=SHARED)");
				}
				else if (ConnectionType == OracleConnectionType.Dedicated)
				{
					tns.Replace("(SERVER=)", "(SERVER=DEDICATED)");
				}

				// This reads ServiceName and, when it is empty, Sid, so both must be non-null.
				// TryParse sets them to empty strings when they are absent.
				if (ServiceName.Length > 0)
				{
					tns.Replace(KeyServiceName, KeyServiceName + ServiceName);
				}
				else if (Sid.Length > 0)
				{
					// Reuses the SERVICE_NAME= slot by turning it into SID=value. With neither
					// value set, the empty SERVICE_NAME= stays in the output.
					tns.Replace(KeyServiceName, KeySid + Sid);
				}
			}
			else if (Protocol.Value == OracleProtocol.NamedPipes)
			{
				tns.Append(NamedPipesConnectionTemplate.Replace(KeyProtocol, KeyProtocol + GetProtocolKeyword(Protocol.Value)));
				tns.Replace("Server=", "Server=" + Server);
				tns.Replace("Pipe=", "Pipe=" + Pipe);

				if (ConnectionType == OracleConnectionType.Default)
				{
					// Anchored on CONNECT_DATA, so the address part's filled (Server=...) entry is
					// never matched.
					tns.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=");
				}
				else if (ConnectionType == OracleConnectionType.Shared)
				{
					tns.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=SHARED)");
				}
				else if (ConnectionType == OracleConnectionType.Dedicated)
				{
					tns.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=DEDICATED)");
				}

				if (ServiceName.Length > 0)
				{
					tns.Replace(KeyServiceName, KeyServiceName + ServiceName);
				}
				else if (Sid.Length > 0)
				{
					tns.Replace(KeyServiceName, KeySid + Sid);
				}
			}
			else if (Protocol.Value == OracleProtocol.Ipc)
			{
				tns.Append(IpcConnectionTemplate.Replace(KeyProtocol, KeyProtocol + GetProtocolKeyword(Protocol.Value)));
				// The mixed-case Key= matches only the template's address slot.
				tns.Replace("Key=", "Key=" + Key);

				if (ConnectionType == OracleConnectionType.Default)
				{
					tns.Replace("(SERVER=)", string.Empty);
				}
				else if (ConnectionType == OracleConnectionType.Shared)
				{
					tns.Replace("(SERVER=)", "(SERVER=SHARED)");
				}
				else if (ConnectionType == OracleConnectionType.Dedicated)
				{
					tns.Replace("(SERVER=)", "(SERVER=DEDICATED)");
				}

				if (ServiceName.Length > 0)
				{
					tns.Replace(KeyServiceName, KeyServiceName + ServiceName);
				}
				else if (Sid.Length > 0)
				{
					tns.Replace(KeyServiceName, KeySid + Sid);
				}
			}

			return tns.ToString();
		}

		private static string ConvertLocalHostToDnsName(string hostName)
		{
			// The comparison is done in lowercase, so the uppercase LOCALHOST produced by TryParse
			// is also replaced by this machine's host name.
			return hostName.ToLower() == "localhost" || hostName.ToLower() == "(local)" || hostName.ToLower() == "local" ? Dns.GetHostName() : hostName;
		}

		private static string GetProtocolKeyword(OracleProtocol protocol)
		{
			switch (protocol)
			{
				case OracleProtocol.Tcp:
					return "TCP";
				case OracleProtocol.TcpSecured:
					return "TCPS";
				case OracleProtocol.NamedPipes:
					return "NMP";
				case OracleProtocol.Ipc:
					return "IPC";
				default:
					// Values not listed fall back to the enum member's name.
					return protocol.ToString();
			}
		}
	}

	/// <summary>
	/// Contains information on and valid Oracle connection types.
	/// </summary>
	public sealed class OracleNetServiceConnectionType
	{
		/// <summary>
		/// The description is derived from the value, and unknown values get an empty description.
		/// </summary>
		public OracleNetServiceConnectionType(OracleConnectionType value)
		{
			Value = value;

			switch (Value)
			{
				case OracleConnectionType.Default:
					Description = "Default";
					break;

				case OracleConnectionType.Dedicated:
					Description = "Dedicated";
					break;

				case OracleConnectionType.Shared:
					Description = "Shared";
					break;

				default:
					Description = string.Empty;
					break;
			}
		}

		public OracleNetServiceConnectionType(OracleConnectionType value, string description)
		{
			Value = value;
			Description = description;
		}

		public OracleConnectionType Value { get; private set; }

		public string Description { get; private set; }
	}
}
