/*
 * Maps each Oracle connection setting to its key name and, where one is given, a default value,
 * for the ADO and OLE DB builders. The constructor fills every entry once. The Provider entry
 * exists only when includeProvider is true; otherwise it is the Unsupported marker, which
 * CoerceOutput checks before writing a driver name.
 */
using ZalneZa.Common.Database.Connection.Internal;

namespace ZalneZa.Common.Database.Connection.Oracle
{
	internal class OracleConnectionProperties : ConnectionPropertiesBase, IOracleConnectionProperties
	{
		public OracleConnectionProperties(bool includeProvider)
		{
			Provider = includeProvider ? Prop("Provider") : Unsupported;
			// Entries given a first value carry that value as their default, for example Max Pool
			// Size 100 and Connection Timeout 15.
			PersistSecurityInfo = Prop(true, "Persist Security Info");
			// Lists two key names, "Data Source" and "Server", for the one setting.
			DataSource = Prop("Data Source", "Server");
			MaxPoolSize = Prop(100, "Max Pool Size");
			MinPoolSize = Prop(0, "Min Pool Size");
			Pooling = Prop(true, "Pooling");
			UserId = Prop("User ID");
			ConnectionLifetime = Prop(30, "Connection Lifetime");
			ConnectTimeout = Prop(15, "Connection Timeout");
			Enlist = Prop(false, "Enlist");
			Password = Prop("Password");
			IncrPoolSize = Prop(5, "Incr Pool Size");
			DecrPoolSize = Prop(1, "Decr Pool Size");
			DbaPrivilege = Prop("default", "DBA Privilege");
		}

		public ConnectionProperty Provider { get; private set; }

		public ConnectionProperty UserId { get; private set; }

		public ConnectionProperty ConnectionLifetime { get; private set; }

		public ConnectionProperty ConnectTimeout { get; private set; }

		public ConnectionProperty DataSource { get; private set; }

		public ConnectionProperty Enlist { get; private set; }

		public ConnectionProperty MaxPoolSize { get; private set; }

		public ConnectionProperty MinPoolSize { get; private set; }

		public ConnectionProperty Password { get; private set; }

		public ConnectionProperty PersistSecurityInfo { get; private set; }

		public ConnectionProperty Pooling { get; private set; }

		public ConnectionProperty DecrPoolSize { get; private set; }

		public ConnectionProperty IncrPoolSize { get; private set; }

		public ConnectionProperty DbaPrivilege { get; private set; }
	}
}
