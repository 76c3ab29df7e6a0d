using System;

namespace AlnoLix.Tools
{
    /// <summary>
    /// Base exception for managing data source settings
    /// </summary>
    [Serializable]
    public class DWCoreManageDataSourceException : DWCoreException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected DWCoreManageDataSourceException(string message)
            : base(2600, message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected DWCoreManageDataSourceException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }
    }

    /// <summary>
    /// Schema data source export file has an invalid xml format or another node than Schemas exists in file
    /// </summary>
    [Serializable]
    public class DWCoreManageDataSourceInvalidImportFileException : DWCoreManageDataSourceException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DWCoreManageDataSourceInvalidImportFileException()
            : base(2601,
                  AlnoLix.Resource.Strings_Exceptions.Exp_DataSourceSettings_InvalidImportFile)
        {
        }
    }
    /// <summary>
    /// Schema data source export file has an wrong version
    /// </summary>
    [Serializable]
    public class DWCoreManageDataSourceWrongExportFileVersionException : DWCoreManageDataSourceException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DWCoreManageDataSourceWrongExportFileVersionException()
            : base(2602,
                  AlnoLix.Resource.Strings_Exceptions.Exp_DataSourceSettings_WrongExportFileVersion)
        {
        }
    }
}
