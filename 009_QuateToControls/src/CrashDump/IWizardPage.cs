using QuateTo.Tools;

namespace QuateTo.Controls.CrashDump
{
    /// <summary>
    /// Represents a wizard page.
    /// </summary>
    internal interface IWizardPage
    {
        /// <summary>
        /// Gets whether the page is valid.
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// Gets the wizard id of the previous wizard page.
        /// </summary>
        WizardPage PreviousPage { get; }
        /// <summary>
        /// Gets the wizard id of the next wizard page.
        /// </summary>
        WizardPage NextPage { get; }
        /// <summary>
        /// Gets the value indicating whether the page is the last.
        /// </summary>
        bool IsLastPage { get; }

        /// <summary>
        /// Initializes the wizard page.
        /// </summary>
        /// <param name="wizardResult">Wizard result.</param>
        void Initialize(CrashDumpSetting wizardResult);
        /// <summary>
        /// Gets the wizard result of the page.
        /// </summary>
        CrashDumpSetting Result { get; }
    }


}
