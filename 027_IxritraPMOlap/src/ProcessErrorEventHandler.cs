namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Defines the method definition of an event handler for the ProcessError event.
  /// </summary>
  public delegate void ProcessErrorEventHandler(object sender, ProcessErrorEventArgs e);
}
