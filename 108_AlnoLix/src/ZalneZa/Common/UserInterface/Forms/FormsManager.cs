using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZalneZa.Common.UserInterface.Forms
{
    /// <summary>
    /// System.Windows.Forms.Form manager.
    /// Provides some functionality for better user expirence
    /// in form processing.
    /// </summary>
    public sealed class FormsManager
    {
        private Form _form;
        private string _registryKey;

        /// <summary>
        /// Initializes a new instance of the
        /// FormsManager class.
        /// </summary>
        public FormsManager(Form form, string registryKey)
        {
            if (form == null || registryKey == null)
            {
                throw new ArgumentNullException();
            }
            _form = form;
            // Every manager built with the same key writes under this one subkey.
            _registryKey = registryKey + "\\LocationAndSize";

            _form.Load += OnFormLoad;
            _form.Closed += OnFormClosed;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // Only resizable forms get restored bounds, so fixed-size dialogs keep their designed
            // size.
            if (_form.FormBorderStyle != FormBorderStyle.Sizable &&
                _form.FormBorderStyle != FormBorderStyle.SizableToolWindow)
                return;

            RegistryKey fk = Registry.CurrentUser.CreateSubKey(_registryKey);
            // "0" marks a form with no saved value yet; the stored string is "X;Y;Width;Height" as
            // written on close.
            string info = (string)fk.GetValue(_form.Name, "0");
            if (!info.Equals("0"))
            {
                string[] dim = info.Split(new char[] { ';' });
                _form.Bounds = new Rectangle(int.Parse(dim[0]), int.Parse(dim[1]),
                    int.Parse(dim[2]), int.Parse(dim[3]));

                // if the form is not visible, inside primary screen
                // check that it's location is on one of the screens of the system.
                // Should solve the problem with when a second screen is available and you moved a
                // form thereto but then are logged on with just one screen -> form would not be visible.
                if (System.Windows.Forms.Screen.PrimaryScreen != null && !IsFormVisible() && Screen.AllScreens.Length > 0)
                {
                    // Centres on the primary screen using only its size, not its origin; e.g. a
                    // 1920x1080 primary and an 800x600 form give (560, 240).
                    _form.Bounds = new Rectangle((Screen.PrimaryScreen.Bounds.Width - _form.Bounds.Width) / 2,
                        (Screen.PrimaryScreen.Bounds.Height - _form.Bounds.Height) / 2,
                        _form.Bounds.Width, _form.Bounds.Height);
                }
            }
        }

        private void OnFormClosed(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            Rectangle bounds = _form.WindowState == FormWindowState.Minimized ? _form.RestoreBounds : _form.Bounds;
            sb.Append(bounds.X);
            sb.Append(';');
            sb.Append(bounds.Y);
            sb.Append(';');
            sb.Append(bounds.Width);
            sb.Append(';');
            sb.Append(bounds.Height);

            RegistryKey fk = Registry.CurrentUser.CreateSubKey(_registryKey);
            // The value is keyed by the form's Name, so forms sharing a Name and registry key
            // overwrite each other.
            fk.SetValue(_form.Name, sb.ToString());
        }

        private bool IsFormVisible()
        {
            // A zero width or height means there is nothing to show, so the form is treated as
            // off-screen and gets centred.
            if (_form.Bounds.Width == 0 || _form.Bounds.Height == 0)
                return false;

            Point formCenter = new Point(_form.Bounds.X + _form.Bounds.Width / 2,
              _form.Bounds.Y + _form.Bounds.Height / 2);

            // A form counts as visible only when its centre point lies inside some screen, so a
            // window half off the edge still keeps its saved place.
            return Screen.AllScreens.Any(screen => screen.Bounds.Contains(formCenter));
        }
    }
}
