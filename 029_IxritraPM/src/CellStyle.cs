using System.Drawing;

namespace Ixritra.PM
{
	/// <summary>
	/// Colors and possibly an image to visually represent an object.
	/// </summary>
	public class CellStyle
	{
		protected Image _icon;
		protected object _tag;
		/// <summary>
		/// Color.Empty is the not-set colour. MapRangeToCellStyle's default missing-value style
		/// uses it for all three colours, with no icon.
		/// </summary>
		protected Color _backColor = Color.Empty;
		protected Color _foreColor = Color.Empty;
		protected Color _barColor = Color.Empty;

		public CellStyle(Color backColor, Color foreColor, Color barColor, Image icon)
		{
			_backColor = backColor;
			_foreColor = foreColor;
			_barColor = barColor;
			_icon = icon;
		}

		public Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
			}
		}

		public Color ForeColor
		{
			get
			{
				return _foreColor;
			}
			set
			{
				_foreColor = value;
			}
		}

		public Color BarColor
		{
			get
			{
				return _barColor;
			}
			set
			{
				_barColor = value;
			}
		}

		public Image Icon
		{
			get
			{
				return _icon;
			}
			set
			{
				_icon = value;
			}
		}
		// Used to pass in mapping IDs or any other non-rendered information.
		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				_tag = value;
			}
		}
	}
}
