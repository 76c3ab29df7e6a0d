/*
 * Runs a modal dialog that edits a sheet background: an optional fill color and an optional image,
 * taken from a disk file or from a shared medium of File or Resource type, with a repeat style.
 * The constructor copies the values of one BackgroundData into the controls, creates an off-screen
 * bitmap that the preview box displays, and only then attaches the event handlers. Each handler
 * writes its change straight back into that same BackgroundData and redraws the preview. The
 * decoded image lives in _source and is rebuilt from the data's stream or the selected medium
 * whenever the source changes. The OK handler closes the dialog only when an active image has a
 * source.
 */
namespace EvroLix.SpreadsheetDialogs.SheetBackground
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using QuateTo.ObjectModel;
    using AlnoLix.ObjectModel;
    using EvroLix.Forms.Colors;
    using EvroLix.SpreadsheetDialogs.Resources;
    using EltaNor.Common;
    using EltaNor.Controls;

    /// <summary>Dialog for sheet background color and image.</summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Contains only UI code.")]
    public class BackgroundFormatForm : Form
    {
        /// <summary>
        /// The caller's object, not a copy: every handler writes into it directly, so its values
        /// change while the dialog is open.
        /// </summary>
        private readonly BackgroundData _data;
        private readonly IApplicationConnection _connection;
        /// <summary>
        /// Off-screen bitmap, sized once from the preview box; all drawing goes through _graphics
        /// into it, and the box is invalidated afterwards because it cannot see in-place changes.
        /// </summary>
        private readonly Bitmap _preview;
        private readonly Graphics _graphics;
        /// <summary>
        /// Computed once in the constructor; true when at least one shared medium has type File or
        /// Resource. It gates the media combo and media loading.
        /// </summary>
        private readonly bool _containsMedia;
        /// <summary>
        /// Created after the handlers are attached, but no control value changes between the two
        /// steps, so handlers that call Clear always find it set.
        /// </summary>
        private readonly ErrorProvider _error;
        /// <summary>
        /// Scaled tile size from EstimatePreviewImageSize; it is Size.Empty while no image is
        /// decoded.
        /// </summary>
        private Size _previewImageSize;
        /// <summary>
        /// The currently decoded image. UpdateImageFromStream disposes it before replacing it.
        /// </summary>
        private Image _source;

        /// <summary>Initializes a new instance of the <see cref="BackgroundFormatForm" /> class.</summary>
        /// <param name="connection">The application connection.</param>
        /// <param name="data">Background options.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="connection"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="data"/> is <c>null</c>.
        /// </exception>
        public BackgroundFormatForm(IApplicationConnection connection, BackgroundData data)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("Connection cannot be null.");
            }

            if (data == null)
            {
                throw new ArgumentNullException("Invalid background format dialog data.");
            }

            _connection = connection;
            _data = data;
            var media = _connection.CommonSubSystem.SharedMedia;
            // Only File and Resource media count, so other medium types alone leave the media
            // combo disabled and unloaded.
            _containsMedia = media != null
                && media.Count > 0
                && media.Any(m => m.Type == SharedMediumType.File
                               || m.Type == SharedMediumType.Resource);
            // Controls must exist first. The image is decoded before the size estimate because the
            // estimate reads _source and the preview box's size, which is set by
            // InitializeComponent.
            InitializeComponent();
            UpdateImageFromStream();
            _previewImageSize = EstimatePreviewImageSize();
            _preview = new Bitmap(_picturePreview.Width, _picturePreview.Height);
            _picturePreview.Image = _preview;
            _graphics = Graphics.FromImage(_preview);
            _graphics.CompositingQuality = CompositingQuality.HighQuality;
            InitColorCombobox();
            InitTextBoxes();
            UpdateBackgroundColorUI();
            UpdateBackgroundImageUI();
            UpdatePreview();
            UpdateFileAndMedia();
            // Handlers are attached only after every control has been filled from _data, so the
            // initial assignments above neither write back into _data nor trigger repeated
            // redraws.
            InitializeHandlers();
            _error = new ErrorProvider();
        }

        private void InitColorCombobox()
        {
            // The combo works with color indices resolved through the data's color table; a custom
            // color can be picked, but "none" cannot.
            _comboColor.ColorTable = _data.ColorTable;
            _comboColor.ShowCustomColor = true;
            _comboColor.ShowNone = false;
            _comboColor.Color = _data.Color;
        }

        private void InitTextBoxes()
        {
            // Read-only, so the file name changes only through the open-file button.
            _textFile.ReadOnly = true;
            _comboMedia.DropDownStyle = ComboBoxStyle.DropDownList;
            if (_containsMedia)
            {
                // Items.Add returns the new index, which is used to preselect the medium whose
                // UniqueName matches the stored one. If nothing matches, no item is selected.
                int insertedIndex = -1;
                foreach (ISharedMedium medium in
                    _connection.CommonSubSystem.SharedMedia.Where(
                        x => x.Type == SharedMediumType.File || x.Type == SharedMediumType.Resource).OrderBy(x => x.UniqueName))
                {
                    insertedIndex = _comboMedia.Items.Add(medium);
                    if (medium.UniqueName == _data.MediumUniqueName)
                    {
                        _comboMedia.SelectedIndex = insertedIndex;
                    }
                }
            }
        }

        private void InitializeHandlers()
        {
            // The two source radios share one handler, and the four repeat radios share another.
            // Switching a radio raises CheckedChanged on both the old and the new button, so these
            // handlers read the current checked state rather than the sender.
            _checkColor.CheckedChanged += OnCheckBoxColorCheckedChanged;
            _checkImage.CheckedChanged += OnCheckBoxImageCheckedChanged;
            _comboColor.SelectedColorChanged += OnColorComboSelectedChanged;
            _buttonOK.Click += OnButtonOKClick;
            _radioSourceFile.CheckedChanged += OnRadioSourceCheckedChanged;
            _radioSourceMedia.CheckedChanged += OnRadioSourceCheckedChanged;
            _radioBoth.CheckedChanged += OnRadioRepeatCheckedChanged;
            _radioHorizontal.CheckedChanged += OnRadioRepeatCheckedChanged;
            _radioNoRepeat.CheckedChanged += OnRadioRepeatCheckedChanged;
            _radioVertical.CheckedChanged += OnRadioRepeatCheckedChanged;
            _buttonOpenFile.Click += OnButtonLoadFile;
            _comboMedia.SelectedIndexChanged += OnComboMediaSelectedIndexChanged;
        }

        private void UpdateBackgroundImageUI()
        {
            // Enables the source and repeat sections only while the image is active, and swaps the
            // repeat icons for their disabled variants when it is not.
            bool value = _data.BackgroundImageActive;
            _checkImage.Checked = value;
            _panelSource.Enabled = value;
            _panelRepeat.Enabled = value;
            _labelRepeat.Enabled = value;
            _labelSource.Enabled = value;
            _separatorRepeat.Enabled = value;
            _separatorSource.Enabled = value;
            if (value)
            {
                _pictureVertical.Image = ImageManager.Singleton.GetImage(Images.RepeatVertically);
                _pictureHorizontal.Image = ImageManager.Singleton.GetImage(Images.RepeatHorizontally);
                _pictureBoth.Image = ImageManager.Singleton.GetImage(Images.RepeatBoth);
            }
            else
            {
                _pictureVertical.Image = ImageManager.Singleton.GetImage(Images.RepeatVerticallyDisabled);
                _pictureHorizontal.Image = ImageManager.Singleton.GetImage(Images.RepeatHorizontallyDisabled);
                _pictureBoth.Image = ImageManager.Singleton.GetImage(Images.RepeatBothDisabled);
            }

            // Assigning the value a control already has raises no CheckedChanged, so re-running
            // this from the image check box handler does not loop through the radio handlers.
            _radioSourceFile.Checked = _data.SourceType == SourceType.File;
            _radioSourceMedia.Checked = _data.SourceType == SourceType.Media;
            _radioBoth.Checked = _data.RepeatStyle == RepeatStyle.Both;
            _radioHorizontal.Checked = _data.RepeatStyle == RepeatStyle.Horizontal;
            _radioVertical.Checked = _data.RepeatStyle == RepeatStyle.Vertical;
            _radioNoRepeat.Checked = _data.RepeatStyle == RepeatStyle.None;
        }

        private void UpdateBackgroundColorUI()
        {
            bool value = _data.BackgroundColorActive;
            _checkColor.Checked = value;
            _comboColor.Enabled = value;
        }

        private void UpdateFileAndMedia()
        {
            _textFile.Text = _data.FileName;
            if (_data.SourceType == SourceType.File)
            {
                // Places the caret after the last character of the path.
                _textFile.Select(_textFile.Text.Length, 0);
            }

            // Enables the file text box and its button together, and only for the File source.
            _buttonOpenFile.Enabled = _textFile.Enabled = _data.SourceType == SourceType.File;
            // The media combo needs both the Media source and at least one usable medium.
            _comboMedia.Enabled = _data.SourceType == SourceType.Media && _containsMedia;
        }

        private void UpdatePreview()
        {
            // Each redraw starts from a full clear: the chosen color through the table, or white
            // when the color is off.
            if (_data.BackgroundColorActive)
            {
                _graphics.Clear(_data.ColorTable.GetColor(_data.Color));
            }
            else
            {
                _graphics.Clear(Color.White);
            }

            if (_data.BackgroundImageActive)
            {
                // Decodes the file lazily when a file name exists but no image is decoded yet. If
                // opening fails, LoadImageFromFile draws the not-available message after the clear
                // above, so the message stays visible.
                if (_source == null && _data.SourceType == SourceType.File && !string.IsNullOrEmpty(_data.FileName))
                {
                    LoadImageFromFile();
                }

                if (_source != null)
                {
                    // The tile size is recomputed because _source may have changed since the last
                    // draw.
                    _previewImageSize = EstimatePreviewImageSize();
                    RenderImagePreview(_previewImageSize);
                }
            }

            _picturePreview.Invalidate();
        }

        private void OnCheckBoxColorCheckedChanged(object sender, EventArgs e)
        {
            _data.BackgroundColorActive = _checkColor.Checked;
            UpdateBackgroundColorUI();
            UpdatePreview();
        }

        private void OnCheckBoxImageCheckedChanged(object sender, EventArgs e)
        {
            // Turning the image off removes the need for a source, so any pending error icon is
            // cleared.
            _data.BackgroundImageActive = _checkImage.Checked;
            UpdateBackgroundImageUI();
            UpdatePreview();
            _error.Clear();
        }

        private void OnColorComboSelectedChanged(object sender, EventArgs e)
        {
            _data.Color = _comboColor.Color;
            UpdatePreview();
        }

        private void OnRadioSourceCheckedChanged(object sender, EventArgs e)
        {
            // Anything other than the file radio counts as Media.
            _data.SourceType = _radioSourceFile.Checked ? SourceType.File : SourceType.Media;
            UpdateFileAndMedia();
            // The source changed, so the old image is discarded and decoded again before the
            // redraw.
            UpdateImageFromStream();
            UpdatePreview();
            _error.Clear();
        }

        /// <summary>
        /// If no repeat radio is checked, RepeatStyle keeps its previous value.
        /// </summary>
        private void OnRadioRepeatCheckedChanged(object sender, EventArgs e)
        {
            if (_radioBoth.Checked)
            {
                _data.RepeatStyle = RepeatStyle.Both;
            }
            else if (_radioHorizontal.Checked)
            {
                _data.RepeatStyle = RepeatStyle.Horizontal;
            }
            else if (_radioVertical.Checked)
            {
                _data.RepeatStyle = RepeatStyle.Vertical;
            }
            else if (_radioNoRepeat.Checked)
            {
                _data.RepeatStyle = RepeatStyle.None;
            }

            UpdatePreview();
        }

        private void OnButtonOKClick(object sender, EventArgs e)
        {
            // An active image needs a selected medium for Media or a file name for File.
            // DialogResult.None keeps the modal dialog open, because the OK button carries no
            // DialogResult of its own, unlike Cancel.
            if (_data.BackgroundImageActive && _data.SourceType == SourceType.Media && string.IsNullOrEmpty(_data.MediumUniqueName))
            {
                _error.SetIconAlignment(_comboMedia, ErrorIconAlignment.MiddleLeft);
                _error.SetError(_comboMedia, Strings.Background_SelectSharedImage);
                DialogResult = DialogResult.None;
            }
            else if (_data.BackgroundImageActive && _data.SourceType == SourceType.File && string.IsNullOrEmpty(_data.FileName))
            {
                _error.SetIconAlignment(_textFile, ErrorIconAlignment.MiddleLeft);
                _error.SetError(_textFile, Strings.Backgroung_ImageFileNotLoaded);
                DialogResult = DialogResult.None;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void OnButtonLoadFile(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.ShowReadOnly = true;
                dialog.Multiselect = false;
                // The filter alternates label and pattern. The first pair is the localized "all
                // pictures" label with every extension, including .tiff, which has no entry of its
                // own.
                string extensionsFilter = "|*.bmp;*.gif;*.png;*.jpg;*.jpeg;*.tiff"
                    + "|BMP (*.bmp)|*.bmp"
                    + "|GIF (*.gif)|*.gif"
                    + "|PNG (*.png)|*.png"
                    + "|JPG (*.jpg;*jpeg)|*.jpg;*.jpeg";
                dialog.Filter = Strings.Background_AllPictures + extensionsFilter;
                // The dialog is owned by the application's main window, not by this form.
                if (DialogResult.OK == dialog.ShowDialog(_connection.Parent.MainWindow))
                {
                    _data.FileName = dialog.FileName;
                    // Loading must happen before UpdatePreview so the redraw uses the new image.
                    LoadImageFromFile();
                    UpdateFileAndMedia();
                    UpdatePreview();
                }
            }
        }

        private void OnComboMediaSelectedIndexChanged(object sender, EventArgs e)
        {
            var item = _comboMedia.SelectedItem as ISharedMedium;
            // No selected item, or an item that is not a shared medium, changes nothing.
            if (item == null)
            {
                return;
            }

            _data.MediumUniqueName = item.UniqueName;
            UpdateImageFromStream();
            UpdatePreview();
            // The error icon is cleared only once a non-empty medium name has been stored.
            if (!string.IsNullOrEmpty(_data.MediumUniqueName))
            {
                _error.Clear();
            }
        }

        /// <summary>
        /// Tiles the scaled image from the top-left corner. The repeat flags are tested inside each
        /// loop body, so the first tile of each row and the first row always draw, and a loop
        /// continues only while its flag allows it. For a 200x100 preview with 50x40 tiles, Both
        /// draws 4 columns in rows at y = 0, 40 and 80 (12 tiles), Horizontal draws 4 tiles in one
        /// row, Vertical draws 3 in one column, and None draws one.
        /// </summary>
        private void RenderImagePreview(Size previewImageSize)
        {
            // A zero tile size would stop the loops from advancing, so drawing is skipped.
            if (_source == null || previewImageSize.Width <= 0 || previewImageSize.Height <= 0)
            {
                return;
            }

            var position = new Rectangle(0, 0, previewImageSize.Width, previewImageSize.Height);
            bool isVertical = true;
            bool isHorizontal = true;
            for (int y = 0; y < _picturePreview.Height && isVertical != false; y = checked(y + position.Height))
            {
                isVertical = _data.RepeatStyle == RepeatStyle.Vertical || _data.RepeatStyle == RepeatStyle.Both;
                isHorizontal = true;
                position.Y = y;
                for (int x = 0; x < _picturePreview.Width && isHorizontal != false; x = checked(x + position.Width))
                {
                    isHorizontal = _data.RepeatStyle == RepeatStyle.Horizontal || _data.RepeatStyle == RepeatStyle.Both;
                    position.X = x;
                    _graphics.DrawImage(_source, position);
                }
            }
        }

        private void ShowImageNotAvailableMessage()
        {
            // Display a "not available"-message
            var rect = new RectangleF(36f, 10f, _picturePreview.Image.Width - 40f, _picturePreview.Image.Height);
            Image notAvailableIcon = ImageManager.Singleton.GetImage(Images.Cross, 0);
            Color color = _data.ColorTable.GetColor(_data.Color);
            // Red text would vanish on a reddish fill (R above 200 with G and B below 128), so it
            // turns white there. For example, an active color of 255,0,0 gives white.
            Brush brush = _data.BackgroundColorActive && color.R > 200 && color.G < 128 && color.B < 128 ? Brushes.White : Brushes.Red;
            // A 16x16 cross is drawn at 10,14; the text rectangle starts at x = 36, just to its
            // right.
            _graphics.DrawImage(notAvailableIcon, 10, 14, 16, 16);
            _graphics.DrawString(Strings.Backgroung_ImageFileNotLoaded, SystemFonts.MessageBoxFont, brush, rect);
        }

        private void UpdateImageFromStream()
        {
            try
            {
                // Reset the old source image
                if (_source != null)
                {
                    _source.Dispose();
                    _source = null;
                }

                // Fetch a new source image, starting with a file stream (or a media stream)
                Image retVal = null;
                // The file stream may have been read already, so it is rewound before decoding. An
                // empty or missing stream leaves the result null.
                if (_data.SourceType == SourceType.File && _data.ImageStream != null && _data.ImageStream.Length > 0L)
                {
                    _data.ImageStream.Position = 0L;
                    retVal = Image.FromStream(_data.ImageStream);
                }

                if (_data.SourceType == SourceType.Media && _containsMedia && !string.IsNullOrEmpty(_data.MediumUniqueName))
                {
                    var manager = _connection.CommonSubSystem.SharedMedia;
                    ISharedMedium medium = manager[_data.MediumUniqueName];
                    if (medium != null && medium.Stream != null)
                    {
                        // Only seekable medium streams can be rewound; any other stream is decoded
                        // from its current position.
                        if (medium.Stream.CanSeek)
                        {
                            medium.Stream.Position = 0L;
                        }

                        retVal = Image.FromStream(medium.Stream);
                    }
                }

                // If neither branch applies, _source ends up null and the preview shows only the
                // background.
                _source = retVal;
            }
            catch (ArgumentException)
            {
                // Image.FromStream throws ArgumentException for data it cannot decode; the preview
                // then has no image. Other exceptions are not caught here.
                _source = null;
            }
        }

        private void LoadImageFromFile()
        {
            try
            {
                // Load the image from the file
                _data.ImageStream = new FileStream(_data.FileName, FileMode.Open, FileAccess.Read);
                UpdateImageFromStream();
                _previewImageSize = EstimatePreviewImageSize();
            }
            catch (OutOfMemoryException)
            {
                ShowImageNotAvailableMessage();
            }
            catch (FileNotFoundException)
            {
                ShowImageNotAvailableMessage();
            }
            catch (ArgumentException)
            {
                ShowImageNotAvailableMessage();
            }
            catch (Exception)
            {
                ShowImageNotAvailableMessage();
            }
        }

        /// <summary>
        /// Picks a tile size that shrinks large images and never enlarges small ones. Sums of width
        /// and height stand in for diagonals. For a 200x100 preview (300) and a 600x300 image
        /// (900), the factor is 4*900/300 = 12, giving a 50x25 tile. A 30x20 image gives 0.67,
        /// clamped to 1, so it is drawn at 30x20.
        /// </summary>
        private Size EstimatePreviewImageSize()
        {
            if (_source == null || _source.Size == Size.Empty)
            {
                return Size.Empty;
            }

            int previewDiagonal = checked(_picturePreview.Width + _picturePreview.Height);
            int imageDiagonal = checked(_source.Width + _source.Height);
            float factor = 4f * imageDiagonal / previewDiagonal; // Display image downscaled, with this factor
            if (factor < 1f)
            {
                factor = 1f;
            }

            // Truncation can yield a zero side, for example a 1000x5 image, whose factor of about
            // 13.4 gives height 0. RenderImagePreview then draws nothing.
            return checked(new Size((int)(_source.Width / factor), (int)(_source.Height / factor)));
        }

        /// <summary>Releases unmanaged and - optionally - managed resources</summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Designer-generated")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Designer-generated")]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BackgroundFormatForm));
            this._checkColor = new CheckBox();
            this._checkImage = new CheckBox();
            this._comboColor = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this._separatorSource = new EvroLix.SpreadsheetDialogs.Common.Separator();
            this._separatorRepeat = new EvroLix.SpreadsheetDialogs.Common.Separator();
            this._panelSource = new Panel();
            this._comboMedia = new ComboBox();
            this._buttonOpenFile = new Button();
            this._textFile = new TextBox();
            this._radioSourceMedia = new RadioButton();
            this._radioSourceFile = new RadioButton();
            this._panelRepeat = new Panel();
            this._pictureBoth = new PictureBox();
            this._pictureHorizontal = new PictureBox();
            this._pictureVertical = new PictureBox();
            this._radioNoRepeat = new RadioButton();
            this._radioBoth = new RadioButton();
            this._radioHorizontal = new RadioButton();
            this._radioVertical = new RadioButton();
            this._labelSource = new Label();
            this._labelRepeat = new Label();
            this._labelPreview = new Label();
            this._buttonOK = new Button();
            this._buttonCancel = new Button();
            this._separatorButtons = new EvroLix.SpreadsheetDialogs.Common.Separator();
            this._picturePreview = new PictureBox();
            this._panelSource.SuspendLayout();
            this._panelRepeat.SuspendLayout();
            ((ISupportInitialize)(this._pictureBoth)).BeginInit();
            ((ISupportInitialize)(this._pictureHorizontal)).BeginInit();
            ((ISupportInitialize)(this._pictureVertical)).BeginInit();
            ((ISupportInitialize)(this._picturePreview)).BeginInit();
            this.SuspendLayout();
            // 
            // _checkColor
            // 
            resources.ApplyResources(this._checkColor, "_checkColor");
            this._checkColor.Name = "_checkColor";
            this._checkColor.UseVisualStyleBackColor = true;
            // 
            // _checkImage
            // 
            resources.ApplyResources(this._checkImage, "_checkImage");
            this._checkImage.Name = "_checkImage";
            this._checkImage.UseVisualStyleBackColor = true;
            // 
            // _comboColor
            // 
            this._comboColor.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("_comboColor.Color")));
            this._comboColor.DrawMode = DrawMode.OwnerDrawFixed;
            this._comboColor.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboColor.FormattingEnabled = true;
            resources.ApplyResources(this._comboColor, "_comboColor");
            this._comboColor.Name = "_comboColor";
            this._comboColor.SupportKeys = true;
            // 
            // _separatorSource
            // 
            resources.ApplyResources(this._separatorSource, "_separatorSource");
            this._separatorSource.Name = "_separatorSource";
            // 
            // _separatorRepeat
            // 
            resources.ApplyResources(this._separatorRepeat, "_separatorRepeat");
            this._separatorRepeat.Name = "_separatorRepeat";
            // 
            // _panelSource
            // 
            this._panelSource.Controls.Add(this._comboMedia);
            this._panelSource.Controls.Add(this._buttonOpenFile);
            this._panelSource.Controls.Add(this._textFile);
            this._panelSource.Controls.Add(this._radioSourceMedia);
            this._panelSource.Controls.Add(this._radioSourceFile);
            resources.ApplyResources(this._panelSource, "_panelSource");
            this._panelSource.Name = "_panelSource";
            // 
            // _comboMedia
            // 
            this._comboMedia.FormattingEnabled = true;
            resources.ApplyResources(this._comboMedia, "_comboMedia");
            this._comboMedia.Name = "_comboMedia";
            // 
            // _buttonOpenFile
            // 
            resources.ApplyResources(this._buttonOpenFile, "_buttonOpenFile");
            this._buttonOpenFile.Name = "_buttonOpenFile";
            this._buttonOpenFile.UseVisualStyleBackColor = true;
            // 
            // _textFile
            // 
            resources.ApplyResources(this._textFile, "_textFile");
            this._textFile.Name = "_textFile";
            // 
            // _radioSourceMedia
            // 
            resources.ApplyResources(this._radioSourceMedia, "_radioSourceMedia");
            this._radioSourceMedia.Name = "_radioSourceMedia";
            this._radioSourceMedia.TabStop = true;
            this._radioSourceMedia.UseVisualStyleBackColor = true;
            // 
            // _radioSourceFile
            // 
            resources.ApplyResources(this._radioSourceFile, "_radioSourceFile");
            this._radioSourceFile.Cursor = Cursors.Arrow;
            this._radioSourceFile.Name = "_radioSourceFile";
            this._radioSourceFile.TabStop = true;
            this._radioSourceFile.UseVisualStyleBackColor = true;
            // 
            // _panelRepeat
            // 
            this._panelRepeat.Controls.Add(this._pictureBoth);
            this._panelRepeat.Controls.Add(this._pictureHorizontal);
            this._panelRepeat.Controls.Add(this._pictureVertical);
            this._panelRepeat.Controls.Add(this._radioNoRepeat);
            this._panelRepeat.Controls.Add(this._radioBoth);
            this._panelRepeat.Controls.Add(this._radioHorizontal);
            this._panelRepeat.Controls.Add(this._radioVertical);
            resources.ApplyResources(this._panelRepeat, "_panelRepeat");
            this._panelRepeat.Name = "_panelRepeat";
            // 
            // _pictureBoth
            // 
            resources.ApplyResources(this._pictureBoth, "_pictureBoth");
            this._pictureBoth.MaximumSize = new Size(20, 20);
            this._pictureBoth.Name = "_pictureBoth";
            this._pictureBoth.TabStop = false;
            // 
            // _pictureHorizontal
            // 
            resources.ApplyResources(this._pictureHorizontal, "_pictureHorizontal");
            this._pictureHorizontal.MaximumSize = new Size(20, 20);
            this._pictureHorizontal.Name = "_pictureHorizontal";
            this._pictureHorizontal.TabStop = false;
            // 
            // _pictureVertical
            // 
            resources.ApplyResources(this._pictureVertical, "_pictureVertical");
            this._pictureVertical.MaximumSize = new Size(20, 20);
            this._pictureVertical.Name = "_pictureVertical";
            this._pictureVertical.TabStop = false;
            // 
            // _radioNoRepeat
            // 
            resources.ApplyResources(this._radioNoRepeat, "_radioNoRepeat");
            this._radioNoRepeat.Name = "_radioNoRepeat";
            this._radioNoRepeat.TabStop = true;
            this._radioNoRepeat.UseVisualStyleBackColor = true;
            // 
            // _radioBoth
            // 
            resources.ApplyResources(this._radioBoth, "_radioBoth");
            this._radioBoth.Name = "_radioBoth";
            this._radioBoth.TabStop = true;
            this._radioBoth.UseVisualStyleBackColor = true;
            // 
            // _radioHorizontal
            // 
            resources.ApplyResources(this._radioHorizontal, "_radioHorizontal");
            this._radioHorizontal.Name = "_radioHorizontal";
            this._radioHorizontal.TabStop = true;
            this._radioHorizontal.UseVisualStyleBackColor = true;
            // 
            // _radioVertical
            // 
            resources.ApplyResources(this._radioVertical, "_radioVertical");
            this._radioVertical.Name = "_radioVertical";
            this._radioVertical.TabStop = true;
            this._radioVertical.UseVisualStyleBackColor = true;
            // 
            // _labelSource
            // 
            resources.ApplyResources(this._labelSource, "_labelSource");
            this._labelSource.Name = "_labelSource";
            // 
            // _labelRepeat
            // 
            resources.ApplyResources(this._labelRepeat, "_labelRepeat");
            this._labelRepeat.Name = "_labelRepeat";
            // 
            // _labelPreview
            // 
            resources.ApplyResources(this._labelPreview, "_labelPreview");
            this._labelPreview.Name = "_labelPreview";
            // 
            // _buttonOK
            // 
            resources.ApplyResources(this._buttonOK, "_buttonOK");
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.UseVisualStyleBackColor = true;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this._buttonCancel, "_buttonCancel");
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            // 
            // _separatorButtons
            // 
            resources.ApplyResources(this._separatorButtons, "_separatorButtons");
            this._separatorButtons.Name = "_separatorButtons";
            // 
            // _picturePreview
            // 
            resources.ApplyResources(this._picturePreview, "_picturePreview");
            this._picturePreview.Name = "_picturePreview";
            this._picturePreview.TabStop = false;
            // 
            // BackgroundFormatForm
            // 
            this.AcceptButton = this._buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.Controls.Add(this._picturePreview);
            this.Controls.Add(this._separatorButtons);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonOK);
            this.Controls.Add(this._labelPreview);
            this.Controls.Add(this._labelRepeat);
            this.Controls.Add(this._labelSource);
            this.Controls.Add(this._panelRepeat);
            this.Controls.Add(this._panelSource);
            this.Controls.Add(this._separatorRepeat);
            this.Controls.Add(this._separatorSource);
            this.Controls.Add(this._comboColor);
            this.Controls.Add(this._checkImage);
            this.Controls.Add(this._checkColor);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackgroundFormatForm";
            this.ShowInTaskbar = false;
            this._panelSource.ResumeLayout(false);
            this._panelSource.PerformLayout();
            this._panelRepeat.ResumeLayout(false);
            this._panelRepeat.PerformLayout();
            ((ISupportInitialize)(this._pictureBoth)).EndInit();
            ((ISupportInitialize)(this._pictureHorizontal)).EndInit();
            ((ISupportInitialize)(this._pictureVertical)).EndInit();
            ((ISupportInitialize)(this._picturePreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Designer container, disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components;
        private CheckBox _checkColor;
        private CheckBox _checkImage;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox _comboColor;
        private EvroLix.SpreadsheetDialogs.Common.Separator _separatorSource;
        private EvroLix.SpreadsheetDialogs.Common.Separator _separatorRepeat;
        private Panel _panelSource;
        private Panel _panelRepeat;
        private Label _labelSource;
        private Label _labelRepeat;
        private Label _labelPreview;
        private Button _buttonOK;
        private Button _buttonCancel;
        private EvroLix.SpreadsheetDialogs.Common.Separator _separatorButtons;
        /// <summary>
        /// Its size, applied from resources, fixes the bitmap's size and the bounds of the tiling
        /// loops.
        /// </summary>
        private PictureBox _picturePreview;
        private Button _buttonOpenFile;
        private TextBox _textFile;
        private RadioButton _radioSourceMedia;
        private RadioButton _radioSourceFile;
        private RadioButton _radioNoRepeat;
        private RadioButton _radioBoth;
        private RadioButton _radioHorizontal;
        private RadioButton _radioVertical;
        private PictureBox _pictureBoth;
        private PictureBox _pictureHorizontal;
        private PictureBox _pictureVertical;
        /// <summary>
        /// Holds ISharedMedium objects, which is why SelectedItem is cast back to that type. Its
        /// DropDownList style is set in InitTextBoxes.
        /// </summary>
        private ComboBox _comboMedia;
    }
}
