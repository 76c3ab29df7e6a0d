using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;

namespace TelteVo
{
    /// <summary>
    /// COM interface to activate crash Dump functionality and have it for UI and NonUI Apps
    /// </summary>
    [ComVisible(true)]
    [Guid("86E5417C-F309-41b8-843D-0558D60C6EF3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("TelteVo.CrashDump")]
    [Description("Crash Dump")]
    public class CrashDump
    {
        /// <summary>
        /// default ctor
        /// </summary>
        public CrashDump()
        {
        }

        /// <summary>
        /// Create a single crash dump. The method returns the path of the created file
        /// if dump could be created, otherwise <code>null</code>
        /// Parameter <code>path</code> defines the path to store. if not specified,
        /// temp folder will be used
        /// </summary>
        /// <returns></returns>
        [DispId(0x60020004)]
        [Description("Create a single crash dump. The method returns the path of the created file if dump could be created, otherwise null Parameter path defines the path to store. if not specified, temp folder will be used")]
        public string CreateDumpfile( int idProcess, 
                                      string progName,
                                      DumpFileType dumpFileType, 
                                      string title, 
                                      string description,
                                      string path
                                     )
        {
            // This creates a fresh setting object on every call, so repeated calls never share
            // program name, title or description.
            QuateTo.Tools.CrashDumpSetting cds = new QuateTo.Tools.CrashDumpSetting();
            // Metadata is assigned only after the dump itself succeeded. If CreateCrashDump
            // returns false, no zip is attempted and the caller gets null.
            if (cds.CreateCrashDump(idProcess, (ZalneZa.Common.UserInterface.CrashDump.CrashDumpType)dumpFileType))
            {
                cds.ProgramName = progName;
                cds.Title = title;
                cds.Description = description;
                // The path is passed through unchanged. The doc comment above says a missing path
                // falls back to the temp folder inside the helper.
                return QuateTo.Tools.DumpHelper.CreateDumpZipfile(cds, path);
            }
            return null;	                                   
        }

        /// <summary>
        /// Create a single crash dump and send it via mail. The method returns the path of the created file
        /// if dump could be created nad not send, otherwise <code>null</code>
        /// Parameter <code>path</code> defines the path to store. if not specified,
        /// temp folder will be used
        /// </summary>
        /// <param name="idProcess"></param>
        /// <param name="progName"></param>
        /// <param name="dumpFileType"></param>
        [DispId(0x60020005)]
        [Description("Create a single crash dump and send it via mail. The method returns the path of the created file if dump could be created nad not send, otherwise null Parameter path defines the path to store. if not specified, temp folder will be used")]
        public string CreateDumpfileUI(int idProcess,
                                       string progName,
                                       DumpFileType dumpFileType,
                                       string title,
                                       string description,
                                       string path
                                     )
        {
            // The wizard is modal, so ShowDialog blocks the calling thread until the user closes
            // it. COM callers need a thread that can show Windows Forms dialogs.
            QuateTo.Controls.CrashDumpWizard cdw = new QuateTo.Controls.CrashDumpWizard(progName, idProcess, (ZalneZa.Common.UserInterface.CrashDump.CrashDumpType)dumpFileType, title, description, path, progName);
            // The wizard stores the dump file and closes with OK on Finish; only then is the stored
            // file path returned. Every other result returns null.
            if (cdw.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                return cdw.Path;

            return null;
        }

        /// <summary>
        /// Activate crash dump functionality without using UI. The crashdump is just stored in a file.
        /// Only the first attempt to add an unhandled exception
        /// handler will succeed.
        /// </summary>
        [DispId(0x60020006)]
        [Description("Activate crash dump functionality without using UI. The crashdump is just stored in a file. Only the first attempt to add an unhandled exception handler will succeed.")]
        public void ActivateCrashDumpForUIApp(DumpFileType dumpType, string filepath, string DumpFileNameStart, string ProductName)
        {
            // This forwards directly to CrashDumpInit. The behaviour follows the method name
            // passed to it, not the Description text above.
            QuateTo.Controls.CrashDumpInit.ActivateCrashDumpForUIApp((QuateTo.Controls.CrashDumpSize)dumpType, filepath, DumpFileNameStart, ProductName);
        }

        /// <summary>
        /// Activate crash dump functionality using UI wizard collecting all neccessary informations
        /// If send does not work, the file will be stored.
        /// Only the first attempt to add an unhandled exception 
        /// handler will succeed.
        /// </summary>
        [DispId(0x60020007)]
        [Description("Activate crash dump functionality using UI wizard collecting all neccessary informations If send does not work, the file will be stored.Only the first attempt to add an unhandled exception  handler will succeed.")]
        public void ActivateCrashDumpForServerApp(DumpFileType dumpType, string filepath, string DumpFileNameStart, string ProductName)
        {
            // This forwards directly to CrashDumpInit. Per the doc comment, only the first handler
            // registration in the process takes effect, so later calls to either Activate method
            // have no effect.
            QuateTo.Controls.CrashDumpInit.ActivateCrashDumpForServerApp((QuateTo.Controls.CrashDumpSize)dumpType, filepath,  DumpFileNameStart,  ProductName);
        }

    }

}
