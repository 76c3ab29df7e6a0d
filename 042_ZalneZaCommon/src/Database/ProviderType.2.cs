/*
 * Database engine a connection targets; builders report it through their ProviderType property.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database
{
    [DataContract]
    public enum ProviderType
    {
        [EnumMember]
        SqlServer,
        [EnumMember]
        Oracle,
        [EnumMember]
        PostgreSql
    }
}
