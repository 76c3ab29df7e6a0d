/*
 * A command-line tool deploys a zip content package into a designer database and reports the
 * outcome as a ResultCode exit code. It parses three prefixed arguments, or prints usage to stderr
 * and exits with 2. It then points the logger at a config file and a log file, and checks that the
 * import file is an existing zip. Finally it opens a DbHandler and runs the factory's import
 * starter, logging each progress message.
 */
using SolviTix.Common;
using SolviTix.Common.ImportExport;
using SolviTix.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace Torvodex.Modeller.DBContentImport
{
    static class DBContentImport
    {
        /// <summary>
        /// Inside a static field initializer, GetCurrentMethod is the type initializer, so
        /// DeclaringType resolves to DBContentImport.
        /// </summary>
        private static readonly IPMCLog m_logger = PMCLogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        private const string PREFIX_CONNECTSTRING = "/connectString:";
        private const string PREFIX_IMPORTFILE = "/importFile:";
        private const string PREFIX_LOGFILE = "/logFile:";
        /// <summary>
        /// The numeric values are the process exit codes returned by Main.
        /// </summary>
        public enum ResultCode { Success = 0, Error = 1, InvalidParam = 2 };

        static int Main(string[] args)
        {
            CmdLineArgs cmdArgs = CheckArgs(args);
            // CheckArgs only ever yields Success or InvalidParam.
            if (cmdArgs.CheckResult == ResultCode.InvalidParam)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("DBContentImport.exe - Deploy pre-packaged content to a designer database\n");
                sb.Append("\n");
                sb.Append("Usage:\n");
                sb.Append("DBContentImport /connectString:<Connection string to the target designer database> /importFile:<the full path of import content file > /logFile:<The full path of log file>\n");
                Console.Error.WriteLine(sb.ToString());
                return (int)ResultCode.InvalidParam;
            }

            // The config path follows the working directory, not the executable's folder.
            string configApp = Path.Combine(System.IO.Directory.GetCurrentDirectory(), "DBContentImport.exe.config");
            m_logger.SetConfigPath(configApp);
            // The logger must be configured before IsImportFileValid, which logs its warnings
            // through it.
            m_logger.SetFileAppenderPath(cmdArgs.logFile);
            // A bad import file exits with Error (1), not InvalidParam, and only logs a warning.
            if (!IsImportFileValid(cmdArgs.importFile))
            {
                return (int)ResultCode.Error;
            }

            try
            {
                DbHandler dbDesigner = new DbHandler(cmdArgs.connectString);   
                m_logger.Info("start import");  

                SolviTix.Common.ContentImport.IImportStarter ds = ImportFactory.GetImportStarter();
                ds.Progress += delegate(object senderLocal, ProgressEventArgs eLocal)
                {
                    m_logger.Info(eLocal.Message);
                };
                ds.ImportContent(cmdArgs.importFile, dbDesigner);                               
                m_logger.Info("import complete"); 
            }
            catch (Exception e)
            {
                m_logger.Error(String.Format("Error during content import: '{0}'", e.Message));                
                return (int)ResultCode.Error;
            }
            
            return (int)ResultCode.Success;
        }

        private static CmdLineArgs CheckArgs(string[] args)
        {
            CmdLineArgs cmdArgs = new CmdLineArgs();
            cmdArgs.CheckResult = ResultCode.Success;

            // Exactly three arguments are required, in any order.
            if (args.Length != 3)
            {
                cmdArgs.CheckResult = ResultCode.InvalidParam;
                return cmdArgs;
            }

            // Prefixes are case-sensitive, and a repeated prefix overwrites the earlier value. For
            // example, two /logFile: arguments leave another field null, which fails the check
            // below.
            foreach (string arg in args)
            {
                if (arg.StartsWith(PREFIX_CONNECTSTRING))
                {
                    cmdArgs.connectString = arg.Substring(PREFIX_CONNECTSTRING.Length);
                }
                else if (arg.StartsWith(PREFIX_IMPORTFILE))
                {
                    cmdArgs.importFile = arg.Substring(PREFIX_IMPORTFILE.Length);
                }
                else if (arg.StartsWith(PREFIX_LOGFILE))
                {
                    cmdArgs.logFile = arg.Substring(PREFIX_LOGFILE.Length);
                }
                else
                {
                    cmdArgs.CheckResult = ResultCode.InvalidParam;
                }
            }

            // An empty value such as "/logFile:" gives "" rather than null and passes here.
            if (cmdArgs.connectString == null || cmdArgs.importFile == null || cmdArgs.logFile == null)
            {
                cmdArgs.CheckResult = ResultCode.InvalidParam;
            }
            return cmdArgs;
        }

        private static bool IsImportFileValid(string importFile)
        {
            // Lowercasing accepts "pkg.ZIP". The extension is checked before the file's existence.
            if (Path.GetExtension(importFile).ToLower() != ".zip")
            {
                m_logger.Warn(String.Format("Import file '{0}' must be a zip file!", importFile));
                return false;
            }
            else if (!File.Exists(importFile))
            {
                m_logger.Warn(String.Format("Import file '{0}' does not exist!", importFile));
                return false;
            }

            return true;
        }

    }
}
