using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerLibrary.SSO;
using AlnoLix.Tools;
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
        public void ParticipationReserveAccountLongerThanItsColumnIsRefused()
        {
            Assert.Throws<DWCorePropertyLengthIsTooLongException>(() =>
                DWCorePropertyAttributes.CheckPropertyLength("ApplicationParticipationReserve", "ReserveAccount", new string('9', 73), "en-US"));
        }

        [Fact]
        public void SqlOptionsPageLoadsAMinimumPoolSizeAboveOneHundred()
        {
            using (uscSQLOptionsPage page = new uscSQLOptionsPage("Data Source=db01;Initial Catalog=repo;Pooling=true;Min Pool Size=150;Max Pool Size=200"))
            {
                Assert.True(page.Pooling);
                Assert.Equal(150, page.MinPoolSize);
                Assert.Equal(200, page.MaxPoolSize);
            }
        }

        // Runs test against a CAS server on a free local port; answer gives the body of each reply from the
        // port, the request's path and its query. The server is stopped when test ends.
        private static void WithCasServer(Func<int, string, NameValueCollection, string> answer, Action<int> test)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://localhost:" + port + "/");
            server.Start();
            Thread serving = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); }
                    catch (Exception) { return; }
                    byte[] body = Encoding.UTF8.GetBytes(answer(port, context.Request.Url.AbsolutePath, context.Request.QueryString));
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            serving.IsBackground = true;
            serving.Start();
            try
            {
                test(port);
            }
            finally
            {
                server.Stop();
                serving.Join(5000);
            }
        }

        [Fact]
        public void CasSessionOfTheLogonTicketHandsOutProxyTicketsThroughOneProxyGrantingTicket()
        {
            // The CAS server and the ticket receptor on this machine, answering as CAS does.
            List<string> requests = new List<string>();
            WithCasServer((port, path, query) =>
            {
                lock (requests) requests.Add(path);
                if (path == "/cas/proxyValidate" && query["ticket"] == "PT-LOGON" && query["pgtUrl"] == "http://localhost:" + port + "/proxyTicketReceptor/save")
                    return "<cas:serviceResponse><cas:authenticationSuccess><cas:proxyGrantingTicket>PGTIOU-1</cas:proxyGrantingTicket></cas:authenticationSuccess></cas:serviceResponse>";
                if (path == "/proxyTicketReceptor/retrieve" && query["pgtIou"] == "PGTIOU-1")
                    return "<cas:proxySuccess><cas:proxyGrantingTicket>PGT-1</cas:proxyGrantingTicket></cas:proxySuccess>";
                if (path == "/cas/proxy" && query["pgt"] == "PGT-1")
                    return "<cas:serviceResponse><cas:proxySuccess><cas:proxyTicket>PT-" + query["targetService"] + "</cas:proxyTicket></cas:proxySuccess></cas:serviceResponse>";
                return string.Empty;
            }, port =>
            {
                CASSettings settings = new CASSettings
                {
                    CasProtocol = "http", CasServerName = "localhost", CasPort = port.ToString(),
                    CasBrokerProtocol = "http", CasBrokerServerName = "localhost", CasBrokerPort = port.ToString(),
                    SecurityVersion = SecurityVersionEnum.Security23x,
                };
                // The SSO provider's settings and the provider ticket (version~ST~PT~TGT) its CAS logon left.
                CAS session = new CAS(settings.Serialize(), "1~ST-LOGON~PT-LOGON~TGT-LOGON");

                Assert.Equal("PT-PMDataProvider", session.GetProxyTicket("PMDataProvider"));
                Assert.Equal("PT-DataServices", session.GetProxyTicket("DataServices"));
                lock (requests)
                {
                    // The proxy granting ticket is fetched once for the session.
                    Assert.Equal(1, requests.FindAll(r => r == "/proxyTicketReceptor/retrieve").Count);
                }
            });
        }

        [Fact]
        public void CasTicketResumptionAcceptsTheTicketOnlyForItsOwnUser()
        {
            // The CAS server validates ST-ALICE as alice's ticket and hands out a new one for TGT-ALICE.
            WithCasServer((port, path, query) =>
            {
                if (path == "/cas/proxyValidate" && query["ticket"] == "ST-ALICE")
                    return "<cas:serviceResponse><cas:authenticationSuccess><cas:user>alice</cas:user></cas:authenticationSuccess></cas:serviceResponse>";
                if (path == "/cas/proxy" && query["pgt"] == "TGT-ALICE")
                    return "<cas:serviceResponse><cas:proxySuccess><cas:proxyTicket>ST-NEXT</cas:proxyTicket></cas:proxySuccess></cas:serviceResponse>";
                return string.Empty;
            }, port =>
            {
                CASSettings settings = new CASSettings { CasProtocol = "http", CasServerName = "localhost", CasPort = port.ToString() };
                string ticket = "1~ST-ALICE~~TGT-ALICE";
                string[] resume = { ((int)CAS.ADDITIONALPARAMETERTYPE.Ticket).ToString(), ticket };

                Assert.False(new CAS(settings.Serialize(), ticket).Authenticate("mallory", resume));
                Assert.True(new CAS(settings.Serialize(), ticket).Authenticate("alice", resume));
            });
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

        [Fact]
        public void CultureMembersCarryTheirOwnDisplayNameAndSaveValue()
        {
            foreach (var culture in new[] { new[] { "Spanish", "es" }, new[] { "Italian", "it" } })
            {
                var member = (AlnoLix.Global.EnumMemberAttribute)typeof(AlnoLix.Global.enumCultures).GetField(culture[0])
                    .GetCustomAttributes(typeof(AlnoLix.Global.EnumMemberAttribute), false)[0];
                Assert.Equal(culture[0], member.DisplayName);
                Assert.Equal(culture[1], member.SaveValue);
            }
        }
    }
}
