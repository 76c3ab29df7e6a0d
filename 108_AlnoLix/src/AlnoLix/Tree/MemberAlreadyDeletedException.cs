using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history is tried to be deleted which has already been deleted before.
  /// </summary>
  [Serializable]
  public class MemberAlreadyDeletedException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the member/history affected</param>
    public MemberAlreadyDeletedException(string type, Guid id)
      : base(1405, Strings_Exceptions.Exp_Tree_MemberAlreadyDeletedException, new Object[] { type, id })
    {
    }

  }
}
