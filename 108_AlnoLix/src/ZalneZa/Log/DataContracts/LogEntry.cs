using System;
using System.Runtime.Serialization;
using ZalneZa.Common;

namespace ZalneZa.Log.DataContracts
{
	/// <summary>
	/// An instance of a log entry describes all of the information
	/// for a particular log entry.
	/// </summary>
	/// <remarks>This class has specific knowledge of sessions and tenants.</remarks>
	[Serializable]
	[DataContract]
	public class LogEntry
	{
		#region construction
		/// <summary>
		/// Creates a new log entry.
		/// </summary>
		/// <param name="entryId">The entry id.</param>
		/// <param name="applicationId">The application id.</param>
		/// <param name="sessionId">The session id.</param>
		/// <param name="tenant">The tenant.</param>
		/// <param name="processId">The process id.</param>
		/// <param name="component">The component.</param>
		/// <param name="level">The log level.</param>
		/// <param name="instanceId">The instance id.</param>
		/// <param name="componentId">The component id.</param>
		/// <param name="userId">The user id.</param>
		/// <param name="entryType">The entry type.</param>
		/// <param name="eventType">The event type.</param>
		/// <param name="addedDate">The added date.</param>
		/// <param name="message">The message.</param>
		public LogEntry(
				int entryId, ObjectId applicationId, SessionId sessionId, Tenant tenant,
				int processId, string component, LogLevel level,
				ObjectId instanceId, int componentId, string userId, EntryType entryType,
				int eventType, DateTime addedDate,
				string message)
		{
			// The constructor copies every argument as given and validates nothing. Null ids, an
			// empty message or a default date all pass through into the serialized entry.
			SessionId = sessionId;
			// The setters are private, so an entry cannot be changed after construction except by
			// deserialization. DataContract serialization sets [DataMember] properties directly,
			// even when their setters are private.
			InstanceId = instanceId;
			Tenant = tenant;
			Level = level;
			ComponentId = componentId;
			Component = component;
			UserId = userId;
			EntryType = entryType;
			// EventType is a plain int here, while LogFilter matches event types against From and
			// To ranges.
			EventType = eventType;
			Message = message;
			ApplicationId = applicationId;
			ProcessId = processId;
			AddedDate = addedDate;
			// EntryId is taken from the caller and never generated, so uniqueness depends on
			// whoever builds the entry.
			EntryId = entryId;
		}

		#endregion
		#region properties

		/// <summary>
		/// Gets the application id.
		/// </summary>
		[DataMember]
		public ObjectId ApplicationId { get; private set; }

		/// <summary>
		/// Gets the session id.
		/// </summary>
		[DataMember]
		public SessionId SessionId { get; private set; }

		/// <summary>
		/// Gets the instance id.
		/// </summary>
		[DataMember]
		public ObjectId InstanceId { get; private set; }

		/// <summary>
		/// Gets the tenant.
		/// </summary>
		[DataMember]
		public Tenant Tenant { get; private set; }

		/// <summary>
		/// Gets the log level.
		/// </summary>
		[DataMember]
		public LogLevel Level { get; private set; }

		/// <summary>
		/// Gets the entry id.
		/// </summary>
		[DataMember]
		public int EntryId { get; private set; }

		/// <summary>
		/// Gets the component id.
		/// </summary>
		[DataMember]
		public int ComponentId { get; private set; }

		/// <summary>
		/// Gets the process id.
		/// </summary>
		[DataMember]
		public int ProcessId { get; private set; }

		/// <summary>
		/// Gets the component name.
		/// </summary>
		[DataMember]
		public string Component { get; private set; }

		/// <summary>
		/// Gets the user id.
		/// </summary>
		[DataMember]
		public string UserId { get; private set; }

		/// <summary>
		/// Gets the entry type.
		/// </summary>
		[DataMember]
		public EntryType EntryType { get; private set; }

		/// <summary>
		/// Gets the event type.  This is a unique number which is a bit
		/// more meaningful for searching than the entry type.
		/// </summary>
		[DataMember]
		public int EventType { get; private set; }

		/// <summary>
		/// Gets the message.
		/// </summary>
		[DataMember]
		public string Message { get; private set; }

		/// <summary>
		/// Gets the item added date.
		/// </summary>
		[DataMember]
		public DateTime AddedDate { get; private set; }
		#endregion
	}
}
