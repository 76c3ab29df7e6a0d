/*
 * Wizard page listing the source project's shared media in a checked list, one line per medium
 * shown by its unique name. The list is filled once in the constructor; activation changes
 * nothing. Each time the page is left, Deactivate gathers the checked media into a new list and
 * stores it on the shared page data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Forms;
using QuateTo.ObjectModel;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.ContentPackageWizard
{
    /// <summary>
    /// Wizard page that chooses the project's shared media (graphics) the package takes along;
    /// leaving it forward writes the checked ones to the shared page data.
    /// </summary>
    internal class RepositoryGraphicsPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Shared with the other wizard pages; this page only writes SharedMedia into it.
        /// </summary>
        private readonly WizardPagesData _pageData;
        /// <summary>
        /// CheckOnClick toggles an item with one click instead of select-then-click.
        /// </summary>
        private readonly CheckedListBox _media = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        internal RepositoryGraphicsPage(ref WizardPagesData pageData, IApplicationConnection sourceConnection)
        {
            _pageData = pageData;
            Controls.Add(_media);
            // Items appear in the order the SharedMedia collection yields them; no sorting is
            // applied.
            foreach (ISharedMedium medium in sourceConnection.CommonSubSystem.SharedMedia)
            {
                _media.Items.Add(new MediumItem(medium));
            }
        }

        public int PreviousPage { get { return -1; } }
        public int NextPage { get { return -1; } }
        public bool ShowHelpButton { get { return false; } }
        public bool ShowFinishButton { get { return false; } }
        public string Caption { get { return Strings.ContentPackageWizard_Caption; } }
        public string Description { get { return string.Empty; } }
        public string ErrorText { get { return string.Empty; } }
        public bool ErrorInBox { get { return false; } }

        public void OnHelp()
        {
        }

        public void Activate(bool firstTime, object previousPageData)
        {
        }

        /// <summary>
        /// Runs for either direction, since advancing is not read, and always lets the page be
        /// left. The stored list is replaced each time and is empty, not null, when nothing is
        /// checked.
        /// </summary>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;
            List<ISharedMedium> selected = new List<ISharedMedium>();
            // CheckedItems holds the wrappers, so each is unwrapped back to its medium.
            foreach (MediumItem item in _media.CheckedItems)
            {
                selected.Add(item.Medium);
            }
            _pageData.SharedMedia = selected;
            return true;
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }

        /// <summary>
        /// Wraps a medium so the list box, which shows each item's ToString, displays its unique
        /// name while the medium stays reachable.
        /// </summary>
        private sealed class MediumItem
        {
            public MediumItem(ISharedMedium medium)
            {
                Medium = medium;
            }

            public ISharedMedium Medium { get; private set; }

            public override string ToString()
            {
                return Medium.UniqueName;
            }
        }
    }
}
