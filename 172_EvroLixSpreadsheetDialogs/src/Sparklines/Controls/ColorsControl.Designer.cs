namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using EvroLix.Forms.Colors;
    using EvroLix.SpreadsheetDialogs.Sparklines.Model;

    using QuaneRa.Executor;

    public partial class ColorsControl : UserControl
    {
        private System.Windows.Forms.CheckBox checkBoxFirstValue;
        private System.Windows.Forms.CheckBox checkBoxLastValue;
        private System.Windows.Forms.CheckBox checkBoxColor;
        private System.Windows.Forms.CheckBox checkBoxHighest;
        private System.Windows.Forms.CheckBox checkBoxLowest;
        private System.Windows.Forms.CheckBox checkBoxNegative;

        private EssentialData first;
        private EssentialData last;
        private EssentialData high;
        private EssentialData low;
        private EssentialData color;
        private EssentialData negative;
        private IColorTable _colorTable;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboFirst;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboLast;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboColor;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboHighest;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboLowest;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboNegative;
        private Label labelShow;
        private Label labelColor;

        /// <summary>
        /// Gets or sets the configured <see cref="IColorTable"/> to be used for <see cref="Color"/> items selection.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        public IColorTable ColorTable
        {
            get
            {
                return _colorTable;
            }

            set
            {
                if (value != null)
                {
                    _colorTable = value;
                }
                else
                {
                    _colorTable = global::EvroLix.Forms.Colors.ColorTable.Empty;
                }

                // Propagate the new value to existing controls.
                this.colorComboFirst.ColorTable = this._colorTable;
                this.colorComboLast.ColorTable = this._colorTable;
                this.colorComboHighest.ColorTable = this._colorTable;
                this.colorComboLowest.ColorTable = this._colorTable;
                this.colorComboNegative.ColorTable = this._colorTable;
                this.colorComboColor.ColorTable = this._colorTable;
            }
        }

        /// <summary>
        /// Occurs when a first point style has changed.
        /// </summary>
        public event EventHandler<EventArgs> FirstPointStyleChanged;

        /// <summary>
        /// Occurs when a last point style has changed.
        /// </summary>
        public event EventHandler<EventArgs> LastPointStyleChanged;

        /// <summary>
        /// Occurs when a highest point style has changed.
        /// </summary>
        public event EventHandler<EventArgs> HighestPointStyleChanged;

        /// <summary>
        /// Occurs when a lowest point style has changed.
        /// </summary>
        public event EventHandler<EventArgs> LowestPointStyleChanged;

        /// <summary>
        /// Occurs when a negative point style has changed.
        /// </summary>
        public event EventHandler<EventArgs> NegativePointStyleChanged;

        /// <summary>
        /// Occurs when the Color changes.
        /// </summary>
        public event EventHandler<EventArgs> ColorChanged;

        /// <summary>
        /// Initializes a new instance of <see cref="ColorsControl"/> class.
        /// </summary>
        public ColorsControl()
        {
            this.InitializeComponent();

            ControlsTabStopAdapter.FixTabStopOrder(this);

            this.checkBoxFirstValue.CheckedChanged += new EventHandler(this.checkBoxFirstValue_CheckedChanged);
            this.checkBoxLastValue.CheckedChanged += new EventHandler(this.checkBoxLastValue_CheckedChanged);
            this.checkBoxHighest.CheckedChanged += new EventHandler(this.checkBoxHighest_CheckedChanged);
            this.checkBoxLowest.CheckedChanged += new EventHandler(this.checkBoxLowest_CheckedChanged);
            this.checkBoxNegative.CheckedChanged += new EventHandler(this.checkBoxNegative_CheckedChanged);

            this.colorComboFirst.SelectedColorChanged += new EventHandler<EventArgs>(this.colorComboFirst_SelectedColorChanged);
            this.colorComboLast.SelectedColorChanged += new EventHandler<EventArgs>(this.colorComboLast_SelectedColorChanged);
            this.colorComboHighest.SelectedColorChanged += new EventHandler<EventArgs>(this.colorComboHighest_SelectedColorChanged);
            this.colorComboLowest.SelectedColorChanged += new EventHandler<EventArgs>(this.colorComboLowest_SelectedColorChanged);
            this.colorComboNegative.SelectedColorChanged += new EventHandler<EventArgs>(this.colorComboNegative_SelectedColorChanged);
            this.colorComboColor.SelectedColorChanged += new EventHandler<EventArgs>(this.colorCombo_SelectedColorChanged);

            this.colorComboFirst.Enabled = false;
            this.colorComboLast.Enabled = false;
            this.colorComboHighest.Enabled = false;
            this.colorComboLowest.Enabled = false;
            this.colorComboNegative.Enabled = false;
            this.colorComboColor.Enabled = true;
        }

        private void colorComboFirst_SelectedColorChanged(object sender, EventArgs args)
        {
            this.first.Color = this.colorComboFirst.Color;
            this.OnFirstPointStyleChanged();
        }

        private void colorComboLast_SelectedColorChanged(object sender, EventArgs args)
        {
            this.last.Color = this.colorComboLast.Color;
            this.OnLastPointStyleChanged();
        }

        private void colorComboHighest_SelectedColorChanged(object sender, EventArgs args)
        {
            this.high.Color = this.colorComboHighest.Color;
            this.OnHighestPointStyleChanged();
        }

        private void colorComboLowest_SelectedColorChanged(object sender, EventArgs args)
        {
            this.low.Color = this.colorComboLowest.Color;
            this.OnLowestPointStyleChanged();
        }

        private void colorComboNegative_SelectedColorChanged(object sender, EventArgs args)
        {
            this.negative.Color = this.colorComboNegative.Color;
            this.OnNegativePointStyleChanged();
        }

        private void colorCombo_SelectedColorChanged(object sender, EventArgs args)
        {
            this.color.Color = this.colorComboColor.Color;
            this.OnColorChanged(sender, args);
        }

        private void checkBoxFirstValue_CheckedChanged(object sender, EventArgs e)
        {
            this.first.Display = this.checkBoxFirstValue.Checked;
            ColorComboboxEnable(this.colorComboFirst, this.checkBoxFirstValue.Checked);
            this.OnFirstPointStyleChanged();
        }

        private void checkBoxLastValue_CheckedChanged(object sender, EventArgs e)
        {
            this.last.Display = this.checkBoxLastValue.Checked;
            ColorComboboxEnable(this.colorComboLast, this.checkBoxLastValue.Checked);
            this.OnLastPointStyleChanged();
        }

        private void checkBoxHighest_CheckedChanged(object sender, EventArgs e)
        {
            this.high.Display = this.checkBoxHighest.Checked;
            ColorComboboxEnable(this.colorComboHighest, this.checkBoxHighest.Checked);
            this.OnHighestPointStyleChanged();
        }

        private void checkBoxLowest_CheckedChanged(object sender, EventArgs e)
        {
            this.low.Display = this.checkBoxLowest.Checked;
            ColorComboboxEnable(this.colorComboLowest, this.checkBoxLowest.Checked);
            this.OnLowestPointStyleChanged();
        }

        private void checkBoxNegative_CheckedChanged(object sender, EventArgs e)
        {
            this.negative.Display = this.checkBoxNegative.Checked;
            ColorComboboxEnable(this.colorComboNegative, this.checkBoxNegative.Checked);
            this.OnNegativePointStyleChanged();
        }

        /// <summary>
        /// Gets or sets Display, Color for First Point.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public EssentialData First
        {
            get
            {
                return this.first;
            }

            set
            {
                if (value != null)
                {
                    if (value.Equals(this.first))
                    {
                        return;
                    }

                    this.first = value;
                    this.checkBoxFirstValue.Checked = this.first.Display;
                    this.colorComboFirst.Color = this.first.Color;
                    ColorComboboxEnable(this.colorComboFirst, this.checkBoxFirstValue.Checked);
                    this.OnFirstPointStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets Display, Color for Last Point.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public EssentialData Last
        {
            get
            {
                return this.last;
            }

            set
            {
                if (value != null)
                {
                    if (value.Equals(this.last))
                    {
                        return;
                    }

                    this.last = value;
                    this.checkBoxLastValue.Checked = this.last.Display;
                    this.colorComboLast.Color = this.last.Color;
                    ColorComboboxEnable(this.colorComboLast, this.checkBoxLastValue.Checked);
                    this.OnLastPointStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets Display, Color for Highest Point.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public EssentialData High
        {
            get
            {
                return this.high;
            }

            set
            {
                if (value != null)
                {
                    if (value.Equals(this.high))
                    {
                        return;
                    }

                    this.high = value;
                    this.checkBoxHighest.Checked = this.high.Display;
                    this.colorComboHighest.Color = this.high.Color;
                    ColorComboboxEnable(this.colorComboHighest, this.checkBoxHighest.Checked);
                    this.OnHighestPointStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets Display, Color for Lowest Point.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public EssentialData Low
        {
            get
            {
                return this.low;
            }

            set
            {
                if (value != null)
                {
                    if (value.Equals(this.low))
                    {
                        return;
                    }

                    this.low = value;
                    this.checkBoxLowest.Checked = this.low.Display;
                    this.colorComboLowest.Color = this.low.Color;
                    ColorComboboxEnable(this.colorComboLowest, this.checkBoxLowest.Checked);
                    this.OnLowestPointStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the main sparkline Color.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public EssentialData Color
        {
            get
            {
                return this.color;
            }

            set
            {
                if (value != null)
                {
                    if ((this.color != null) && value.Color.Equals(this.color.Color))
                    {
                        return;
                    }

                    this.color = value;
                    this.colorComboColor.Color = this.color.Color;
                    this.OnColorChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets Display, Color for Negative Point.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public EssentialData Negative
        {
            get
            {
                return this.negative;
            }

            set
            {
                if (value != null)
                {
                    if (value.Equals(this.negative))
                    {
                        return;
                    }

                    this.negative = value;
                    this.checkBoxNegative.Checked = this.negative.Display;
                    this.colorComboNegative.Color = this.negative.Color;
                    ColorComboboxEnable(this.colorComboNegative, this.checkBoxNegative.Checked);
                    this.OnNegativePointStyleChanged();
                }
            }
        }

        /// <summary>
        /// Sets <see cref="Negative"/> CheckBox caption.
        /// </summary>
        public string NegativeCaption
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Invalid 'Negative' checkbox caption.");
                }

                this.checkBoxNegative.Text = value;
            }
        }

        private void ColorComboboxEnable(global::EvroLix.SpreadsheetDialogs.Common.ColorComboBox combo, bool enable)
        {
            combo.Enabled = enable;
        }

        /// <summary>
        /// Raises the FirstPointStyleChanged event.
        /// </summary>
        protected virtual void OnFirstPointStyleChanged()
        {
            if (this.FirstPointStyleChanged != null)
            {
                this.FirstPointStyleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the LastPointStyleChanged event.
        /// </summary>
        protected virtual void OnLastPointStyleChanged()
        {
            if (this.LastPointStyleChanged != null)
            {
                this.LastPointStyleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the HighestPointStyleChanged event.
        /// </summary>
        protected virtual void OnHighestPointStyleChanged()
        {
            if (this.HighestPointStyleChanged != null)
            {
                this.HighestPointStyleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the LowestPointStyleChanged event.
        /// </summary>
        protected virtual void OnLowestPointStyleChanged()
        {
            if (this.LowestPointStyleChanged != null)
            {
                this.LowestPointStyleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the NegativePointStyleChanged event.
        /// </summary>
        protected virtual void OnNegativePointStyleChanged()
        {
            if (this.NegativePointStyleChanged != null)
            {
                this.NegativePointStyleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the ColorChanged event.
        /// </summary>
        protected virtual void OnColorChanged(object sender, EventArgs e)
        {
            if (this.ColorChanged != null)
            {
                this.ColorChanged(sender, e);
            }
        }
    }
}
