using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when a class factory is tried to be registered that has already been set.
  /// </summary>
  [Serializable]
  public class ClassFactoryAlreadySetException : DWCoreException
  {
    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    /// <param name="factory">Factory that is already has been set.</param>
    public ClassFactoryAlreadySetException(object factory)
      : base(1411, Strings_Exceptions.Exp_Tree_ClassFactoryAlreadySetException, new Object[] { factory.GetType().FullName })
    {
    }
  }
}
