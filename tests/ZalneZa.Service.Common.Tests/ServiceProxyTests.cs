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
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IReportContract : IApplicationStateFullContract
    {
        [OperationContract]
        string Echo(string text);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ReportService : IReportContract
    {
        public string GetInfrastructureVersion() { return Infrastructure.Version.ToString(); }
        public string GetContractVersion() { return "1.0"; }
        public string GetImplementationVersion() { return "1.0.0"; }
        public void OpenSession() { }
        public void KeepAlive() { }
        public void CloseSession() { }
        public string Echo(string text) { return "echo:" + text; }
    }

    public class ReportProxy : StateLessServiceProxy<IReportContract>
    {
        public ReportProxy(IServiceFactory factory) : base(factory, ApplicationRealm.Repository, "Reports", false) { }
        public string Echo(string text) { return ExecuteMethod(p => p.Echo(text)); }
    }

    public class ReportSessionProxy : StateFullServiceProxy<IReportContract>
    {
        public ReportSessionProxy(IServiceFactory factory) : base(factory, ApplicationRealm.Repository, "Reports", false, false) { }
        public string Echo(string text) { return ExecuteMethod(p => p.Echo(text)); }
    }

    /// <summary>
    /// The part the hosting program plays: the farm's service URLs of a realm, read anew each time the proxy asks.
    /// </summary>
    internal class FarmParties : IServiceFactory
    {
        private readonly Queue<string[]> _lists = new Queue<string[]>();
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

        private static string EndpointUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return Infrastructure.GetEndpointUrl(EndpointSecurityMode.None, "localhost", port, Manager, "Reports", ContractType.Application);
        }

        private static ServiceHost Host(string url)
        {
            var host = new ServiceHost(new ReportService());
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IReportContract), Infrastructure.CreateBinding(ContractType.Application, EndpointSecurityMode.None), url);
            Infrastructure.AddServiceBehaviors(host.Description, ContractType.Application);
            Infrastructure.AddServerEndpointBehaviors(endpoint, EndpointSecurityMode.None, false, false);
            host.Open();
            return host;
        }

        [Fact]
        public void ProxyCallsTheServiceAtTheEndpointBuiltForItsRealm()
        {
            string url = EndpointUrl();
            Assert.StartsWith("http://localhost:", url);
            Assert.EndsWith("/BI/" + Manager.ServiceName + "/Reports", url);

            ServiceHost host = Host(url);
            try
            {
                using (var proxy = new ReportProxy(new FarmParties(new[] { url })))
                {
                    Assert.Equal("echo:sales", proxy.Echo("sales"));
                    Assert.Equal("1.0", proxy.GetContractVersion());
                }
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void SessionProxyToAnAbsentServiceEndsInAProxyException()
        {
            using (var proxy = new ReportSessionProxy(new FarmParties(new[] { EndpointUrl() })))
            {
                var error = Assert.Throws<ServiceProxyException>(() => proxy.Echo("q1"));
                Assert.Equal("Proxy failed to initialize a channel.", error.Message);
                Assert.IsAssignableFrom<EndpointNotFoundException>(error.InnerException);
            }
        }
    }
}
