
/*
 * Nine on/off switches for what a sheet view shows: row and column headers, both scrollbars,
 * drawing objects, grid lines, formulas, zero values and note indicators.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    public interface IViewSettings
    {
        bool ShowRowHeader { get; set; }
        bool ShowColumnHeader { get; set; }
        bool ShowHorizontalScrollbar { get; set; }
        bool ShowVerticalScrollbar { get; set; }
        bool ShowDrawingObjects { get; set; }
        bool ShowGridLines { get; set; }
        bool ShowFormulas { get; set; }
        bool ShowZeroValues { get; set; }
        bool ShowNoteIndicators { get; set; }
    }
}
