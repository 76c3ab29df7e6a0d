/*
 * Holds the text, picture and Tag of one ImageComboBox entry; ToString returns the text, which the
 * combo box prints when custom drawing fails.
 */
using System.Drawing;

namespace AlnoLix.Controls
{
	public class ImageComboBoxItem
	{
		private string _text;
		private Icon m_Icon;
		private object m_Tag;
		private int _imageIndex;

		public ImageComboBoxItem()
			: this(string.Empty)
		{
		}

		public ImageComboBoxItem(string text)
			: this(text, -1)
		{
		}

		public ImageComboBoxItem(string text, int imageIndex)
		{
			_text = text;
			_imageIndex = imageIndex;
		}

		/// <summary>
		/// ImageIndex keeps its default of 0 here rather than -1, so clearing Icon later makes the
		/// item draw image-list entry 0.
		/// </summary>
		public ImageComboBoxItem(string text, Icon oIcon)
		{
			_text = text;
			m_Icon = oIcon;
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public int ImageIndex
		{
			get { return _imageIndex; }
			set { _imageIndex = value; }
		}

		public System.Drawing.Icon Icon
		{
			get { return m_Icon; }
			set { m_Icon = value; }
		}

		public object Tag
		{
			get { return this.m_Tag; }
			set { this.m_Tag = value; }
		}

		public override string ToString()
		{
			return _text;
		}
	}
}
