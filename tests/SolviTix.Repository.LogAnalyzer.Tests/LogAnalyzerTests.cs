using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using QuaneRaControls;
using SolviTix.Repository.LogAnalyzer;
using Xunit;

namespace SolviTix.Repository.LogAnalyzer.Tests
{
    public class LogAnalyzerTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "loganalyzer-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static Control Find(Control parent, Func<Control, bool> match)
        {
            foreach (Control child in parent.Controls)
            {
                if (match(child))
                    return child;
                Control found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The user clicks the filter row's cell in the given column, opens its drop-down and clicks the value.</summary>
        private static void Pick(ListViewTree filterRow, int columnIndex, string value)
        {
            int x = Enumerable.Range(0, columnIndex).Sum(i => filterRow.Columns[i].Width) + filterRow.Columns[columnIndex].Width / 2;
            Click(filterRow, new Point(x, filterRow.RowHeight / 2));
            ListViewCombo combo = filterRow.Controls.OfType<ListViewCombo>().Single(c => c.Visible);
            Click(combo, new Point(combo.Width / 2, combo.Height / 2));
            Control list = Application.OpenForms.Cast<Form>().Single(f => f.Visible && f.Controls.Count == 1 && f.Controls[0] is ListViewBase).Controls[0];
            int row = combo.UsedDocument.RootNode.GetChilds(false).Cast<ITreeNode>().ToList().FindIndex(n => n.Text == value);
            Click(list, new Point(list.Width / 2, 1 + row * combo.RowHeight + combo.RowHeight / 2));
        }

        private static void Click(Control control, Point location)
        {
            var click = new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0);
            Invoke(control, "OnMouseDown", click);
            Invoke(control, "OnMouseUp", click);
            control.Refresh();
            Application.DoEvents();
        }

        private static void Invoke(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>The user chooses Log &gt; Analyze and picks the file in the open dialog that it shows.</summary>
        private void Analyze(Form main, string file)
        {
            Timer answer = new Timer { Interval = 200 };
            int ticks = 0;
            answer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main && f.Visible && f.Text == "Open");
                if (dialog == null && ++ticks > 100)
                {
                    // No open dialog after 20 seconds: end whatever is shown so that the test fails instead of hanging.
                    answer.Stop();
                    foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
                        other.Close();
                }
                if (dialog == null)
                    return;
                answer.Stop();
                Control fileName = Find(dialog, c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
                Button open = (Button)Find(dialog, c => c is Button && c.Text.Replace("&", "") == "Open");
                // Mono's dialog refuses any name while it stands in a folder that is gone (its remembered one, or a
                // missing Desktop): the user first goes to the log's folder, then picks the file.
                fileName.Text = _folder;
                open.PerformClick();
                fileName.Text = file;
                open.PerformClick();
            };
            answer.Start();
            main.GetType().GetMethod("OnAnalyze", Private).Invoke(main, new object[] { null, EventArgs.Empty });
            answer.Dispose();
        }

        [Fact]
        public void LogFileOfTheTextSinkIsShownAndFilteredBySeverityAndUserAndTheNextFileStartsUnfilteredWithOnlyItsProcesses()
        {
            // The log file as the log service's text sink writes it.
            Directory.CreateDirectory(_folder);
            TextPoolSink sink = new TextPoolSink(new TextFileSink("service", _folder, 2, 1));
            sink.Write(new LogObject("host", "designer", 12, "anna", 100, false, LogLevelType.Info, "repository opened"));
            sink.Write(new LogObject("host", "designer", 12, "anna", 101, false, LogLevelType.Warning, "slow query"));
            sink.Write(new LogObject("host", "designer", 12, "anna", 102, false, LogLevelType.Error, "connection lost"));
            sink.Write(new LogObject("host", "designer", 12, "ben", 103, false, LogLevelType.Error, "disk full"));
            sink.Flush();
            string file = Path.Combine(_folder, "service" + TextPoolSink.Const_FileExtension);
            TextPoolSink other = new TextPoolSink(new TextFileSink("other", _folder, 2, 1));
            other.Write(new LogObject("host", "designer", 14, "carl", 200, false, LogLevelType.Error, "disk full"));
            other.Write(new LogObject("host", "designer", 14, "carl", 201, false, LogLevelType.Info, "disk freed"));
            other.Flush();

            Type mainType = typeof(FilterValue).Assembly.GetType("SolviTix.Repository.LogAnalyzer.MainForm");
            Form main = (Form)Activator.CreateInstance(mainType, true);
            main.Show();
            try
            {
                Analyze(main, file);

                ListViewTree entries = (ListViewTree)mainType.GetField("lvEntries", Private).GetValue(main);
                Assert.Equal("Log - 4 entries", entries.CaptionText);

                // Choosing Error in the Severity cell of the filter row, then anna in its User cell.
                object filterAll = mainType.GetField("_filterAll", Private).GetValue(main);
                ListViewTree filterRow = (ListViewTree)filterAll.GetType().GetField("_view", Private).GetValue(filterAll);
                Pick(filterRow, 0, "Error");
                Assert.Equal("Log - 2 entries", entries.CaptionText);
                Pick(filterRow, 2, "anna");
                Assert.Equal("Log - 1 entries", entries.CaptionText);
                ITreeNode shown = entries.UsedDocument.RootNode.GetChilds(false).Cast<ITreeNode>().Single(n => n.Visible);
                Assert.Equal("connection lost", (string)shown.UserData.GetType().GetProperty("Message").GetValue(shown.UserData));

                // Another file analyzed after that: its rows are narrowed by the Severity chosen for it, not by the first file's user.
                Analyze(main, Path.Combine(_folder, "other" + TextPoolSink.Const_FileExtension));
                Assert.Equal("Log - 2 entries", entries.CaptionText);
                Pick(filterRow, 0, "Error");
                Assert.Equal("Log - 1 entries", entries.CaptionText);

                // Its Processes tab lists its own process only, not the first file's.
                ListDocTree processes = (ListDocTree)mainType.GetField("ldProcesses", Private).GetValue(main);
                Assert.StartsWith("designer (ID = 14,", processes.RootNode.GetChilds(false).Cast<ITreeNode>().Single().Text);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
