/*
 * Shows two-level progress in a topmost tool window. The lower bar tracks phases and the upper bar
 * tracks steps within the current phase, and each bar has its own label. Callers set TotalPhases,
 * then call NextPhase once per phase with that phase's step count, and NextStep once per step.
 * SkipPhase advances one phase with the step bar shown as full. The three Show* flags hide or show
 * the caption, the cancel button and the step row, and each change reruns the layout in
 * OnSizeChanged, which spaces the visible rows evenly down the window. Clicking cancel raises
 * Cancelled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace EltaNor.Forms
{
    public class ProgressWindow : Form
    {
        private IContainer components;
        private ProgressBar progressCurrent;
        private ProgressBar progressTotal;
        private Label labelTotal;
        private Label labelCurrent;
        private Button buttonCancel;
        private Label labelMain;

        /// <summary>
        /// currentPhase starts at -1 so the first NextPhase moves it to 0 and the phase bar starts
        /// at 0%. totalSteps starts at 1 because it is a divisor.
        /// </summary>
        private int totalPhases = 1;
        private int currentPhase = -1;
        private int totalSteps = 1;
        private int currentStep = 0;

        /// <summary>
        /// The flags keep the requested visibility apart from the controls, because Control.Visible
        /// reads false while the form itself is not yet shown. OnShown copies them back onto the
        /// controls.
        /// </summary>
        private bool cancelVisible;
        private bool captionVisible;
        private bool detailsVisible;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressWindow));
            this.progressCurrent = new System.Windows.Forms.ProgressBar();
            this.progressTotal = new System.Windows.Forms.ProgressBar();
            this.labelTotal = new System.Windows.Forms.Label();
            this.labelCurrent = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelMain = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressCurrent
            // 
            resources.ApplyResources(this.progressCurrent, "progressCurrent");
            this.progressCurrent.Name = "progressCurrent";
            this.progressCurrent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // progressTotal
            // 
            resources.ApplyResources(this.progressTotal, "progressTotal");
            this.progressTotal.Name = "progressTotal";
            this.progressTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // labelTotal
            // 
            resources.ApplyResources(this.labelTotal, "labelTotal");
            this.labelTotal.Name = "labelTotal";
            // 
            // labelCurrent
            // 
            resources.ApplyResources(this.labelCurrent, "labelCurrent");
            this.labelCurrent.Name = "labelCurrent";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelMain
            // 
            resources.ApplyResources(this.labelMain, "labelMain");
            this.labelMain.Name = "labelMain";
            // 
            // ProgressWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelMain);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelCurrent);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.progressTotal);
            this.Controls.Add(this.progressCurrent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The cancel button is also the form's CancelButton with DialogResult Cancel, so Escape
        /// clicks it too, and a modally shown form closes after the click.
        /// </summary>
        public event EventHandler<EventArgs> Cancelled;

        public string Caption
        {
            get
            {
                return this.labelMain.Text;
            }
            set
            {
                this.labelMain.Text = value;
            }
        }

        public bool ShowCaption
        {
            get
            {
                return this.captionVisible;
            }
            set
            {
                this.labelMain.Visible = value;
                this.captionVisible = value;
                // Calls the layout directly so the rows are respaced even though the size itself
                // did not change.
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        public bool ShowCancelButton
        {
            get
            {
                return this.cancelVisible;
            }
            set
            {
                this.buttonCancel.Visible = value;
                this.cancelVisible = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        public bool ShowDetailedProgress
        {
            get
            {
                return this.detailsVisible;
            }
            set
            {
                this.progressCurrent.Visible = value;
                this.labelCurrent.Visible = value;
                this.detailsVisible = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts with the caption and cancel button hidden and the step row shown, and clears the
        /// designer texts.
        /// </summary>
        public ProgressWindow()
        {
            InitializeComponent();
            this.buttonCancel.Visible = false;
            this.cancelVisible = false;
            this.labelMain.Visible = false;
            this.captionVisible = false;
            this.detailsVisible = true;
            
            this.buttonCancel.Text = Resources.Strings.BUTTON_TEXT_CANCEL;
            this.labelCurrent.Text = "";
            this.labelMain.Text = "";
            this.labelTotal.Text = "";
        }
        
        public ProgressBarStyle ProgressStyle
        {
            get
            {
                return this.progressCurrent.Style;
            }
            set
            {
                this.progressCurrent.Style = value;
                this.progressTotal.Style = value;
            }
        }

        public int TotalPhases
        {
            get { return this.totalPhases; }
            set { this.totalPhases = value; }
        }

        public int TotalSteps
        {
            get { return this.totalSteps; }
            // Resets the step count for a new total and turns 0 into 1, because NextStep divides
            // by totalSteps.
            set
            {
                this.currentStep = 0;
                this.totalSteps = value;
                if (this.totalSteps == checked(0))
                {
                    this.totalSteps = checked(1);
                }
            }
        }

        /// <summary>
        /// Starts the next phase by bumping currentPhase, resetting the step state the same way
        /// TotalSteps does, showing the phase name and setting the phase bar to the share of phases
        /// already finished.
        /// </summary>
        public void NextPhase(string phase, int _totalSteps)
        {
            this.currentPhase = checked(this.currentPhase + checked(1));
            this.totalSteps = _totalSteps;
            if (this.totalSteps == checked(0))
            {
                this.totalSteps = checked(1);
            }
            this.currentStep = 0;
            this.labelTotal.Text = phase;
            // With TotalPhases 4, the third call has currentPhase 2, so 2/4*100 = 50. Extra phases
            // are capped at 100. If totalPhases is 0, for example after Reset, the quotient is not
            // finite and the checked cast throws OverflowException.
            int progress = checked((int)(this.currentPhase / ((float)this.totalPhases) * 100.0d));
            this.progressTotal.Value = (progress > 100) ? (100) : (progress);
            this.progressCurrent.Value = 0;
            // When cancel is offered, DoEvents handles pending messages so a click on the button
            // can be processed while work runs on the UI thread.
            if (this.cancelVisible)
            {
                Application.DoEvents();
            }
            // Update repaints right away rather than waiting for the message loop.
            this.Update();
        }

        public void NextPhase(string phase, string step, int _totalSteps)
        {
            // Sets the step label first, since the other overload leaves labelCurrent unchanged.
            this.labelCurrent.Text = step;
            this.NextPhase(phase, _totalSteps);
        }

        public void SkipPhase()
        {
            this.currentPhase = checked(this.currentPhase + checked(1));
            this.totalSteps = checked(1);
            // currentStep equals totalSteps, so the step bar reads 100%. A later NextStep would
            // compute 2/1*100 = 200, which is capped to 100.
            this.currentStep = checked(1);
            this.labelTotal.Text = "";
            this.labelCurrent.Text = "";
            
            int progress = checked((int)(this.currentPhase / ((float)this.totalPhases) * 100.0d));
            this.progressTotal.Value = (progress > 100) ? (100) : (progress);
            this.progressCurrent.Value = checked(100);
            this.Update();
        }

        public void NextStep(string step)
        {
            // When the step row is hidden, nothing is counted either, so currentStep does not
            // advance.
            if (!this.detailsVisible)
            {
                return;
            }
            this.currentStep = checked(this.currentStep + checked(1));
            this.labelCurrent.Text = step;
            // With totalSteps 3, the second call gives 2/3*100 = 66.67, which the cast truncates
            // to 66.
            int progress = checked((int)(this.currentStep / ((float)this.totalSteps) * 100.0d));
            this.progressCurrent.Value = (progress > 100) ? (100) : (progress);
            this.Update();
        }

        public void NextStep()
        {
            if (!this.detailsVisible)
            {
                return;
            }
            this.currentStep = checked(this.currentStep + checked(1));
            this.labelCurrent.Text = "";
            int progress = checked((int)(this.currentStep / ((float)this.totalSteps) * 100.0d));
            this.progressCurrent.Value = (progress > 100) ? (100) : (progress);
            this.Update();
        }

        /// <summary>
        /// Sets both totals to 0 directly, without the TotalSteps clamp. TotalPhases and NextPhase
        /// must be called again before NextStep or NextPhase can compute a percentage without
        /// throwing.
        /// </summary>
        public void Reset()
        {
            this.totalPhases = 0;
            this.currentPhase = -1;
            this.totalSteps = 0;
            this.currentStep = 0;
            this.progressCurrent.Value = 0;
            this.progressTotal.Value = 0;
            this.Update();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (this.captionVisible)
            {
                // Each control is stretched so that its right margin equals its left offset. The
                // caption is resized only when it is shown.
                this.labelMain.Width = checked(this.Width - checked(2 * this.labelMain.Left));
            }
            this.labelCurrent.Width = checked(this.Width - checked(2 * this.labelCurrent.Left));
            this.progressCurrent.Width = checked(this.Width - checked(2 * this.progressCurrent.Left));
            this.labelTotal.Width = checked(this.Width - checked(2 * this.labelTotal.Left));
            this.progressTotal.Width = checked(this.Width - checked(2 * this.progressTotal.Left));
            if (this.cancelVisible)
            {
                this.buttonCancel.Left = checked((this.Width / checked(2)) - (this.buttonCancel.Width / checked(2)));
            }
            // The space left after the always-visible phase row, its 3-pixel gap and each visible
            // row is split into equal gaps. divisor counts one gap above the first row, one below
            // the last, and one between each pair. Example: client height 200, phase label 15,
            // phase bar 20 gives 162; a step row of 15+20+3 leaves 124, and 124/3 gives gaps of
            // 41.
            int spaceLeft = checked(checked(checked(this.ClientRectangle.Height - this.labelTotal.Height) - this.progressTotal.Height) - 3);
            int divisor = 2;
            if (this.cancelVisible)
            {
                spaceLeft = checked(spaceLeft - buttonCancel.Height);
                divisor = checked(divisor + 1);
            }
            if (this.captionVisible)
            {
                spaceLeft = checked(spaceLeft - this.labelMain.Height);
                divisor = checked(divisor + 1);
            }
            if (this.detailsVisible)
            {
                spaceLeft = checked(spaceLeft - (this.labelCurrent.Height + this.progressCurrent.Height + 3));
                divisor = checked(divisor + 1);
            }
            spaceLeft = checked(spaceLeft / divisor);

            // Rows are stacked in this order: caption, step row, phase row, then the button, each
            // one gap below the previous.
            int top = spaceLeft;
            if (this.captionVisible)
            {
                this.labelMain.Top = top;
                top = checked(this.labelMain.Bottom + spaceLeft);
            }
            if (this.detailsVisible)
            {
                this.labelCurrent.Top = top;
                this.progressCurrent.Top = checked(this.labelCurrent.Bottom + 3);
                top = checked(this.progressCurrent.Bottom + spaceLeft);
            }
            this.labelTotal.Top = top;
            this.progressTotal.Top = checked(this.labelTotal.Bottom + 3);
            if (this.cancelVisible)
            {
                this.buttonCancel.Top = checked(this.progressTotal.Bottom + spaceLeft);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Applies the requested visibility once the form is visible, then lays out again with
            // it.
            this.labelMain.Visible = this.captionVisible;
            this.buttonCancel.Visible = this.cancelVisible;
            this.labelCurrent.Visible = this.detailsVisible;
            this.progressCurrent.Visible = this.detailsVisible;
            this.OnSizeChanged(EventArgs.Empty);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only raises the event. Stopping the work is left to subscribers.
            if (this.Cancelled != null)
            {
                this.Cancelled(this, EventArgs.Empty);
            }
        }
    }
}
