/*
 * Edits the picture fill of a chart interior: its image file, how the image is placed, and its
 * transparency. Assigning PictureInterior copies the interior's path, position and transparency
 * into the controls. While the spinner is filled, its change handler is detached so that loading
 * does not write back. After that, each control writes straight into the same interior object: the
 * browse button stores the chosen file's bytes and path, the combo box sets the position type, and
 * the spinner sets transparency as a fraction. The combo box is owner-drawn, showing an icon from
 * GetPositionBitmap beside each label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	public partial class ImageSettings : UserControl
	{
        #region Class Implementation

		private IColorTable _colorTable = null;
        /// <summary>
        /// The interior edited in place by every handler; the button and spinner handlers
        /// dereference it without a check, so PictureInterior must be assigned before the user
        /// interacts.
        /// </summary>
        private IPictureTextureInterior _interior = null;

		public ImageSettings()
            : base()
        {
            InitializeComponent();
            InitializePositionComboBox();
        }

        private void InitializePositionComboBox()
        {
            cbPosition.Items.Add(new ImagePositionValue(Strings.GRADIENT_IMAGE_POSITION_KEEP, ImagePositionType.Keep));
            cbPosition.Items.Add(new ImagePositionValue(Strings.GRADIENT_IMAGE_POSITION_STRETCH_TO, ImagePositionType.StretchTo));
            cbPosition.Items.Add(new ImagePositionValue(Strings.GRADIENT_IMAGE_POSITION_TILE, ImagePositionType.Tile));
            cbPosition.Items.Add(new ImagePositionValue(Strings.GRADIENT_IMAGE_POSITION_BEST, ImagePositionType.Best));
            cbPosition.Items.Add(new ImagePositionValue(Strings.GRADIENT_IMAGE_POSITION_CROP_TO, ImagePositionType.CropTo));
            // Runs while _interior is still null, which is why cbPosition_SelectedIndexChanged
            // checks for null before writing.
            SelectPosition(ImagePositionType.StretchTo);
        }

        private void DetachEvents()
        {
            numUDTransparency.ValueChanged -= new EventHandler(numUDTransparency_ValueChanged);
        }

        private void AttachEvents()
        {
            numUDTransparency.ValueChanged += new EventHandler(numUDTransparency_ValueChanged);
        }

        /// <summary>
        /// Linear search by enum value; if no item matches, the current selection is left
        /// unchanged.
        /// </summary>
        private void SelectPosition(ImagePositionType type)
        {
            foreach (ImagePositionValue value in cbPosition.Items)
            {
                if (value.Type == type)
                {
                    cbPosition.SelectedItem = value;
                    return;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets and gets a picture texture interior which is used to
        /// specify the picture settings
        /// </summary>
        public IPictureTextureInterior PictureInterior
        {
            get { return _interior; }
            set
            {
                // Only the spinner handler is detached. SelectPosition may still raise
                // SelectedIndexChanged, but that only writes back the position type just read.
                this.DetachEvents();

                _interior = value;

                tBoxFileName.Text = _interior.Path;
                SelectPosition(_interior.ImagePositionType);
                // Interior transparency is a 0–1 fraction shown as a percentage, e.g. 0.25 becomes
                // 25.
                numUDTransparency.Value = (decimal)(float)(_interior.Transparency * 100.0f);

                this.AttachEvents();
            }
        }

        /// <summary>
        /// Sets and gets a color table
        /// </summary>
        public IColorTable ColorTable
        {
            get { return _colorTable; }
            set
            {
                _colorTable = value;
            }
        }

        #endregion

        #region Eventhandlers

        private void btnSelectImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.FileName = _interior.Path;
                // The leading bar makes Strings.Background_AllPictures the description of the
                // first filter pair, whose pattern covers every listed extension; FilterIndex is
                // 1-based, so 1 preselects it.
                string fileFormats = @"|*.bmp;*.gif;*.png;*.jpg;*.jpeg;*.tiff|" +
                  @"BMP (*.bmp)|*.bmp|" +
                  @"GIF (*.gif)|*.gif|" +
                  @"PNG (*.png)|*.png|" +
                  @"JPG (*.jpg;*jpeg)|*.jpg;*.jpeg";
                dialog.Filter = Strings.Background_AllPictures + fileFormats;
                dialog.FilterIndex = 1;

                if (dialog.ShowDialog(this.Parent) == DialogResult.OK)
                {
                    try
                    {
                        // The whole file is copied into memory first and Path is set only
                        // afterwards. If opening or copying throws, the catch leaves ImageBytes,
                        // Path and the text box as they were.
                        using (var stream = new System.IO.MemoryStream())
                        {
                            // FileShare.ReadWrite lets the file open even while another process
                            // has it open for writing.
                            using (var fl = new System.IO.FileStream(dialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                            {
                                fl.CopyTo(stream);
                            }

                            _interior.ImageBytes = stream.ToArray();
                        }

                        _interior.Path = dialog.FileName;
                        tBoxFileName.Text = _interior.Path;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void cbPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(_interior != null)
                _interior.ImagePositionType = ((ImagePositionValue)cbPosition.SelectedItem).Type;
        }

        private void numUDTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Inverse of the setter's scaling: 25 becomes 0.25.
            _interior.Transparency = (float)(decimal.Divide(numUDTransparency.Value, new decimal(100)));
        }

        private void cbPosition_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            // Index is -1 when there is no item to draw; then only the background and focus
            // rectangle are painted.
            if (e.Index != -1)
            {
                Rectangle rect = e.Bounds;
                ImagePositionType type = ((ImagePositionValue)cbPosition.Items[e.Index]).Type;

                Bitmap positionImage = this.GetPositionBitmap(type);

                Rectangle destRect = rect;
                // The icon column width is Left + 45. With Bounds.Left 0, the icon area is 45 wide
                // and the text starts at x 50; the icon is inset to 41 pixels wide and 4 pixels
                // shorter than the row.
                destRect.Width = destRect.Left + 45;
                rect.X = destRect.Right + 5;

                e.Graphics.DrawImage(positionImage, destRect.X + 3, destRect.Y + 2, destRect.Width - 4, destRect.Height - 4);

                String s = cbPosition.Items[e.Index].ToString();

                // Only the text area is filled with the highlight or window colour; the icon area
                // keeps what DrawBackground painted.
                if ((e.State & DrawItemState.Focus) == DrawItemState.Focus ||
                    (e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), rect);
                    // Centres the text vertically in the row: with ItemHeight 20 and a font height
                    // of 13, the text is drawn 3.5 pixels below the item's top.
                    e.Graphics.DrawString(s, this.Font, new SolidBrush(SystemColors.HighlightText), rect.X, e.Bounds.Top + (cbPosition.ItemHeight - e.Font.GetHeight()) / 2);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.Window), rect);
                    e.Graphics.DrawString(s, this.Font, new SolidBrush(SystemColors.WindowText), rect.X, e.Bounds.Top + (cbPosition.ItemHeight - e.Font.GetHeight()) / 2);
                }
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Maps each position type to its icon in the project resources; any unlisted value falls
        /// back to the StretchTo icon.
        /// </summary>
        private Bitmap GetPositionBitmap(ImagePositionType type)
        {
            switch (type)
            {
                case ImagePositionType.Best:
                    return global::EvroLix.SpreadsheetDialogs.Properties.Resources.Image_Position_Best;

                case ImagePositionType.CropTo:
                    return global::EvroLix.SpreadsheetDialogs.Properties.Resources.Image_Position_Crop;

                case ImagePositionType.Keep:
                    return global::EvroLix.SpreadsheetDialogs.Properties.Resources.Image_Position_Keep;

                case ImagePositionType.StretchTo:
                    return global::EvroLix.SpreadsheetDialogs.Properties.Resources.Image_Position_StretchTo;

                case ImagePositionType.Tile:
                    return global::EvroLix.SpreadsheetDialogs.Properties.Resources.Image_Position_Tiled;

                default:
                    return global::EvroLix.SpreadsheetDialogs.Properties.Resources.Image_Position_StretchTo;
            }
        } 

        #endregion
    }
}
