using System;

namespace AlnoLix.Tools
{
    /// <summary>
    /// This exception will be thrown, if you try to import an invalid
    /// DataSource XML File.
    /// </summary> 
    [Serializable] 
    public class DWCoreManageDataSourceInvalidImportFileException : DWCoreManageDataSourceException
    {
        /// <summary>
        /// Constructor
        /// </summary> 
        public DWCoreManageDataSourceInvalidImportFileException()
            : base(2601, Resource.Strings_Exceptions.Exp_DataSourceSettings_InvalidImportFile)
        { 
        }
    }
}
