/*
 * A renderer that draws nothing: Render only stores the given color table, and each read of Empty
 * builds a new instance with the empty style and empty axis data.
 */
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
	public class EmptyRenderer : SparklineRenderer
	{
		public static SparklineRenderer Empty
		{
			get { return new EmptyRenderer(); }
		}

        internal EmptyRenderer() : base(SparklineStyle.Empty, new AxisDataEmpty())
		{
		}

		public override void Render(RenderContext renderContext, IColorTable colorTable)
		{
		    ColorTable = colorTable;
		}
	}
}
