/*
 * Extends the application contract and requires a session. KeepAlive is one-way, so the caller
 * gets no reply.
 */
using System.ServiceModel;

namespace ZalneZa.Common.Services
{
  [ServiceContract(SessionMode = SessionMode.Required)]
  public interface IApplicationStateFullContract: IApplicationContract
  {
    [OperationContract(IsOneWay = true)]
    void KeepAlive();

    [OperationContract]
    void WarmUpTransmissionWindow();
  }
}
