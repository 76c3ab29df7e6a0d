using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a member/history cannot be cleared when processing Area.Clear().
  /// </summary>
  [Serializable]
  public class MethodClearCannotBeProcessedException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    public MethodClearCannotBeProcessedException()
      : base(1417, Strings_Exceptions.Exp_Tree_MethodClearCannotBeProcessedException)
    {
    }

  }
}
