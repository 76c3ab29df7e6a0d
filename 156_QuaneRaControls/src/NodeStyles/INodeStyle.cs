/*
 * Declares read-only node drawing resources: a validity flag, background brush, font, normal,
 * selected and disabled text brushes, and horizontal text alignment.
 */
using System.Drawing;
using System.Windows.Forms;


namespace QuaneRaControls.NodeStyles {

    internal interface INodeStyle {
        bool IsValid { get; }
        Brush Background { get; }
        Font Font { get; }
        SolidBrush TextBrush { get; }
        SolidBrush TextBrushSelected { get; }
        SolidBrush TextBrushDisabled { get; }
        HorizontalAlignment TextHorizontalAlignment { get; }
    }
}
