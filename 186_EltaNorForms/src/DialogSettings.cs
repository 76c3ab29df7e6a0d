/*
 * Saves a control's position and size with Conserve, copying Left, Top, Width and Height into
 * public fields, and restores them with Apply by writing them back.
 */
using System.Windows.Forms;

namespace EltaNor.Forms
{
	/// <summary>
	/// 
	/// Date: 20.04.2017.
	/// Класс поддержки состояния диалога.
	/// 
	/// </summary>
	public class DialogSettings
	{
		public int Left;
		public int Top;
		public int Width;
		public int Height;

		public void Apply(Control form)
		{
			form.Left = this.Left;
			form.Top = this.Top;
			form.Height = this.Height;
			form.Width = this.Width;
		}

		public void Conserve(Control form)
		{
			this.Left = form.Left;
			this.Top = form.Top;
			this.Width = form.Width;
			this.Height = form.Height;
		}
	}
}
