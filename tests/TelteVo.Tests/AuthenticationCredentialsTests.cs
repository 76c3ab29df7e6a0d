using System;
using TelteVo;
using Xunit;

namespace TelteVo.Tests
{
    public class AuthenticationCredentialsTests
    {
        /// <summary>As a COM client does: create, Initialize, set, Save; a new object reads it back.</summary>
        [Fact]
        public void SavedLoginIsReadBackByANewObject()
        {
            string application = "TelteVoTest" + Guid.NewGuid().ToString("N");
            Guid provider = Guid.NewGuid();
            var credentials = new AuthenticationCredentials();
            credentials.Initialize(application, "Repository1");
            credentials.AuthenticationGroup = EAuthenticationGroupType.CustomAuthentication;
            credentials.SsoProviderType = provider;
            credentials.UserName = "anna";
            credentials.Password = "secret";
            credentials.SavePassword = false;
            try
            {
                Assert.True(credentials.Save());

                var read = new AuthenticationCredentials();
                read.Initialize(application, "Repository1");
                Assert.True(read.Load());
                Assert.Equal("anna", read.UserName);
                Assert.Equal(EAuthenticationGroupType.CustomAuthentication, read.AuthenticationGroup);
                Assert.Equal(provider, read.SsoProviderType);
                // A password the user chose not to keep is not stored.
                Assert.Equal(string.Empty, read.Password);
                Assert.Equal("Repository1", AuthenticationCredentials.GetLatestSavedRepositoryName(application));
            }
            finally
            {
                AuthenticationCredentials.DeleteValue(application, "Repository1");
            }
        }
    }
}
