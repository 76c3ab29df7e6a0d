/*
 * Adds PostgreSQL-only keyword descriptors; SSL appears both as a separate Ssl keyword and an
 * SslMode keyword, alongside port.
 */
namespace ZalneZa.Common.Database.Connection.Internal
{
	internal interface IPostgreConnectionProperties : IConnectionProperties
	{
		ConnectionProperty Database { get; }
		ConnectionProperty IntegratedSecurity { get; }
		ConnectionProperty CommandTimeout { get; }
		ConnectionProperty ApplicationName { get; }
		ConnectionProperty Ssl { get; }
		ConnectionProperty SslMode { get; }
		ConnectionProperty Port { get; }
	}
}
