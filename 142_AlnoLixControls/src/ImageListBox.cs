/*
 * Draws list box items itself, placing a stretched Image or an image-list picture before each
 * item's text. OnDrawItem picks the picture source per ImageListBoxItem, and any exception while
 * drawing falls back to the item's ToString or the box's Text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
    public class ImageListBox : ListBox
    {
        private ImageList imageList;

        public ImageListBox() :base()
        {
            // Rows are at least 16 pixels high so the 16-pixel-high picture area fits; a taller
            // default height is kept.
            if (base.ItemHeight < 16)
            {
                base.ItemHeight = 16;
            }

            // IntegralHeight sizes the box to whole rows, so no item is shown cut off.
            this.IntegralHeight = true;
            this.DrawMode = DrawMode.OwnerDrawFixed; 
        }

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		protected override void OnDrawItem(DrawItemEventArgs ea)
		{
			ea.DrawBackground();
			ea.DrawFocusRectangle();
			ImageListBoxItem item;
            System.Drawing.Size itemImageSize = new System.Drawing.Size(0, 0);
			System.Drawing.Rectangle bounds = ea.Bounds;
            const int iIconWidthX = 24;
            const int iIconWidthY = 16;
			const int padding = 3;

			try
			{
				// An entry that is not an ImageListBoxItem, or an index of -1, throws here and
				// lands in the catch block.
				item = (ImageListBoxItem)this.Items[ea.Index];
				if (item.Icon != null)
				{
                    // DrawImage stretches the picture to 24 by 16 whatever its own size; with
                    // bounds.Left at 0 the text starts at x 27.
                    ea.Graphics.DrawImage(item.Icon, new System.Drawing.Rectangle(bounds.Left + padding, bounds.Top, iIconWidthX, iIconWidthY));
					ea.Graphics.DrawString(item.Text, ea.Font, new System.Drawing.SolidBrush(ea.ForeColor), bounds.Left + padding + iIconWidthX, bounds.Top);
				}
				else if (item.ImageIndex != -1)
				{
					itemImageSize = imageList.ImageSize;
					imageList.Draw(ea.Graphics, bounds.Left + padding, bounds.Top, item.ImageIndex);
					ea.Graphics.DrawString(item.Text, ea.Font, new System.Drawing.SolidBrush(ea.ForeColor), bounds.Left + padding + itemImageSize.Width, bounds.Top);
				}
				else
				{
					ea.Graphics.DrawString(item.Text, ea.Font, new System.Drawing.SolidBrush(ea.ForeColor), bounds.Left + padding, bounds.Top);
				}
			}
			catch
			{
				if (ea.Index != -1)
				{
					ea.Graphics.DrawString(this.Items[ea.Index].ToString(), ea.Font, new System.Drawing.SolidBrush(ea.ForeColor), bounds.Left + padding, bounds.Top);
				}
				else
				{
					ea.Graphics.DrawString(this.Text, ea.Font, new System.Drawing.SolidBrush(ea.ForeColor), bounds.Left + padding, bounds.Top);
				}
			}

			// The base call raises DrawItem after this drawing, so handlers paint over it.
			base.OnDrawItem(ea);
		}
	}
}
