using System;

namespace AlnoLix.Tools
{
    /// <summary>
    /// This exception will be thrown, if you try to import a DataSource
    /// XML File with a wrong version number
    /// </summary> 
    [Serializable] 
    public class DWCoreManageDataSourceWrongExportFileVersionException : DWCoreManageDataSourceException
    {
        /// <summary>
        /// Constructor
        /// </summary> 
        public DWCoreManageDataSourceWrongExportFileVersionException()
            : base(2602, Resource.Strings_Exceptions.Exp_DataSourceSettings_WrongExportFileVersion)
        { 
        }
    }
}
