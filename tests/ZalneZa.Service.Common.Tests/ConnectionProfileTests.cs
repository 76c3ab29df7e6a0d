/*
 * Tests connection profiles. A farm profile with a missing service, a bad port, a bad key, a
 * missing certificate or a blank name is refused with a general ConnectionProfileException that
 * carries the reason as its inner exception. A profile list holds one profile per name, compared
 * case-insensitively. Farm and cloud profiles are saved to a file without their secrets in plain
 * text and load back whole. A cloud profile can also be read from the JSON of an ION API file,
 * which builds its gateway and OAuth2 endpoints from the tenant and base URLs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ZalneZa.Common.Security;
using ZalneZa.Service.Common.Exceptions;
using ZalneZa.Service.Common.Profiles;
using Xunit;
using ConfigurationService = ZalneZa.Service.Common.Profiles.FarmConnectionProfile.ConfigurationService;

namespace ZalneZa.Service.Common.Tests
{
    public class ConnectionProfileTests
    {
        private static FarmConnectionProfile Farm(string name, ConfigurationService[] services, SecurityKeys keys, EndpointSecurityMode security = EndpointSecurityMode.None)
        {
            // Every farm profile here gets the client name "BI Client".
            return new FarmConnectionProfile(name, "BI Client", services, security, keys);
        }

        private static string Refusal(Func<FarmConnectionProfile> create)
        {
            // The outer message is always the same general text, so the helper returns the inner
            // message, which names the actual reason.
            var error = Assert.Throws<ConnectionProfileException>(() => create());
            Assert.Equal("Profile configuration is not valid.", error.Message);
            return error.InnerException.Message;
        }

        [Fact]
        public void FarmProfileIsRefusedWithoutAServiceKeysOrTheCertificateItsSecurityNeeds()
        {
            var services = new[] { new ConfigurationService("config.farm.example", 8100) };
            var keys = new SecurityKeys("farm-key", "farm-secret");

            Assert.Equal("No configuration service connection specified.", Refusal(() => Farm("Farm", new ConfigurationService[0], keys)));
            // A port of 0 makes the service connection invalid even though the host is given.
            Assert.Equal("Configuration service connection is not valid.", Refusal(() => Farm("Farm", new[] { new ConfigurationService("config.farm.example", 0) }, keys)));
            Assert.Equal("Invalid security keys.", Refusal(() => Farm("Farm", services, new SecurityKeys("farm-key", ""))));
            // Certificate security without a certificate is refused; the other cases use the
            // default EndpointSecurityMode.None.
            Assert.Equal("Certificate not specified for certificate security.", Refusal(() => Farm("Farm", services, keys, EndpointSecurityMode.Certificate)));
            // A name of only whitespace counts as empty.
            Assert.Equal("Name cannot be empty.", Refusal(() => Farm(" ", services, keys)));
        }

        [Fact]
        public void ProfilesHoldOneProfileOfAName()
        {
            var services = new[] { new ConfigurationService("config.farm.example", 8100) };
            var profiles = new FarmConnectionProfiles();
            profiles.Add(Farm("Production", services, new SecurityKeys("farm-key", "farm-secret")));

            // "PRODUCTION" collides with "Production", so the second Add throws and the first
            // profile stays.
            var error = Assert.Throws<ConnectionProfileException>(() => profiles.Add(Farm("PRODUCTION", services, new SecurityKeys("other", "other"))));
            Assert.Equal("Profile with name 'PRODUCTION' already exists.", error.Message);
            Assert.Equal(1, profiles.Count);
            // The lookup by "production" finds the profile stored as "Production", with its
            // original key "farm-key".
            Assert.Equal("farm-key", profiles["production"].SecurityKeys.AccessKey);
        }

        [Fact]
        public void SavedFarmAndCloudProfilesKeepTheirSecretsEncryptedAndLoadAgain()
        {
            var file = Path.GetTempFileName();
            try
            {
                var farms = new FarmConnectionProfiles();
                farms.Add(Farm("Production", new[] { new ConfigurationService("config.farm.example", 8100) }, new SecurityKeys("farm-key", "farm-secret")));
                farms.Save(file);
                // The saved file is read as UTF-16 text; the secret must not appear there in plain
                // text, yet it loads back unchanged.
                Assert.DoesNotContain("farm-secret", File.ReadAllText(file, Encoding.Unicode));
                var loadedFarms = new FarmConnectionProfiles();
                loadedFarms.Load(file);
                Assert.Equal("farm-secret", loadedFarms["Production"].SecurityKeys.SecretKey);
                Assert.Equal(8100, loadedFarms["Production"].ConfigurationServices.Single().Port);

                var clouds = new CloudConnectionProfiles();
                clouds.Add(new CloudConnectionProfile("Cloud", "BI Client", ZalneZa.Common.Tenant.Create("ACME_PRD"), "https://gateway.example/ACME_PRD/", "client", "client-secret",
                    "https://sso.example/as/authorization.oauth2", "https://sso.example/as/token.oauth2", "https://sso.example/as/revoke_token.oauth2", "https://localhost/callback"));
                // The same temporary file is used for the cloud profiles; finally deletes it even
                // when an assertion fails.
                clouds.Save(file);
                Assert.DoesNotContain("client-secret", File.ReadAllText(file, Encoding.Unicode));
                var loadedClouds = new CloudConnectionProfiles();
                loadedClouds.Load(file);
                Assert.Equal("client-secret", loadedClouds["Cloud"].ClientSecret);
                Assert.Equal("ACME_PRD", loadedClouds["Cloud"].Tenant.Name);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static Stream Json(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void IonApiFileGivesTheGatewayAndOAuth2EndpointsOfItsTenant()
        {
            CloudConnectionProfile profile = CloudConnectionProfile.FromIonProfile(Json(
                "{\"ti\":\"ACME_PRD\",\"cn\":\"BI Client\",\"ci\":\"ACME_PRD~client\",\"cs\":\"client-secret\"," +
                "\"iu\":\"https://gateway.example\",\"pu\":\"https://sso.example/ACME_PRD/as\",\"oa\":\"authorization.oauth2\"," +
                "\"ot\":\"token.oauth2\",\"or\":\"revoke_token.oauth2\",\"ru\":\"https://localhost/callback\"}"));

            Assert.Equal("BI Client", profile.Name);
            Assert.Equal("ACME_PRD", profile.Tenant.Name);
            Assert.Equal(new Uri("https://gateway.example/ACME_PRD/"), profile.GatewayUrl);

            var oauth = profile.GetAuth2Profile();
            Assert.Equal("ACME_PRD~client", oauth.ClientId);
            Assert.Equal(new Uri("https://sso.example/ACME_PRD/as/authorization.oauth2"), oauth.AuthorizationEndpointUrl);
            Assert.Equal(new Uri("https://sso.example/ACME_PRD/as/token.oauth2"), oauth.TokenEndpointUrl);
            Assert.Equal(new Uri("https://sso.example/ACME_PRD/as/revoke_token.oauth2"), oauth.TokenRevocationEndpointUrl);

            // Without a tenant there is no gateway URL, and the profile is refused.
            var error = Assert.Throws<ConnectionProfileException>(() => CloudConnectionProfile.FromIonProfile(Json(
                "{\"cn\":\"BI Client\",\"ci\":\"c\",\"iu\":\"https://gateway.example\",\"pu\":\"https://sso.example\"," +
                "\"oa\":\"a\",\"ot\":\"t\",\"or\":\"r\",\"ru\":\"https://localhost/callback\"}")));
            // The second JSON has no ti, so no gateway URL can be built and the profile is refused
            // with the gateway reason as its inner exception.
            Assert.Equal("Profile is not valid.", error.Message);
            Assert.Equal("Cloud gateway URL is not valid.", error.InnerException.Message);
        }
    }
}
