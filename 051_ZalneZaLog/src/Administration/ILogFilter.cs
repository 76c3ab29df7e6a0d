using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Utils;


namespace ZalneZa.Log.Administration
{
    /// <summary>
    /// Defines the log filter container interface.
    /// </summary>
    /// <remarks>
    /// A <see cref="ILogFilter"/> defines on which basis log entries shall me written to the database. The log filter is used while adding log
    /// entries. Each log entry is checked against each active log filter to determine whether the entry shall be written to the database or
    /// skipped, before it even reaches the queue.
    /// </remarks>
    public interface ILogFilter: IStorableObject
    {
        /// <summary>
        /// Gets the log filter's id.
        /// </summary>
        /// <value>The <see cref="ObjectId"/> of the log filter.</value>
        ObjectId Id { get; }

        /// <summary>
        /// Gets or sets the name of the log filter.
        /// </summary>
        /// <value>The log filter name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the log filter.
        /// </summary>
        /// <value>The log filter description.</value>
        string Description { get; set; }
        
        /// <summary>
        /// Gets if the filter is an buildin-filter or not.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Buildin filters exact an single instance on each instance. If there is no buildin filter enabled for an certain
        /// combination of application/instance/tenant..., it will be created automatically when needed (i.e. when a log
        /// entry is matched against it). A buldin filter filters log entries based on the log level.
        /// </para>
        /// <para>
        /// Please consider that this filter will always match the entry from the {Instace/User/Tenant/Application filter}
        /// part of the definition, even if that filter is disabled.
        ///
        /// Also the usual rules apply: if more than one filter matches an entry, the one with the lowest log level will be applied.
        /// </para>
        /// </remarks>
        /// <value>True if the entry is an builtin filter, false if not.</value>
        bool IsBuiltin { get; }

        /// <summary>
        /// Gets the date when the log filter was added.
        /// </summary>
        /// <value>The date the log filter was added.</value>
        DateTime AddedDate { get; }

        /// <summary>
        /// Gets the name of the user that has added the log filter.
        /// </summary>
        /// <value>The user name.</value>
        string AddedBy { get; }

        /// <summary>
        /// Gets the date when the log filter was last changed.
        /// </summary>
        /// <value>The date of the last change.</value>
        DateTime ModifiedDate { get; }

        /// <summary>
        /// Gets or sets the expected life time of the log filter.
        /// </summary>
        /// <value>The log filter life time.</value>
        DateTime LifeTime { get; set; }

        /// <summary>
        /// Gets or sets whether the log filter is enabled or not.
        /// </summary>
        /// <remarks>Log filters that are disabled will be ignored when filtering log entries before they are written to the database.</remarks>
        /// <value>The state (true/false).</value>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the log level of the log filter.
        /// </summary>
        /// <value>The <see cref="LogLevel"/>.</value>
        /// <remarks>Only log entries with a log level equal or higher than this one will be written to the database.</remarks>
        LogLevel Level { get; set; }
        
        /// <summary>
        /// Gets or sets the entry type of the log filter.
        /// </summary>
        /// <value>The <see cref="EntryType" />.</value>
        /// <remarks>Only log entries matching this type will be written to the database.</remarks>
        EntryType EntryType { get; set; }
        
        /// <summary>
        /// Gets or sets the application of the log filter.
        /// </summary>
        /// <value>The application's descriptor instance.</value>
        /// <remarks>Only log entries of theis application will be written to the database.</remarks>
        ApplicationDescriptor Application { get; set; }

        /// <summary>
        /// Gets or sets a set of instances id.
        /// </summary>
        /// <value>A collection of unique object ids.</value>
        List<ObjectId> Instances { get; set; }

        /// <summary>
        /// Gets or sets a set of tenants.
        /// </summary>
        /// <value>A collection of tenant instances.</value>
        List<Tenant> Tenants { get; set; }

        /// <summary>
        /// Gets or sets a set of user names.
        /// </summary>
        /// <value>A collection of username.</value>
        List<string> Users { get; set; }

        /// <summary>
        /// Gets or sets an component lookup.
        /// </summary>
        /// <value>A component lookup.</value>
        /// <remarks>
        /// A component lookup is a structure used to lookup the origin of the log entry from the context. All component
        /// definitions are cached. For more information about component look-ups see the documentation for the Logservice.
        /// </remarks>
        ComponentLookup Component { get; set; }

        /// <summary>
        /// This is a list of component id strings, kept beside the Component lookup. Like
        /// Instances, Tenants and Users, it is a mutable List exposed through a setter, so a caller
        /// may either replace the whole list or change the returned instance in place. In both
        /// cases nothing reaches the database until Save is called. Only Add stores a filter
        /// immediately, and later changes to any property must be saved explicitly. After Remove,
        /// reading or assigning this property throws, just as for the other members. Code that
        /// keeps a filter across a Remove must not touch it afterwards.
        /// </summary>
        List<string> ComponentIds { get; set; }

        /// <summary>
        /// Gets or sets a set of log's eventsIds.
        /// </summary>
        /// <value>A set of EventIds.</value>
        Selection<int> EventTypes { get; set; }

        /// <summary>
        /// Removes this log filter.
        /// </summary>
        /// <remarks>After removing the log filter it will become invalid - reading or writing properties of an invalid log filter will throw exceptions.</remarks>
        void Remove();
    }
}
