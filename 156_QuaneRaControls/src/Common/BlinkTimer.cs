using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Common
{
    /// <summary>
    /// Repaint timer for blinking elements; it raises Tick every 750 ms with a Graphics for the
    /// view as the sender.
    /// </summary>
    class BlinkTimer
    {
        #region Fields/Property

        public event EventHandler Tick;
        private readonly ListViewBase _view;
        private Timer _timer;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BlinkTimer"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        internal BlinkTimer(ListViewBase view)
        {
            _view = view;
        }

        #endregion

        #region Method

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // Calling Start again while running does nothing, so only one timer ever exists.
            if (_timer == null)
            {
                _timer = new Timer {Interval = 750};
                _timer.Tick += OnTick;
                _timer.Start();
                Logger.Log("BlinkTimer: Start");
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            // Does nothing while Tick still has subscribers, so listeners must unsubscribe before
            // Stop can release the timer.
            if (Tick == null && _timer != null)
            {
                _timer.Tick -= OnTick;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Called when [tick].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTick(object sender, EventArgs e)
        {
            // Stops itself once nobody listens or the view is disposed, since painting on a
            // disposed view would fail.
            if (Tick != null && !_view.IsDisposed)
            {
                // The Graphics is disposed right after the handlers return, so handlers must not
                // keep it.
                using (Graphics gr = _view.CreateGraphics())
                {
                    Logger.Log("BlinkTimer: Tick");
                    Tick(gr, EventArgs.Empty);
                }
            }
            else
            {
                Logger.Log("BlinkTimer: Stop");
                Tick = null;
                Stop();
            }
        }

        #endregion
    }
}
