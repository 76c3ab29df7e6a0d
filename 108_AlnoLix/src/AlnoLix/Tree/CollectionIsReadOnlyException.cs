using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Is thrown when an edit operation is performed inside a not-edit-able collection
  /// </summary>
  [Serializable]
  public class CollectionIsReadOnlyException : DWCoreException
  {
    /// <summary>
    /// create
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    public CollectionIsReadOnlyException(string type)
      : base(1409, Strings_Exceptions.Exp_Tree_CollectionIsReadOnlyException_Add, new Object[] { type })
    {
    }

    /// <summary>
    /// Checkout
    /// </summary>
    /// <param name="type">Type of the class affected</param>
    /// <param name="id">ID of the object</param>
    public CollectionIsReadOnlyException(string type, Guid id)
      : base(1409, Strings_Exceptions.Exp_Tree_CollectionIsReadOnlyException_Checkout, new Object[] { type, id })
    {
    }
  }
}
