/*
 * Runs a crash-report wizard over one CrashDumpSetting. The constructor writes the dump for the
 * given process into it. Each page is created fresh from its WizardPage member's attribute and
 * initialized with that same setting. Finish hands the last page's Result to DumpHelper to zip
 * into the given folder. The dump file is deleted whenever the form closes, whether by Cancel, the
 * close box or Finish.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QuateTo.Controls.CrashDump;
using QuateTo.Tools;
using ZalneZa.Common.UserInterface.CrashDump;

namespace QuateTo.Controls
{
    /// <summary>
    /// The crash-report wizard: it writes the dump of the process, walks the pages of
    /// <see cref="WizardPage"/> (welcome, description, contact) and on Finish zips the report into
    /// the given folder.
    /// </summary>
    public class CrashDumpWizard : Form
    {
        private readonly CrashDumpSetting m_Result = new CrashDumpSetting();
        private readonly string m_FilePath;
        private readonly string m_DumpFileNameStart;
        private readonly Panel pnlPage = new Panel();
        private readonly Button btnPrevious = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnFinish = new Button();
        private readonly Button btnCancel = new Button();
        private IWizardPage m_Page;

        public CrashDumpWizard(string productName, int processId, CrashDumpType dumpType, string title, string description,
                               string filePath, string dumpFileNameStart)
        {
            m_FilePath = filePath;
            m_DumpFileNameStart = dumpFileNameStart;
            // The dump is written during construction, before any page is shown or the user has
            // chosen to send a report.
            m_Result.CreateCrashDumpFile(processId, dumpType);
            m_Result.ProgramName = productName;
            m_Result.Title = title;
            m_Result.Description = description;

            Text = productName;
            ClientSize = new Size(520, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;

            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
            btnCancel.Text = Strings.Button_TextCancel;
            btnFinish.Text = Strings.Button_Finish;
            btnNext.Text = Strings.Button_Next;
            btnPrevious.Text = Strings.Button_Previous;
            // With right-to-left flow the first control added sits rightmost: Cancel, Finish,
            // Next, then Previous at the left.
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnFinish, btnNext, btnPrevious });
            pnlPage.Dock = DockStyle.Fill;
            Controls.Add(pnlPage);
            // The bottom panel is added last so it is docked first and the page panel fills the
            // space above it.
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;

            btnPrevious.Click += (sender, e) => ShowPage(m_Page.PreviousPage);
            // Forward moves are gated on the page's IsValid; going back is not.
            btnNext.Click += (sender, e) => { if (m_Page.IsValid) ShowPage(m_Page.NextPage); };
            btnFinish.Click += btnFinish_Click;
            btnCancel.Click += (sender, e) => Close();
            FormClosed += (sender, e) => m_Result.DeleteCrashDumpFile();

            ShowPage(WizardPage.Welcome);
        }

        /// <summary>
        /// The zip file the wizard stored, once Finish has run.
        /// </summary>
        public string Path { get; private set; }

        private void ShowPage(WizardPage page)
        {
            if (m_Page != null)
            {
                // Reading Result takes over what the page collected before it is left.
                _ = m_Page.Result;
            }
            // Each WizardPage member must carry a WizardPageAttribute whose type derives from
            // Control, implements IWizardPage and has a public parameterless constructor.
            FieldInfo field = typeof(WizardPage).GetField(page.ToString());
            WizardPageAttribute attribute = (WizardPageAttribute)Attribute.GetCustomAttribute(field, typeof(WizardPageAttribute));
            Control control = (Control)Activator.CreateInstance(attribute.WizardPageType);
            m_Page = (IWizardPage)control;
            m_Page.Initialize(m_Result);

            pnlPage.Controls.Clear();
            control.Dock = DockStyle.Fill;
            pnlPage.Controls.Add(control);
            // A page whose PreviousPage is itself, as on the first page, gets Previous disabled.
            btnPrevious.Enabled = m_Page.PreviousPage != page;
            btnNext.Enabled = !m_Page.IsLastPage;
            btnFinish.Enabled = m_Page.IsLastPage;
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (!m_Page.IsValid)
            {
                return;
            }
            // The zip is made before Close because closing raises FormClosed, which deletes the
            // dump file.
            Path = DumpHelper.CreateDumpZipfile(m_Page.Result, m_FilePath, m_DumpFileNameStart);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
