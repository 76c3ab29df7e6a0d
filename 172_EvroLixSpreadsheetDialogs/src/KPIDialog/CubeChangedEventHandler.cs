/*
 * Declares the handler signature for events carrying CubeChangedEventArgs.
 */
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.SpreadsheetDialogs.KPIDialog
{
  public delegate void CubeChangedEventHandler(object sender, CubeChangedEventArgs e);
}
