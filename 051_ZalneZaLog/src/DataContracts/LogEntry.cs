/*
 * Carries one log record as a serializable data contract: callers either fill it through the full
 * constructor or let a serializer create it empty and set each property, and the validation
 * attributes on ApplicationId and Message are checked only when a DataAnnotations validator is run
 * over the instance.
 */
#region Using Directives

using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

#endregion

namespace ZalneZa.Log.DataContracts
{
    /// <summary>
    /// Because the class is a DataContract, only members marked DataMember are serialized.
    /// </summary>
    [DataContract, Serializable, DebuggerDisplay("Id = {Id}, Message = {Message}")]
    public class LogEntry
    {
        /// <summary>
        /// Needed so serializers and object initializers can create an instance before setting its
        /// properties.
        /// </summary>
        public LogEntry() { }

        /// <summary>
        /// Copies each argument straight to its property with no checks, so invalid values surface
        /// only on later validation; entryId becomes Id.
        /// </summary>
        public LogEntry(int entryId, ObjectId applicationId, SessionId sessionId, Tenant tenant, int processId, string component, LogLevel level, ObjectId instanceId, string componentId, string userId, EntryType entryType, int eventType, DateTime addedDate, string message)
        {
            this.SessionId = sessionId;
            this.InstanceId = instanceId;

            this.Tenant = tenant;
            this.Level = level;
            this.ComponentId = componentId;
            this.Component = component;
            this.UserId = userId;
            this.EntryType = entryType;
            this.EventType = eventType;

            this.Message = message;
            this.ApplicationId = applicationId;
            this.ProcessId = processId;
            this.AddedDate = addedDate;
            this.Id = entryId;
        }

        [DataMember, ObjectId(Required = true)]
        public ObjectId ApplicationId { get; set; }

        [DataMember]
        public SessionId SessionId { get; set; }

        [DataMember]
        public ObjectId InstanceId { get; set; }

        [DataMember]
        public Tenant Tenant { get; set; }

        [DataMember]
        public LogLevel Level { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string ComponentId { get; set; }

        [DataMember]
        public int ProcessId { get; set; }

        [DataMember]
        public string Component { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public EntryType EntryType { get; set; }

        [DataMember]
        public int EventType { get; set; }

        /// <summary>
        /// StringLength treats null as valid, so a null Message passes while an empty string fails
        /// with this error.
        /// </summary>
        [DataMember, StringLength(int.MaxValue, MinimumLength = 1, ErrorMessage = "Message for log entry must be specified.")]
        public string Message { get; set; }

        [DataMember]
        public DateTime AddedDate { get; set; }
    }
}
