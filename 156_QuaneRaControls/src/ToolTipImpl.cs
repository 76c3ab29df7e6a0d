using System.Windows.Forms;

namespace QuaneRaControls
{
	/// <summary>
	/// Encapsulates the features of <see cref="ToolTip"/> class/control.
	/// </summary>
	/// <invariant>_tt != null</invariant>
	internal class ToolTipImpl : IToolTip
	{
		/// <summary>
		/// Longer captions are cut to this many characters and then get TextEllipsis. For example,
		/// 200 characters become the first 150 plus "(...)", 155 characters in all.
		/// </summary>
		private const int MaxTextLength = 150;
		private const string TextEllipsis = "(...)";
		private ToolTip _tt;

		internal ToolTipImpl()
		{
			_tt = new ToolTip();
			Init(_tt);
		}

		/// <summary>
		/// Safe to call more than once. Any use of the instance after Dispose will fail, because
		/// _tt is null.
		/// </summary>
		public void Dispose()
		{
			if (_tt != null)
			{
				_tt.Dispose();
				_tt = null;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="ToolTip"/> is currently active.
		/// </summary>
		public bool Active
		{
			get { return _tt.Active; }
			set { _tt.Active = value; }
		}

		/// <summary>
		/// Gets or sets the period of time the <see cref="ToolTip"/> remains visible if 
		/// the mouse pointer is stationary within a tool.
		/// </summary>
		public int AutoPopDelay
		{
			get { return _tt.AutoPopDelay; }
			set { _tt.AutoPopDelay = value; }
		}

		/// <summary>
		/// Hides the tooltip.
		/// </summary>
		/// <param name="win">The window control on which to hide the tooltip.</param>
		public void Hide(IWin32Window win)
		{
			_tt.Hide(win);
		}

		/// <summary>
		/// Returns the tooltip string for a control.
		/// </summary>
		/// <param name="control">The control for which the tooltip is returned.</param>
		/// <returns>Applicable tooltip string.</returns>
		public string GetToolTip(Control control)
		{
			return _tt.GetToolTip(control);
		}

		/// <summary>
		/// Sets the tooltip string for the control.
		/// </summary>
		/// <param name="control">Subject control.</param>
		/// <param name="caption">New caption.</param>
		public void SetToolTip(Control control, string caption)
		{
			if (caption != null && caption.Length > MaxTextLength)
			{
				caption = string.Format("{0}{1}", caption.Substring(0, MaxTextLength), TextEllipsis);
			}
			_tt.SetToolTip(control, caption);
		}

		/// <summary>
		/// Clears the tooltip.
		/// </summary>
		public void Clear()
		{
			// A new ToolTip is created here, rather than removing captions one by one, because
			// that drops every control's caption at once. The new tooltip gets the same Init
			// settings.
			_tt.Dispose();
			_tt = new ToolTip();
			Init(_tt);
		}

		private static void Init(ToolTip tip)
		{
			tip.InitialDelay = 2000;
			tip.AutoPopDelay = 5000;
			tip.ReshowDelay = 500;
			tip.ShowAlways = true;
			// Every new tooltip starts inactive, so the owner has to set Active before anything is
			// shown.
			tip.Active = false;
		}
	}
}
