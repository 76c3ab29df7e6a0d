/*
 * Composes a BusyBarExt with an image docked at each end and exposes the three child controls
 * directly, so callers set images, speed and start or stop on them; only the border is handled
 * here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTo.Controls
{
	/// <summary>
	/// A BusyBarExt between a left and a right end image, on a flat or a 3D background.
	/// </summary>
	public class BusyBar2 : UserControl
	{
		private BusyBarExt m_BusyBar = new BusyBarExt();
		private PictureBox m_LeftImage = new PictureBox();
		private PictureBox m_RightImage = new PictureBox();
		private bool m_Show3DBackground;

		public BusyBar2()
		{
			m_LeftImage.Dock = DockStyle.Left;
			m_RightImage.Dock = DockStyle.Right;
			m_LeftImage.SizeMode = m_RightImage.SizeMode = PictureBoxSizeMode.AutoSize;
			m_BusyBar.Dock = DockStyle.Fill;
			// The fill control is added first so the two end images, added after it, take their
			// docked widths before the bar fills what is left.
			this.Controls.Add(m_BusyBar);
			this.Controls.Add(m_LeftImage);
			this.Controls.Add(m_RightImage);
			this.Size = new Size(246, 32);
		}

		public BusyBarExt BusyBar
		{
			get { return m_BusyBar; }
		}

		public PictureBox LeftBusyBarImage
		{
			get { return m_LeftImage; }
		}

		public PictureBox RightBusyBarImage
		{
			get { return m_RightImage; }
		}

		public bool Show3DBackground
		{
			get { return m_Show3DBackground; }
			set
			{
				m_Show3DBackground = value;
				this.BorderStyle = value ? BorderStyle.Fixed3D : BorderStyle.None;
			}
		}
	}
}
