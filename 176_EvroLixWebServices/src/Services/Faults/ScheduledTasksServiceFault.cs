using System;
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace EvroLix.WebServices.Services.Faults
{
	/// <summary>
	/// Represents a serializable fault that can be handled by a
	/// Scheduled Tasks service that utilizes these fault classes
	/// </summary>
	[DataContract]
	public abstract class ScheduledTasksServiceFault
	{
		/// <summary>
		/// Initializes a new instance of the ScheduledTasksServiceFault
		/// </summary>
		protected ScheduledTasksServiceFault()
		{
			// Faults go back with HTTP 200 so the client reads the fault body as a normal
			// response; this needs a current WebOperationContext and throws without one.
			WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.OK;

			// Message is never null for callers, even when a derived class sets nothing.
			Message = string.Empty;
		}

		/// <summary>
		/// Gets the message of the fault back to the caller
		/// </summary>
		[DataMember]
		public virtual string Message { get; protected set; }
	}

	/// <summary>
	/// Represents a ScheduledTasksServiceFault that occurs as the result of an unhandled exception
	/// </summary>
	[DataContract]
	public sealed class UnhandledServiceFault : ScheduledTasksServiceFault
	{
		/// <summary>
		/// Writes the fault using the specified exception
		/// </summary>
		/// <param name="e">The exception that caused this fault</param>
		public UnhandledServiceFault(Exception e)
		{
			System.Diagnostics.Debug.Assert(e != null,
				"Programming Error: We don't handle any null exception situations.");
			// In release builds the assert is gone, so a null exception leaves Message empty
			// instead of failing.
			if (e != null)
				Message = e.Message;
		}
	}
}
