/*
 * Keeps the pen, brush, rotation matrix and cached outline points for drawing one arrow from an
 * ArrowInfo model. Rect puts the matrix origin at the rectangle's center and Angel adds a rotation
 * there. Each angle change or model change recomputes the color from the angle's sign through the
 * color table, and clears the cached points so the caller rebuilds them. The constructor
 * subscribes to the model's Changed event, and UnbindEvents removes that handler again.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects
{
	public class Arrow
	{
		#region definitions

		private const double DegToRad = Math.PI / 180.0;
		
		private int _rectangleWidth;
		private int _width;

		private ArrowInfo _model;

		/// <summary>
		/// Built as translate-then-rotate with the default prepend order, so outline points are
		/// rotated about the origin first and then moved to the rectangle center.
		/// </summary>
		private Matrix _matrix;

		private double _angel;
		private Rectangle _rect;
		private Pen _pen;
		private Brush _brush;
		private Point _offset;
		private Color _actualColor;
		/// <summary>
		/// Outline cache filled by callers through Points; null means it must be rebuilt.
		/// </summary>
		private Point[] _points;

		private double _min;
		private double _max;
		private double _value;
		private int _maxAngel;

		#endregion definitions

		#region properties

		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public ArrowInfo Model
		{
			get { return _model; }
			set { _model = value; }
		}

		internal Matrix Matrix
		{
			get { return _matrix; }
		}

		public double Angel
		{
			get { return _angel; }
            set
            {
            	// Stored negated, so the getter returns the opposite of what was set: setting 30
            	// stores -30, which ChangeColor treats as the Positive case.
            	_angel = -value;
                _matrix.Reset();
                _matrix.Translate(_offset.X, _offset.Y);
                _matrix.Rotate((float)_angel);

                ChangeColor();
                // The rotation changed, so any cached outline no longer matches.
                _points = null;
            }
		}

		public Rectangle Rect
		{
			get { return _rect; }
			set
			{
				_rect = value;
				// Center of the rectangle, for example a rectangle at (10,20) sized 100x40 gives
				// an offset of (60,40) and a Width of 40.
				_offset.X = _rect.Left + (_rect.Width / 2);
				_offset.Y = _rect.Top + (_rect.Height / 2);
				_matrix.Reset();
				_matrix.Translate(_offset.X, _offset.Y);
                _matrix.Rotate((float)_angel);
				_rectangleWidth = _rect.Width;
				// Width is reset to the shorter side whenever Rect is assigned, overriding any
				// earlier Width value.
				_width = Math.Min(_rect.Height, _rect.Width);
			}
		}

		internal Pen Pen
		{
			get { return _pen; }
		}

		internal Brush Brush
		{
			get { return _brush; }
		}

		internal Point[] Points
		{
			get { return _points; }
			set { _points = value; }
		}

		#endregion properties

        IColorTable _colorTable = ColorTable.Empty;

		public Arrow(ArrowInfo model, IColorTable colorTable)
		{
			Model = model;
            _colorTable = colorTable;

			_angel = 0;

			_actualColor = _colorTable.GetColor(_model.Constant);
			_offset = new Point();
			_matrix = new Matrix();
			_points = null;

			_brush = new SolidBrush(_actualColor);
			_pen = new Pen(_actualColor);

			// Kept subscribed until UnbindEvents runs, so the model holds a reference to this
			// arrow.
			_model.Changed += new ChangedHandler(_model_Changed);
		}

		public void Invalidate()
		{
			_points = null;
		}

		/// <summary>
		/// odbindovat eventy
		/// </summary>
		public void UnbindEvents()
		{
			_model.Changed -= new ChangedHandler(_model_Changed);
		}

		/// <summary>
		/// Rebuilds color, cache and matrix from the current rect and angle when the model's
		/// settings change.
		/// </summary>
		void _model_Changed(object sender)
		{
			ChangeColor();
			_points = null;

			_offset.X = _rect.Left + (_rect.Width / 2);
			_offset.Y = _rect.Top + (_rect.Height / 2);
			_matrix.Reset();
			_matrix.Translate(_offset.X, _offset.Y);
            _matrix.Rotate((float)_angel);
		}

		#region dataMin/dataMax + angle

		public double Min
		{
			get { return _min; }
			set
			{
				if (_min != value)
				{
					_min = value;
					ChangeColor();
				}
			}
		}

		public double Max
		{
			get { return _max; }
			set
			{
				if (_max != value)
				{
					_max = value;
					ChangeColor();
				}
			}
		}

		public double Value
		{
			get { return _value; }
			set
			{
				if (_value != value)
				{
					_value = value;
					CalculateAngel();
					ChangeColor();
				}
			}
		}

		public int MaxAngel
		{
			get { return _maxAngel; }
			set
			{
				if (_maxAngel != value)
				{
					_maxAngel = value;
					CalculateAngel();
					ChangeColor();
				}
			}
		}

		#endregion dataMin/dataMax + angle

		private void CalculateAngel()
		{
		}

		/// <summary>
		/// Negative stored angles use the Positive color, positive ones use Negative, and zero uses
		/// Constant. With UseGradient, a nonzero angle blends from Constant toward that color.
		/// </summary>
		private void ChangeColor()
		{
            if (!_model.UseGradient)
			{
                if (_angel < 0)
                {
                    _actualColor = _colorTable.GetColor(_model.Positive);
                }
                else if (_angel > 0)
                {
                    _actualColor = _colorTable.GetColor(_model.Negative);
                }
                else
                {
                    _actualColor = _colorTable.GetColor(_model.Constant);
                }
			}
			else
			{
				Color constantColor = Color.Empty;
				Color arrowColor = Color.Empty;

				if (_angel < 0)
				{
                    arrowColor = _colorTable.GetColor(_model.Positive);
				}
				else if (_angel > 0)
				{
                    arrowColor = _colorTable.GetColor(_model.Negative);
				}
				else
				{
                    constantColor = _colorTable.GetColor(_model.Constant);
				}

				if (arrowColor != Color.Empty)
				{
                    Color color2=_colorTable.GetColor(_model.Constant);
					// The blend factor is the share of 90 degrees, e.g. angle -45 gives 0.5,
					// halfway from Constant to Positive. Angles beyond 90 hold the factor at 1.
					double b = Math.Min(1.0, Math.Abs(_angel / 90));
					// Per channel linear blend, for example Constant R=200, target R=0 and b=0.5
					// gives R=100.
					int r = (int)Math.Round(color2.R + b * (arrowColor.R - color2.R));
					int g = (int)Math.Round(color2.G + b * (arrowColor.G - color2.G));
					int bl = (int)Math.Round(color2.B + b * (arrowColor.B - color2.B));

					// Alpha is always fully opaque, whatever alpha the table colors carry.
					_actualColor = Color.FromArgb(255, r, g, bl);
				}
				else
				{
					_actualColor = constantColor;
				}
			}

			// New pen and brush objects replace the old ones on every color change, so callers
			// should read Pen and Brush after each change.
			_brush = new SolidBrush(_actualColor);
			_pen = new Pen(_actualColor);
		}
	}
}
