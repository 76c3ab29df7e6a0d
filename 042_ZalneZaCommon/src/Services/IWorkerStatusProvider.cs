/*
 * Infrastructure contract that adds GetMetrics, returning a map from Guid to int.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace ZalneZa.Common.Services
{
  [ServiceContract]
  public interface IWorkerStatusProvider : IInfrastructureContract
  {
    /// <summary>
    /// Clients match on these fixed Action and ReplyAction names, so changing them breaks existing
    /// callers.
    /// </summary>
    [OperationContract(
      Action = "http://tempuri.org/WorkerStatusProvider/GetMetrics",
      ReplyAction = "http://tempuri.org/WorkerStatusProvider/GetMetricsResponse")]
    Dictionary<Guid, int> GetMetrics();
  }
}
