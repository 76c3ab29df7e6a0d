using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Desktop.Host;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Forms.ScheduledTaskProperties;
using EvroLix.Panes.ReportBookExecution;
using Moq;
using Xunit;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EvroLix.Panes.Tests
{
    [Collection("Desktop client")]
    public class ScheduledTaskEditorTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "evrolix-task-" + Guid.NewGuid().ToString("N"));

        public ScheduledTaskEditorTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            new EltaNor.Common.Tests.ClientProgramContext(_folder);
        }

        public void Dispose()
        {
            ZalneZaContext.Close();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheScheduledTaskEditorOpensATaskOnTheSessionsConnectionWithItsGeneralPageAndBookBrowser()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                // A session on a connection of the application's context that answers every call with an empty object.
                OVApplication application = new OVApplication(ApplicationType.ReportingClient, form.Handle);
                Mock<IApplicationConnection> mock = new Mock<IApplicationConnection> { DefaultValue = DefaultValue.Mock };
                mock.Setup(c => c.Parent).Returns(application.Context);
                OVSession session = (OVSession)Activator.CreateInstance(typeof(OVSession), BindingFlags.Instance | BindingFlags.NonPublic,
                    null, new object[] { application, mock.Object }, null);
                application.Context.RegisterConnection(mock.Object);
                form.ShowPanes(session);

                // The content pane creates the editor as here and shows it in itself; the spreadsheet callback is the native
                // report editor's, which Mono cannot create (README), so the test hands one in.
                ScheduledTaskEditor editor = new ScheduledTaskEditor(session.Connection.Connection, new Mock<ISpreadsheetCallback>().Object,
                    (report, layout) => ExportAndPrintManager.GetReportLayout(session, report, layout));
                editor.Dock = DockStyle.Fill;
                form.Panes.ContentPane.Controls.Add(editor);
                Mock<IScheduledTask> task = new Mock<IScheduledTask> { DefaultValue = DefaultValue.Mock };
                Assert.True(editor.Load(EditorObjectFactory.Create(task.Object)));
                System.Windows.Forms.Application.DoEvents();

                TabControl tabs = editor.Controls.OfType<TabControl>().Single();
                BookBrowserCombo browser = tabs.SelectedTab.Controls.Find("bookBrowser", true).OfType<BookBrowserCombo>().Single();
                Assert.True(browser.Visible);
                Assert.Same(mock.Object, browser.Connection);
            }
        }

        [Fact]
        public void ThePageSetupDialogShowsTheHeaderOfTheBook()
        {
            using (MainForm form = new MainForm())
            {
                OVApplication application = new OVApplication(ApplicationType.ReportingClient, form.Handle);
                Mock<IApplicationConnection> mock = new Mock<IApplicationConnection> { DefaultValue = DefaultValue.Mock };
                mock.Setup(c => c.Parent).Returns(application.Context);
                Mock<IBook> book = new Mock<IBook> { DefaultValue = DefaultValue.Mock };
                book.SetupAllProperties();
                book.Setup(b => b.ReportLayout.Header.Text).Returns("Sales &D");
                book.Setup(b => b.ReportLayout.ScaleFactor).Returns(100);
                // As ExportAndPrintManager.ShowPageSetupDialog opens it for the spreadsheet's page setup.
                using (EvroLix.Forms.ReportBooks.ReportLayoutEditorForm dialog = new EvroLix.Forms.ReportBooks.ReportLayoutEditorForm(mock.Object, new Mock<ISpreadsheetCallback>().Object))
                {
                    dialog.ReportBook = book.Object;
                    Assert.Equal("Sales &D", dialog.Controls.Find("textHeader", true).Single().Text);
                }
            }
        }

        [Fact]
        public void TheBookReportsParametersLoadWhenAReportObjectNoLongerExists()
        {
            // A custom-members parameter whose report object was deleted from the report.
            Mock<IBookReportParameter> parameter = new Mock<IBookReportParameter> { DefaultValue = DefaultValue.Mock };
            parameter.Setup(p => p.ContextID).Returns(new ContextObjectID(ContextObjectType.ReportList, Guid.NewGuid()));
            parameter.Setup(p => p.SelectionMode).Returns(ParameterSelectionMode.Selection);
            parameter.Setup(p => p.Selections).Returns(new QuaneRa.Executor.ListObjectModel.StructureSelection { Selections = new QuaneRa.Executor.ListObjectModel.GenericList<QuaneRa.Executor.ListObjectModel.Selection>() });
            parameter.Setup(p => p.ReportObject).Returns((IReportObject)null);
            Mock<IBookReport> bookReport = new Mock<IBookReport> { DefaultValue = DefaultValue.Mock };
            bookReport.Setup(b => b.Parameters.GetEnumerator()).Returns(() => new[] { parameter.Object }.AsEnumerable().GetEnumerator());

            Type type = typeof(EditorControl).Assembly.GetType("EvroLix.Forms.ReportBooks.ReportObjectsRanges");
            using (Control ranges = (Control)Activator.CreateInstance(type, new Mock<IApplicationConnection> { DefaultValue = DefaultValue.Mock }.Object, true, null))
            {
                Assert.Null(Record.Exception(() => type.GetProperty("BookReport").SetValue(ranges, bookReport.Object)));
            }
        }
    }
}
