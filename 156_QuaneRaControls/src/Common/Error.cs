/*
 * Draws a blinking error marker for one node and column of a ListViewBase and shows its text as a
 * tooltip. The first OnPaint hooks DoBlink to the view's ErrorTimer and starts it. Each tick
 * lowers a counter that starts at 4. OnPaint draws the image on even counts and the style
 * background on odd ones, so the marker flashes until the count reaches 0. Hide, which Dispose
 * also calls, unhooks DoBlink and stops the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools;

namespace QuaneRaControls.Common {
	/// <summary>
	/// Represents error in node descroption.
	/// </summary>
	public class Error: IDisposable {
		static readonly Image defaultImage = CommonImageManager.Singleton.GetImage(CommonImages.ErrorProvider);
		/// <summary>
		/// One tooltip serves every Error, and its Active flag records whether a tip is currently
		/// showing.
		/// </summary>
		static readonly ToolTip tt = new ToolTip();

		readonly Image _image;
		readonly ListViewBase _view;
		readonly ITreeNode _node;
		readonly IColumnNode _column;

		string _text;
		bool _visible;
		Rectangle _rect;
		int _blinksLeft;

		internal Error(ListViewBase view, ITreeNode node, IColumnNode column,
			string text): this(view, node, column, text, (Image)null) {
		}

		internal Error(ListViewBase view, ITreeNode node, IColumnNode column,
			string text, Icon icon = null): this(view, node, column, text, (icon != null) ? icon.ToBitmap() : null) {
		}

		internal Error(ListViewBase view, ITreeNode node, IColumnNode column,
			string text, Image image = null) {

			_view = view;
			_node = node;
			_column = column;
			_text = text;
			// A null image falls back to the shared default image.
			_image = image ?? defaultImage;
			_blinksLeft = 4;

			// The marker starts at the origin, sized to its image; callers move it through
			// Location.
			_rect = new Rectangle(0, 0, _image.Size.Width, _image.Size.Height);
		}

		public void Dispose() {
			Hide();
		}

		#region Properties

		/// <summary>
		/// Gets errors image size.
		/// </summary>
		public Size ImageSize {
			get { return _image.Size; }
		}

		/// <summary>
		/// Gets or sets errors image top-left location.
		/// </summary>
		public Point Location {
			get { return _rect.Location; }
			set { _rect.Location = value; }
		}

		/// <summary>
		/// Gets or sets error description.
		/// </summary>
		public string Text {
			get { return _text; }
			set { _text = value; }
		}

		#endregion

		public void OnPaint(Graphics g) {
			if(!_visible) {
				_visible = true;
				_view.ErrorTimer.Tick += this.DoBlink;
				_view.ErrorTimer.Start();
			}

			if(_blinksLeft%2 == 0)
				g.DrawImage(_image, _rect);
			else
				_view.ActiveStyle.DrawBackground(g, new ListViewBase.DrawInfo(_view, _node, _column), _rect);
		}

		public void OnMouseMove(Point pt) {
			if(_rect.Contains(pt)) {
				if(_visible && !tt.Active) {
					tt.Show(_text, _view, new Point(pt.X + 5, pt.Y - 5));
					tt.Active = true;
				}
			} else if(_visible) {
				tt.Hide(_view);
				tt.Active = false;
			}
		}

		public void Hide() {
			_visible = false;
			_view.ErrorTimer.Tick -= this.DoBlink;
			_view.ErrorTimer.Stop();
		}

		private void DoBlink(Object sender, EventArgs e) {
			// Once the count is 0 the handler removes itself, and the image stays drawn because 0
			// is even.
			if(_blinksLeft > 0) {
				_blinksLeft--;
				if(sender is Graphics)
					OnPaint(sender as Graphics);
			} else
				_view.ErrorTimer.Tick -= this.DoBlink;
		}
	}
}
