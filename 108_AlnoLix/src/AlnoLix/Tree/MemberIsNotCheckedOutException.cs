using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history is tried to be saved to the database which is not checked out before.
  /// </summary>
  [Serializable]
  public class MemberIsNotCheckedOutException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the member/history affected</param>
    public MemberIsNotCheckedOutException(string type, Guid id)
      : base(1403, Strings_Exceptions.Exp_Tree_MemberIsNotCheckedOutException, new Object[] { type, id })
    {
    }

  }
}
