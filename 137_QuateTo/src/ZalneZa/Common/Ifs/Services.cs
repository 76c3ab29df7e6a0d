using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ZalneZa.Common.Ifs
{
    /// <summary>
    /// Provisioning Service Client.
    /// </summary>
    [DebuggerStepThrough]
    [GeneratedCode("ServiceModel", "4.0.0.0")]
    public class ProvisioningServiceClient : ClientBase<IProvisioningService>, IProvisioningService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProvisioningServiceClient"/> class.
        /// </summary>
        public ProvisioningServiceClient() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProvisioningServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        public ProvisioningServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProvisioningServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ProvisioningServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProvisioningServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ProvisioningServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProvisioningServiceClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ProvisioningServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress) { }

        /// <summary>
        /// Gets the customers.
        /// </summary>
        /// <param name="filter">Customer/Company filter.</param>
        /// <returns>List of <see cref="Customer"/>.</returns>
        public List<Customer> GetCustomers(string filter)
        { return Channel.GetCustomers(filter); }

        /// <summary>
        /// Inserts the customer.
        /// </summary>
        /// <param name="customer">Customer/Company.</param>
        public void InsertCustomer(Customer customer)
        { Channel.InsertCustomer(customer); }

        /// <summary>
        /// Updates the customer.
        /// </summary>
        /// <param name="customer">Customer/Company.</param>
        public void UpdateCustomer(Customer customer)
        { Channel.UpdateCustomer(customer); }

        /// <summary>
        /// Deletes the customer.
        /// </summary>
        /// <param name="customer">Customer/Company.</param>
        public void DeleteCustomer(Customer customer)
        { Channel.DeleteCustomer(customer); }

        /// <summary>
        /// Copies the tenant.
        /// </summary>
        /// <param name="customerName">Customer/Company name.</param>
        /// <param name="fromTenant">Copy from.</param>
        /// <param name="toTenant">Copy to.</param>
        public void CopyTenant(string customerName, Tenant fromTenant, Tenant toTenant)
        { Channel.CopyTenant(customerName, fromTenant, toTenant); }

        /// <summary>
        /// Deletes the tenant.
        /// </summary>
        /// <param name="customerName">Customer/Company name.</param>
        /// <param name="tenant">The tenant.</param>
        public void DeleteTenant(string customerName, Tenant tenant)
        { Channel.DeleteTenant(customerName, tenant); }

        /// <summary>
        /// Gets the applications.
        /// </summary>
        /// <returns>List of <see cref="Application"/>.</returns>
        public List<Application> GetApplications()
        { return Channel.GetApplications(); }

        /// <summary>
        /// Gets the name of the computer.
        /// </summary>
        /// <returns>Computer name.</returns>
        public string GetComputerName()
        { return Channel.GetComputerName(); }

        /// <summary>
        /// Activates the application.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="domain">The AD domain to use.</param>
        /// <param name="userId">The AD user ID to use.</param>
        /// <param name="password">The password for the AD user.</param>
        public void ActivateApplication(string applicationName, string domain, string userId, string password)
        { Channel.ActivateApplication(applicationName, domain, userId, password); }

        /// <summary>
        /// Gets the environment types.
        /// </summary>
        /// <returns>The result from the server side call.</returns>
        public List<string> GetEnvironmentTypes()
        { return Channel.GetEnvironmentTypes(); }

        /// <summary>
        /// Gets the application types.
        /// </summary>
        /// <returns>The result from the server side call.</returns>
        public List<string> GetApplicationTypes()
        { return Channel.GetApplicationTypes(); }

        public bool IsUserKnownInIFSAndAttributeServiceCaller(string userId)
        { return Channel.IsUserKnownInIFSAndAttributeServiceCaller(userId); }

        public void AddUserFromActiveDirectoryAsAttributeServiceCaller(string userId)
        { Channel.AddUserFromActiveDirectoryAsAttributeServiceCaller(userId); }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <returns>The server version.</returns>
        public string GetVersion()
        { return Channel.GetVersion(); }

        /// <summary>
        /// Gets the claims.
        /// </summary>
        /// <returns>The claims grouped by key.</returns>
        public List<KeyValuePair<string, List<string>>> GetClaims()
        { return Channel.GetClaims(); }
    }

    /// <summary>
    /// Provisioning Service
    /// </summary>
    public class ProvisioningService : ProvisioningServiceClient, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProvisioningService"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="endpoint">The endpoint.</param>
        public ProvisioningService(Binding binding, EndpointAddress endpoint)
            : base(binding, endpoint)
        {
        }

        public void Dispose()
        {
            if (!(State == CommunicationState.Closing || State == CommunicationState.Closed || State == CommunicationState.Faulted))
            {
                Close();
            }
            else if (State == CommunicationState.Faulted)
            {
                Abort();
            }
        }
    }
}
