/*
 * Sets up crash-dump handling for a process through one shared CrashDumpInit instance. The public
 * static Activate methods lock that instance and forward to the internal setup methods. Those
 * methods store the dump size, output folder, file-name prefix and product name on the first call
 * only, then create a WinUnhandledException and install its UI or server filter. The two static
 * handlers read the stored settings. The server handler builds a CrashDumpSetting, adds the extra
 * file paths and writes a zip through DumpHelper, while the UI handler shows a CrashDumpWizard. A
 * static flag stops a handler from starting a second dump while one is in progress.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Tools;
using ZalneZa.Common.UserInterface.CrashDump;
using QuateTo.Controls;
using CrashDumpSettings = QuateTo.Tools.CrashDumpSetting;
namespace QuateTo.Controls
{
    public class CrashDumpInit
    {
        /// <summary>
        /// The static initializer creates this instance before any Activate call can run. It serves
        /// both as the lock object and as the settings store that the static handlers read.
        /// </summary>
        static CrashDumpInit m_CrashDumpInit = new CrashDumpInit();// create client singleton object

        internal CrashDumpInit()
        {
        }
 
        /// <summary>
        /// Activates the crash dump for UI applications. The behaviour is setted using the params of the function.
        /// </summary>
        /// <param name="dumpSize">Size of the dump generated CrashDumpSize.NONE, CrashDumpSize.SMALL, CrashDumpSize.MEDIUM, CrashDumpSize.FULL</param>
        /// <param name="filepath">Filepath where to place dump files.</param>
        /// <param name="DumpFileNameStart">String to place at the beginning of every dump file is created.</param>
        /// <param name="ProductName">Productname of the programm</param>
        public static void ActivateCrashDumpForUIApp(CrashDumpSize dumpSize, string filepath, string DumpFileNameStart, string ProductName)
        {
            // Locking the shared instance serializes concurrent activation calls, so the Set check
            // and the field writes happen as one step.
            lock (m_CrashDumpInit)
            {
                m_CrashDumpInit.CrashDumpForUIApp(dumpSize, filepath, DumpFileNameStart, ProductName);
            }
        }

        internal void CrashDumpForUIApp(CrashDumpSize dumpSize, string filepath, string DumpFileNameStart, string ProductName)
        {
            try
            {
            // Only the first activation stores settings and installs a filter. Later calls,
            // whether UI or server, leave the earlier settings in place because Set is already
            // true.
            if (!Set)
            {   
                CrashDumpSize = dumpSize;
                FilePath = filepath;
                // The property setters normalize values: an empty prefix or folder becomes null,
                // and a null or empty product name is replaced with a default.
                this.DumpFileNameStart = DumpFileNameStart;
                this.ProductName = ProductName;
                    // Set is raised before the filter is created, so if WinUnhandledException
                    // throws, the catch below swallows the exception and later calls still skip
                    // setup.
                    Set = true;
                    WinUnhandledException winException = new WinUnhandledException();
                    winException.SetFilterForUI();
            }
            }
            catch (Exception)
            {
                // Fail silently 
            }
        }

        /// <summary>
        /// Activates the crash dump for Server applications using a thread callback. The behaviour is setted using the params of the function.
        /// </summary>
        /// <param name="dumpSize">Size of the dump generated CrashDumpSize.NONE, CrashDumpSize.SMALL, CrashDumpSize.MEDIUM, CrashDumpSize.FULL</param>
        /// <param name="filepath">Filepath where to place dump files.</param>
        /// <param name="DumpFileNameStart">String to place at the beginning of every dump file is created.</param>
        /// <param name="ProductName">Productname of the programm</param>
        public static void ActivateCrashDumpForServerApp(CrashDumpSize dumpSize, string filepath, string DumpFileNameStart, string ProductName)
        {
            lock(m_CrashDumpInit)
            {
                // Passing null file paths skips the merge step, so the stored list stays
                // unchanged.
                m_CrashDumpInit.CrashDumpForServerApp(dumpSize, filepath, DumpFileNameStart, ProductName, null);
            }
        }


        /// <summary>
        /// Activates the crash dump for Server applications using a thread callback. The behaviour is setted using the params of the function.
        /// </summary>
        /// <param name="dumpSize">Size of the dump generated CrashDumpSize.NONE, CrashDumpSize.SMALL, CrashDumpSize.MEDIUM, CrashDumpSize.FULL</param>
        /// <param name="filepath">Filepath where to place dump files.</param>
        /// <param name="DumpFileNameStart">String to place at the beginning of every dump file is created.</param>
        /// <param name="filePaths">Paths that will be included into the crash dump zip.</param>
        /// <param name="ProductName">Productname of the programm</param>
        public static void ActivateCrashDumpForServerApp(CrashDumpSize dumpSize, string filepath, string DumpFileNameStart, string ProductName, string[] filePaths)
        {
            lock (m_CrashDumpInit)
            {
                m_CrashDumpInit.CrashDumpForServerApp(dumpSize, filepath, DumpFileNameStart, ProductName,filePaths);
            }
        }
        internal void CrashDumpForServerApp(CrashDumpSize dumpSize, string filepath, string DumpFileNameStart, string ProductName, string[] filePaths)
        {
            try
            {
            if (!Set)
            {   
                CrashDumpSize = dumpSize;
                FilePath = filepath;
                this.DumpFileNameStart = DumpFileNameStart;
                this.ProductName = ProductName;
                    Set = true;
                    WinUnhandledException winException = new WinUnhandledException();
                    winException.SetFilterForServer();
            }
                // Unlike the settings above, file paths are merged on every server activation,
                // even after Set is true.
                if(filePaths!=null&&filePaths.Length>0)
            {
                    // The merge keeps the existing FilePaths first and drops null entries. It then
                    // appends each new non-null path not already present, using string equality.
                    // For example, existing {"a","b"} plus new {"b", null, "c"} gives
                    // {"a","b","c"}.
                    ArrayList temp = new ArrayList();
                    foreach (string path in FilePaths)
                {
                        if (path != null)
                {
                            temp.Add(path);
                }
                }
                    for (int i = 0; i < filePaths.Length; i++)
                {
                        if (filePaths[i] != null)
                        {
                            bool found = false;
                            for (int j = 0; j < temp.Count; j++)
                            {
                                if (filePaths[i] == (string)temp[j])
                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                temp.Add(filePaths[i]);
                            }
                        }
                    }
                    // ToArray with typeof(string) produces a typed string array, so the cast
                    // succeeds.
                    FilePaths = (string[])temp.ToArray(typeof(string));
                }
            }
            catch (Exception)
            {
                //Fail silently
            }
        }
        #region Singleton property
        /// <summary>
        /// Gives other code in the assembly the same instance that the handlers read.
        /// </summary>
        internal static CrashDumpInit Singleton
        {
            get
            {
                return m_CrashDumpInit;
            }
        }

        #endregion
        #region dumpfile related properties

        /// <summary>
        /// An empty prefix is stored as null, so readers only ever see null, never an empty string.
        /// </summary>
        internal string DumpFileNameStart { get { return m_DumpFileNameStart; } set { m_DumpFileNameStart = value; if (m_DumpFileNameStart != null) { if (m_DumpFileNameStart.Length <= 0) { m_DumpFileNameStart = null; } } } }
        internal string FilePath 
        { 
            get 
            { 
                return m_FilePath; 
            } 
            set 
            { 
                m_FilePath = value; 
                // As with the prefix, an empty folder path is stored as null before DumpHelper or
                // the wizard receives it.
                if (m_FilePath != null) 
                { 
                    if (m_FilePath.Length <= 0) 
                    { 
                        m_FilePath = null; 
                    } 
                } 
            } 
        }

        internal string[] FilePaths { get { return m_FilePaths; } set { m_FilePaths = value; } }
        internal string ProductName
        {
            get
            {
                return m_ProductName;
            }
            set
            {
                m_ProductName = value;
                if (m_ProductName == null)
                {
                    // A null product name falls back to the file name of the running executable,
                    // for example Viewer.exe for an executable path ending in Viewer.exe.
                    m_ProductName = Path.GetFileName(Application.ExecutablePath);
                }
                else
                {
                    if (m_ProductName.Length <= 0)
                    {
                        // An empty name falls back instead to the full display name of this
                        // assembly, not the executable.
                        m_ProductName = Assembly.GetExecutingAssembly().FullName;
                }
            }
        }
        }
        #endregion

        #region service methods
        internal bool Set { get { return m_Set; } set { m_Set = value; } }
        internal CrashDumpSize CrashDumpSize { get { return m_CrashDumpSize; } set { m_CrashDumpSize = value; } }
        /// <summary>
        /// The cast goes by the enum's underlying numeric value, so each CrashDumpSize member maps
        /// to the CrashDumpType member with the same number.
        /// </summary>
        internal CrashDumpType CrashDumpType { get { return (CrashDumpType)m_CrashDumpSize; } }
        #endregion
        #region fields

        string m_DumpFileNameStart;
        string m_FilePath;
        /// <summary>
        /// Starts as an empty array so the merge loop can enumerate it without a null check.
        /// </summary>
        string[] m_FilePaths = new string[0];
        CrashDumpSize m_CrashDumpSize;
        string m_ProductName;
        bool m_Set=false;

        #endregion

        #region handler methods

        /// <summary>
        /// Both handlers share this flag. While a dump is being produced, a nested unhandled
        /// exception returns without starting another, and the finally blocks reset the flag.
        /// </summary>
        static bool m_CrashDumpRunning = false;

        internal static void UnhandledExceptionHandlerServer(object sender, UnhandledExceptionEventArgs e)
        {
            // The outer catch discards any exception from dump creation, so the handler itself
            // never throws.
            try
            {
            if (!m_CrashDumpRunning)
            {
                try
                {
                    m_CrashDumpRunning = true;
                        CrashDumpSettings csettings = new CrashDumpSettings();
                        // The program name, title, description and extra files are set and the zip
                        // written only when the raw dump file is created. A false result ends the
                        // handler with no zip.
                        if (csettings.CreateCrashDumpFile(null, m_CrashDumpInit.CrashDumpType, (Exception)e.ExceptionObject)==true)
                        {
                            csettings.ProgramName = m_CrashDumpInit.ProductName;
                            csettings.Title = "Crash Dump";
                            csettings.Description = "unhandled exception accured.";
                    if (m_CrashDumpInit.FilePaths != null && m_CrashDumpInit.FilePaths.Length > 0)
                    {
                        for (int i = 0; i < m_CrashDumpInit.FilePaths.Length; i++)
                        {
                            csettings.AddFile(m_CrashDumpInit.FilePaths[i]);
                        }
                    }
                    DumpHelper.CreateDumpZipfile(csettings, m_CrashDumpInit.FilePath, m_CrashDumpInit.DumpFileNameStart);
                        }                      
                    }
                    finally { m_CrashDumpRunning = false; }
                }
            }
            catch (Exception)
            { }
        }
        internal static void UnhandledExceptionHandlerUI(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
            if (!m_CrashDumpRunning)
            {
                try
                {
                    m_CrashDumpRunning = true;
                    // A ThreadAbortException shows no wizard. The early return still passes
                    // through finally, which clears the running flag.
                    if (e != null && e.ExceptionObject is ThreadAbortException)
                    {
                        return;
                    }
                    // The wizard receives this process id together with the stored type, folder
                    // and prefix. ShowDialog blocks the handler until the wizard is closed.
                    CrashDumpWizard form = new CrashDumpWizard(m_CrashDumpInit.ProductName, System.Diagnostics.Process.GetCurrentProcess().Id, m_CrashDumpInit.CrashDumpType, "Crash Dump", "unhandled exception accured.", m_CrashDumpInit.FilePath, m_CrashDumpInit.DumpFileNameStart);
                    form.ShowDialog();
                }
                finally { m_CrashDumpRunning = false; }
            }
            }
            catch (Exception)
            { }
        }

        #endregion

    }
}
