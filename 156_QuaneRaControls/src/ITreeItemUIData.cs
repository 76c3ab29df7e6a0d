/*
 * Declares read-only font style, colors and background brush for drawing an item.
 */
using System.Drawing;


namespace QuaneRaControls {

    public interface ITreeItemUIData {
        FontStyle ItemFontStyle { get; }
        Color ItemFontColor { get; }
        Color SelectedItemFontColor { get; }
        Brush BackgroundStyle { get; }
    }
}
