/*
 * Lets the sparkline wizard convert between cell references and their text, and fetch a
 * DataspaceFillInfo for a cell, optionally narrowed by alias and cube.
 */
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard
{
  public interface ISparklineWizardCallbacks
  {
    /// <summary>
    /// Convertes text representation to cell reference
    /// </summary>
    CellReference TextToCellRef(string strCellRef);

    string CellRefToText(CellReference cellRef);

    DataspaceFillInfo GetDataspaceFillInfo(CellReference cellRef);

    DataspaceFillInfo GetDataspaceFillInfo(CellReference cellRef, string alias, string cube);
  }
}
