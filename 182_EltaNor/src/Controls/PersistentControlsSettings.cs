/*
 * Saves control layout per form in the current user's registry, under a key built from the form
 * name and control name. Each Lock overload first hooks the form's Closing event to save the
 * current state, then immediately restores any saved state, so the control's size and columns
 * should already exist when it is called. Split containers store the splitter distance as a
 * string, and list-view trees store column widths joined by semicolons.
 */
using System;
using System.Text;

using System.Windows.Forms;

using Microsoft.Win32;

using QuaneRaControls;

namespace EltaNor.Controls
{
  public class PersistentControlsSettings
  {
    private static string GetRegistryKeyName(string formName, string controlName)
    {
      // For form "MainForm" and control "split1" the key ends in FormSettings\MainForm\split1.
      return string.Format(@"Software\TORVODEX AG\OlapStudio\Settings\FormSettings\{0}\{1}", formName, controlName);
    }

    public static void Lock(Form parentForm, SplitContainer splitContainer)
    {
      parentForm.Closing += delegate(object a, System.ComponentModel.CancelEventArgs b)
      {
        // CreateSubKey opens the key or creates it, so the first close of a form writes the entry.
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GetRegistryKeyName(parentForm.Name, splitContainer.Name)))
        {
          if (key == null)
          {
            return;
          }

          key.SetValue("SplitterDistance", splitContainer.SplitterDistance, RegistryValueKind.String);
        }
      };

      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetRegistryKeyName(parentForm.Name, splitContainer.Name)))
      {
        if (key == null)
        {
          return;
        }

        object val = key.GetValue("SplitterDistance");
        if (val != null && val is string)
        {
          int objVal;
          // A value that is not a string or does not parse as an integer is ignored, leaving the
          // current distance.
          if (int.TryParse((string)val, out objVal))
          {
            splitContainer.SplitterDistance = objVal;
          }
        }
      }
    }

    public static void Lock(Form parentForm, ListViewTree listView)
    {
      parentForm.Closing += delegate(object a, System.ComponentModel.CancelEventArgs b)
      {
        StringBuilder sb = new StringBuilder();

        foreach (IColumnNode column in listView.Columns)
        {
          // Three columns of widths 100, 80 and 50 give "100;80;50;", and the trailing semicolon
          // yields an empty last piece when the value is split.
          sb.Append(string.Format("{0};", column.Width));
        }

        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GetRegistryKeyName(parentForm.Name, listView.Name)))
        {
          if (key == null)
          {
            return;
          }

          key.SetValue("Columns", sb.ToString());
        }
      };

      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetRegistryKeyName(parentForm.Name, listView.Name)))
      {
        if (key == null)
        {
          return;
        }

        object val = key.GetValue("Columns");
        if (val != null && val is string)
        {
          string[] fractions = ((string)val).Split(';');

          // Only as many widths as are both saved and present as columns are applied; pieces that
          // fail TryParse, such as the empty trailing one, are skipped, and extra columns keep
          // their current widths.
          for (int i = 0; i < Math.Min(fractions.Length, listView.Columns.ChildCount); i++)
          {
            int fr;
            if (int.TryParse(fractions[i], out fr))
            {
              listView.Columns[i].Width = fr;
            }
          }
        }
      }
    }
  }

}
