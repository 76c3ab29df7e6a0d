/*
 * Shows a dialog after a crash that lets the user save a zipped crash dump of the current process.
 * The constructor takes the CrashDumpSetting that supplies the program name, output path and
 * file-name prefix, plus the dump type used when the dump is written. Clicking Save writes the
 * dump, zips it, offers a save dialog and removes the temporary files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using QuateTo.Tools;
using ZalneZa.Common.UserInterface.CrashDump;

namespace QuateTo.Controls
{
    public partial class SimpleCrashForm : Form
    {
        private QuateTo.Tools.CrashDumpSetting m_Result = new CrashDumpSetting();
        private CrashDumpType type;

        public SimpleCrashForm(CrashDumpSetting settings, CrashDumpType crashDumpType)
        {
            m_Result = settings;
            type = crashDumpType;
            // InitializeComponent loads the description text from resources, and the next line
            // uses that text as a format string with the program name as its first argument.
            InitializeComponent();
            //formatting the ActionDescription
            lblActionDescription.Text = string.Format(lblActionDescription.Text, m_Result.ProgramName);
        }

        /// <summary>
        /// Btn Save Click...
            /// finalize a crash dump zip file and open save file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string filenamezip = String.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The raw dump is written first, and the zip is then built from the same settings.
                m_Result.CreateCrashDump(Process.GetCurrentProcess(),type);
                filenamezip = DumpHelper.CreateDumpZipfile(m_Result, m_Result.Path, m_Result.DumpFileNameStart);
                // A null name means zipping failed. The user can retry until it succeeds, or
                // choose Cancel, which leaves filenamezip null and skips saving.
                while (filenamezip == null)
                {

                    CommonBoxResult ret = CommonBox.ShowCritical(Strings.Crashdumperror_Title,
                                            Strings.Msg_Crashdumperror,
                                            CommonBoxButtons.RetryCancel, Icon);

                    if (ret == CommonBoxResult.Retry)
                    {
                        filenamezip = DumpHelper.CreateDumpZipfile(m_Result, m_Result.Path, m_Result.DumpFileNameStart);
                    }
                    else
                    {
                        break;
                    }
                }

                // The raw dump is deleted whether or not zipping succeeded.
                m_Result.DeleteCrashDumpFile(); // delete crash dump

                if (filenamezip != null)
                {
                    SaveFileDialog dialog = new SaveFileDialog();
                    dialog.InitialDirectory = Directory.GetCurrentDirectory();
                    dialog.FileName = m_Result.ProgramName + " Crash Dump " + Path.GetFileName(filenamezip);
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        try
                        {
                            // The zip is copied over any existing file of the chosen name. A copy
                            // failure only shows a warning.
                            File.Copy(filenamezip, dialog.FileName, true);
                        }
                        catch (Exception error)
                        {
                            CommonBox.ShowWarning(this.Text, error.Message, CommonBoxButtons.OK, Icon, this);
                        }
                    }
                    try
                    {
                        // The temporary zip is deleted even if the user cancelled the save dialog,
                        // and delete errors are ignored.
                        File.Delete(filenamezip);
                    }
                    catch (Exception)
                    { }
                }
            }
            finally
            {
                // Runs even when dump creation throws, so the wait cursor never stays on.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
