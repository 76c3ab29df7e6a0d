/*
 * Loads each shipped SSO provider assembly by name from the test output folder and checks its
 * behaviour without any real directory or federation server. ClosedPort supplies a loopback port
 * with no listener, so LDAP and federation calls must fail and report it through the providers'
 * own exceptions. Configuration goes in as saved text or through TransformConfiguration, and comes
 * back as a dictionary through GetConfiguration. The ISS test first creates a ServiceContext with
 * a file log in a temporary folder, and closes the application context in finally before reading
 * the tenant message from the log.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Utils;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;
using Xunit;

namespace ZalneZa.Repository.SsoProviders.Tests
{
    public class SsoProviderPluginTests
    {
        // The repository service that loads the providers, as far as they ask their host for it.
        private class ServiceContext : ApplicationContext
        {
            /// <summary>
            /// Reports the test assembly's own version as the host application's version.
            /// </summary>
            private class HostInfo : ApplicationInfo
            {
                protected override Version GetVersion()
                {
                    return typeof(HostInfo).Assembly.GetName().Version;
                }
            }

            /// <summary>
            /// The service is created as the repository's service application with the given log.
            /// </summary>
            public ServiceContext(ILog log)
                : base(Applications.Get(ApplicationRealm.Repository, ApplicationType.Service), log)
            {
            }

            protected override string RegistryRootPath
            {
                // No registry root is given to the context.
                get { return null; }
            }

            protected override IApplicationInfo CreateApplicationInfo()
            {
                return new HostInfo();
            }
        }

        // Loaded as the repository loads a registered provider assembly: by name from its folder, then its factory.
        private static ISsoProvider Load(string assemblyName)
        {
            var folder = Path.GetDirectoryName(typeof(SsoProviderPluginTests).Assembly.Location);
            var loader = new AssemblyLoader(assemblyName, true, new[] { folder });
            return loader.CreateObjectByType<SsoProviderFactory>().Create();
        }

        private static List<Tuple<string, string>> Values(params string[] pairs)
        {
            // Splitting into at most two parts keeps later '=' signs in the value, so
            // "RootDn=dc=example,dc=org" gives ("RootDn", "dc=example,dc=org").
            return pairs.Select(p => p.Split(new[] { '=' }, 2)).Select(p => Tuple.Create(p[0], p[1])).ToList();
        }

        private static Dictionary<string, string> Configuration(ISsoProvider provider)
        {
            return provider.GetConfiguration().ToDictionary(v => v.Item1, v => v.Item2);
        }

        // A port on this machine that nothing listens on.
        private static int ClosedPort()
        {
            // Port 0 makes the system pick a free loopback port. Stopping the listener leaves that
            // port closed, although another process could still take it before it is used.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void SopProviderAcceptsOnlyTheHashOfUserAndEverySopUserGroup()
        {
            var provider = Load("ZalneZa.Repository.SopSsoProvider");
            Assert.Equal(SsoProviderDefinitions.DorverenSop.Type.Id, provider.Type.Id);

            // The token is the Base64 text of the MD5 hash of the UTF-8 bytes of
            // "anna#_EverySopUser", that is, the user name, '#', and the fixed group.
            string token = Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("anna#_EverySopUser")));
            var authentication = provider.AuthenticateUser("anna", token);

            Assert.Equal("anna", authentication.User.Identifier);
            Assert.Equal(new[] { "_EverySopUser" }, authentication.Groups.Select(g => g.Identifier));
            // The same token is refused for bert, because the hash was made over anna's name; the
            // unhashed text is refused too.
            Assert.Null(provider.AuthenticateUser("bert", token));
            Assert.Null(provider.AuthenticateUser("anna", "anna#_EverySopUser"));
        }

        [Fact]
        public void SopProviderKnowsOnlyItsFixedGroup()
        {
            var provider = Load("ZalneZa.Repository.SopSsoProvider");
            // A null configuration is accepted.
            provider.Configure(null);

            var group = provider.GetGroups(null).Single();
            Assert.Equal("_EverySopUser", group.Identifier);
            Assert.True(provider.ValidateMember(group));
            Assert.False(provider.ValidateMember(new SsoUser(SsoProviderDefinitions.DorverenSop, "anna", null, "anna")));
            // Any group of the SOP type, whatever its name, is turned into the very group instance
            // that GetGroups returned.
            Assert.Same(group, provider.UpdateMember(new SsoGroup(SsoProviderDefinitions.DorverenSop, "every s&op user", null, "x")));
            // A member of another provider type is refused with an exception, not with false.
            Assert.Throws<SsoProviderInvalidTypeException>(() => provider.ValidateMember(new SsoGroup(SsoProviderDefinitions.Ldap, "g", null, "_EverySopUser")));
        }

        [Fact]
        public void LdapProviderReportsAnAbsentServerInItsOwnExceptions()
        {
            var provider = Load("ZalneZa.Repository.LdapSsoProvider");
            // Version 1.10 input uses the older property names such as ServerName and PortNumber,
            // with the closed port, so every server call fails.
            string old = provider.TransformConfiguration(new Version(1, 10), Values(
                "AllUsersQuery=(objectClass=person)", "UserNameAttr=uid", "UserIdAttr=uid", "AllGroupsQuery=(objectClass=groupOfNames)",
                "GroupNameAttr=cn", "GroupIdAttr=cn", "ServerName=localhost", "PortNumber=" + ClosedPort(), "RootDn=dc=example,dc=org",
                "AdminUserName=cn=admin", "AdminPassword=secret"));
            provider.Configure(old);

            // The unreachable server shows up as a configuration error in validation, as null in
            // authentication, and as SsoProviderException in group listing.
            Assert.Throws<SsoProviderConfigurationException>(() => provider.ValidateConfiguration(provider.GetConfiguration()));
            Assert.Null(provider.AuthenticateUser("anna", "pw"));
            Assert.Throws<SsoProviderException>(() => provider.GetGroups(null));
        }

        [Fact]
        public void LdapProviderReadsTheOlderFlagPropertiesAsAuthenticationTypes()
        {
            var provider = Load("ZalneZa.Repository.LdapSsoProvider");

            // The flags Secure=True, Signing=true and Ssl=false combine into a single
            // AuthenticationType of Secure and Signing; the lower-case "true" counts as set.
            provider.Configure("ProviderConfiguration=Ldap\nServerName=ldap1\nSecure=True\nSigning=true\nSsl=false\n");

            var configuration = Configuration(provider);
            Assert.Equal("ldap1", configuration["ServerName"]);
            Assert.Equal((AuthenticationTypes.Secure | AuthenticationTypes.Signing).ToString(), configuration["AuthenticationType"]);
        }

        [Fact]
        public void OaProviderKeepsItsConfigurationInTheOlderFormat()
        {
            var provider = Load("ZalneZa.Repository.OaSsoProvider");
            // A null configuration leaves the defaults, whose LdapServerName is localhost.
            provider.Configure(null);
            Assert.Equal("localhost", Configuration(provider)["LdapServerName"]);

            // The two keys are removed first, so the pairs added next replace them instead of
            // appearing twice.
            var values = provider.GetConfiguration().Where(v => v.Item1 != "LdapServerName" && v.Item1 != "AuthenticationType").ToList();
            values.AddRange(Values("LdapServerName=oa1", "AuthenticationType=Secure, Sealing", "AdminUserName=admin", "ShowUsersOfGroup=True"));
            provider.Configure(provider.TransformConfiguration(new Version(1, 13), values));

            var configuration = Configuration(provider);
            Assert.Equal("oa1", configuration["LdapServerName"]);
            // LdapPort was not given, so it keeps its default of 389.
            Assert.Equal("389", configuration["LdapPort"]);
            Assert.Equal((AuthenticationTypes.Secure | AuthenticationTypes.Sealing).ToString(), configuration["AuthenticationType"]);
            Assert.Equal("admin", configuration["AdminUserName"]);
            Assert.True(provider.ShowUsersOfRegisteredGroups);
        }

        [Fact]
        public void BpaProviderOffersItsOneGroupOfAllUsers()
        {
            var provider = Load("ZalneZa.Repository.BpaSsoProvider");
            provider.Configure("ProviderConfiguration=DorverenBpa\nVersion=1\nDatabaseProvider=SqlServer\nServer=bpa1\nDatabaseName=BPA\n");

            var group = provider.GetGroups(null).Single();
            // The only group is the fixed BPA group of all users; another BPA-named group does not
            // validate.
            Assert.Equal("BPA-GROUP-AllBPAUsers", group.Identifier);
            Assert.True(provider.ValidateMember(group));
            Assert.False(provider.ValidateMember(new SsoGroup(SsoProviderDefinitions.DorverenBpa, "Admins", null, "BPA-GROUP-Admins")));
            // Users are read from the BPA database through OLE DB, which Mono does not have (even its finalizer throws).
        }

        [Fact]
        public void FsProviderNamesAnUnreachableFederationServer()
        {
            var provider = Load("ZalneZa.Repository.FsSsoProvider");
            // The URL points at the closed port, and the error message must contain it.
            string url = "http://localhost:" + ClosedPort() + "/ifs";
            provider.Configure("ProviderConfiguration=DorverenFs\nVersion=1\nFederationServerUrl=" + url + "\nTenant=T1\n");
            Assert.Equal("T1", Configuration(provider)["Tenant"]);

            var error = Assert.Throws<SsoProviderException>(() => provider.GetGroups(null));
            Assert.Contains(url, error.Message);
            Assert.Null(provider.AuthenticateUser("anna", "pw"));
        }

        [Fact]
        public void IssProviderSignsInTheUserOfItsTenantFromTheClaims()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The context is not kept in a variable; ApplicationContext.Close in finally ends it,
            // so the log file can be read and the folder deleted afterwards.
            new ServiceContext(new FileLogClient { LogFileFolder = folder, Level = LogLevel.Critical });
            try
            {
                var provider = Load("ZalneZa.Repository.IssSsoProvider");
                provider.Configure("ProviderConfiguration=DorverenSs\nVersion=1\nTenant=T1\n");
                // Claims are passed as alternating type and value entries; the unknown claim type
                // must not stop the sign-in.
                var claims = new List<string>
                {
                    "http://schemas.dorveren.com/claims/Tenant", "t1",
                    "http://schemas.dorveren.com/claims/Identity2", "id-anna",
                    ClaimTypes.Upn, "anna@t1",
                    "http://schemas.dorveren.com/claims/SecurityRole", "Planner",
                    "http://schemas.dorveren.com/claims/SecurityRole", "Viewer",
                    "http://schemas.example.org/Unknown", "x",
                };

                var authentication = provider.AuthenticateUser(null, null, claims.ToArray());
                Assert.Equal("id-anna", authentication.User.Identifier);
                Assert.Equal("anna@t1", authentication.User.Name);
                // The Identity2 claim gives the user identifier, the UPN gives the user name, and
                // each SecurityRole gives a group, in order.
                Assert.Equal(new[] { "Planner", "Viewer" }, authentication.Groups.Select(g => g.Identifier));

                // The configured tenant is T1; "t1" was accepted above, but "T2" is refused, and
                // the refusal is written to the log.
                claims[1] = "T2";
                Assert.Null(provider.AuthenticateUser(null, null, claims.ToArray()));
                // Claims without user name and roles and without a BI session are refused.
                Assert.Null(provider.AuthenticateUser(null, null, "http://schemas.dorveren.com/claims/Tenant", "T1",
                    "http://schemas.dorveren.com/claims/Identity2", "id-anna"));
            }
            finally
            {
                ApplicationContext.Close();
            }

            // The log text can be read only after ApplicationContext.Close in finally; the folder
            // is deleted once it has been read.
            Assert.Contains("Repository tenant is 'T1' while the user tenant is 'T2'", File.ReadAllText(Path.Combine(folder, "Log.log")));
            Directory.Delete(folder, true);
        }
    }
}
