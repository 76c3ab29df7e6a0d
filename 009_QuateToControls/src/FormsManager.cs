/*
 * Saves and restores each form's position and size in the current user's registry. The constructor
 * hooks the form's Load and Closed events, so no further calls are needed. On close the bounds are
 * written as a semicolon-separated string. On load they are read back, but only for resizable
 * border styles. If the restored form's center falls on no monitor, the form is re-centered from
 * the primary monitor's size while keeping its saved width and height.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.Text;

namespace QuateTo.Controls
{
  public class FormsManager
  {
    Form form;
    /// <summary>
    /// Registry subkey under HKEY_CURRENT_USER, with "\LocationAndSize" appended by the
    /// constructor; each form's bounds are stored as a value named after form.Name.
    /// </summary>
    string appKeyPath;

    public FormsManager(Form form, string appKeyPath)
    {
      if (form == null || appKeyPath == null)
      {
        throw new System.ArgumentNullException("form or appKeyPath");
      }
      this.form = form;
      this.appKeyPath = appKeyPath + @"\LocationAndSize";
      form.Load += new System.EventHandler(form_Load);
      form.Closed += new System.EventHandler(form_Closed);
    }

    private void form_Load(object sender, System.EventArgs e)
    {
      // Fixed-size forms skip restoring, but form_Closed still saves their bounds.
      if ((form.FormBorderStyle != FormBorderStyle.Sizable) && (form.FormBorderStyle != FormBorderStyle.SizableToolWindow))
        return;

      RegistryKey key = Registry.CurrentUser.CreateSubKey(appKeyPath);
      // The "0" default means nothing was saved; otherwise the text is "x;y;w;h" as written by
      // form_Closed, e.g. "100;50;800;600".
      string values = (string)key.GetValue(form.Name, "0");
      if (!values.Equals("0"))
      {
        string[] vals = values.Split(new char[] { ';' });
        form.Bounds = new Rectangle(int.Parse(vals[0]), int.Parse(vals[1]), int.Parse(vals[2]), int.Parse(vals[3]));
        // Re-centers when the saved position is off every monitor, e.g. after a display was
        // removed; with a 1920x1080 primary and an 800x600 form, dx=560 and dy=240.
        if (Monitors.PrimaryMonitor != null && !IsFormVisible())
        {
          if (Monitors.AllScreens.Length > 0)
          {
            Monitors.MonitorScreen monitor = Monitors.PrimaryMonitor;
            int dx;
            int dy;


            {dx = (monitor.Bounds.Width - form.Bounds.Width) / 2;}

            {dy = (monitor.Bounds.Height - form.Bounds.Height) / 2;}

            form.Bounds = new Rectangle(dx, dy, form.Bounds.Width, form.Bounds.Height);
          }
        }
      }
    }

    private void form_Closed(object sender, System.EventArgs e)
    {
      StringBuilder data = new StringBuilder();
      // A minimized form's Bounds do not hold its normal size, so RestoreBounds is saved instead.
      Rectangle bounds = form.WindowState == FormWindowState.Minimized ? form.RestoreBounds : form.Bounds;
      data.Append(bounds.X.ToString());
      data.Append(';');
      data.Append(bounds.Y.ToString());
      data.Append(';');
      data.Append(bounds.Width.ToString());
      data.Append(';');
      data.Append(bounds.Height.ToString());
      // CreateSubKey opens the key if it exists or creates it.
      RegistryKey key = Registry.CurrentUser.CreateSubKey(appKeyPath);
      key.SetValue(form.Name, data.ToString());
    }

    private bool IsFormVisible()
    {
      // A form with zero width or height counts as not visible.
      if (form.Bounds.Width == 0 || form.Bounds.Height == 0)
      {
        return false;
      }

      // Only the center point is tested, so a form partly off-screen still counts as visible if
      // its middle lies on some monitor.
      Point center = new Point(form.Bounds.X + form.Bounds.Width / 2, form.Bounds.Y + form.Bounds.Height / 2);
      foreach (Monitors.MonitorScreen monitor in Monitors.AllScreens)
      {
        if (monitor.Bounds.Contains(center))
        {
          return true;
        }
      }

      return false;
    }

  }
}
