/*
 * Holds the text, Image, image-list index and Tag of one ImageListBox entry; ToString returns the
 * text, which the list box prints when custom drawing fails.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	public class ImageListBoxItem
	{
		private string _text;
        private Image m_Icon;
		private object m_Tag;
		private int _imageIndex;

		public ImageListBoxItem()
			: this(string.Empty)
		{
		}

		public ImageListBoxItem(string text)
			: this(text, -1)
		{
		}

		public ImageListBoxItem(string text, int imageIndex)
		{
			_text = text;
            _imageIndex = imageIndex;
		}

        /// <summary>
        /// This constructor leaves ImageIndex at 0, not -1, so an item whose Image is later set to
        /// null draws image-list entry 0.
        /// </summary>
        public ImageListBoxItem(string text, Image oIcon)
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

        public Image Icon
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
