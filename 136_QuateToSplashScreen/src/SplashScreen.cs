using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QuateTo.SplashScreen
{
    /// <summary>
    /// The start-up window of a client application: the application's splash image, or its
    /// category, name, version and copyright on a plain panel. It stays up at least MinimumTime
    /// once shown.
    /// </summary>
    public static class SplashScreen
    {
        private const int MinimumTime = 1500;

        private static Form _form;
        private static readonly Stopwatch _shown = new Stopwatch();

        public static Image SplashImage { get; set; }
        public static string ApplicationCategory { get; set; }
        public static string ApplicationName { get; set; }
        public static string ApplicationVersion { get; set; }
        public static string Copyright { get; set; }

        public static bool IsShown
        {
            get { return _form != null; }
        }

        /// <summary>
        /// Shows the splash screen centred over the owner window (or the screen when there is none).
        /// </summary>
        public static void Show(IntPtr hwndOwner)
        {
            if (_form != null)
                return;

            Form form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.CenterScreen,
                BackColor = Color.White,
                Size = SplashImage != null ? SplashImage.Size : new Size(420, 220)
            };
            if (SplashImage != null)
            {
                form.BackgroundImage = SplashImage;
            }
            else
            {
                Label text = new Label
                {
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Font = new Font(FontFamily.GenericSansSerif, 11f),
                    Text = string.Join(Environment.NewLine, ApplicationCategory, ApplicationName, ApplicationVersion, string.Empty, Copyright)
                };
                form.Controls.Add(text);
            }

            Control owner = hwndOwner != IntPtr.Zero ? Control.FromHandle(hwndOwner) : null;
            if (owner != null)
                form.Show(owner);
            else
                form.Show();
            form.Refresh();
            _form = form;
            _shown.Restart();
        }

        /// <summary>
        /// Waits until the splash screen has been up for its minimum time; with close, it is then
        /// closed.
        /// </summary>
        public static void Wait(bool close)
        {
            if (_form == null)
                return;
            long rest = MinimumTime - _shown.ElapsedMilliseconds;
            if (rest > 0)
                Thread.Sleep((int)rest);
            if (close)
                Close(false);
        }

        /// <summary>
        /// Closes the splash screen; with wait, only after its minimum time.
        /// </summary>
        public static void Close(bool wait)
        {
            if (_form == null)
                return;
            if (wait)
                Wait(false);
            Form form = _form;
            _form = null;
            form.Close();
            form.Dispose();
        }
    }
}
