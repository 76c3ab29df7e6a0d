/*
 * WCF error handler that turns exceptions thrown by service operations into SOAP faults whose
 * detail carries the exception object itself. ProvideFault builds the fault message, and
 * HandleError tells the dispatcher whether the error counts as handled. FaultExceptions pass
 * through both methods untouched. IsSerializable decides whether the original exception can travel
 * or must be replaced.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Xml.Serialization;

namespace ZalneZa.Common.Services
{
	internal class ExceptionMarshallingErrorHandler : IErrorHandler
	{
		#region Implementation of IErrorHandler

		/// <summary>
		/// Enables error-related processing and returns a value that indicates whether the dispatcher aborts the session and the instance context in certain cases.
		/// </summary>
		/// <returns>
		/// true if  should not abort the session (if there is one) and instance context if the instance context is not <see cref="F:System.ServiceModel.InstanceContextMode.Single"/>; otherwise, false. The default is false.
		/// </returns>
		/// <param name="error">The exception thrown during processing.</param>
		public bool HandleError(Exception error)
		{
			// Returning true marks every other exception as handled, so the dispatcher does not
			// abort the session or instance context.
			if (error is FaultException)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Enables the creation of a custom <see cref="T:System.ServiceModel.FaultException`1"/> that is returned from an exception in the course of a service method.
		/// </summary>
		/// <param name="error">The <see cref="T:System.Exception"/> object thrown in the course of the service operation.</param>
		/// <param name="version">The SOAP version of the message.</param>
		/// <param name="fault">The <see cref="T:System.ServiceModel.Channels.Message"/> object that is returned to the client, or service, in the duplex case.</param>
		public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
		{
			if (!(error is FaultException))
			{
				if (!IsSerializable(error))
				{
					// An exception that fails the check is replaced by a CannotSerializeException
					// built from its type name and message, so the fault detail can still be
					// serialized.
					error = new Exceptions.CannotSerializeException(this.GetType(), error.GetType().ToString(), error.Message);
				}

				var fc = new FaultCode("Sender", new FaultCode(error.GetType().ToString()));
				// NetDataContractSerializer writes CLR type information with the detail. The fault
				// code is "Sender", with the exception's full type name as the subcode.
				var faultMessage = MessageFault.CreateFault(fc, new FaultReason(error.Message), error, new NetDataContractSerializer());
				fault = Message.CreateMessage(version, faultMessage, null);
			}
		}

		public bool IsSerializable(object obj)
		{
			var type = obj.GetType();
			// Inspects only the exception's own type: the DataContract attribute, [Serializable],
			// or IXmlSerializable.
			return Attribute.IsDefined(type, typeof(DataContractAttribute)) || type.IsSerializable || obj is IXmlSerializable;
		}

		#endregion
	}
}
