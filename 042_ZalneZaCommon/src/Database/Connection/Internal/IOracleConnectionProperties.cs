/*
 * Adds Oracle-only keyword descriptors for pool steps, DBA privilege and security persistence.
 */
namespace ZalneZa.Common.Database.Connection.Internal
{
	internal interface IOracleConnectionProperties : IConnectionProperties
	{
		ConnectionProperty DecrPoolSize { get; }
		ConnectionProperty IncrPoolSize { get; }
		ConnectionProperty DbaPrivilege { get; }
		ConnectionProperty PersistSecurityInfo { get; }
	}
}
