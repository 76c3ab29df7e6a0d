using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates the several combinations of containers and objects of the book structure.
    /// </summary>
    [Flags()]
    public enum BookStructureMode
    {

        /// <summary>
        /// Shows no objects in the structure.
        /// </summary>
        None = 0,

        /// <summary>
        /// Shows all report book folders in the structure.
        /// </summary>
        ReportBook = 1,

        /// <summary>
        /// Shows all book folders in the structure.
        /// </summary>
        BookFolder = 2,

        /// <summary>
        /// Shows all available folders in the structure.
        /// </summary>
        All = ReportBook + BookFolder,
        // The names the spreadsheet dialogs (172) use.
        IncludeChildrenFromAll = 4,
    }

}
