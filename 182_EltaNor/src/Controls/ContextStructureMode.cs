using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates the several combinations of containers and context objects for the context structure editor.
    /// </summary>
    [Flags()]
    public enum ContextStructureMode
    {

        /// <summary>
        /// Shows no objects in the structure.
        /// </summary>
        None = 0,

        /// <summary>
        /// Shows all project context objects in the structure.
        /// </summary>
        GlobalList = 1,

        /// <summary>
        /// Shows all project system variable folders in the structure.
        /// </summary>
        GlobalSystemVariable = 2,

        /// <summary>
        /// Shows all project system user variable folders in the structure.
        /// </summary>
        GlobalSystemUserVariable = 4,

        /// <summary>
        /// Shows all project user variable folders in the structure.
        /// </summary>
        GlobalUserVariable = 8,

        /// <summary>
        /// Shows all project variable folders in the structure.
        /// </summary>
        GlobalVariable = GlobalSystemVariable + GlobalSystemUserVariable + GlobalUserVariable,
        /// <summary>
        /// Shows all project context objects and all project variable folders in the structure.
        /// This is the combination of GlobalList and GlobalVariable.
        /// </summary>
        GlobalContext = GlobalList + GlobalVariable,

        /// <summary>
        /// Shows all report system variable folders in the structure.
        /// </summary>
        ReportSystemVariable = 16,

        /// <summary>
        /// Shows all report system user variable folders in the structure.
        /// </summary>
        ReportSystemUserVariable = 32,

        /// <summary>
        /// Shows all report user variable folders in the structure.
        /// </summary>
        ReportUserVariable = 64,

        /// <summary>
        /// Shows all report variable folders in the structure.
        /// </summary>

        ReportVariable = ReportSystemVariable + ReportSystemUserVariable + ReportUserVariable,

        /// <summary>
        /// Shows all hyperblock folders in the structure.
        /// </summary>

        HyperBlock = 128,

        /// <summary>
        /// Shows all listview folders in the structure.
        /// </summary>

        ListView = 256,

        /// <summary>
        /// Shows all point-of-view folders in the structure.
        /// </summary>
        PointOfView = 512,

        /// <summary>
        /// Shows all local context folders in the structure.
        /// This is the combination of ReportVariable, HyperBlock, ListView and PointOfView.
        /// </summary>
        LocalContext = ReportVariable + HyperBlock + ListView + PointOfView,

        /// <summary>
        /// Shows all available folders and objects in the structure.
        /// </summary>
        All = GlobalContext + LocalContext,

        /// <summary>
        /// Shows the custom attribute folders in the structure; not part of All.
        /// </summary>
        CustomAttribute = 1024,
        // The names the spreadsheet dialogs (172) use.
        Report = ReportVariable, Variables = GlobalVariable | ReportVariable, Variable = Variables, Task = 2048,
        SuperFilter = 4096, Formats = 8192, Formulas = 16384, Cells = 32768, Tables = 65536, Position = 131072,
        Parameters = 262144, Value = 524288, Child = 1048576, Action = 2097152, Expanded = 4194304,
        DefaultSectionAndRoot = 8388608, SelectionSingle = 16777216, CalculationFormulaVariables = Formulas | Variables,
    }

}
