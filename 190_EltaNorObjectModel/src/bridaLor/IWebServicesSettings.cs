/*
 * Flat set of options for a browser client. It covers how points of view are laid out, PDF output
 * and printing, which toolbar buttons appear, how writeback cells look and behave, and general
 * browsing switches such as tabs, regional settings and temporary files.
 */
using System.Diagnostics.CodeAnalysis;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IWebServicesSettings
    {
        bool ShowPOVs { get; set; }
        bool ShowScrollbarForPOVs { get; set; }
        /// <summary>
        /// NumberOfPOVsInRow, MinimumPOVWidth and POVHeight are plain ints with no unit or range
        /// given here.
        /// </summary>
        int NumberOfPOVsInRow { get; set; }
        int MinimumPOVWidth { get; set; }
        int POVHeight { get; set; }
        BrowserWindow PDFFileTargetWindow { get; set; }
        bool EnablePDFPrinting { get; set; }
        string PDFPrinterName { get; set; }
        /// <summary>
        /// Each Show…Button flag toggles one button on its own.
        /// </summary>
        bool ShowChangePasswordButton { get; set; }
        bool ShowChangeAliasSettingsButton { get; set; }
        bool ShowRefreshButton { get; set; }
        bool ShowLogOffButton { get; set; }
        bool ShowPDFPrintButton { get; set; }
        bool ShowExportToExcelButton { get; set; }
        bool ShowFolderPrintButton { get; set; }
        bool ShowBackButton { get; set; }
        bool ShowWritebackButton { get; set; }
        bool ShowHelpButton { get; set; }
        bool ShowSchedulingTasksButton { get; set; }
        bool UseDynamicComboBoxes { get; set; }
        bool UseDynamicListBoxes { get; set; }
        /// <summary>
        /// EmptyWritebackCellText is the only string among the writeback options; the rest are
        /// switches.
        /// </summary>
        string EmptyWritebackCellText { get; set; }
        bool UnderlineWritebackCells { get; set; }
        bool SwapEnterAndTabForWritebackCells { get; set; }
        bool AutoUpdateAfterSelection { get; set; }
        bool DeleteTemporaryFiles { get; set; }
        bool UseClientRegionalSettings { get; set; }
        bool UseTabsForBrowsing { get; set; }
        bool UseAutoTermination { get; set; }
        bool UseImmediateWriteback { get; set; }
    }
}
