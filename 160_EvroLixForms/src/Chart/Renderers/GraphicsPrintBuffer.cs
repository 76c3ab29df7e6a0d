using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using EvroLix.Forms.Chart.Shapes;

namespace EvroLix.Forms.Chart.Renderers
{
	/// <summary>
	/// This class is intended to be used for drawing 2D graphics that
	/// could potentially be sent to a printer.
	/// When the target graphics can be printed, its content is copied
	/// into a bitmap that we draw with a best interpolation mode.
	/// </summary>
	public class GraphicsPrintBuffer : IDisposable
	{
		/// <summary>
		/// Screen DPI is read once and kept for the process lifetime, as the reference for
		/// IsPrinting.
		/// </summary>
		private static readonly Graphics ScreenGraphics = Graphics.FromHwnd(IntPtr.Zero);

		/// <summary>
		/// On screen, smooth buffers draw at 4x resolution and are scaled down when disposed.
		/// </summary>
		private const float ZoomFactor = 4.0f;
		private readonly Graphics _originalGraphics;
		private readonly Bitmap _bitmap;
		private readonly Graphics _graphics;
		private readonly PointF _offset;
		private RectangleF _bounds;

		/// <summary>
		/// Creates a GraphicsBuffer for printing really fine graphics.
		/// </summary>
		/// <param name="graphics">Original graphics.</param>
		/// <param name="shape">The shape to draw.</param>
		/// <param name="shapeFormat">The shape's format.</param>
		/// <returns>A new GraphicsBuffer, either the original graphics or a bitmap version.</returns>
		public static GraphicsPrintBuffer CreatePrinterGraphicsBuffer(Graphics graphics, Shape shape, ShapeFormat shapeFormat)
		{
			return new GraphicsPrintBuffer(graphics, shape, shapeFormat, true, 1.0f);
		}

		/// <summary>
		/// Creates a GraphicsBuffer for printing or displaying
		/// realy fine graphics.
		/// </summary>
		/// <param name="graphics">Original graphics.</param>
		/// <param name="shape">The shape to draw.</param>
		/// <param name="shapeFormat">The shape's format.</param>
		/// <returns>A new GraphicsBuffer that we will draw in a bitmap</returns>
		public static GraphicsPrintBuffer CreateSmoothGraphicsBuffer(Graphics graphics, Shape shape, ShapeFormat shapeFormat)
		{
			// When printing, no zoom is used, so with factor 1 and printerOnly false no buffer is
			// created.
			return IsPrinting(graphics) ? new GraphicsPrintBuffer(graphics, shape, shapeFormat, false, 1.0f) :
				new GraphicsPrintBuffer(graphics, shape, shapeFormat, false, ZoomFactor);
		}

		// What we are doing now is rely on different DPIs between the primary and the printer
		internal static bool IsPrinting(Graphics graphics)
		{
			// A target counts as printing when its DPI differs from the screen's, so a screen with
			// a different DPI would also be treated as a printer.
			return (ScreenGraphics.DpiX != graphics.DpiX || ScreenGraphics.DpiY != graphics.DpiY);
		}

		private float _zoom = 1.0f;

		/// <summary>
		/// Creates an instance of this class.
		/// </summary>
		/// <param name="graphics">The original graphics.</param>
		/// <param name="shape">The shape to draw.</param>
		/// <param name="shapeFormat">The shape format.</param>
		/// <param name="printerOnly">Indicates if the graphics buffer is to be used only when printing.</param>
		/// <param name="zoomFactor">Zoom factor used to create the annex graphics if needed.</param>
		private GraphicsPrintBuffer(Graphics graphics, Shape shape, ShapeFormat shapeFormat, bool printerOnly, float zoomFactor)
		{
			_originalGraphics = graphics;

			//Check if we need to create ann annex buffer
			bool createBuffer;
			if (printerOnly)
			{
				if (IsPrinting(graphics) && shapeFormat.MustPrintToBitmap)
					createBuffer = true;
				else
					createBuffer = false;
			}
			else
			{
				if (zoomFactor > 1.0f)
					createBuffer = true;
				else
					createBuffer = false;
			}

			_zoom = zoomFactor;

			if (createBuffer)
			{
				// Bounds grow to take in the shadow offset on its side plus the border width on
				// all sides. For example, a 100x50 shape with a shadow of (3,-2) and a 1px border
				// gives (-1,-3) with size 105x56.
				_bounds = shape.GetPath().GetBounds();

				float borderWidth = shapeFormat.Border.GetWidthInPixels(graphics);
				if (shapeFormat.Shadow.Show)
				{
					Point translate = shapeFormat.Shadow.GetTranslatePoint(graphics);
					if (translate.X > 0)
                    {
					    _bounds.Width += translate.X;
                    }
					else
					{
						_bounds.X += translate.X;
						_bounds.Width += Math.Abs(translate.X);
					}
					if (translate.Y > 0)
                    {
				    	_bounds.Height += translate.Y;
                    }
					else
					{
						_bounds.Y += translate.Y;
						_bounds.Height += Math.Abs(translate.Y);
					}
				}
				_offset = new PointF(borderWidth, borderWidth);
				_bounds.Inflate(_offset.X, _offset.Y);

				// The bitmap is built at the zoomed size: 105x56 at zoom 4 gives 420x224.
				_bitmap = new Bitmap((int)(Math.Ceiling(_bounds.Width) * _zoom),
					(int)(Math.Ceiling(_bounds.Height) * _zoom), _originalGraphics);
				_graphics = Graphics.FromImage(_bitmap);
				_graphics.PageUnit = _originalGraphics.PageUnit;
				_graphics.ScaleTransform(_zoom, _zoom);
				_graphics.InterpolationMode = _originalGraphics.InterpolationMode;
				_graphics.SmoothingMode = _originalGraphics.SmoothingMode;
				// The offset is cut to whole numbers, so a fractional bounds origin shifts the
				// drawing by less than one unit.
				_graphics.TranslateTransform((int)-_bounds.Left, (int)-_bounds.Top);
			}
			else
				_graphics = graphics;
		}

		/// <summary>
		/// Gets the graphics object to use for drawing.
		/// </summary>
		public Graphics Graphics
		{
			get { return _graphics; }
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes all allocated resources if any.
		/// </summary>
		public void Dispose()
		{
			// Drawing happens in Dispose, so the buffer must be disposed to appear; without a
			// bitmap, nothing is drawn.
			if (_originalGraphics != _graphics)
			{
				if (_bitmap != null)
				{
					//Save interpolation mode
					InterpolationMode interpolationMode = _originalGraphics.InterpolationMode;
					SmoothingMode smoothingMode = _originalGraphics.SmoothingMode;

					//Set procedure to best
					if (_zoom > 1.0f)
					{
						// A zoomed bitmap is smoothed when scaled down, while a 1:1 printer bitmap
						// is copied without smoothing.
						_originalGraphics.SmoothingMode = SmoothingMode.AntiAlias;
						_originalGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
					}
					else
					{
						_originalGraphics.SmoothingMode = SmoothingMode.None;
						_originalGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
					}

					//Draw the bitmap
					_originalGraphics.DrawImage(_bitmap, (int)_bounds.Left, (int)_bounds.Top,
						(int)Math.Ceiling(_bounds.Width), (int)Math.Ceiling(_bounds.Height));

					//Restore interpolation mode and release
					_originalGraphics.InterpolationMode = interpolationMode;
					_originalGraphics.SmoothingMode = smoothingMode;
					_bitmap.Dispose();
				}

				//Release subordinated graphics
				_graphics.Dispose();
			}
		}

		#endregion
	}
}
