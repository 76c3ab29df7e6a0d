using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when an update cannot be finished because a deleted member/history is references by another one
  /// which is about to be saved.
  /// </summary>
  [Serializable]
  public class DeletedMemberStillReferencedException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class with the deleted member/history</param>
    /// <param name="id">ID of the deleted member/history</param>
    public DeletedMemberStillReferencedException(string type, Guid id)
      : base(1402, Strings_Exceptions.Exp_Tree_DeletedMemberStillReferencedException, new Object[] { type, id })
    {
    }

  }
}
