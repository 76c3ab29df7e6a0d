/*
 * Lists the kinds of business database, exchanged by name through data contract serialization.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database
{
  [DataContract]
  public enum BusinessDatabaseType
  {
    [EnumMember]
    Unknown = -1,
    [EnumMember]
    AnalysisServices,
    [EnumMember]
    Alea,
    [EnumMember]
    Sap,
    [EnumMember]
    TmOne,
    [EnumMember]
    Cpm,
    [EnumMember]
    Relational,
    [EnumMember]
    DataLink
  }
}
