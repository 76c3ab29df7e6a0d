using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history is tried to be refreshed from the database although it
  /// is already in memory and has been changed.
  /// </summary>
  [Serializable]
  public class MemberAlreadyExistsException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the member/history affected</param>
    public MemberAlreadyExistsException(string type, Guid id)
      : base(1418, Strings_Exceptions.Exp_Tree_MemberAlreadyExistsException, new Object[] { type, id })
    {
    }

  }
}
