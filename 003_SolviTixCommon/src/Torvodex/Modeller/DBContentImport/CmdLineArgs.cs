namespace Torvodex.Modeller.DBContentImport
{
    /// <summary>
    /// The arguments of DBContentImport as CheckArgs reads them, and the result of that check.
    /// </summary>
    class CmdLineArgs
    {
        public string connectString;
        public string importFile;
        public string logFile;
        public DBContentImport.ResultCode CheckResult;
    }
}
