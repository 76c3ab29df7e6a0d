/*
 * Adds SQL Server-only keyword descriptors, matching the settings exposed by the SQL Server
 * builder except its provider and cluster switches.
 */
namespace ZalneZa.Common.Database.Connection.Internal
{
	internal interface ISqlServerConnectionProperties : IConnectionProperties
	{
		ConnectionProperty InitialCatalog { get; }
		ConnectionProperty Encrypt { get; }
		ConnectionProperty ConnectionReset { get; }
		ConnectionProperty IntegratedSecurity { get; }
		ConnectionProperty MultiSubnetFailover { get; }
		ConnectionProperty ApplicationIntent { get; }
		ConnectionProperty PersistSecurityInfo { get; }
	}
}
