/*
 * Checks an SSO provider loaded from this assembly as a plug-in, found by its SsoProviderFactory.
 * Before any configuration, listing groups throws. TransformConfiguration then turns name/value
 * pairs into saved configuration text, Configure applies it, and GetConfiguration and GetGroups
 * must read it back normalized. A second test shows that text for another provider, or a value
 * that fails to parse, throws and leaves the provider unconfigured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common.Security;
using ZalneZa.Common.Utils;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.SsoApi.Provider;
using Xunit;

namespace ZalneZa.Repository.SsoApi.Tests
{
    public class SsoProviderTests
    {
        // Loaded as the repository loads a provider assembly: by name from its folder, then its factory.
        private static ISsoProvider CreateFromPlugin()
        {
            // The assembly's path gives the name, without its extension, and the folder that
            // AssemblyLoader searches.
            var assembly = typeof(SsoProviderTests).Assembly.Location;
            var loader = new AssemblyLoader(Path.GetFileNameWithoutExtension(assembly), true, new[] { Path.GetDirectoryName(assembly) });
            return loader.CreateObjectByType<SsoProviderFactory>().Create();
        }

        private static List<Tuple<string, string>> Values(params string[] pairs)
        {
            // Splitting on every '=' keeps only the first two parts, so "port=389" becomes
            // ("port", "389"), but any text after a second '=' in a value is lost.
            return pairs.Select(p => p.Split('=')).Select(p => Tuple.Create(p[0], p[1])).ToList();
        }

        [Fact]
        public void PluginProviderTakesTheConfigurationItSavedAndListsItsGroups()
        {
            var provider = CreateFromPlugin();

            Assert.Equal(AuthenticationSystems.Ldap.Id, provider.Type.Id);
            Assert.Equal(SsoProviderDefinitions.Ldap.GroupTypeId, provider.GroupTypeId);
            Assert.Throws<SsoProviderNotConfiguredException>(() => provider.GetGroups(null));

            // The lower-case "port" comes back as "Port", "Unknown" is dropped, and
            // ShowUsersOfGroup=True turns on ShowUsersOfRegisteredGroups.
            string saved = provider.TransformConfiguration(new Version(2, 0),
                Values("Server=ldap1", "port=389", "Groups=Sales,Admins", "ShowUsersOfGroup=True", "Unknown=x"));
            provider.Configure(saved);

            var configuration = provider.GetConfiguration().ToDictionary(v => v.Item1, v => v.Item2);
            Assert.Equal("ldap1", configuration["Server"]);
            Assert.Equal("389", configuration["Port"]);
            Assert.False(configuration.ContainsKey("Unknown"));
            Assert.True(provider.ShowUsersOfRegisteredGroups);
            // "Sales,Admins" gives the two groups in the order they were written.
            Assert.Equal(new[] { "Sales", "Admins" }, provider.GetGroups(null).Select(g => g.Identifier));
        }

        [Fact]
        public void ConfigurationOfAnotherProviderOrWithABadValueLeavesTheProviderUnconfigured()
        {
            var provider = CreateFromPlugin();

            // The text names the Windows provider, while this provider is the LDAP one, so it is
            // refused even though Server is valid.
            Assert.Throws<SsoProviderConfigurationException>(() => provider.Configure("ProviderConfiguration=Windows\nVersion=1\nServer=ldap1\n"));
            Assert.Throws<SsoProviderNotConfiguredException>(() => provider.GetConfiguration());

            // "many" cannot be parsed into the integer Port; after the refusal the provider is
            // still unconfigured, just as after the first refusal.
            Assert.Throws<SsoProviderConfigurationException>(() => provider.Configure("ProviderConfiguration=Ldap\nVersion=1\nPort=many\n"));
            Assert.Throws<SsoProviderNotConfiguredException>(() => provider.GetConfiguration());
        }
    }
}
