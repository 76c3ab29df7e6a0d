using System;
using System.Collections;
using System.IO;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerLibrary.SSO;
using Xunit;
using ZalneZa.Repository.Sso;

namespace AlnoLix.ServerLibrary.Tests
{
    public class ServerLibraryTests
    {
        private static SSOSecurityValidator Policy(bool disabled)
        {
            var settings = new Hashtable
            {
                { "ID", Guid.NewGuid() }, { "Name", "Policy" }, { "Description", "" }, { "SSOGuid", Guid.NewGuid() },
                { "TicketTimeout", 60 }, { "PasswordMinimumLength", 6 }, { "PasswordMaximumLength", 12 },
                { "PasswordMaximumHistorySize", 0 }, { "PasswordLifeTime", 0 }, { "PasswordCaseSensitive", true },
                { "MaximumRepeatedChars", 2 }, { "MaximumBadLogins", 3 }, { "UseLowerChar", true }, { "UserUpperChar", true },
                { "UseNumberChar", true }, { "UseSpecialChar", true }, { "AllowNameAsPassword", false },
                { "DisablePasswordPolicy", disabled },
            };
            return new SSOSecurityValidator(settings, DateTime.Now, "en-US");
        }

        [Fact]
        public void PasswordPolicyAcceptsAndRefusesByItsRules()
        {
            SSOSecurityValidator policy = Policy(false);
            policy.ValidatePassword("Ab1!xyz", "alice");

            Assert.Throws<PasswordSameAsUserNameException>(() => policy.ValidatePassword("Alice", "alice"));
            Assert.Throws<PasswordMinimumLenghtException>(() => policy.ValidatePassword("Ab1!", "alice"));
            Assert.Throws<PasswordMaximumLenghtException>(() => policy.ValidatePassword("Ab1!xyzAb1!xyz", "alice"));
            Assert.Throws<TooManyRepeatedCharactersException>(() => policy.ValidatePassword("Ab1!xxxy", "alice"));
            Assert.Throws<StrongPasswordLowercaseException>(() => policy.ValidatePassword("AB1!XYZ", "alice"));
            Assert.Throws<StrongPasswordUppercaseException>(() => policy.ValidatePassword("ab1!xyz", "alice"));
            Assert.Throws<StrongPasswordNumericCharacterException>(() => policy.ValidatePassword("Abc!xyz", "alice"));
            Assert.Throws<StrongPasswordSpecialCharacterException>(() => policy.ValidatePassword("Ab1cxyz", "alice"));

            // With the policy switched off every password passes.
            Policy(true).ValidatePassword("a", "a");
        }

        [Fact]
        public void ProviderFolderListsItsPluginsAndReportsAFolderWithoutTheDll()
        {
            string root = Path.Combine(Path.GetTempPath(), "ServerLibraryTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, ProviderVersions.ProviderFolder, SsoDefinition.LdapSsoProviderLocation, "1.11"));
            Directory.CreateDirectory(Path.Combine(root, ProviderVersions.ProviderFolder, SsoDefinition.DorverenBpaSsoProviderLocation));
            try
            {
                var names = SsoDefinition.GetDriverTypes(root);
                Assert.Contains(SsoDefinition.LdapSsoProviderDisplayName, names);
                Assert.Contains(SsoDefinition.DorverenBpaSsoProviderDisplayName, names);

                var manager = (AlnoLix.ServerAPI.Database.ISsoProviderManager)new DWCoreDataObject();
                Assert.Throws<DWCoreSsoProviderFileMissingException>(() => manager.RegisterSsoProvider(root, SsoDefinition.LdapSsoProviderDisplayName));
                Assert.Throws<DWCoreSsoProviderFileMissingException>(() => manager.RegisterSsoProvider(root, "Unknown"));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
