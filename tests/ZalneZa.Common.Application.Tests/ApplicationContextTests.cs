using System;
using System.IO;
using ZalneZa.Common.Exceptions;
using ZalneZa.Log;
using ZalneZa.Log.Administration;
using Xunit;

namespace ZalneZa.Common.Application.Tests
{
    /// <summary>
    /// The application context, the client session and the log client are one per process, so
    /// every test closes them before the next.
    /// </summary>
    public class ApplicationContextTests : IDisposable
    {
        /// <summary>
        /// The test runner's domain has no entry assembly, and under Mono the process's executable
        /// is the runtime, which has no version: the host gives its own, as hosted code does.
        /// </summary>
        private class HostInfo : ApplicationInfo
        {
            protected override Version GetVersion()
            {
                return typeof(HostInfo).Assembly.GetName().Version;
            }
        }

        private class ToolContext : ApplicationContext
        {
            public ToolContext(ILog log, bool allowSecondaryInstances = false)
                : base(Applications.Get(ApplicationRealm.Repository, ApplicationType.Console), log, allowSecondaryInstances)
            {
            }

            protected override string RegistryRootPath
            {
                get { return null; }
            }

            protected override IApplicationInfo CreateApplicationInfo()
            {
                return new HostInfo();
            }
        }

        private class PlugInContext : ApplicationContext
        {
            public PlugInContext()
                : base(Applications.Get(ApplicationRealm.Repository, ApplicationType.Library), null)
            {
            }

            protected override string RegistryRootPath
            {
                get { return null; }
            }

            protected override IApplicationInfo CreateApplicationInfo()
            {
                return new HostInfo();
            }
        }

        private class ToolUserContext : UserContext
        {
            public ToolUserContext()
                : base(true)
            {
            }

            protected override UserContextData CreateContextData(SessionId sessionId)
            {
                return new UserContextData(sessionId);
            }
        }

        private class SessionCache : UserContextObject<SessionCache>
        {
            public bool Disposed { get; private set; }

            protected override void DestroyManagedResources()
            {
                Disposed = true;
                base.DestroyManagedResources();
            }
        }

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ZalneZa.Common.Application.Tests." + Guid.NewGuid().ToString("N"));

        public ApplicationContextTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            ClientSession.Close();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ContextServesItsLogAssemblyLoaderAndClientSessionUntilClosed()
        {
            var log = new FileLogClient { LogFileFolder = _folder, Level = LogLevel.Error };
            new ToolContext(log);
            try
            {
                Assert.True(ApplicationContext.IsValid);
                Assert.Same(log, ApplicationContext.Log);
                Assert.Equal("Repository Console Tools", ApplicationContext.Descriptor.Name);
                Assert.Throws<InvalidOperationException>(() => new ToolContext(log));

                var session = SessionId.Create();
                ClientSession.Initialize(session);
                Assert.Same(session, ClientSession.Session);
                Assert.Throws<InvalidOperationException>(() => ClientSession.Initialize(SessionId.Create()));

                var loader = ApplicationContext.CreateAssemblyLoader("ZalneZa.Log", false);
                Assert.True(loader.CreateObjectByClassName<ComponentLookup>("ZalneZa.Log.Administration.ComponentLookup").IsEmpty);

                // A CommonException reports itself to the context, which writes it to its log.
                new CommonException(GetType(), 4711, "Repository {0} cannot be opened.", "SALES");
            }
            finally
            {
                ApplicationContext.Close();
            }

            Assert.False(ApplicationContext.IsValid);
            Assert.Null(FrameworkServices.Service<IExceptionLogger>());
            var lines = File.ReadAllLines(Path.Combine(_folder, "Log.log"));
            Assert.EndsWith("[ 4711] Repository SALES cannot be opened.", lines[0]);
            Assert.Contains(lines, line => line.EndsWith("0 -> CommonException: Repository SALES cannot be opened."));

            // The closed context has closed its log and released it.
            new FileLogClient().Close();
        }

        [Fact]
        public void SecondaryContextsUseThePrimaryLogAndAreClosedByTheirIdentity()
        {
            var log = new FileLogClient { LogFileFolder = _folder };
            var primary = new ToolContext(log, true);
            try
            {
                var secondary = new PlugInContext();
                Assert.NotEqual(ContextIdentity.Primary, secondary.Identity);
                Assert.Same(log, ApplicationContext.Log);
                Assert.NotNull(ApplicationContext.CreateAssemblyLoader(secondary.Identity, "ZalneZa.Log", false));
                Assert.Null(ApplicationContext.CreateAssemblyLoader(new ContextIdentity(typeof(string)), "ZalneZa.Log", false));

                ApplicationContext.Close(secondary.Identity);
                Assert.Null(ApplicationContext.CreateAssemblyLoader(secondary.Identity, "ZalneZa.Log", false));
                Assert.Same(primary, FrameworkServices.Service<IExceptionLogger>());
            }
            finally
            {
                ApplicationContext.Close();
            }

            Assert.False(ApplicationContext.IsValid);
        }

        [Fact]
        public void UserContextObjectsLiveInTheClientSessionUntilItIsClosed()
        {
            var userContext = new ToolUserContext();
            try
            {
                var first = SessionId.Create();
                ClientSession.Initialize(first);
                Assert.Throws<InvalidOperationException>(() => SessionCache.Current);

                userContext.CreateSession(first);
                var cache = SessionCache.Current;
                Assert.Same(cache, SessionCache.Current);

                ClientSession.Close();
                var second = SessionId.Create();
                ClientSession.Initialize(second);
                userContext.CreateSession(second);
                Assert.NotSame(cache, SessionCache.Current);

                userContext.CloseSession(first);
                Assert.True(cache.Disposed);
                Assert.False(SessionCache.Current.Disposed);
            }
            finally
            {
                UserContext.Close(ContextIdentity.Primary);
            }

            Assert.False(UserContext.IsValid);
        }
    }
}
