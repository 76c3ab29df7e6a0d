#region Using directives


#endregion

namespace QuaneRaControls
{
  /// <summary>
  /// A handler sets CancelAction to stop the action; it defaults to false, which lets the action go
  /// ahead.
  /// </summary>
  public sealed class ListControlBoxCancelEventArgs : ListControlBoxEventArgs
  {
    internal ListControlBoxCancelEventArgs(int columnId)
      : base(columnId)
    {
    }

    /// <summary>
    /// This property indicates whether the requested action should be cancelled. The event listener can set it to 
    /// cancel the action. If the event listener doesn't changed its default it is assumed the action must proceed.
    /// </summary>
    public bool CancelAction 
    { 
      get { return _cancel; } 
      set { _cancel = value; } 
    }

    private bool _cancel;
  }
}
