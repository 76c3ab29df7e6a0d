using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member or history which should be accssible does alreay exist anymore or
  /// is not accessible for technical reasons (like server is not available anymore).
  /// </summary>
  [Serializable]
  public class MemberDoesNotExistOrIsNotAccessibleException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the affected member/history</param>
    public MemberDoesNotExistOrIsNotAccessibleException(string type, Guid id)
      : base(1401, Strings_Exceptions.Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException, new Object[] { type, id })
    {
    }

    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="name">Name of the affected member/history</param>
    public MemberDoesNotExistOrIsNotAccessibleException(string type, string name)
      : base(1401, Strings_Exceptions.Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException, new Object[] { type, name })
    {
    }

  }
}
