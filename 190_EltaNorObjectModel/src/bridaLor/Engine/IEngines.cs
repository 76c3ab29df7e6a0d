using System;
using AlnoLix.ServerAPI;
using System.Collections.Generic;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
    /// <summary>
    /// Converts formula to/from RC1C1.
    /// </summary>
    public enum SpreadsheetFormulaConversion
    {
        /// <summary>
        /// Direction of conversion between the sheet's current formula form and RC notation.
        /// </summary>
        CurrentToRc = 0,
        RcToCurrent = 1,
        // The names the spreadsheet dialogs (172) use.
        EnglishToTurkish = 2, TurkishToEnglish = 3,
    }

    /// <summary>
    /// Interface enabling call back of IEngine into the application container.
    /// </summary>
    public interface IEngineCallback
    {
        /// <summary>
        /// Checks if formula is valid or should be marked as invalid. Used at rib load time ...
        /// </summary>
        /// <param name="formula">formula to check in RC1C1</param>
        /// <param name="column">start column offset</param>
        /// <param name="row">start row offset</param>
        /// <param name="importExportFormat">true if it is the formula for import, that means it contains no index must/AND not in square brackets [ ]</param>
        bool CheckFormula(string formula, int column, int row, bool importExportFormat);

        /// <summary>
        /// Converts in the given direction; result is only meaningful when the call returns true.
        /// </summary>
        bool ConvertFormula(string formula, int column, int row, SpreadsheetFormulaConversion conversion, out string result);

        /// <summary>
        /// Checks a renamed object; the original name is passed so it can be told apart from the
        /// new one.
        /// </summary>
        bool CheckObjectName(string newName, string originalName);

        bool CheckUsageOfSelectMemberVariable(string variableID);

        /// <summary>
        /// Like CheckFormula, with the same position and format arguments, but it also returns the
        /// evaluated text when it succeeds.
        /// </summary>
        bool TryEvaluateFormula
        (
            string formula,
            int column,
            int row,
            bool importExportFormat,
            out string evaluatedFormula
        );

        /// <summary>
        /// Gives the host a native handle for the sheet of a page; its lifetime is held by the
        /// implementer.
        /// </summary>
        IntPtr GetSheetContext(PageID page);
    }

    /// <summary>
    /// State for one engine: its callback, its current report and page, and a report context for
    /// each page.
    /// </summary>
    public interface IEngineContext
    {
        IEngineCallback Callback { get; }
        EngineID ID { get; }
        IReportBase ActualReport { get; set; }
        PageID ActualPage { get; set; }
        IReportContext GetReportContext(PageID pageid);
        IReportContext this[PageID pageid] { get; }
        /// <summary>
        /// Exposes the key collection of a Dictionary, so callers see a live view of the page IDs.
        /// </summary>
        Dictionary<PageID, IReportContext>.KeyCollection Pages { get;}

        event EventHandler<ReportChangedEventArgs> OnReportChanged;
        event EventHandler<PageChangedEventArgs> OnPageChanged;
    }

    /// <summary>
    /// Registry of engines by EngineID, raising events as engines are added and removed.
    /// </summary>
    public interface IEngines
    {
        int Count { get; }
        void AddEngine(EngineID engineid, IEngineCallback cb);
        void RemoveEngine(EngineID engineid);
        IEngineContext FindEngineContext(EngineID engineid);
        /// <summary>
        /// Looks up a report context by the combined engine context ID rather than in two steps.
        /// </summary>
        IReportContext FindReportContext(EngineContextID enginecontextid);
        IReportContext this[EngineContextID enginecontext] { get; }
        IEngineContext this[EngineID engineid] { get; }

        event EventHandler<EngineAddedEventArgs> OnEngineAdded;
        event EventHandler<EngineRemovedEventArgs> OnEngineRemoved;

        /// <summary>
        /// Moves variable values between two engine contexts; copying by variable kind is done by
        /// CopyReportVariables.
        /// </summary>
        void SaveReportVariablesValues(EngineContextID engineFrom, EngineContextID engineTo);
        /// <summary>
        /// Copies the report variables according parameter variableTypes
        /// </summary>
        /// <param name="engineFrom">The engine from.</param>
        /// <param name="engineTo">The engine to.</param>
        /// <param name="variableTypes">The variable types.</param>
        void CopyReportVariables(EngineContextID engineFrom, EngineContextID engineTo, ECopyVariablesType variableTypes);

    }

    /// <summary>
    /// The split rests on a variable's Read Only flag.
    /// </summary>
    public enum ECopyVariablesType
    {
        /// <summary>
        /// copy only system variables - variables with Read Only = true.
        /// </summary>
        CopySystemVariables = 0,
        /// <summary>
        /// copy only not system variables - variables with Read Only = false.
        /// </summary>
        CopyUserVariables = 1,
        /// <summary>
        /// copy all variables from source to target
        /// </summary>
        CopyAllVariables = 2,
    }

}
