namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Defines the method definition of an event handler for the ProcessAfter event.
  /// </summary>
  public delegate void ProcessAfterEventHandler(object sender, ProcessAfterEventArgs e);

  /// <summary>
  /// Defines the method definition of an event handler for the ProcessBefore event.
  /// </summary>
  public delegate void ProcessBeforeEventHandler(object sender, ProcessBeforeEventArgs e);

  /// <summary>
  /// Defines the method definition of an event handler for the ProcessProgress event.
  /// </summary>
  public delegate void ProcessProgressEventHandler(object sender, ProcessProgressEventArgs e);
}
