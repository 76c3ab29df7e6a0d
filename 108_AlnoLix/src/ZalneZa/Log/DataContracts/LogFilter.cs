using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Log.Service.Contracts;

namespace ZalneZa.Log.DataContracts
{
	/// <summary>
	/// A filter describes which entries to select. The list-valued members hold sets of accepted
	/// values, and EventType holds ranges.
	/// </summary>
	[DataContract]
	public class LogFilter
	{
		#region construction

        /// <summary>
        /// As in LogEntry, nothing is validated or copied. The lists are stored by reference, so a
        /// caller that keeps a list and changes it later also changes the filter.
        /// </summary>
        public LogFilter(
            ObjectId filterId, 
            List<Tenant> tenantId,
            List<ObjectId> applicationId, List<ObjectId> instanceId, List<string> userId, ComponentList component,
            LogLevel level, EntryType entryType, List<EventType> eventType, bool isActive, string name, string description,
            DateTime lifeTime, DateTime addedDate, string addedBy)
        {
            InstanceId = instanceId;
            ApplicationId = applicationId;
            TenantId = tenantId;
            Level = level;
            Component = component;
            UserId = userId;
            EntryType = entryType;
            // Each EventType in this list carries From and To bounds, in contrast to the single
            // int on LogEntry.
            EventType = eventType;
            IsActive = isActive;
            Name = name;
            Description = description;
            // LifeTime is a point in time, not a duration. According to its documentation, the
            // filter counts as inactive once this time is reached.
            LifeTime = lifeTime;
            FilterId = filterId;
            AddedDate = addedDate;
            AddedBy = addedBy;
        }

		#endregion

        #region properties
        /// <summary>
        /// Gets the instance id.
        /// </summary>
        [DataMember]
        public List<ObjectId> InstanceId { get; private set; }

        /// <summary>
        /// Gets the filter id.
        /// </summary>
        [DataMember]
        public ObjectId FilterId { get; private set; }

        /// <summary>
        /// Gets the application id.
        /// </summary>
        [DataMember]
        public List<ObjectId> ApplicationId { get; private set; }

        /// <summary>
        /// Gets the tenants.
        /// </summary>
        [DataMember]
        public List<Tenant> TenantId { get; private set; }

        /// <summary>
        /// Gets the log level.
        /// </summary>
        [DataMember]
        public LogLevel Level { get; private set; }

        /// <summary>
        /// Gets the component.
        /// </summary>
        [DataMember]
        public ComponentList Component { get; private set; }

        /// <summary>
        /// Gets the user id.
        /// </summary>
        [DataMember]
        public List<string> UserId { get; private set; }

        /// <summary>
        /// Gets the entry type.
        /// </summary>
        [DataMember]
        public EntryType EntryType { get; private set; }

        /// <summary>
        /// Gets the event type.  This may correspond to tracing hierarchies in the log.
        /// </summary>
        [DataMember]
        public List<EventType> EventType { get; private set; }

        /// <summary>
        /// Gets the filter name.
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// Gets the filter description.
        /// </summary>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Gets the filter life time.  If a filter's life
        /// time is reached, it will be considered inactive.
        /// </summary>
        [DataMember]
        public DateTime LifeTime { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the filter is active.  This is only
        /// important if the filter is a static filter.
        /// </summary>
        [DataMember]
        public bool IsActive { get; private set; }

        /// <summary>
        /// Gets the item added date.
        /// </summary>
        [DataMember]
        public DateTime AddedDate { get; private set; }

        /// <summary>
        /// Gets the added by.
        /// </summary>
        [DataMember]
        public string AddedBy { get; private set; }
        #endregion
	}
}
