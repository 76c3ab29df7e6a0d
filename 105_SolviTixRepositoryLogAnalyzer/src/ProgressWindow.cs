using System;

using System.Windows.Forms;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Generic window that is operated much like the progress window in MS Install folders.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The visibility of the caption, the cancel button and the detailed progress is
    /// controlled through the ShowCaption, ShowCancelButton and ShowDetailedProgress properties.
    /// </para>
    /// <para>
    /// ProgressWindow uses progress phases to determine the state of the overal progress bar,
    /// and progress steps to determine the state of the detailed progress bar. Both are
    /// reset to zero when the Reset method is called.
    /// </para>
    /// </remarks>
    internal partial class ProgressWindow : Form
    {
        public event EventHandler<EventArgs> Cancelled;

        int totalPhases = 1;
        /// <summary>
        /// Starts at -1 so the first NextPhase lands on phase 0.
        /// </summary>
        int currentPhase = -1;
        long totalSteps = 1;
        long currentStep = 0;
        bool cancelVisible;
        bool captionVisible;
        bool detailsVisible;

        /// <summary>
        /// Creates a new ProgressWindow.
        /// </summary>
        public ProgressWindow()
            : base()
        {
            // Must run first; the texts set below override whatever the resources assigned.
            InitializeComponent();
            this.buttonCancel.Visible = false;
            this.cancelVisible = false;
            this.labelMain.Visible = false;
            this.captionVisible = false;
            this.detailsVisible = true;
            this.buttonCancel.Text = "Cancel";
            this.labelCurrent.Text = String.Empty;
            this.labelMain.Text = String.Empty;
            this.labelTotal.Text = String.Empty;
        }

        #region properties

        /// <summary>
        /// Gets or sets the caption shown in the main progress label. See also ShowCaption.
        /// </summary>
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

        /// <summary>
        /// Gets or sets whether the main progress label (caption text) is visible or not.
        /// </summary>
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
                // Called directly to redo the layout, since toggling visibility does not change
                // the form's size.
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets whether the cancel button is visible or not. Visibility also
        /// toggles the DoEvents() call in NextPhase(), so that UI responsiveness and
        /// cancelling are only possible if this property is true.
        /// </summary>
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

        /// <summary>
        /// Gets or sets whether the detailed progress bar (progress steps) is visible or not.
        /// If this property is false, NextStep does not advance the detailed progress.
        /// </summary>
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
        /// Gets or sets whether the progress bars are continuous or marquee bars.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the total amount of progress phases that this window will display.
        /// </summary>
        public int TotalPhases
        {
            get
            {
                return this.totalPhases;
            }
            set
            {
                this.totalPhases = value;
            }
        }

        /// <summary>
        /// Gets or sets the total amount of progress steps that this window will display per phase.
        /// </summary>
        public long TotalSteps
        {
            get
            {
                return this.totalSteps;
            }
            set
            {
                // Restarts the step count but does not move the bar until the next NextStep.
                this.currentStep = 0;
                this.totalSteps = value;
                if (this.totalSteps == 0) this.totalSteps = 1;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Skip to the next phase started by label text 'phase', and initialize progress
        /// steps to the provided total steps.
        /// </summary>
        /// <param name="phase">The text of the phase overal progress label.</param>
        /// <param name="_totalSteps">The number of steps in the phase.</param>
        public void NextPhase(string phase, long _totalSteps)
        {
            currentPhase++;
            totalSteps = _totalSteps;
            // A zero count becomes 1, so the percentage in NextStep never divides by zero.
            if (totalSteps == 0) totalSteps = 1;
            currentStep = 0;

            labelTotal.Text = phase;
            // The first call moves currentPhase from -1 to 0, so a phase's share shows only once
            // the next phase starts. With 4 phases, the fourth call shows 3 / 4 = 75%. Calls past
            // TotalPhases are capped at 100.
            int nextVal = (int)((currentPhase / (float)totalPhases) * 100.0);
            progressTotal.Value = nextVal > 100 ? 100 : nextVal;
            progressCurrent.Value = 0;

            // Pumps pending messages so a cancel click can be handled; Cancelled handlers may
            // therefore run inside this call.
            if (this.cancelVisible) Application.DoEvents();
            // Repaints at once without processing input, so the bars move even when the caller
            // never yields the UI thread.
            this.Update();
        }

        /// <summary>
        /// Convenience overload of the regular NextPhase method, allowing you to set
        /// the task portion of the phase progress label.
        /// </summary>
        /// <param name="phase">The text of the phase overal progress label.</param>
        /// <param name="step">The text of the initial task label.</param>
        /// <param name="_totalSteps">The number of steps in the phase.</param>
        public void NextPhase(string phase, string step, long _totalSteps)
        {
            // Set first because NextPhase leaves labelCurrent untouched, so this text stays shown.
            labelCurrent.Text = step;
            this.NextPhase(phase, _totalSteps);
        }

        /// <summary>
        /// Skip to the next progress phase and mark the whole phase as completed.
        /// Also completes the phase detailed progress bar.
        /// </summary>
        public void SkipPhase()
        {
            // Step count equals total, so the detailed bar reads full; any later NextStep is
            // capped at 100.
            this.currentPhase++;
            this.totalSteps = 1;
            currentStep = 1;

            labelTotal.Text = String.Empty;
            labelCurrent.Text = String.Empty;
            int nextVal = (int)((currentPhase / (float)totalPhases) * 100.0);
            progressTotal.Value = nextVal > 100 ? 100 : nextVal;
            progressCurrent.Value = 100;
            this.Update();
        }

        /// <summary>
        /// Increase the progress in the detailed progress bar,clear whatever current step
        /// label text is set.
        /// </summary>
        public void NextStep()
        {
            this.NextStep(null, 1);
        }

        /// <summary>
        /// Increase the progress in the detailed progress bar, set a current step label text.
        /// </summary>
        /// <param name="step">The optional text describing what is happening in this step.</param>
        public void NextStep(string step)
        {
            this.NextStep(step, 1);
        }

        /// <summary>
        /// Increase the progress in the detailed progress bar by more than one.
        /// </summary>
        /// <param name="steps">The amount of steps that need to be done.</param>
        public void NextStep(int steps)
        {
            this.NextStep(null, steps);
        }

        /// <summary>
        /// Increase the progress in the detailed progress bar by more than one,
        /// set a current step label text.
        /// </summary>
        /// <param name="step">The optional text describing what is happening in this step.</param>
        /// <param name="steps">The amount of steps that need to be done.</param>
        public void NextStep(string step, int steps)
        {
            // While details are hidden, steps are not counted at all, so showing them later
            // resumes from the count reached then.
            if (!this.detailsVisible) return;
            currentStep += steps;

            // A null step clears the label instead of keeping the previous text.
            this.labelCurrent.Text = step ?? String.Empty;

            int nextVal = (int)((currentStep / (float)totalSteps) * 100.0);
            progressCurrent.Value = nextVal > 100 ? 100 : nextVal;
            this.Update();
        }

        /// <summary>
        /// Reset to sane state, for re-use.
        /// </summary>
        public void Reset()
        {
            // TotalPhases is left at zero and must be assigned again before NextPhase is called.
            this.totalPhases = 0;
            this.currentPhase = -1;
            this.totalSteps = 0;
            this.currentStep = 0;
            progressCurrent.Value = 0;
            progressTotal.Value = 0;
            this.Update();
        }

        #endregion

        #region events

        /// <summary>
        /// Adjust underlying progress bars based on the size of the form.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (this.captionVisible)
            {
                // Mirrors the left offset on the right for a symmetric margin.
                labelMain.Width = this.Width - (labelMain.Left * 2);
            }
            labelCurrent.Width = this.Width - (labelCurrent.Left * 2);
            progressCurrent.Width = this.Width - (progressCurrent.Left * 2);
            labelTotal.Width = this.Width - (labelTotal.Left * 2);
            progressTotal.Width = this.Width - (progressTotal.Left * 2);
            if (this.cancelVisible)
            {
                // Centers the button horizontally on the form.
                buttonCancel.Left = (this.Width / 2) - (buttonCancel.Width / 2);
            }

            // The free height left after the fixed parts is split into equal gaps, one above each
            // visible block plus one below the last. For example, a 200 pixel client with 13 pixel
            // labels and 23 pixel bars, details and cancel shown and no caption: 200 - 13 - 23 - 3
            // = 161, minus 23 for the button is 138, minus 39 for the details is 99, over 4 gaps
            // gives 24.
            int top = this.ClientRectangle.Height - labelTotal.Height - progressTotal.Height - 3;
            int count = 2;
            if (this.cancelVisible)
            {
                top -= buttonCancel.Height;
                count++;
            }
            if (this.captionVisible)
            {
                top -= labelMain.Height;
                count++;
            }
            if (this.detailsVisible)
            {
                top -= labelCurrent.Height + progressCurrent.Height + 3;
                count++;
            }
            // Integer division, so leftover pixels stay below the last block.
            top /= count;
            int nextTop = top;
            if (this.captionVisible)
            {
                labelMain.Top = nextTop;
                nextTop = labelMain.Bottom + top;
            }
            if (this.detailsVisible)
            {
                labelCurrent.Top = nextTop;
                progressCurrent.Top = labelCurrent.Bottom + 3;
                nextTop = progressCurrent.Bottom + top;
            }

            labelTotal.Top = nextTop;
            progressTotal.Top = labelTotal.Bottom + 3;
            if (this.cancelVisible)
            {
                buttonCancel.Top = progressTotal.Bottom + top;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            // Visibility is reapplied from the stored flags, which are what layout and NextPhase
            // consult.
            base.OnShown(e);
            labelMain.Visible = this.captionVisible;
            buttonCancel.Visible = this.cancelVisible;
            labelCurrent.Visible = this.detailsVisible;
            progressCurrent.Visible = this.detailsVisible;
            this.OnSizeChanged(EventArgs.Empty);
        }

        #endregion

        #region event handlers

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so under ShowDialog the form also closes after
            // this event; Escape reaches this handler through CancelButton.
            if (this.Cancelled != null) Cancelled(this, EventArgs.Empty);
        }

        #endregion
    }
}
