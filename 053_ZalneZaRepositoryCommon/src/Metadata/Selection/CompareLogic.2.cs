using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Selection
{
  /// <summary>
  /// Types of Filter query. Enumeration of the comparison operators used in a search where statement.
  /// </summary>
  [DataContract]
  public enum CompareLogic
  {
    /// <summary>
    /// Less types of query ( "<" )
    /// </summary>
    [EnumMember]
    Less,
    /// <summary>
    /// Less or equal types of query ( "<=" )
    /// </summary>
    [EnumMember]
    LessOrEqual,
    /// <summary>
    /// Equal types of query ( "=" )
    /// </summary>
    [EnumMember]
    Equal,
    /// <summary>
    /// Greater or equal types of query ( ">=" )
    /// </summary>
    [EnumMember]
    GreaterOrEqual,
    /// <summary>
    /// Greater types of query ( ">" )
    /// </summary>
    [EnumMember]
    Greater,
    /// <summary>
    /// Not equal types of query ( "!=" )
    /// </summary>
    [EnumMember]
    NotEqual,
    /// <summary>
    /// Like types of query ( "LIKE" )
    /// </summary>
    [EnumMember]
    Like,
    /// <summary>
    /// Not Like types of query ( "NOT LIKE" )
    /// </summary>
    [EnumMember]
    NotLike
  }
}
