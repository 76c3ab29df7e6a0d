using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalneZa.Common.Annotations;




namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Specifies the database server types supported by the system.
    /// </summary>
    [Dictionary("DatabaseServerType")]
    [DataContract]
    public enum ProviderType
    {
        /// <summary>
        /// Microsoft SQL Server
        /// </summary>
        [Description("MS SQL", "DatabaseProviderType"), CaptionItem, EnumMember] SqlServer = 1,

        /// <summary>
        /// Oracle Database Server
        /// </summary>
        [Description("Oracle", "DatabaseProviderType"), CaptionItem, EnumMember] Oracle,

        /// <summary>
        /// PostgreSQL Server
        /// </summary>
        [Description("PostgreSQL", "DatabaseProviderType"), CaptionItem, EnumMember] PostgreSql
    }


    /// <summary>
    /// Extensions methods for the <see cref="ProviderType"/> enumaration.
    /// </summary>
    public static class ProviderTypeExtender
    {
        /// <summary>
        /// Gets the short name for the provider.
        /// </summary>
        /// <param name="type">The type of the provider.</param>
        /// <returns>The short name of the provider.</returns>
        /// <example>
        /// var name = ProviderType.SqlServer.Name();
        /// 
        /// The value of the name variable will be MS SQL
        /// </example>
        public static string Name(this ProviderType type)
        {
            // The strings here must match the Description attributes on the enum values; values
            // outside the enum fall through to null rather than throwing.
            switch (type)
            {
                case ProviderType.SqlServer:
                    return "MS SQL";
                case ProviderType.Oracle:
                    return "Oracle";
                case ProviderType.PostgreSql:
                    return "PostgreSQL";
                // Any value without a case, including an undefined cast such as 0, yields null.
                default:
                    return null;
            }
        }


        /// <summary>
        /// Gets the caption for the provider.
        /// </summary>
        /// <param name="type">The type of the provider.</param>
        /// <returns>The caption of the provider.</returns>
        /// <example>
        /// var name = ProviderType.SqlServer.Caption();
        /// 
        /// The value of the name variable will be Microsoft SQL Server
        /// </example>
        public static string Caption(this ProviderType type)
        {
            // Captions are kept only in this switch, not in attributes, so a new provider needs a
            // case here or callers receive null.
            switch (type)
            {
                case ProviderType.SqlServer:
                    return "Microsoft SQL Server";
                case ProviderType.Oracle:
                    return "Oracle Database Server";
                case ProviderType.PostgreSql:
                    return "PostgreSQL Server";
                default:
                    return null;
            }
        }
    }
}
