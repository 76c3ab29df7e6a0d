using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Selection
{
  /// <summary>
  /// Types of List Filter query. Enumeration of the comparison operators used in a search where statement.
  /// </summary>
  [DataContract]
  public enum ListCompareLogic
  {
    /// <summary>
    /// In types of query ( "in" )
    /// </summary>
    [EnumMember]
    In,
    /// <summary>
    /// Not in types of query ( "not in" )
    /// </summary>
    [EnumMember]
    NotIn
  }
}
