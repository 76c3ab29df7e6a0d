using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history property has an empty value but must have a content when validating.
  /// </summary>
  [Serializable]
  public class EmptyMemberPropertyException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class/history affected.</param>
    /// <param name="id">ID of the member/history affected.</param>
    /// <param name="property">Name of the property which has the missing content.</param>
    public EmptyMemberPropertyException(string type, Guid id, string property)
      : base(1415, Strings_Exceptions.Exp_Tree_EmptyMemberPropertyException, new Object[] { type, id, property })
    {
    }

  }
}
