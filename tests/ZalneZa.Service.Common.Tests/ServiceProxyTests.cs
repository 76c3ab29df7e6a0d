/*
 * Tests that the service proxies reach WCF services whose endpoints and bindings come from
 * Infrastructure, using real hosts on free loopback ports. FarmParties acts as the host program,
 * handing the proxies the farm's URL list, and ReportService answers the calls. Each test builds a
 * URL, may open a host on it, then calls through a stateless or session proxy. It asserts echoed
 * results, or the ServiceProxyException raised when no host listens. Hosts are always closed in
 * finally blocks so a failed assertion does not leave a port bound.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Service.Common.Behaviors;
using ZalneZa.Service.Common.Proxy;
using Xunit;

namespace ZalneZa.Service.Common.Tests
{
    /// <summary>
    /// SessionMode.Allowed lets the same contract serve both the stateless proxy and the session
    /// proxy that opens and keeps sessions.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IReportContract : IApplicationStateFullContract
    {
        [OperationContract]
        string Echo(string text);
    }

    /// <summary>
    /// InstanceContextMode.Single is required because Host passes a ready-made ReportService
    /// instance to ServiceHost, which WCF accepts only for singleton services.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ReportService : IReportContract
    {
        public string GetInfrastructureVersion() { return Infrastructure.Version.ToString(); }
        /// <summary>
        /// Test 1 expects this exact value back through the proxy's version call.
        /// </summary>
        public string GetContractVersion() { return "1.0"; }
        public string GetImplementationVersion() { return "1.0.0"; }
        public void OpenSession() { }
        public void KeepAlive() { }
        public void CloseSession() { }
        /// <summary>
        /// The "echo:" prefix shows that a reply came from the service and not from the proxy.
        /// </summary>
        public string Echo(string text) { return "echo:" + text; }
    }

    /// <summary>
    /// Has no instance mode, so ServiceHost can build it from its type, as the
    /// infrastructure-contract test does.
    /// </summary>
    public class VersionService : IInfrastructureContract
    {
        public string GetInfrastructureVersion() { return "1.0.0.0"; }
        public string GetContractVersion() { return "2.0.0.0"; }
        public string GetImplementationVersion() { return "3.0.0.0"; }
    }

    public class ReportProxy : StateLessServiceProxy<IReportContract>
    {
        /// <summary>
        /// The realm and endpoint name "Reports" match what EndpointUrl uses to build the URLs the
        /// tests host on.
        /// </summary>
        public ReportProxy(IServiceFactory factory) : base(factory, ApplicationRealm.Repository, "Reports", false) { }
        public string Echo(string text) { return ExecuteMethod(p => p.Echo(text)); }
        /// <summary>
        /// The tests expect the party to be matched regardless of case, since they pass upper-cased
        /// URLs.
        /// </summary>
        public string EchoAt(string party, string text) { return ExecuteMethodSpecific(p => p.Echo(text), party); }

        public List<string> EchoEverywhere(string text)
        {
            var outcome = new Outcome();
            // Every outcome, success or failure, lands in the callback's list, so the returned
            // list has one entry per party.
            ExecuteMethodEverywhere(p => p.Echo(text), outcome);
            return outcome.Lines;
        }

        private class Outcome : IExecutionCallback<string>
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Both callbacks lock the list so results reported from different threads don't
            /// corrupt it.
            /// </summary>
            public void ProcessResult(string proxyId, string result) { lock (Lines) Lines.Add(result); }
            /// <summary>
            /// A party that could not be reached is recorded as "failed:" plus its id, which test 4
            /// compares against.
            /// </summary>
            public void CallFailure(string proxyId) { lock (Lines) Lines.Add("failed:" + proxyId); }
        }
    }

    public class ReportSessionProxy : StateFullServiceProxy<IReportContract>
    {
        public ReportSessionProxy(IServiceFactory factory, bool keepSessionAlive = false) : base(factory, ApplicationRealm.Repository, "Reports", false, keepSessionAlive) { }
        public string Echo(string text) { return ExecuteMethod(p => p.Echo(text)); }
        public string EchoAt(string party, string text) { return ExecuteMethodSpecific(p => p.Echo(text), party); }
    }

    /// <summary>
    /// The part the hosting program plays: the farm's service URLs of a realm, read anew each time the proxy asks.
    /// </summary>
    internal class FarmParties : IServiceFactory
    {
        /// <summary>
        /// Each queued list answers one GetServiceUrls call, which lets a test change the farm
        /// between the proxy's reads.
        /// </summary>
        private readonly Queue<string[]> _lists = new Queue<string[]>();
        /// <summary>
        /// The last list handed out; once the queue is empty it is returned again on every later
        /// call.
        /// </summary>
        private string[] _urls;

        public FarmParties(params string[][] lists)
        {
            foreach (string[] list in lists) _lists.Enqueue(list);
        }

        public Tenant Tenant { get { return Tenant.Single; } }
        public Tenant SystemTenant { get { return Tenant.Single; } }
        public ApplicationDescriptor HostService { get { return null; } }
        public ObjectId ServiceInstanceId { get { return ObjectId.Empty; } }
        public EndpointSecurityMode GetServiceSecurityMode(ApplicationRealm service) { return EndpointSecurityMode.None; }
        public IEndpointBehavior CreateBehavior(FrameworkBehaviorParameters parameters) { return new NoBehavior(); }

        public IEnumerable<string> GetServiceUrls(ApplicationRealm service, string endpoint, bool useWorkers)
        {
            // Example: with lists {first, second} then {first}, the first call returns both URLs
            // and every later call returns only first. With no lists at all, the result is null.
            if (_lists.Count > 0) _urls = _lists.Dequeue();
            return _urls;
        }

        private class NoBehavior : IEndpointBehavior
        {
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime) { }
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }
    }

    public class ServiceProxyTests
    {
        private static readonly ApplicationDescriptor Manager = Applications.Get(ApplicationRealm.Repository, ApplicationType.Manager);

        /// <summary>
        /// Port 0 makes the OS choose an unused port. Stopping the listener releases it so a host
        /// can bind it next.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string EndpointUrl()
        {
            // Each call yields a URL on a different free port, so tests can host two distinct
            // parties.
            return Infrastructure.GetEndpointUrl(EndpointSecurityMode.None, "localhost", FreePort(), Manager, "Reports", ContractType.Application);
        }

        private static ServiceHost Host(string url)
        {
            var host = new ServiceHost(new ReportService());
            // The binding and behaviours come from Infrastructure so the server matches what the
            // proxy builds on the client side.
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IReportContract), Infrastructure.CreateBinding(ContractType.Application, EndpointSecurityMode.None), url);
            Infrastructure.AddServiceBehaviors(host.Description, ContractType.Application);
            Infrastructure.AddServerEndpointBehaviors(endpoint, EndpointSecurityMode.None, false, false);
            // The host must be open before a proxy calls, otherwise the channel fails as in the
            // absent-service test.
            host.Open();
            return host;
        }

        [Fact]
        public void ProxyCallsTheServiceAtTheEndpointBuiltForItsRealm()
        {
            string url = EndpointUrl();
            Assert.StartsWith("http://localhost:", url);
            // Pins the URL shape: plain http on localhost, ending in "/BI/", the manager's service
            // name and the endpoint name.
            Assert.EndsWith("/BI/" + Manager.ServiceName + "/Reports", url);

            ServiceHost host = Host(url);
            try
            {
                using (var proxy = new ReportProxy(new FarmParties(new[] { url })))
                {
                    Assert.Equal("echo:sales", proxy.Echo("sales"));
                    // A contract call inherited by the proxy, answered by ReportService.
                    Assert.Equal("1.0", proxy.GetContractVersion());
                }
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void AnInfrastructureServiceAnswersItsVersionsToTheClientTheInfrastructureBuilds()
        {
            int port = FreePort();
            var host = new ServiceHost(typeof(VersionService));
            host.AddServiceEndpoint(typeof(IInfrastructureContract), Infrastructure.CreateBinding(ContractType.Infrastructure, EndpointSecurityMode.None),
                Infrastructure.GetEndpointUrl(EndpointSecurityMode.None, "localhost", port, Manager, "Versions", ContractType.Infrastructure));
            host.Open();
            try
            {
                // The client factory is built from the same security mode, host, port and
                // descriptor as the server URL, so both agree on the address.
                ChannelFactory<IInfrastructureContract> factory = Infrastructure.CreateInfrastructureClientFactory<IInfrastructureContract>(EndpointSecurityMode.None, "localhost", port, Manager, "Versions");
                IInfrastructureContract client = factory.CreateChannel();
                Assert.Equal("2.0.0.0", client.GetContractVersion());
                Assert.Equal("3.0.0.0", client.GetImplementationVersion());
                factory.Close();
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void SessionProxyToAnAbsentServiceEndsInAProxyException()
        {
            // No host is opened on this URL, so any call finds nothing listening.
            using (var proxy = new ReportSessionProxy(new FarmParties(new[] { EndpointUrl() })))
            {
                var error = Assert.Throws<ServiceProxyException>(() => proxy.Echo("q1"));
                // The failure surfaces while the channel is set up, wrapping WCF's
                // EndpointNotFoundException.
                Assert.Equal("Proxy failed to initialize a channel.", error.Message);
                Assert.IsAssignableFrom<EndpointNotFoundException>(error.InnerException);
            }
        }

        [Fact]
        public void ACallToOneOrEveryPartyThatCannotBeReachedIsReportedAsFailed()
        {
            string url = EndpointUrl();
            using (var proxy = new ReportProxy(new FarmParties(new[] { url })))
            {
                // The party is the upper-cased farm URL, and the error message repeats it as
                // given.
                var error = Assert.Throws<ServiceProxyException>(() => proxy.EchoAt(url.ToUpper(), "q1"));
                Assert.Equal("Call to party '" + url.ToUpper() + "' failed.", error.Message);
                // A call to every party still returns rather than throwing, with each unreachable
                // party listed as failed.
                Assert.Equal(new[] { "failed:" + url.ToUpper() }, proxy.EchoEverywhere("q2"));
            }
        }

        [Fact]
        public void AKeepAliveSessionProxyGoesOnServingWhenAPartyItUsedLeavesTheFarm()
        {
            string first = EndpointUrl();
            string second = EndpointUrl();
            ServiceHost firstHost = Host(first);
            ServiceHost secondHost = Host(second);
            try
            {
                // The farm first lists both parties, and on the next read only first;
                // keepSessionAlive is true.
                using (var proxy = new ReportSessionProxy(new FarmParties(new[] { first, second }, new[] { first }), true))
                {
                    // This call uses second while it is still in the farm.
                    Assert.Equal("echo:a", proxy.EchoAt(second.ToUpper(), "a"));
                    // After second leaves the list, plain calls must still succeed.
                    Assert.Equal("echo:b", proxy.Echo("b"));
                    Assert.Equal("echo:c", proxy.Echo("c"));
                }
            }
            finally
            {
                firstHost.Close();
                secondHost.Close();
            }
        }
    }
}
