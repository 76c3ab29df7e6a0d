using System;
using System.Linq;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
  /// <summary>
  /// Event Handler for any changed event from chart editor
  /// </summary>
  /// <param name="sender">Object originating this event</param>
  /// <param name="e">FillTypeEventArgs</param>
  public delegate void ChangedEventHandler(object sender, FillTypeEventArgs e);

  /// <summary>
  /// Event Handler for any gradient type changed event from background gradient control
  /// </summary>
  /// <param name="e">e</param>
  /// <param name="sender">sender</param>
  public delegate void GradientTypeChangedEventHandler(object sender, PainterEventArgs e);

  /// <summary>
  /// Event Handler for selection changed event from ChartPointsPanel
  /// </summary>
  /// <param name="sender">Object originating this event</param>
  /// <param name="e">PainterEventArgs</param>
  public delegate void SelectionChangedEventHandler(object sender, PainterEventArgs e);

  /// <summary>
  /// Event Handler for order color positions events from ChartPointsPanel
  /// </summary>
  /// <param name="e">e</param>
  /// <param name="sender">sender</param>
  public delegate void OrderPositionChangedEventHandler(object sender, PaintersEventArgs e);
  
}
