using System;

namespace EltaNor.Panes.Events
{
  /// <summary>
  /// Typy objektů v panelech
  /// </summary>
  /// <remarks>
  /// Wanted for the control which display property of objects from any panel, the Type is enough.
  ///	
  ///		Used in <see cref="PaneObject{TDocument,TCommand}">
  ///			PaneObjectType.
  /// </remarks>
  public enum PaneObjectType
  {
    /// <summary>
    /// Object: pool, ListEditor
    /// </summary>
    GlobalList,

    /// <summary>
    /// Object: StringHierarchy, StringHierarchyEditor
    /// </summary>
    StringHierarchy,

    /// <summary>
    /// Values are implicit, so insert new ones only at the end to keep stored numbers stable.
    /// </summary>
    DatabaseAlias,
  }
}
