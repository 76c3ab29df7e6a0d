/*
 * Holds the global repository settings as read-only properties, starting from the field defaults
 * below. LoadSettings turns an XML string into a WSDataProvider.RepositorySettings object through
 * XmlObject.Load and copies its values into the private fields. If that load throws or returns
 * null, the method logs the outcome and returns without touching any field. Only LoadSettings
 * writes the fields after construction, so every getter returns either its default or the value
 * from the most recent successful load.
 */
using System;
using System.Xml.XPath;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Xml.Serialization.Advanced;
using EvroLix.WSDataProvider;

namespace EvroLix.WebServices
{
    /// <summary>
    /// This class serves as a wrapper for the global repository settings
    /// </summary>
    public class RepositorySettings
    {
        /// <summary>
        /// These initializers hold until a load succeeds. For example, POVsPerRow returns 3 on a
        /// new instance, and still returns 3 after a load that failed.
        /// </summary>
        private int m_prop_intPOVsPerRow = 3;
        /// <summary>
        /// This field has no initializer, so MinimumPOVWidth is 0 until a load succeeds.
        /// </summary>
        private int m_prop_intMinimumPOVWidth;
        private bool m_prop_blnShowBackButton = true;
        private bool m_prop_blnShowChangePasswordButton = true;
        private bool m_prop_blnShowChangeAliasPasswordButton = true;

        private bool m_prop_blnShowHelpButton = false;
        private bool m_prop_blnShowUpdateSelectionButton = false;
        private bool m_prop_blnShowSchedulingTasksButton = false;
        private bool m_prop_blnUsePOVScrollLayer = false;
       /// <summary>
       /// Despite the str prefix, this holds a BrowserWindow enum. It has no initializer, so it
       /// keeps that enum's zero value until a load succeeds.
       /// </summary>
       private BrowserWindow m_prop_strPDFTargetWindow;
        private bool m_prop_blnEnableImmediateWriteback = false;
        private bool m_prop_EnableMultiTabbedBrowsing = false;
        
        private bool m_prop_blnShowPrintPDFButton = true;
        private bool m_prop_blnShowPOVS = true;
        private bool m_prop_blnShowFolderPrintButton = true;
        private bool m_prop_blnShowExportToExcelButton = true;
        private bool m_prop_blnShowLogoffButton = true;
        private bool m_prop_blnShowWriteBackButton = true;
        private bool m_prop_blnUnderlineWritableCells = true;
        private bool m_prop_blnInterchangeTABEnter = false;
        private bool m_prop_blnEnableDynamicListView = true;
        /// <summary>
        /// LoadSettings never assigns this field, so EnableDynamicLoad always returns true.
        /// </summary>
        private bool m_prop_blnEnableDynamicLoad = true;
        private int m_prop_intPOVPercentageHeight = 10;
        private bool m_prop_blnDeleteTemporarlyFiles = true;
        private bool m_prop_blnEnablePDFPrint = true;
        private string m_prop_strPDFPrinterName = "TORVODEX PDF converter";
        private bool m_prop_blnAutomaticSelectionUpdate = true;
        private bool m_prop_bUseClientRegionalSettings = true;
        /// <summary>
        /// Only the constructors set this, to the passed path or to an empty string.
        /// </summary>
        private string m_strRepositorySettingsPath;
        /// <summary>
        /// Unlike the PDF target window, this enum starts from an explicit default, ActiveBrowser.
        /// </summary>
        private WritebackBehavior m_prop_strWritebackBehavior = WritebackBehavior.ActiveBrowser;
        /// <summary>
        /// This starts as an empty string rather than null, so callers of
        /// SchedulerRootFolderDisplayName get a non-null value until a load replaces it.
        /// </summary>
        string m_prop_strSchedulerRootFolderDisplayName = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repositorySettingsFilePath"></param>
        public RepositorySettings(string repositorySettingsFilePath)
        {
            // The path is stored as given, without any check, so null or an empty string is kept.
            this.m_strRepositorySettingsPath = repositorySettingsFilePath;
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public RepositorySettings()
        {
            this.m_strRepositorySettingsPath = string.Empty;
        }


        /// <summary>
        /// This method reads the global settings from the given xml
        /// These settings are applied globally
        /// </summary>
        public void LoadSettings(string xml)
        {
            // This is declared outside the try block so that the copying code after the catch
            // block can still read the result.
            WSDataProvider.RepositorySettings repSettings = null;

            try
            {
                // The string is passed to XmlObject.Load unchanged, and that method turns it into
                // the data-provider settings type.
                repSettings = WSDataProvider.XmlObject.Load<WSDataProvider.RepositorySettings>(xml);
                if (repSettings == null)
                {
                    // Returning here leaves every field with its earlier value, either the default
                    // or a value from a previous successful load.
                    Log.WriteDebug("There ain't no repository settings ");
                    return;
                }
                else
                    Log.WriteDebug("Repository settings are available. Reading the values can start now.");
            }
            catch (Exception ex)
            {
                // Any exception from the load is logged and swallowed. Because the method returns
                // void, a caller cannot tell a failed load from a successful one.
                Log.WriteDebug("There ain't no repository settings , Exception: " + ex.ToString());
                return;
            }

            // These assignments run outside the try block, so an exception thrown while reading a
            // property of repSettings reaches the caller. Every field except the dynamic-load flag
            // and the settings path is overwritten here.
            this.m_prop_blnAutomaticSelectionUpdate = repSettings.AutoUpdateAfterSelection;
            this.m_prop_blnDeleteTemporarlyFiles = repSettings.DeleteTemporaryFiles;
            this.m_prop_blnEnableDynamicListView = repSettings.UseDynamicListBoxes;
            this.m_prop_blnInterchangeTABEnter = repSettings.SwapEnterAndTabForWritebackCells;
            // The source property is named for alias settings, but it feeds the
            // ShowChangeAliasPasswordButton getter.
            this.m_prop_blnShowChangeAliasPasswordButton = repSettings.ShowChangeAliasSettingsButton;
            this.m_prop_blnShowChangePasswordButton = repSettings.ShowChangePasswordButton;
            this.m_prop_blnShowLogoffButton = repSettings.ShowLogOffButton;
            this.m_prop_blnShowPOVS = repSettings.ShowPOVs;
            this.m_prop_blnShowPrintPDFButton = repSettings.ShowPDFPrintButton;

            this.m_prop_blnShowBackButton = repSettings.ShowBackButton;
            this.m_prop_blnShowWriteBackButton = repSettings.ShowWritebackButton;

            this.m_prop_blnShowExportToExcelButton = repSettings.ShowExportToExcelButton;
            this.m_prop_blnShowFolderPrintButton = repSettings.ShowFolderPrintButton;

            // The source's refresh-button flag feeds the ShowUpdateSelectionButton getter, so the
            // two names refer to the same setting.
            this.m_prop_blnShowUpdateSelectionButton = repSettings.ShowRefreshButton;
            this.m_prop_blnUnderlineWritableCells = repSettings.UnderlineWritebackCells;
            this.m_prop_blnUsePOVScrollLayer = repSettings.ShowScrollbarForPOVs;

            // The integer values are copied without any range check. A zero or negative column
            // count or height reaches callers as is.
            this.m_prop_intMinimumPOVWidth = repSettings.MinimumPOVWidth;
            this.m_prop_intPOVPercentageHeight = repSettings.POVHeight;
            this.m_prop_intPOVsPerRow = repSettings.NumberOfPOVsInRow;
            // Whatever printer name the loaded object holds, including an empty one, replaces the
            // built-in default.
            this.m_prop_strPDFPrinterName = repSettings.PDFPrinterName;
            this.m_prop_strPDFTargetWindow = repSettings.PDFFileTargetWindow;
            this.m_prop_bUseClientRegionalSettings = repSettings.UseClientRegionalSettings;
            this.m_prop_EnableMultiTabbedBrowsing = repSettings.UseTabsForBrowsing;
            this.m_prop_blnEnablePDFPrint = repSettings.EnablePDFPrinting;
            this.m_prop_blnShowHelpButton = repSettings.ShowHelpButton;
            this.m_prop_blnShowSchedulingTasksButton = repSettings.ShowSchedulingTasksButton;
            this.m_prop_strSchedulerRootFolderDisplayName = repSettings.SchedulerRootFolderDisplayName;
            this.m_prop_blnEnableImmediateWriteback = repSettings.UseImmediateWriteback;
            this.m_prop_strWritebackBehavior = repSettings.WritebackBehavior;



        }

        /// <summary>
        /// Gets the display name of the scheduler root folder
        /// </summary>
        public string SchedulerRootFolderDisplayName
        {
            // This returns an empty string until a load succeeds.
            get { return this.m_prop_strSchedulerRootFolderDisplayName; }
        }
        public bool ShowHelpButton
        {
            get { return m_prop_blnShowHelpButton; }
        }
        public bool ShowSchedulingTasksButton
        {
            get { return m_prop_blnShowSchedulingTasksButton; }
        }
        public bool UsePOVScrollLayer
        {
            get { return this.m_prop_blnUsePOVScrollLayer; }
        }
        public bool ShowChangePasswordButton
        {
            get { return this.m_prop_blnShowChangePasswordButton; }
        }
        public int POVsPerRow
        {
            get { return this.m_prop_intPOVsPerRow; }
        }
        public int MinimumPOVWidth
        {
            get { return this.m_prop_intMinimumPOVWidth; }
        }
        public bool ShowUpdateSelectionButton
        {
            get { return this.m_prop_blnShowUpdateSelectionButton; }
        }
        public bool ShowChangeAliasPasswordButton
        {
            get { return this.m_prop_blnShowChangeAliasPasswordButton; }
        }
        public bool EnableDynamicListView
        {
            get { return this.m_prop_blnEnableDynamicListView; }
        }
        /// <summary>
        /// This is always true, because no code path changes the field behind it.
        /// </summary>
        public bool EnableDynamicLoad
        {
            get { return this.m_prop_blnEnableDynamicLoad; }
        }
        public bool ShowPOVs
        {
            get { return this.m_prop_blnShowPOVS; }
        }
        /// <summary>
        /// This returns the loaded POVHeight value, or 10 until a load succeeds.
        /// </summary>
        public int POVPercentageHeight
        {
            get { return this.m_prop_intPOVPercentageHeight; }
        }
        public bool ShowLogoffButton
        {
            get { return this.m_prop_blnShowLogoffButton; }
        }
        public bool ShowPrintPDFButton
        {
            get { return this.m_prop_blnShowPrintPDFButton; }
        }
        public bool UnderlineWritableCells
        {
            get { return this.m_prop_blnUnderlineWritableCells; }
        }
        /// <summary>
        /// This is the source's SwapEnterAndTabForWritebackCells value under a different name.
        /// </summary>
        public bool ExchangeTABEnter
        {
            get { return this.m_prop_blnInterchangeTABEnter; }
        }
        public bool AutomaticSelectionUpdate
        {
            get { return this.m_prop_blnAutomaticSelectionUpdate; }
        }
        public BrowserWindow PDFTargetWindow
        {
            // Until a load succeeds, this returns the zero value of BrowserWindow.
            get { return this.m_prop_strPDFTargetWindow; }
        }
        public bool DeleteTempFiles
        {
            get { return this.m_prop_blnDeleteTemporarlyFiles; }
        }
        public string PDFPrinterName
        {
            // This is either the default printer name or the loaded value, which may be empty.
            get { return this.m_prop_strPDFPrinterName; }
        }
        public bool ShowExportToExcelButton
        {
            get { return this.m_prop_blnShowExportToExcelButton; }
        }
        public bool ShowFolderPrintButton
        {
            get { return this.m_prop_blnShowFolderPrintButton; }
        }
        public bool ShowBackButton
        {
            get { return this.m_prop_blnShowBackButton; }
        }
        public bool ShowWriteBackButton
        {
            get { return this.m_prop_blnShowWriteBackButton; }
        }
        public bool UseClientRegionalSettings
        {
            get { return this.m_prop_bUseClientRegionalSettings; }
        }
        public bool EnableMultiTabbedBrowsing
        {
            // This is the loaded UseTabsForBrowsing value, or false until a load succeeds.
            get { return this.m_prop_EnableMultiTabbedBrowsing; }
        }
        public bool EnablePDFPrint
        {
            get { return this.m_prop_blnEnablePDFPrint; }
        }
        public bool EnableImmediateWriteback
        {
            // This is the loaded UseImmediateWriteback value, or false until a load succeeds.
            get { return this.m_prop_blnEnableImmediateWriteback; }
        }
        /// <summary>
        /// The writeback behavior; Inbox Derived Task | Active Browser
        /// </summary>
        public WritebackBehavior WritebackBehavior
        {
            // This returns ActiveBrowser until a load succeeds, and afterwards the enum value
            // copied from the loaded settings.
            get { return m_prop_strWritebackBehavior; }
        }
    }
}
