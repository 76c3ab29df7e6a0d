#region Using directives

using System;

#endregion

namespace QuaneRaControls
{
  /// <summary>
  /// Class used as event argument for the events fired by the <see cref="QuaneRaControls.ListDocBox"/> component.
  /// </summary>
  public class ListControlBoxEventArgs : EventArgs
  {
    /// <summary>
    /// -1 means the event is tied to no column.
    /// </summary>
    private readonly int columnId = -1;

    internal ListControlBoxEventArgs(int columnId)
    {
      this.columnId = columnId;
    }

    #region Public properties

    /// <summary>
    /// This event is associated to the processing of a particular treeview column. This property returns this treeview 
    /// column ID; that of a <see cref="QuaneRaControls.ColumnNode"/> item. Returns -1 when the event is not associated 
    /// to any column.
    /// </summary>
    public int  CurrentColumnID 
    { 
      get { return columnId; } 
    }

    #endregion
  }
}
