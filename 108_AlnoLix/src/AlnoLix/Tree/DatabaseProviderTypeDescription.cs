using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    /// <summary>
    /// The type of database plattform.
    /// </summary>
    public sealed class DatabaseProviderTypeDescription
    {
        /// <summary>
        /// Makes it possible to create specific plattform descriptions.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="caption"></param>
        /// <param name="description"></param>
        private DatabaseProviderTypeDescription(String name, String caption, String description)
        {
            this.Name = name;
            this.Caption = caption;
            this.Description = description;
        }

        /// <summary>
        /// Provides the name of the plattform.
        /// </summary>
        public String Name { get; private set; }

        /// <summary>
        /// Provides the caption.
        /// </summary>
        public String Caption { get; private set; }

        /// <summary>
        /// Provides the description.
        /// </summary>
        public String Description { get; private set; }

        /// <summary>
        /// Returns the name as it is identified.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("DatabaseProviderType: {0}", this.Name);
        }

        /// <summary>
        /// These instances are the only ones that can exist, because the constructor is private, so
        /// they can be compared by reference.
        /// </summary>
        public static readonly DatabaseProviderTypeDescription SQLServer = new DatabaseProviderTypeDescription(
            name: "SQLServer", 
            caption: "SQL Server", 
            description: "Microsoft SQL Server");

        public static readonly DatabaseProviderTypeDescription Oracle = new DatabaseProviderTypeDescription(
            name: "Oracle", 
            caption: "Oracle", 
            description: "Oracle Database Server");

        public static readonly DatabaseProviderTypeDescription DB2 = new DatabaseProviderTypeDescription(
            name: "DB2", 
            caption: "IBM DB2", 
            description: "IBM DB2 Universal Database");

        public static readonly DatabaseProviderTypeDescription OpenEdge = new DatabaseProviderTypeDescription(
            name: "OpenEdge",
            caption: "Progress OpenEdge",
            description: "Progress OpenEdge Advanced Business Language");

        /// <summary>
        /// Creates an enumeration of all known database plattform descriptions.
        /// </summary>
        public static readonly IEnumerable<DatabaseProviderTypeDescription> All = new[] { SQLServer, Oracle, DB2, OpenEdge };
    }
}
