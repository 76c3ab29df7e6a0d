using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using AlnoLix.SsoProvider;
using Xunit;
using Definition = ZalneZa.Repository.Sso.SsoDefinition;

namespace AlnoLix.SsoProviders.Tests
{
    public class SsoProviderPluginTests
    {
        // As the server library finds a plug-in's entry points: the assembly by the file name SsoDefinition gives,
        // then the property of the assembly attribute whose name is "SsoAttribute" or "SsoAttributeUI".
        private static object Create(string fileName, string attributeName, string propertyName)
        {
            var folder = Path.GetDirectoryName(typeof(SsoProviderPluginTests).Assembly.Location);
            Assembly assembly = Assembly.LoadFile(Path.Combine(folder, fileName));
            foreach (Attribute attribute in assembly.GetCustomAttributes(false))
            {
                if (attribute.ToString() == attributeName)
                {
                    PropertyInfo property = attribute.GetType().GetProperty(propertyName);
                    if (property != null)
                        return property.GetValue(attribute, null);
                }
            }
            return null;
        }

        // The provider engine as the loader takes it: SsoAttribute's ISsoProvider, else an exported class that implements it.
        private static ISsoProvider CreateProvider(string fileName)
        {
            var provider = (ISsoProvider)Create(fileName, "SsoAttribute", "ISsoProvider");
            if (provider != null)
                return provider;
            var folder = Path.GetDirectoryName(typeof(SsoProviderPluginTests).Assembly.Location);
            foreach (Type type in Assembly.LoadFile(Path.Combine(folder, fileName)).GetExportedTypes())
            {
                if (type.IsClass && !type.IsAbstract && typeof(ISsoProvider).IsAssignableFrom(type))
                    provider = (ISsoProvider)Activator.CreateInstance(type);
            }
            return provider;
        }

        // A port on this machine that nothing listens on.
        private static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void EachPluginIsCreatedByItsFactoryAndReportsItsInformation()
        {
            // The newer LDAP provider hands out its engine and its user interface on SsoAttribute.
            var ldap = (ZalneZa.Repository.SsoApi.ISsoProviderBase)Create(Definition.LdapSsoProvider, "SsoAttribute", "SsoProvider");
            var ldapUi = (ZalneZa.Repository.SsoApi.ISsoProviderUi)Create(Definition.LdapSsoProvider, "SsoAttribute", "SsoProviderUi");
            Assert.Equal(Definition.LdapSsoProviderType, ldap.ProviderType);
            Assert.Equal(Definition.LdapSsoProviderUserType, ldapUi.ProviderUserType);
            Assert.Equal("LDAP", ldapUi.ProviderName);
            Assert.True(ldapUi.NeedsUserName && ldapUi.NeedsPassword);
            Assert.False(string.IsNullOrEmpty(ldapUi.ProviderDescription));

            // The others hand out ISsoProvider on SsoAttribute and ISsoProviderUI on SsoAttributeUI.
            var plugins = new[]
            {
                Tuple.Create(Definition.OaFrameworkSsoProvider, Definition.OaFrameworkSsoProviderType, true),
                Tuple.Create(Definition.DorverenBpaSsoProvider, Definition.DorverenBpaSsoProviderType, false),
                Tuple.Create(Definition.DorverenSsoProvider, Definition.DorverenSsoProviderType, true),
                Tuple.Create(Definition.WindowsSsoProvider, Definition.WindowsSsoProviderType, true),
            };
            foreach (var plugin in plugins)
            {
                var ui = (ISsoProviderUI)Create(plugin.Item1, "SsoAttributeUI", "ISsoProviderUI");
                Assert.Equal(plugin.Item2, ui.ProviderType);
                Assert.Equal(Path.GetFileNameWithoutExtension(plugin.Item1), ui.GetType().Assembly.GetName().Name);
                Assert.False(string.IsNullOrEmpty(ui.GetProviderName("en")));
                Assert.False(string.IsNullOrEmpty(ui.GetProviderDescription("en")));
                Assert.Equal(ui.GetType().Assembly.GetName().Version.ToString(), ui.GetProviderVersion());

                ISsoProvider provider = CreateProvider(plugin.Item1);
                Assert.Equal(plugin.Item3, provider != null);
                if (provider != null)
                    Assert.Equal(plugin.Item2, provider.ProviderType);
            }
        }

        [Fact]
        public void OaProviderCheckingAMemberAgainstAnAbsentDirectoryEndsInItsOwnError()
        {
            // The settings the provider reads (fields split by '\r'): queries and attributes, then server, root entry
            // and port; the server is this machine on a port where no directory listens. Under Mono the directory
            // search fails before connecting (its System.DirectoryServices does not implement it): the same error path.
            string settings = string.Join("\r", "(objectClass=ssauser)", "ssarole", "uid", "uid", "description",
                "(objectClass=ssaroleobj)", "cn", "cn", "cn", "description", "localhost", "dc=dorveren,dc=com",
                ClosedPort().ToString(), "true", "false", "false", "false", "false", "false", "false", "false", "false", "false");
            ISsoProvider provider = CreateProvider(Definition.OaFrameworkSsoProvider);
            Assert.True(provider.Init(settings, "admin", "secret", null));

            var member = new SsoUser(Definition.OaFrameworkSsoProviderType, "jdoe", "John Doe", "jdoe");
            Exception error = Assert.ThrowsAny<Exception>(() => provider.IsValid(member));
            Assert.True(error.GetType().FullName == "AlnoLix.OaSsoProvider.OaSsoProviderException", error.ToString());
            Assert.NotNull(error.InnerException);
            provider.Close();
        }

        [Fact]
        public void EachPluginsAddDialogOpensItsMembersFormAndCancels()
        {
            // The add dialog the admin snap-in's SSO node opens: each provider's members form, built from its designer's
            // resource set. The form is closed as soon as it shows; a bounded timer stops either way.
            var plugins = new[]
            {
                Tuple.Create(Definition.OaFrameworkSsoProvider, "AlnoLix.OaSsoProvider.frmProvider"),
                Tuple.Create(Definition.WindowsSsoProvider, "AlnoLix.WindowsSsoProvider.frmProvider"),
                Tuple.Create(Definition.DorverenSsoProvider, "Torvodex.Dorveren.SsoProvider.frmProvider"),
            };
            foreach (var plugin in plugins)
            {
                var ui = (ISsoProviderUI)Create(plugin.Item1, "SsoAttributeUI", "ISsoProviderUI");
                Form shown = null;
                int ticks = 0;
                using (var timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        Form active = Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
                        if (active != null && active.Visible && shown == null)
                        {
                            shown = active;
                            active.Close();
                        }
                        if (shown != null || ++ticks > 100)
                            timer.Stop();
                    };
                    timer.Start();
                    SsoMember[] members;
                    string parameters;
                    Assert.Equal(DialogResult.Cancel, ui.ShowAddDialog(new SsoMember[0], "en", null, out members, out parameters));
                    Assert.Null(members);
                }
                Assert.NotNull(shown);
                Assert.Equal(plugin.Item2, shown.GetType().FullName);
                Assert.False(string.IsNullOrEmpty(shown.Text));
            }
        }

        [Fact]
        public void BpaProvidersOwnGroupPassesItsIdentifierCheck()
        {
            SsoGroup group = AlnoLix.BPAAuthProvider.HelperClass.GetGroups(Guid.NewGuid(), null)[0];

            Assert.True(AlnoLix.BPAAuthProvider.HelperClass.IsGroupIdentifierValid(group.Name, group.Identifier, null));
        }
    }
}
