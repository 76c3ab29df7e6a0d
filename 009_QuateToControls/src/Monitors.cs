/*
 * Lists the attached monitors with their bounds and primary flag by calling EnumDisplayMonitors
 * through Win32Gate. The callback collects each monitor into a scratch list, and Refresh copies
 * that list into a cached array. Both public properties call Refresh first. Refresh enumerates
 * again only when the monitor count changes.
 */
using System;
using System.Collections;
using System.Drawing;
namespace QuateTo.Controls
{
  internal static class Monitors
  {

    /// <summary>
    /// Index into screens of the primary monitor; -1 while an enumeration is running.
    /// </summary>
    static int primaryMonitorIdx = 0;

    static Monitors.MonitorScreen[] screens = null;

    /// <summary>
    /// Scratch list filled by FindMonitorCallback during one enumeration and cleared after its
    /// contents are copied into screens.
    /// </summary>
    static ArrayList array = new ArrayList();

    private static bool FindMonitorCallback(IntPtr monitor, IntPtr hdc, IntPtr lprcMonitor, IntPtr lparam)
    {

      var mi = new Win32Gate.MONITORINFOEX();
      Win32Gate.GetMonitorInfo(new System.Runtime.InteropServices.HandleRef(null, monitor), mi);

      Rectangle bounds = Rectangle.FromLTRB(
              mi.rcMonitor.left,
              mi.rcMonitor.top,
              mi.rcMonitor.right,
              mi.rcMonitor.bottom);

      // Bit 0 of dwFlags marks the primary monitor.
      bool primary = (mi.dwFlags & /*MONITORINFOF_PRIMARY*/ 0x00000001) != 0;

      if (primary)
      {
        primaryMonitorIdx = array.Count;
      }
      array.Add(new MonitorScreen(bounds, primary));

      // Returning true tells Windows to continue with the next monitor.
      return true;
    }


    private static void Refresh()
    {
      // Enumerates again only on first use or when the count changes; a rearrangement with the
      // same count keeps the cached bounds.
      if (screens == null || System.Windows.Forms.SystemInformation.MonitorCount != screens.Length)
      {
        primaryMonitorIdx = -1;

        Win32Gate.MonitorEnumProc proc = new Win32Gate.MonitorEnumProc(FindMonitorCallback);
        // Mono's user32 has no EnumDisplayMonitors: no monitor is found, and PrimaryMonitor is null.
        try { Win32Gate.EnumDisplayMonitors(Win32Gate.NullHandleRef, null, proc, IntPtr.Zero); }
        catch (EntryPointNotFoundException) { }
        screens = new MonitorScreen[array.Count];
        array.CopyTo(screens, 0);
        if (primaryMonitorIdx == -1)
        {
          // there is no primary monitor?, just fall back to the first one like Screen.PrimaryScreen does
          primaryMonitorIdx = 0;
        }
        array.Clear();
      }

    }

    public static MonitorScreen[] AllScreens
    {
      get
      {
        Refresh();
        return screens;
      }
    }

    public static MonitorScreen PrimaryMonitor
    {
      get
      {
        Refresh();
        // screens is empty when enumeration found no monitor, and null is returned then.
        if (screens.Length > 0)
        {
          return screens[primaryMonitorIdx];
        }

        return null;
      }
    }

    public class MonitorScreen
    {

      private readonly Rectangle bounds;
      private readonly bool isPrimary;

      public Rectangle Bounds
      {
        get
        {
          return bounds;
        }
      }

      public bool IsPrimary
      {
        get
        {
          return isPrimary;
        }
      }

      public MonitorScreen(Rectangle bounds, bool isPrimary)
      {
        this.bounds = bounds;
        this.isPrimary = isPrimary;
      }
    }
  }
}
