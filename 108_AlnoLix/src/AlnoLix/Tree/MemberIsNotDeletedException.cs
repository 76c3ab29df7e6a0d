using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history is tried to be undeleted but is not marked as is deleted.
  /// </summary>
  [Serializable]
  public class MemberIsNotDeletedException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the member/history affected</param>
    public MemberIsNotDeletedException(string type, Guid id)
      : base(1406, Strings_Exceptions.Exp_Tree_MemberIsNotDeletedException, new Object[] { type, id })
    {
    }
  }
}
