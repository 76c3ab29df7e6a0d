using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when an attempt is detected to replace an already used class factory.
  /// </summary>
  [Serializable]
  public class ClassFactoryAlreadyUsedException : DWCoreException
  {
    /// <summary>
    /// Create new instance
    /// </summary>
    /// <param name="factory">Factory object to replace</param>
    public ClassFactoryAlreadyUsedException(object factory)
      : base(1412, Strings_Exceptions.Exp_Tree_ClassFactoryAlreadyUsedException, new Object[] { factory.GetType().FullName })
    {
    }

  }
}
