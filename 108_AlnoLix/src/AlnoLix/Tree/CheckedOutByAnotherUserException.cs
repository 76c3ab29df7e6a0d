using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member or history is checked-out but another user than the current one.
  /// </summary>
  [Serializable]
  public class CheckedOutByAnotherUserException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the member/history affected</param>
    /// <param name="user">User who has checked out the member/history</param>
    public CheckedOutByAnotherUserException(string type, Guid id, string user)
      : base(1400, Strings_Exceptions.Exp_Tree_CheckedOutByAnotherUserException, new Object[] { type, id, user })
    {
    }

  }
}
