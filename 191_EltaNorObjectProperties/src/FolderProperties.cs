/*
 * Connects a folder to a property view and keeps the view current. The constructor subscribes to
 * the folder's Refreshed, Updated and Deleted events. Refreshed and Updated both raise this
 * object's Refresh event, and Deleted unsubscribes everything through Detach. Edits made in the
 * view go back to the folder through HandleModifiedProperty.
 */
using System;
using EltaNor.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common.Extenders;
using System.Drawing.Design;
using EltaNor.FormulaEditor;
using EltaNor.Controls;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectProperties.Common;

namespace EltaNor.ObjectProperties
{
    class FolderProperties : IFolderPropertiesBase, IEnhancedObjectProperties
    {

        /// <summary>
        /// True from construction until Detach. It guards Detach, so a second call (for example one
        /// caused by Deleted after an explicit Detach) removes nothing again.
        /// </summary>
        bool _attached = false;

        // event to internally handle that the object has changed
        public event EventHandler Refresh;

        public string ObjectName
        {
            get
            {
                return IFolder.UniqueName;
            }
        }

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        public FolderProperties(IFolder folder)
            : base(folder)
        {

            // register for the FolderRefreshed event
            IFolder.Refreshed += new EventHandler<EventArgs>(OnEventFolderRefreshed);
            // Updated goes to the same handler as Refreshed, so listeners see both kinds of change
            // as one Refresh event.
            IFolder.Updated += new EventHandler<EventArgs>(OnEventFolderRefreshed);
            // register for the FolderDeleted event
            IFolder.Deleted += new EventHandler<EventArgs>(OnEventFolderDeleted);
            _attached = true;
        }

        public void Detach()
        {
            if (_attached)
            {
                // unregister for the FolderRefreshed event
                IFolder.Refreshed -= new EventHandler<EventArgs>(OnEventFolderRefreshed);
                IFolder.Updated -= new EventHandler<EventArgs>(OnEventFolderRefreshed);
                // unregister for the FolderDeleted event
                IFolder.Deleted -= new EventHandler<EventArgs>(OnEventFolderDeleted);
                _attached = false;
            }
        }

        /// <summary>
        /// The property name is not used. Any edit saves the whole folder with Update.
        /// </summary>
        public void HandleModifiedProperty(string property)
        {
            IFolder.Update();
        }

        private void OnEventFolderRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        private void OnEventFolderDeleted(object sender, EventArgs e)
        {
            // After deletion all three handlers are removed and Attached becomes false, so no more
            // Refresh events come from this folder.
            Detach();
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

    }

}
