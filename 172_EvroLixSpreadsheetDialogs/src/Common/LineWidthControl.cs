using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.Common
{
    /// <summary>
    /// Редактор ширины линии (новая версия).
    /// </summary>
    public class LineWidthControl : UserControl
    {
        /// <summary>
        /// Event generated when LineWidth property is changed.
        /// </summary>
        public event EventHandler<EventArgs> LineWidthChanged;

        /// <summary>
        /// Событие произошло нажатие на элементе управления. 
        /// </summary>
        public event EventHandler<EventArgs> ListBoxClicked;

        /// <summary>
        /// Событие произошло нажатие на клавишу enter.
        /// </summary>
        public event EventHandler<EventArgs> EnterPressed;

        /// <summary>
        /// Current width in points. It follows the numeric field and the list as soon as either
        /// changes.
        /// </summary>
        private float _lineWidth;
        /// <summary>
        /// Last committed width, which Escape restores. The setter, a list click and Enter commit
        /// it.
        /// </summary>
        private float _oldLineWidth = 0.0f;

        private IContainer components;
        private NumericUpDown numericUpDown;
        private LineWidthListBox lineWidthListBox;

        /// <summary>
        /// Инициализация новой версии line width control.
        /// </summary>
        public LineWidthControl()
    	{
            InitializeComponent();
            // Set while the default range still allows it and before the handlers are attached, so
            // setup raises no events.
            numericUpDown.Value = 1;

            numericUpDown.DecimalPlaces = 2;
            numericUpDown.Increment = 0.25M;
            numericUpDown.Minimum = 0.25M;
            numericUpDown.Maximum = 100;

            lineWidthListBox.LineWidth = 1;

    		numericUpDown.ValueChanged += numericUpDown_ValueChanged;
            lineWidthListBox.SelectedIndexChanged += lineWidthListBox_SelectedIndexChanged;

            // Подписка на событие click.
            lineWidthListBox.Click += OnListBoxClicked;


            // Подписка на событие нажатие на клавишу.
			lineWidthListBox.KeyPress += lineWidthListBox_KeyPress;
			numericUpDown.KeyPress += numericUpDown_KeyPress;
		}

        /// <summary>
        /// Line width property in points.
        /// </summary>
        public float LineWidth  
        { 
            get 
            {
                return _lineWidth;
            }
            set
            {
                // A width outside [0.25, 100] falls back to 1 and always raises LineWidthChanged,
                // even when the width is already 1.
                if (value < 0.25f || value > 100.0f)
                {
                    lineWidthListBox.LineWidth = 1.0f;
                    numericUpDown.Value = 1;
                    _lineWidth = 1.0f;
					_oldLineWidth = 1f;
					OnLineWidthChanged();
                    return;
                }


                // Setting the same width again raises nothing.
                if (value != _lineWidth)
    			{
    				_lineWidth = value;

					_oldLineWidth = value;			

					lineWidthListBox.LineWidth = value;
    				numericUpDown.Value = ((decimal) value);
    				OnLineWidthChanged();
				}
			}
		}

        /// <summary>
        /// Numeric up down value changed handler.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event parameters.</param>
        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Typing or spinning updates the width without raising LineWidthChanged. Enter or a
            // list click raises it later.
            _lineWidth = decimal.ToSingle(numericUpDown.Value);

        	if (lineWidthListBox.SelectedIndex > 0)
                lineWidthListBox.SelectedItem = null;
        }

        /// <summary>
        /// Numeric up down key pressed.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event parameters.</param>
        private void numericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
			// Escape restores the committed width through the setter. It is not marked handled and
			// falls through to the checks below.
			if (e.KeyChar == 27)
				LineWidth = _oldLineWidth;

			if (e.KeyChar == '\r')
			{
				OnEnterPressed();
				e.Handled = true;
				return;
			}

			// Tab is consumed here and moves focus to the list, so Tab toggles focus between the
			// two parts.
			if (e.KeyChar == '\t')
			{
				lineWidthListBox.Focus();
				e.Handled = true;
				return;
			}


        }
        /// <summary>
        /// List box key pressed.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event parameters.</param>
        private void lineWidthListBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
                LineWidth = _oldLineWidth;

            if (e.KeyChar == '\r')
            {
                OnEnterPressed();
                e.Handled = true;
                return;
            }

            if (e.KeyChar == '\t')
            {
                numericUpDown.Focus();
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// List box selected index changed handler.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event parameters.</param>
        private void lineWidthListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        	_lineWidth = lineWidthListBox.LineWidth;

			// Detached so that writing the value does not run numericUpDown_ValueChanged, which
			// would clear the list selection just made.
			numericUpDown.ValueChanged -= numericUpDown_ValueChanged;
			numericUpDown.Value = (decimal)lineWidthListBox.LineWidth;
			numericUpDown.ValueChanged += numericUpDown_ValueChanged;


            OnLineWidthChanged();
        }

        /// <summary>
        /// Send line width changed.
        /// </summary>
        protected virtual void OnLineWidthChanged()
        {
            if (LineWidthChanged != null)
                LineWidthChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Вызывает событие click для виджета LineWidthListBox. 
        /// </summary>
        protected virtual void OnListBoxClicked(object sender, EventArgs e)
        {
            // The list value becomes the committed width, and LineWidthChanged is raised before
            // ListBoxClicked.
            _oldLineWidth = _lineWidth = lineWidthListBox.LineWidth;
            OnLineWidthChanged();
            if (ListBoxClicked != null)
                ListBoxClicked(sender, e);
		}

        /// <summary>
        /// Отправтить событие о нажатии вводы.
        /// </summary>
        protected virtual void OnEnterPressed()
        {
            // Enter commits the current width, so a later Escape returns to it.
            _oldLineWidth = _lineWidth;
            OnLineWidthChanged();
            if (EnterPressed != null)

                EnterPressed(this, EventArgs.Empty);
		}

        /// <summary>
        /// Освободить занимаемые ресурсы.
        /// </summary>
        /// <param name="disposing">Освободить?</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
    	{
    		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (LineWidthControl));
    		this.numericUpDown = new System.Windows.Forms.NumericUpDown();
    		this.lineWidthListBox = new EvroLix.SpreadsheetDialogs.Common.LineWidthListBox();
    		((System.ComponentModel.ISupportInitialize) (this.numericUpDown)).BeginInit();
    		this.SuspendLayout();
    		// 
    		// numericUpDown
    		// 
    		this.numericUpDown.Location = new System.Drawing.Point(3, 128);
    		this.numericUpDown.Name = "numericUpDown";
    		this.numericUpDown.Size = new System.Drawing.Size(107, 20);
    		this.numericUpDown.TabIndex = 1;
    		// 
    		// lineWidthListBox
    		// 
    		this.lineWidthListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
    		this.lineWidthListBox.FormattingEnabled = true;
    		this.lineWidthListBox.ItemHeight = 20;
    		this.lineWidthListBox.LineWidth = -1f;
    		this.lineWidthListBox.Location = new System.Drawing.Point(3, 3);
    		this.lineWidthListBox.Name = "lineWidthListBox";
    		this.lineWidthListBox.SelectionBackgroundColor = System.Drawing.SystemColors.ButtonFace;
    		this.lineWidthListBox.SelectionRectangleColor = System.Drawing.SystemColors.ActiveBorder;
    		this.lineWidthListBox.Size = new System.Drawing.Size(107, 124);
    		this.lineWidthListBox.TabIndex = 0;
    		// 
    		// LineWidthControl
    		// 
    		this.Controls.Add(this.lineWidthListBox);
    		this.Controls.Add(this.numericUpDown);
    		this.Name = "LineWidthControl";
    		this.Size = new System.Drawing.Size(113, 150);
    		((System.ComponentModel.ISupportInitialize) (this.numericUpDown)).EndInit();
    		this.ResumeLayout(false);
    	}
    }
}
