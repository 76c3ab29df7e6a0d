/*
 * Wraps a fixed set of toolbar buttons and a filter dropdown for the media file list, and turns
 * the list control's command callbacks into plain events. The list control calls GetEnumerator,
 * which builds the items once and caches them. Clicks then arrive at OnCommand as integer command
 * IDs. Action commands raise the matching event. Toggle commands first flip a private flag
 * (preview or one of three media-type filters) and then raise PreviewChanged or FilterChanged. The
 * host control subscribes to the events, reads the flags, and enables or disables the exposed
 * Button properties.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.Tree;
using QuaneRaControls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace AlnoLix.Controls
{
    partial class ManageMediaFiles
    {
        internal class MediaFilesToolbar : IListViewToolbar, ITreeItemToolbar
        {
            /// <summary>
            /// Each member is passed to the builder as a button's command and comes back to
            /// OnCommand as an int that is cast back to this enum. Both sides use the same enum, so
            /// the member order fixes the numbers: Add is 0 and FilterUnknown is 9.
            /// </summary>
            enum Command
            {
                Add,
                Replace,
                Delete,
                Export,
                Refresh,
                Preview,
                Filter,
                FilterIcon,
                FilterPicture,
                FilterUnknown
            }
            
            /// <summary>
            /// Stays null until the first GetEnumerator call. Later calls reuse this list, so every
            /// button is created only once and the Button properties keep pointing at the live
            /// items.
            /// </summary>
            System.Collections.Generic.List<ToolStripItem> _toolbarItems;
            
            /// <summary>
            /// All four flags start true in the constructor, so a new toolbar shows every media
            /// type with the preview on. Within this class, only OnCommand changes them after that.
            /// </summary>
            bool _filterShowPictures;
            bool _filterShowIcons;
            bool _filterShowUnknown;
            bool _showPreview;

            public MediaFilesToolbar()
            {
                _filterShowPictures = true;
                _filterShowIcons = true;
                _filterShowUnknown = true;
                _showPreview = true;
            }

            #region IListViewToolbar Members

            /// <summary>
            /// Builds the items only on the first call. The toolbar order is Add, Delete, Replace,
            /// Export, a separator, the Filter dropdown, a separator, Refresh, a separator, then
            /// Preview. Every tooltip and caption comes from the string resources.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                if (_toolbarItems == null)
                {
                    var toolbarContainer = new ToolbarBuilder();

                    _toolbarItems = toolbarContainer.CreateContainer();

                    ButtonAddMedia = toolbarContainer.AddButton(Command.Add, (int) Images.MF_Add, StringResource.Singleton.GetString("Tip_Add"));
                    ButtonDeleteMedia = toolbarContainer.AddButton(Command.Delete, (int) Images.MF_Delete, StringResource.Singleton.GetString("Tip_Delete"));
                    ButtonReplaceMedia = toolbarContainer.AddButton(Command.Replace, (int) Images.MF_Replace, StringResource.Singleton.GetString("Tip_Replace"));
                    ButtonExportMedia = toolbarContainer.AddButton(Command.Export, (int) Images.MF_Export, StringResource.Singleton.GetString("Tip_Export"));
                    toolbarContainer.AddSeparator();

                    // The filter entries are built in their own container and converted to a
                    // ToolStripItem array, so they become the dropdown of the Filter button rather
                    // than top-level toolbar items.
                    var menuContainer = new MenuBuilder();
                    var items = menuContainer.CreateContainer();

                    ButtonFilterShowPictures = menuContainer.AddItem(StringResource.Singleton.GetString("Cap_Picture"), Command.FilterPicture, (int) Images.MF_Picture, true);
                    ButtonFilterShowPictures.ToolTipText = StringResource.Singleton.GetString("Tip_ShowHide_PictureFiles");

                    ButtonFilterShowIcons = menuContainer.AddItem(StringResource.Singleton.GetString("Cap_Icon"), Command.FilterIcon, (int) Images.MF_Icon, true);
                    ButtonFilterShowIcons.ToolTipText = StringResource.Singleton.GetString("Tip_ShowHide_IconFiles");

                    ButtonFilterShowUnknown = menuContainer.AddItem(StringResource.Singleton.GetString("Cap_Unknown"), Command.FilterUnknown, (int) Images.MF_Unknown, true);
                    ButtonFilterShowUnknown.ToolTipText = StringResource.Singleton.GetString("Tip_ShowHide_UnknownFiles");

                    // The Filter button is not kept in a property and has no case in OnCommand.
                    // Only its three dropdown entries change the filter flags.
                    toolbarContainer.AddButton(Command.Filter, (int) Images.MF_Filter, StringResource.Singleton.GetString("Tip_ShowHide"), (ToolStripItem[])items.ToArray(typeof(ToolStripItem)));
                    toolbarContainer.AddSeparator();

                    ButtonRefreshMedia = toolbarContainer.AddButton(Command.Refresh, (int) Images.MF_Refresh, StringResource.Singleton.GetString("Tip_Refresh"));
                    toolbarContainer.AddSeparator();

                    ButtonPreview = toolbarContainer.AddButton(Command.Preview, (int) Images.MF_Picture, StringResource.Singleton.GetString("Tip_Preview"), true);
                }

                return _toolbarItems.GetEnumerator();
            }

            /// <summary>
            /// Returns true for each command it handles and false for any other value, which
            /// includes Command.Filter. For the toggle commands the flag is flipped before the
            /// event is raised, so handlers such as the host's reload read the new value. For
            /// example, one FilterIcon click turns FilterShowIcons from true to false and then
            /// fires FilterChanged.
            /// </summary>
            public bool OnCommand(int itemCmd, int position)
            {
                switch ((Command)itemCmd)
                {
                    case Command.Add:
                        OnAddMediaClicked();
                        return true;
                    case Command.Replace:
                        OnReplaceMediaClicked();
                        return true;
                    case Command.Delete:
                        OnDeleteMediaClicked();
                        return true;
                    case Command.Export:
                        OnExportMediaClicked();
                        return true;
                    case Command.Refresh:
                        OnRefreshMediaClicked();
                        return true;
                    case Command.Preview:
                        ShowPreview = !ShowPreview;
                        OnPreviewChanged();
                        return true;
                    case Command.FilterIcon:
                        FilterShowIcons = !FilterShowIcons;
                        OnFilterChanged();
                        return true;
                    case Command.FilterPicture:
                        FilterShowPictures = !FilterShowPictures;
                        OnFilterChanged();
                        return true;
                    case Command.FilterUnknown:
                        FilterShowUnknown = !FilterShowUnknown;
                        OnFilterChanged();
                        return true;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Fires the <see cref="AddMediaClicked"/> event.
            /// </summary>
            private void OnAddMediaClicked()
            {
                // The delegate is copied to a local first, so a handler removed between the null
                // check and the call cannot cause a null dereference. The other On methods below
                // use the same pattern.
                var add = AddMediaClicked;
                if (add != null)
                {
                    add();
                }
            }
            
            /// <summary>
            /// Fires the <see cref="DeleteMediaClicked"/> event.
            /// </summary>
            private void OnDeleteMediaClicked()
            {
                var delete = DeleteMediaClicked;
                if (delete != null)
                {
                    delete();
                }
            }      
            
            /// <summary>
            /// Fires the <see cref="ReplaceMediaClicked"/> event.
            /// </summary>
            private void OnReplaceMediaClicked()
            {
                var replace = ReplaceMediaClicked;
                if (replace != null)
                {
                    replace();
                }
            }
            
            /// <summary>
            /// Fires the <see cref="ExportMediaClicked"/> event.
            /// </summary>
            private void OnExportMediaClicked()
            {
                var export = ExportMediaClicked;
                if (export != null)
                {
                    export();
                }
            }       
            
            /// <summary>
            /// Fires the <see cref="RefreshMediaClicked"/> event.
            /// </summary>
            private void OnRefreshMediaClicked()
            {
                var refresh = RefreshMediaClicked;
                if (refresh != null)
                {
                    refresh();
                }
            }

            /// <summary>
            /// Fires the <see cref="FilterChanged"/> event.
            /// </summary>
            private void OnFilterChanged()
            {
                var changed = FilterChanged;
                if (changed != null)
                {
                    changed();
                }
            }
            
            /// <summary>
            /// Fires the <see cref="PreviewChanged"/> event.
            /// </summary>
            private void OnPreviewChanged()
            {
                var changed = PreviewChanged;
                if (changed != null)
                {
                    changed();
                }
            }

            #region ListViewToolbar images

            /// <summary>
            /// Returns the shared image list from the ImageManager singleton. The host assigns it
            /// to the list view's MenuToolbarImageList, so the Images indices given to the builder
            /// resolve against this list.
            /// </summary>
            public System.Windows.Forms.ImageList ImageList
            {
                get { return ImageManager.Singleton.ImageList; }
            }

            #endregion
            #endregion

            #region IListViewToolbar Members

            /// <summary>
            /// Gets the state of the <see cref="FilterShowPictures"/> toolbar button.
            /// </summary>
            public bool FilterShowPictures
            {
                get { return _filterShowPictures; }
                private set { _filterShowPictures = value; }
            }

            /// <summary>
            /// Gets the state of the <see cref="FilterShowIcons"/> toolbar button.
            /// </summary>
            public bool FilterShowIcons
            {
                get { return _filterShowIcons; }
                private set { _filterShowIcons = value; }
            }

            /// <summary>
            /// Gets the state of the <see cref="FilterShowUnknown"/> toolbar button.
            /// </summary>
            public bool FilterShowUnknown
            {
                get { return _filterShowUnknown; }
                private set { _filterShowUnknown = value; }
            }

            /// <summary>
            /// Gets the state of the <see cref="ButtonPreview"/> toolbar button.
            /// </summary>
            public bool ShowPreview
            {
                get { return _showPreview; }
                private set { _showPreview = value; }
            }

            /// <summary>
            /// Gets a value indicating whether this <see cref="MediaFilesToolbar"/>  gets the commands from the view or the main toolbar.
            /// </summary>
            /// <value>
            /// Returns <c>true</c> if the command is process by this container; otherwise, <c>false</c>.
            /// </value>
            /// <remarks>
            /// <c>MediaFilesToolbar</c> is implemented as a <c>ListViewToolbar</c>, so this property always returns <c>false</c>.
            /// </remarks>
            public bool RouteCommand
            {
                get { return false; }
            }

            /// <summary>
            /// Sets the control part.
            /// </summary>
            /// <value>The control part.</value>
            /// <remarks>
            /// This property is never set here, because <c>RouteCommand</c> is implemented as <c>false</c>.
            /// </remarks>
            public ControlPart ControlPart
            {
                set { }
            }

            /// <summary>
            /// Allows to set the nodes of this toolbar.
            /// </summary>
            /// <value>The nodes.</value>
            public ITreeNodeCollection Nodes
            {
                set { }
            }

            /// <summary>
            /// Like ControlPart and Nodes, the setter discards whatever value it is given.
            /// </summary>
            public int ColumnID
            {
                set { }
            }

            #endregion


            /// <summary>
            /// Occurs when Add is clicked.
            /// </summary>
            public event Action AddMediaClicked;

            /// <summary>
            /// Occurs when Delete is clicked.
            /// </summary>
            public event Action DeleteMediaClicked;

            /// <summary>
            /// Occurs when Replace is clicked.
            /// </summary>
            public event Action ReplaceMediaClicked;

            /// <summary>
            /// Occurs when Export is clicked.
            /// </summary>
            public event Action ExportMediaClicked;

            /// <summary>
            /// Occurs when Refresh is clicked.
            /// </summary>
            public event Action RefreshMediaClicked;

            /// <summary>
            /// Occurs when the filter is changed.
            /// </summary>
            public event Action FilterChanged;

            /// <summary>
            /// Occurs when the preview state is changed.
            /// </summary>
            public event Action PreviewChanged;

            #region toolbar Buttons
            
            /// <summary>
            /// Assigned only inside GetEnumerator and null before it runs. The host sets Enabled on
            /// these to match the selection count and the edit permission.
            /// </summary>
            public ToolStripItem ButtonAddMedia { get; private set; }
            public ToolStripItem ButtonReplaceMedia { get; private set; }
            public ToolStripItem ButtonDeleteMedia { get; private set; }
            public ToolStripItem ButtonExportMedia { get; private set; }
            public ToolStripItem ButtonRefreshMedia { get; private set; }
            public ToolStripItem ButtonPreview { get; private set; }

            /// <summary>
            /// Dropdown entries for the filters. OnCommand keeps the filter state in the FilterShow
            /// flags and never reads it back from these items.
            /// </summary>
            public ToolStripMenuItem ButtonFilterShowPictures { get; private set; }
            public ToolStripMenuItem ButtonFilterShowIcons { get; private set; }
            public ToolStripMenuItem ButtonFilterShowUnknown { get; private set; }

            #endregion
        }
    }
}
