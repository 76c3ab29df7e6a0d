using System;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history property is not consistent to the database.
  /// </summary>
  [Serializable]
  public class InconsistentMemberPropertyException : DWCoreException
  {
    /// <summary>
    /// Specifies the member's property which is tested.
    /// </summary>
    public enum Property
    {
      /// <summary>
      /// The member's ID.
      /// </summary>
      ID,
      /// <summary>
      /// The member's Root-ID.
      /// </summary>
      Root,
      /// <summary>
      /// The member's Name.
      /// </summary>
      Name,
      /// <summary>
      /// The type of the member represented in source code.
      /// </summary>
      Type
    }

    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="property">The member's property causes the exception.</param>
    /// <param name="type">The class of the member/history concerned [source code name].</param>
    /// <param name="idExpected">The Expected ID of the member/history.</param>
    /// <param name="id">The ID found inside the member/history.</param>
    public InconsistentMemberPropertyException(Property property, string type, Guid idExpected, Guid id)
      : base(1404, GetMessage(property), new Object[] { type, idExpected, id })
    {
    }

    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="property">The member's property causes the exception.</param>
    /// <param name="databaseObjectType">The type of the database object (table, view, stored procedure...)</param>
    /// <param name="typesExpected">The types of the member/history expected by the member/history's methods.</param>
    /// <param name="typeUsed">The type found inside the member/history.</param>
    public InconsistentMemberPropertyException(Property property, string databaseObjectType, IEnumerable<string> typesExpected, string typeUsed)
      : base(
        GetMessage(property),
        new Object[] 
        { 
          databaseObjectType, 
          typesExpected.Aggregate((f, p) => f +", " + p), 
          typeUsed
        })
    {
    }

    /// <summary>
    /// Selects the message template for the inconsistent property; each template is filled with the
    /// arguments the matching constructor passes.
    /// </summary>
    private static string GetMessage(Property property)
    {
      switch(property)
      {
        case Property.ID:
          return Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_ID;
        case Property.Root:
          return Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Root;
        case Property.Name:
          return Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Name;
        case Property.Type:
          return Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Type;
        default:
          // Returned only for a value outside the enum, for example an integer cast to Property.
          return "<wrong property>";
      }
    }
  }
}
