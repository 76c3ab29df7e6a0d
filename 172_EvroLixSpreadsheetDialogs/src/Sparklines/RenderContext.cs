/*
 * Holds together the Graphics surface, the target rectangle and the data that sparkline rendering
 * uses. The Graphics is fixed at construction, while RenderArea and RenderData can be replaced
 * between draws. The one-argument constructor starts with an empty rectangle and a new
 * RenderDataNormalized, and RenderArea stays empty until something assigns it.
 */
using System.Drawing;
using EvroLix.SpreadsheetDialogs.Sparklines.RenderData;

namespace EvroLix.SpreadsheetDialogs.Sparklines
{
    public class RenderContext
    {
        private readonly Graphics _graphics;
        private Rectangle _renderArea;
        private RenderData.RenderData _renderData;

        public Graphics Graphics
        {
            get { return _graphics; }
        }

        public Rectangle RenderArea
        {
            get { return _renderArea; }
            set { _renderArea = value; }
        }

        public RenderData.RenderData RenderData
        {
            get { return _renderData; }
            set { _renderData = value; }
        }

        public RenderContext(Graphics graphics, Rectangle renderArea, RenderData.RenderData renderData)
        {
            _graphics = graphics;
            _renderArea = renderArea;
            _renderData = renderData;
        }

        public RenderContext(Graphics graphics)
            : this(graphics, Rectangle.Empty, new RenderDataNormalized())
        {

        }
    }
}
