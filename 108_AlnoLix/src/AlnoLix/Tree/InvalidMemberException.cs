using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history is tried to be used which is not considered valid by its
  /// inner code's validation mechanism.
  /// </summary>
  [Serializable]
  public class InvalidMemberException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the member/history affected</param>
    public InvalidMemberException(string type, Guid id)
      : base(1416, Strings_Exceptions.Exp_Tree_InvalidMemberException, new Object[] { type, id })
    {
    }

  }
}
