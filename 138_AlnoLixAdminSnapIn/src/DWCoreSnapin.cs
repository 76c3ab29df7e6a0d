/*
 * Hosts the snap-in as a COM-visible MMC component. The constructor sets up culture, help, crash
 * handling, node images and an assembly resolver, then builds the root node. Any failure is
 * reported through the environment's message stack, or, if that is unavailable, through a critical
 * box listing the inner-exception chain. While the snap-in runs, assembly loads the runtime cannot
 * resolve are served from the folder beside the executing assembly, with satellite resource
 * requests mapped to culture subfolders. Before close, the log router and application context are
 * shut down, and the help interface hands MMC the help file path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Resource;
using Ironring.Management.MMC;
using System.Diagnostics;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// DWCore SnapIn
	/// </summary>
	[ProgId("AlnoLix.Snap-in10.3.2")]
    [Guid("0FECBF26-AA91-4EC3-B561-11E44BAA30C7")]
    [ComVisible(true)]
    [SnapinInAttribute(typeof(SnapinEnvironment))]	
	public class DWCoreSnapin : SnapinBase, ISnapinHelp2
	{
		/// <summary>
		/// Steps run in order, so an exception at any step skips the rest, including the close
		/// handler and root node creation.
		/// </summary>
		public DWCoreSnapin() 	
		{            
			try
			{                                                
				new SnapinApplicationContext();
				// set UI culture
                SnapinEnvironment.Singleton.SetUICulture(SnapinEnvironment.Singleton.CurrentStoredUICulture);
				// set help path
                HelpProvider.Initialize(null, SnapinEnvironment.Singleton.SnapinRootFolder, SnapinEnvironment.Singleton.CurrentMainStoredUICulture);

                // crash dump handler
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandleExceptionHandler);

                // load images for later use
                NodeImages.Init(this);

                ///////////////////////////////////////////////////////////////////
                // init routines: now
                ///////////////////////////////////////////////////////////////////

                // 1. assembly search path
                RegisterLocalSearchPath();                
                this.BeforeSnapinClose += new OnBeforeSnapinClose(DWCoreSnapin_BeforeSnapinClose);
                // 2. istantiate rootnode
                RootNode rootnode = new RootNode(this);
			}
			catch (Exception e)
			{
                // Clears whatever the partially built tree already holds so the console shows no
                // half-initialized nodes.
                base.RootNode.RemoveChildren();
                // The fallback branch covers a failure before the environment or its message sink
                // exists.
                if (SnapinEnvironment.Singleton != null && SnapinEnvironment.Singleton.Messages != null)
                {
                    SnapinEnvironment.Singleton.MessageStack.Add(e);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ConsoleStart);
                }
                else
                {
                    // SnapinEnvironment not initialized!
                    System.Collections.Generic.List<string> details = new System.Collections.Generic.List<string>();
                    // The caught exception is never null, so the loop records at least its own
                    // message, then each inner exception's message, outermost first.
                    do
                    {
                        details.Add(e.Message);
                        e = e.InnerException;
                    } while (e != null);
                    CommonBox.ShowCritical(string.Empty, Strings_Snapin.Error_ConsoleStart, details.ToArray(), null);
                }
            }			
		}

        private void rootnode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            ShowHelp(@"Help2.chm::50_Objects4.html"); // Root Node topic
        }

        /// <summary>
        /// The log router is closed only when it exists, and always before the application context.
        /// </summary>
        private void DWCoreSnapin_BeforeSnapinClose()
        {
            // close the log services tree so that tasks can be shutdown and the ODP.NET instance can clean up            
            if (LogRouter.Singleton != null) 
            {            
                LogRouter.Singleton.Close();            
            }
            ZalneZa.Common.Application.ApplicationContext.Close();
        }

        #region private

        static void UnhandleExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex;

            ex = e.ExceptionObject as Exception;

            // Thread aborts end here without a dialog.
            if (ex is System.Threading.ThreadAbortException)
            {
                // ignore this, it's commonly thrown when things are shutdown
                return;
            }

            // The wizard appears only when the environment enables crash dumps, and it targets a
            // mini dump of the current process in the temp folder.
            if (SnapinEnvironment.Singleton.ShowCrashDump)
            {
                CrashDumpWizard dlg = new CrashDumpWizard(SnapinEnvironment.Singleton.ProductName, Process.GetCurrentProcess().Id, ZalneZa.Common.UserInterface.CrashDump.CrashDumpType.Mini,
                    SnapinEnvironment.Singleton.ProductName, ex.Message, Path.GetTempPath(), SnapinEnvironment.Singleton.ProductName);
                dlg.ShowDialog();
            }
        }

        private void RegisterLocalSearchPath()
        {            
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(SnapinResolveEventHandler);
        }

        private void UnregisterLocalSearchPath()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(SnapinResolveEventHandler);
        }

        private static Assembly SnapinResolveEventHandler(object sender, ResolveEventArgs args)
        {
            Assembly retAssembly;
            // An assembly already loaded under the exact requested full name is returned, so the
            // same file is not loaded a second time.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.FullName == args.Name)
                {
                    return a;
                }
            }
            retAssembly = null;
            String exeAssemblyPath = Assembly.GetExecutingAssembly().Location;
            // Drops the file name, leaving the executing assembly's folder without a trailing
            // backslash.
            exeAssemblyPath = exeAssemblyPath.Substring(0, exeAssemblyPath.LastIndexOf("\\"));
            String assemblyPath = exeAssemblyPath + "\\" + AssemblyFolder(args.Name);
            // A missing file and a load error both leave the result null, which tells the runtime
            // the assembly could not be resolved.
            try
            {
                if (File.Exists(assemblyPath))
                {
                    retAssembly = Assembly.LoadFile(assemblyPath);
                }
            }
            catch (Exception)
            {
            }
            return retAssembly;
        }

        static string AssemblyFolder(string strAssemblyToBeLoaded)
        {
            String assemblyFolder = strAssemblyToBeLoaded.Substring(0, strAssemblyToBeLoaded.IndexOf(","));
            String cultureFolder = string.Empty;
            if (assemblyFolder.IndexOf("resources") > 0)
            {
                Match m = Regex.Match(strAssemblyToBeLoaded, "Culture=[a-z]{2,2}");
                if (m.Success)
                {
                    // Keeps the two letters after "Culture=", for example "de".
                    cultureFolder = m.Value.Substring(m.Value.Length - 2);
                    if (string.Compare(cultureFolder, "en") == 0)
                    {
                        assemblyFolder = assemblyFolder.Replace("resources", "dll");
                    }
                    else
                    {
                        assemblyFolder = cultureFolder + "\\" + assemblyFolder + ".dll";
                    }
                }
            }
            else
            {
                assemblyFolder += ".dll";
            }
            return assemblyFolder;
        }

        #endregion

        #region ISnapinHelp2 Members
        /// <summary>
        /// Returns 0 (S_OK) with the help file path as the topic.
        /// </summary>
        public int GetHelpTopic(out System.IntPtr chmFilePath)
        {
            chmFilePath = HelpProvider.Singleton.HelpFilePath;
            return 0;
        }

        /// <summary>
        /// Returns 1 (S_FALSE) while handing back the same help file path.
        /// </summary>
        public int GetLinkedTopics(out System.IntPtr chkFiles)
        {
            chkFiles = HelpProvider.Singleton.HelpFilePath;
            return 1;
        }
        #endregion

    }
}
