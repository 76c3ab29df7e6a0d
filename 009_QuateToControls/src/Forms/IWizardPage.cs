using System;

namespace QuateTo.Controls.Forms
{
    /// <summary>
    /// Represents a wizard page that can be added to a wizard. Implements IDisposable.
    /// </summary>
    public interface IWizardPage : IDisposable
    {
        /// <summary>
        /// Gets the index of the page to navigate to back.
        /// </summary>
        int PreviousPage { get; }
        /// <summary>
        /// Gets the index of the page to navigate to next.
        /// </summary>
        int NextPage { get; }

        /// <summary>
        /// Gets a value indicationg whether the HelpButton shall be displayed.
        /// </summary>
        bool ShowHelpButton { get; }

        /// <summary>
        /// Gets a value indicationg whether the remain button shall be changed to FinishButton.
        /// </summary>
        bool ShowFinishButton { get; }

        /// <summary>
        /// Gets the caption of the page.
        /// </summary>
        string Caption { get; }
        /// <summary>
        /// Gets the description of the page.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Error text to show in Hint Box.
        /// </summary>
        string ErrorText { get; }
        /// <summary>
        /// Gets whether an error shall be displayned in box.
        /// </summary>
        bool ErrorInBox { get; }

        /// <summary>
        /// Called if the page shows the help button and the button has been hit.
        /// </summary>
        void OnHelp();
        /// <summary>
        /// Called by the WizardPageContainer before the page is activated and shown.
        /// </summary>
        /// <param name="firstTime">Indicates whether the page has been opened for the first time</param>
        /// <param name="previousPageData">Data passed from the previous page.</param>
        void Activate(bool firstTime, Object previousPageData);
        /// <summary>
        /// Called by the WizardPageContainer before the page is deactivated and hidden.
        /// </summary>
        /// <param name="advancing">Indicates whether the next or previous page shall be shown.</param>
        /// <param name="nextPageData">Out parameter containing all information that shall be passed to next/previous page.</param>
        /// <returns>Ture if the page could be deactivated, false otherwise.</returns>
        bool Deactivate(bool advancing, out Object nextPageData);

        /// <summary>
        /// Change visibility status of a control
        /// </summary>
        /// <param name="parameter">Control name.</param>
        /// <param name="isActive">Visibility status.</param>
        void ForEachAction(Object parameter, Boolean isActive);
    }
}
