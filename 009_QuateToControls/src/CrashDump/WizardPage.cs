namespace QuateTo.Controls.CrashDump
{
    /// <summary>
    /// Identifies the pages of the crash dump wizard.
    /// </summary>
    internal enum WizardPage
    {
        /// <summary>
        /// Unknown is 0, so it is also the default value of an unassigned WizardPage field or
        /// variable.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The attribute ties each page id to the page type that shows it. A new page needs the
        /// attribute to be found by type.
        /// </summary>
        [WizardPageAttribute(typeof(WelcomePage))]
        Welcome = 1,
        [WizardPageAttribute(typeof(DescribingPage))]
        Describing = 2,
        [WizardPageAttribute(typeof(CommunicationPage))]
        Communication = 3,
        /// <summary>
        /// PageCount is one past the last real page. The pages run 1 to 3, so it must be raised
        /// whenever a page is added.
        /// </summary>
        PageCount = 4,
    }
}
