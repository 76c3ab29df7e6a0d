using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ZalneZa.Common.Services
{
  /// <summary>
  /// Client half of the exception marshalling (the server half is ExceptionMarshallingErrorHandler):
  /// a fault whose detail carries the service's exception rethrows that exception on the client.
  /// </summary>
  internal class ExceptionMarshallingMessageInspector : IClientMessageInspector
  {
    public object BeforeSendRequest(ref Message request, IClientChannel channel)
    {
      return null;
    }

    public void AfterReceiveReply(ref Message reply, object correlationState)
    {
      if (!reply.IsFault)
      {
        return;
      }

      // The reply is read through a copy, so a fault without an exception goes on unchanged.
      MessageBuffer buffer = reply.CreateBufferedCopy(int.MaxValue);
      reply = buffer.CreateMessage();

      MessageFault fault = MessageFault.CreateFault(buffer.CreateMessage(), int.MaxValue);
      if (fault.HasDetail)
      {
        Exception exception = fault.GetDetail<object>(new NetDataContractSerializer()) as Exception;
        if (exception != null)
        {
          throw exception;
        }
      }
    }
  }
}
