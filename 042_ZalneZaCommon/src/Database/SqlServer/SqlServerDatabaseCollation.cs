/*
 * Three collation choices for a SQL Server database: server default, case-sensitive or
 * case-insensitive.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Dynamic;
using System.Runtime.Serialization;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Utils;


namespace ZalneZa.Common.Database.SqlServer
{
    /// <summary>
    /// Each value carries EnumMember with no explicit Value, so data contract serialization writes
    /// the member name, and renaming a member changes the serialized form.
    /// </summary>
    [DataContract]
    public enum SqlServerDatabaseCollation
    {
        /// <summary>
        /// Server Default
        /// </summary>
        [EnumMember] ServerDefault = 0,

        /// <summary>
        /// Case-Sensitive
        /// </summary>
        [EnumMember] CaseSensitive = 1,

        /// <summary>
        /// Case-Insensitive
        /// </summary>
        [EnumMember] CaseInsensitive = 2
    }
}
