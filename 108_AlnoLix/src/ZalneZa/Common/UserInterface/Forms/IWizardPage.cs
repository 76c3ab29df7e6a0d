namespace ZalneZa.Common.UserInterface.Forms {
    using System;

    /// <summary>
    /// A single page of a wizard. Pages are IDisposable, so the owning wizard must dispose each
    /// page it creates.
    /// </summary>
    public interface IWizardPage: IDisposable {
        /// <summary>Index of the previous page.</summary>
        int PreviousPage { get; }

        /// <summary>Index of the next page.</summary>
        int NextPage { get; }

        /// <summary>Whether to show help button.</summary>
        bool ShowHelpButton { get; }

        /// <summary>Whether the finish button should be available.</summary>
        bool ShowFinishButton { get; }

        /// <summary>Title of the wizard page.</summary>
        string Caption { get; }

        /// <summary>Subtitle of the wizard page.</summary>
        string Description { get; }

        /// <summary>Error message if an error inside the page has ocurred.</summary>
        string ErrorText { get; }

        /// <summary>Whether to show the error box (if the flag is false the icon and text is shown at the bottom of window above buttons).</summary>
        bool ErrorInBox { get; }

        /// <summary>
        /// Called when the user presses the help button, which appears only when ShowHelpButton is
        /// true.
        /// </summary>
        void OnHelp();

        /// <summary>
        /// firstTime tells a page whether it has been shown before, so one-time setup can be
        /// skipped later. previousPageData is the object handed over from the page that was left.
        /// </summary>
        void Activate(bool firstTime, object previousPageData);

        /// <summary>
        /// advancing is true when moving forward and false when going back. A false return keeps
        /// the page active. nextPageData must always be assigned, as with any out parameter.
        /// </summary>
        bool Deactivate(bool advancing, out object nextPageData);

        /// <summary>Executes an action for the page</summary>
        /// <param name="parameter">An action for the page</param>
        /// <param name="isActive">Whether execute actions only for an active page</param>
        void ForEachAction(object parameter, bool isActive);
    }
}
