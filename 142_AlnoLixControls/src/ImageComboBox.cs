/*
 * Draws combo box items itself, placing an icon or an image-list picture before each item's text.
 * OnDrawItem picks the picture source per ImageComboBoxItem, and any exception while drawing falls
 * back to the item's ToString or the box's Text.
 */
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	public class ImageComboBox : System.Windows.Forms.ComboBox
	{
		private System.Windows.Forms.ImageList imageList;

		public ImageComboBox() : base()
		{
			// Owner drawing at a fixed height makes the control call OnDrawItem for each item.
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
			ImageComboBoxItem item;
			System.Drawing.Size itemImageSize = new System.Drawing.Size(0, 0);
			System.Drawing.Rectangle bounds = ea.Bounds;
			const int iIconWidthX = 24;
			const int iIconWidthY = 16;
			const int padding = 3;

			try
			{
				// An entry that is not an ImageComboBoxItem, or an index of -1, throws here and
				// lands in the catch block.
				item = (ImageComboBoxItem)this.Items[ea.Index];
				if (item.Icon != null)
				{
					itemImageSize = item.Icon.Size;
					// The icon is scaled into a 24 by 16 box; with bounds.Left at 0 it sits at x 3
					// and the text at x 27.
					ea.Graphics.DrawIcon(item.Icon, new System.Drawing.Rectangle(bounds.Left + padding, bounds.Top, iIconWidthX, iIconWidthY));
					ea.Graphics.DrawString(item.Text, ea.Font, new System.Drawing.SolidBrush(ea.ForeColor), bounds.Left + padding + iIconWidthX, bounds.Top);
				}
				else if (item.ImageIndex != -1)
				{
					itemImageSize = imageList.ImageSize;
					// A null ImageList throws here, so the item is then drawn as plain text by the
					// catch block.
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
			base.OnDrawItem(ea);
		}
	}
}
