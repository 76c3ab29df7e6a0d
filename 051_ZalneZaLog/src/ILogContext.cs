using ZalneZa.Common;
using System;

namespace ZalneZa.Log
{
	/// <summary>
	/// defines an context needed by <see cref="Log"/>-methods to log to the correct repository
	/// </summary>
    public interface ILogContext
    {
        /// <summary>
        /// gets the innerview-application which is logging
        /// </summary>
        ObjectId ApplicationId { get; }

        /// <summary>
        /// gets the id of the instance where the logging happens
        /// </summary>
        ObjectId InstanceId { get; }

        /// <summary>
        /// gets the id of the session which logs
        /// </summary>
        SessionId SessionId { 
		// The session is the only part of this context that no ILogFilter property selects on.
		// Filters match on application, instance, tenant and user, so entries from different
		// sessions of one user pass or fail the same filters. Changing how sessions are identified
		// does not change which entries are stored.
		get; }

        /// <summary>
        /// gets the tenant under which the logging happens
        /// </summary>
        Tenant Tenant { get; }

        /// <summary>
        /// gets the name of the user which is currently doing something which logs
        /// </summary>
        string User { get; }

        /// <summary>
        /// gets the size of the queue used for collecting LogEntries before they are really written to the DB
        /// </summary>
        /// <remarks>
        /// If the queue is full (as much entries in it as defined by <see cref="QueueSize"/>), the next entry added will flush
        /// the log and refill it with the new entry.
        /// </remarks>
        int QueueSize { get; }
    }
}
