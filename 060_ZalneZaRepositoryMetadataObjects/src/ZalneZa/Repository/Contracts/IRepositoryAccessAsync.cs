/*
 * Declares an asynchronous WCF service contract that combines repository access, administration
 * and application-state contracts, and adds one Task-returning query for a model's effective
 * settings. Sessions are allowed but not required.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;
using ZalneZa.Service.Common;


namespace ZalneZa.Repository.Contracts
{
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IRepositoryAccessAsync : IRepositoryAccess, IRepositoryAdminAsync, IRepositoryAdmin, IApplicationStateFullContract
    {

        /// <summary>
        /// The Action and ReplyAction name the IRepositoryAccess operation, so this async method
        /// uses the same request and reply messages as that contract's operation.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IRepositoryAccess/GetEffectiveModelSettings", ReplyAction = "http://tempuri.org/IRepositoryAccess/GetEffectiveModelSettingsResponse")]
        System.Threading.Tasks.Task<List<TypedObjectData>> GetEffectiveModelSettingsAsync(ObjectId modelId);
    }
}
