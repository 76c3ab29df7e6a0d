/*
 * Extension helpers that connect WinForms controls and object-model types. They hand a report to a
 * scheduled task book by report type, and read or write date and time text in masked text boxes.
 * They also convert comma-separated index lists to and from checked list box states, search a
 * control tree breadth-first for one control type, take error providers from a reusable queue, and
 * find the first match or fall back to the first element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms
{
    public static class Extensions
    {
        private static readonly CultureInfo CurrentCulture = CultureInfo.CurrentCulture;

        /// <summary>
        /// Each case casts to the interface matching report.Type, so the matching AssignReport
        /// overload is chosen at compile time; any other ReportType value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static void Assign(this IScheduledTaskBook scheduledTaskBook, IReportBase report)
        {
            switch (report.Type)
            {
                case ReportType.Standard:
                    scheduledTaskBook.AssignReport(report as IReport);
                    break;
                case ReportType.Link:
                    scheduledTaskBook.AssignReport(report as IReportLink);
                    break;
                case ReportType.Snapshot:
                    scheduledTaskBook.AssignReport(report as IReportSnapshot);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// A folder counts as childless only when it has neither books nor subfolders.
        /// </summary>
        public static bool IsChildless(this IBookFolder folder)
        {
            return folder.Books.Count == 0 && folder.Folders.Count == 0;
        }

        /// <summary>
        /// Text must match "dd/MM/yyyy HH:mm" exactly under the current culture's format. A failed
        /// parse returns default(DateTime), which callers cannot tell apart from a real
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime GetDateTime(this MaskedTextBox box)
        {
            DateTime date;
            return DateTime.TryParseExact(box.Text, "dd/MM/yyyy HH:mm", CurrentCulture.DateTimeFormat, DateTimeStyles.None, out date) ? date : default(DateTime);
        }

        /// <summary>
        /// With a time-only pattern, TryParseExact fills in the current date, so "14:30" gives
        /// today at 14:30; bad text gives default(DateTime).
        /// </summary>
        public static DateTime GetTime(this MaskedTextBox box)
        {
            DateTime date;
            return DateTime.TryParseExact(box.Text, "HH:mm", CurrentCulture.DateTimeFormat, DateTimeStyles.None, out date) ? date : default(DateTime);
        }

        /// <summary>
        /// Writes the same pattern GetDateTime reads, so the two round-trip, though seconds and
        /// smaller units are dropped.
        /// </summary>
        public static void SetDateTime(this MaskedTextBox box, DateTime value)
        {
            string text = value.ToString("dd/MM/yyyy HH:mm", CurrentCulture.DateTimeFormat);
            box.Text = text;
        }

        public static void SetTime(this MaskedTextBox box, DateTime value)
        {
            string text = value.ToString("HH:mm", CurrentCulture.DateTimeFormat);
            box.Text = text;
        }

        /// <summary>
        /// Empty entries are skipped, int.Parse throws on non-numeric text, and each stored index
        /// is moved down by shift, so "1,3" with shift 1 checks items 0 and 2.
        /// </summary>
        public static void CheckIndexes(this CheckedListBox listBox, string indexes, int shift)
        {
            int[] array = indexes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();

            foreach (int index in array)
            {
                listBox.SetItemChecked(index - shift, true);
            }
        }

        /// <summary>
        /// For position index, realState is used in place of the list's current state, so a pending
        /// check change can be included. An Indeterminate realState counts as unchecked. Example:
        /// items 0 and 2 checked, index 3 with Checked, shift 1 gives "1,3,4".
        /// </summary>
        public static string GetCheckedIndexes(this CheckedListBox listBox, int shift, int index, CheckState realState)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < listBox.Items.Count; i++)
            {
                if (i == index)
                {
                    if (realState == CheckState.Checked)
                    {
                        sb.Append(i + shift);
                        sb.Append(",");
                    }
                }
                else
                {
                    if (listBox.GetItemChecked(i))
                    {
                        sb.Append(i + shift);
                        sb.Append(",");
                    }
                }
            }

            return sb.ToString().Trim(',');
        }

        /// <summary>
        /// Joins shifted indexes of checked items with commas; returns an empty string when nothing
        /// is checked.
        /// </summary>
        public static string GetCheckedIndexes(this CheckedListBox listBox, int shift)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < listBox.Items.Count; i++)
            {
                if (listBox.GetItemChecked(i))
                {
                    sb.Append(i + shift);
                    sb.Append(",");
                }
            }
            return sb.ToString().Trim(',');
        }

        public static void Uncheck(this CheckedListBox listBox)
        {
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                listBox.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Runs lazily in breadth-first order, and the starting control is never yielded. Only
        /// children that have their own children are queued for a later visit.
        /// </summary>
        public static IEnumerable<T> GetControls<T>(this Control control) where T : Control
        {
            Queue<Control> parents = new Queue<Control>();
            parents.Enqueue(control);

            while (parents.Count > 0)
            {
                Control parent = parents.Dequeue();

                foreach (Control child in parent.Controls)
                {
                    if (child.Controls.Count > 0)
                    {
                        parents.Enqueue(child);
                    }

                    if (child is T)
                    {
                        yield return child as T;
                    }
                }
            }
        }

        public static ErrorProvider AddErrorProvider(this Control ctrl, Queue<ErrorProvider> emptyErrors)
        {
            return AddErrorProvider(ctrl, emptyErrors, Resources.Strings.InvalidValueMsg);
        }

        /// <summary>
        /// A provider taken from emptyErrors leaves the queue, so it is not handed out again unless
        /// put back; when the queue is empty a new one is created.
        /// </summary>
        public static ErrorProvider AddErrorProvider(this Control ctrl, Queue<ErrorProvider> emptyErrors, string error)
        {
            ErrorProvider emptyFieldsProvider = emptyErrors.Count > 0 ? emptyErrors.Dequeue() : new ErrorProvider();
            emptyFieldsProvider.SetIconAlignment(ctrl, ErrorIconAlignment.MiddleRight);
            emptyFieldsProvider.SetError(ctrl, error);
            emptyFieldsProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            return emptyFieldsProvider;
        }

        /// <summary>
        /// Returns the first element matching predicate, or else the first element, or else
        /// default. Example: {2,5,8} with x&gt;6 gives 8, with x&gt;9 gives 2, and an empty source
        /// gives default.
        /// </summary>
        public static TSource FirstOrFirstOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            foreach (TSource local in from element in source
                                      where predicate(element)
                                      select element)
            {
                return local;
            }
            if (source.Count<TSource>() <= 0)
            {
                return default(TSource);
            }
            return source.First<TSource>();
        }
    }
}
