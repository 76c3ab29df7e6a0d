using System.Reflection;
using AlnoLix.LdapSsoProvider;


[assembly: AssemblyProduct("Ldap Sso Provider")]
[assembly: AssemblyDescription("SSO provider for Ldap user authentication and group validation.")]
[assembly: AssemblyCopyright("Copyright (c) Dorveren 2011")]
[assembly: AssemblyTitle("Ldap Sso Provider")]
[assembly: AssemblyVersion("10.4.1.85")]
[assembly: SsoAttribute()]
