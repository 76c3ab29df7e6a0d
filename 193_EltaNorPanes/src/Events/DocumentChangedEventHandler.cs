using System;

namespace EltaNor.Panes.Events
{
  /// <summary>
  /// Handler for Document Changed event
  /// </summary>
  public delegate void DocumentChangedEventHandler(Object sender, DocumentChangedEventArgs e);
}
