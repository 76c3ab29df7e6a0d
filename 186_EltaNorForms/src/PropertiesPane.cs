/*
 * Shows the properties of a selected object in a PropertyGrid. The object is wrapped in an
 * IObjectProperties from ObjectProperties.GetProperties, and a toolbar switches the grid between
 * categorized and alphabetical sorting. Setting SelectedObject works out a caption with
 * GetCaptionForObject and compares the object's hash code and caption with the previous selection,
 * so an unchanged selection is not rebuilt. SelectObject then detaches the old wrapper, updates
 * the captions and subscribes to the new wrapper's Refresh. Change notifications from IChangeable
 * wrappers are passed on through PropertyChanged, and close clicks on the optional caption bar
 * through CloseButtonEvent. The constructor sets the shared
 * ObjectProperties.ApplicationConnection, and Dispose clears it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using EltaNor.ObjectProperties;

namespace EltaNor.Forms
{
    // CloseButtonEvent delegate
    public delegate void CloseButtonEvent(Object sender, EventArgs e);

    // PropertiesPane class
    public class PropertiesPane : UserControl
    {
        #region PropertiesPane Members
        // event
        public event CloseButtonEvent CloseButtonEvent;
        /// <summary>
        /// Raised when the IChangeable wrapper subscribed in SelectedObject reports a change; the
        /// sender is this pane and the event arguments are the wrapper's own.
        /// </summary>
        public event EventHandler<EltaNor.ObjectProperties.Common.PropertyChangedEventArgs> PropertyChanged;

        // members
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Created by ToolbarBuilder in the constructor rather than in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonCategorized;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlphabetical;
        /// <summary>
        /// Command identifiers passed to ToolbarBuilder.AddButton, one per toolbar button.
        /// </summary>
        private enum CommandIDs
        {
            toolStripButtonCategorized,
            toolStripButtonAlphabetical
        }

        /// <summary>
        /// Last selection's hash code and caption, which SelectedObject compares against; they are
        /// reset to -1 and "" after clearing or after a database alias selection, so a following
        /// assignment is normally treated as a new selection.
        /// </summary>
        private int _objectHashCode = 0;
        private string _caption = null;
        /// <summary>
        /// The wrapper currently shown in the grid; SelectObject detaches it and unhooks its
        /// Refresh handler before replacing it.
        /// </summary>
        private IObjectProperties _objectProperties = null;
        private PropertyGrid _propertyGrid;
        private bool _showWindowCaption = false;
        /// <summary>
        /// Created in the constructor but only added to Controls while EnableInnerCaption is true.
        /// </summary>
        private PadWindowCaptionBar _captionBar;

        // properties
        public String InnerCaptionText
        {
            // Reads and writes the caption bar title even while the bar is hidden; SelectObject
            // sets it on every selection.
            get { return _captionBar.WindowTitle; }
            set { _captionBar.WindowTitle = value; }
        }
        public bool EnableInnerCaption
        {
            get
            { return _showWindowCaption; }

            set
            {
                // Acts only on a real change, so CloseButtonClick is never subscribed twice;
                // hiding undoes the showing steps in reverse order, and removing a new delegate
                // instance works because delegates compare by target and method.
                if (_showWindowCaption != value)
                    {
                        _showWindowCaption = value;
                        if (_showWindowCaption)
                        {
                            _captionBar.CloseButtonClick += new EventHandler(captionBar_CloseButtonClick);
                            this.Controls.Add(_captionBar);
                            _captionBar.Show();
                        }
                        else
                        {
                            _captionBar.Hide();
                            this.Controls.Remove(_captionBar);
                            _captionBar.CloseButtonClick -= new EventHandler(captionBar_CloseButtonClick);
                        }
                    }
            }
        }


        public object SelectedObject
        {
            // Returns the IObjectProperties wrapper held by the grid, not the value last assigned.
            get { return _propertyGrid.SelectedObject; }
            set
            {
                IObjectProperties properties = null;
                string caption = null;
                if ( value != null )
                {
                    caption = GetCaptionForObject( value );
                    int hashCode = value.GetHashCode();
                    // The wrapper is rebuilt only when the hash code or caption differs from the
                    // last selection; assigning the same object twice leaves the grid and the
                    // Changed subscription untouched.
                    if ( _objectHashCode != hashCode || _caption != caption )
                    {
                        properties = ObjectProperties.ObjectProperties.GetProperties( value );
                        SelectObject( properties, caption );
                        _objectHashCode = hashCode;
                        _caption = caption;

                        // Subscribing to Changed lets edits made through the wrapper reach
                        // listeners of PropertyChanged via OnSelectedObjectChanged.
                        if (properties is EltaNor.ObjectProperties.Common.IChangeable)
                        {
                            EltaNor.ObjectProperties.Common.IChangeable p = properties as EltaNor.ObjectProperties.Common.IChangeable;
                            p.Changed += new EventHandler<EltaNor.ObjectProperties.Common.PropertyChangedEventArgs>(OnSelectedObjectChanged);                            
                        }
                    }
                }
                else
                {
                    // Before the grid is cleared, the handler is removed from the wrapper still
                    // displayed, which is the only reference available to it here.
                    if (_propertyGrid.SelectedObject is EltaNor.ObjectProperties.Common.IChangeable)
                    {
                        EltaNor.ObjectProperties.Common.IChangeable p = _propertyGrid.SelectedObject as EltaNor.ObjectProperties.Common.IChangeable;
                        p.Changed -= new EventHandler<EltaNor.ObjectProperties.Common.PropertyChangedEventArgs>(OnSelectedObjectChanged);
                    }
                    SelectObject( null, null );
                    // Resets the cached selection so that assigning any object afterwards rebuilds
                    // the grid.
                    _objectHashCode = -1;
                    _caption = "";
                }
            }
        }
        #endregion

        #region Event handlers

        private void OnSelectedObjectChanged(object sender, EltaNor.ObjectProperties.Common.PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                // Re-raises the wrapper's event with this pane as the sender and the original
                // arguments.
                PropertyChanged(this, e);
            }
        }

        #endregion

        #region Constructor/Destructor

        public PropertiesPane(EltaNor.Common.IApplicationConnection connection)
        {
            // Must run first: it creates _propertyGrid, which the next statements configure.
            InitializeComponent();

            // common object properties
            EltaNor.ObjectProperties.ObjectProperties.ApplicationConnection = connection;

            // Categorized sorting matches the initial check state of the toolbar buttons set
            // below.
            _propertyGrid.PropertySort = PropertySort.Categorized;

            _showWindowCaption = false;
            _captionBar = new PadWindowCaptionBar();
            _captionBar.Visible = false;
            // Takes the control's current width, which InitializeComponent has set to 312.
            _captionBar.Width = this.Width;

            // intialize toolstrip images
            try
            {
                // Any failure is swallowed, leaving imageList null, and the toolbar is then built
                // with that null list.
                this.imageList = EltaNor.Controls.ImageManager.Singleton.ImageList;
            }
            catch
            {
                // does not exist
            }

            // add toolbar
            ZalneZa.Common.UserInterface.Controls.ToolbarBuilder builder = new ZalneZa.Common.UserInterface.Controls.ToolbarBuilder();
            this.toolStrip1 = builder.CreateToolbar(this, this.imageList, null);
            // Each button gets its command ID, an index into the Images enumeration and a resource
            // string.
            this.toolStripButtonCategorized = builder.AddButton(CommandIDs.toolStripButtonCategorized, (int)EltaNor.Common.Images.CategorizedView, EltaNor.Forms.Resources.Strings.Toolbar_Categorized, true);
            this.toolStripButtonAlphabetical = builder.AddButton(CommandIDs.toolStripButtonAlphabetical, (int)EltaNor.Common.Images.AlphabeticalView, EltaNor.Forms.Resources.Strings.Toolbar_Alphabetical, true);

            // Initial check states mirror the Categorized sort chosen above.
            this.toolStripButtonCategorized.Checked = true;
            this.toolStripButtonAlphabetical.Checked = false;

            this.toolStripButtonCategorized.Click += new System.EventHandler(this.toolStripButtonCategorized_Click);
            this.toolStripButtonAlphabetical.Click += new System.EventHandler(this.toolStripButtonAlphabetical_Click);
        }

        ~PropertiesPane()
        {
            // The finalizer path also reaches the override below, so the shared
            // ApplicationConnection is cleared here as well.
            Dispose( false );
        }
        #endregion


        #region Initialization

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // _propertyGrid
            // 
            this._propertyGrid.Dock = DockStyle.Fill;

            this._propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this._propertyGrid.Location = new System.Drawing.Point(0, 0);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.Size = new System.Drawing.Size(312, 301);
            this._propertyGrid.TabIndex = 6;
            this._propertyGrid.ToolbarVisible = false;
            this.Controls.Add(_propertyGrid);
            // 
            // PropertiesPane
            // 
            this.Name = "PropertiesPane";
            this.Size = new System.Drawing.Size(312, 301);
            this.Resize += new System.EventHandler(this.PropertiesPane_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
            // ApplicationConnection is set through the type name, so disposing or finalizing any
            // pane clears it for every user of ObjectProperties, not only this instance.
            EltaNor.ObjectProperties.ObjectProperties.ApplicationConnection = null;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Tests the object against a fixed sequence of types, and the first match wins. An object
        /// implementing both IVariables and IVariable gets the VARIABLES caption. Returns null for
        /// a null argument or when no branch matches.
        /// </summary>
        public static string GetCaptionForObject( object obj )
        {
            if ( obj == null )
            {
                return null;
            }

            string caption = null;
            if ( obj is AlnoLix.ObjectModel.ICommonObjectStore )
            {
                caption = Resources.Strings.CAPTION_TYPE_COMMONOBJECTSTORE;
            }
            else if ( obj is ObjectProperties.IDisconnectedCommonObjectStoreBundle )
            {
                caption = Resources.Strings.CAPTION_TYPE_COMMONOBJECTSTORE;
            }
            else if ( obj is ObjectProperties.IConnectedCommonObjectStoreBundle )
            {
                caption = Resources.Strings.CAPTION_TYPE_COMMONOBJECTSTORE;
            }
            else if ( obj is AlnoLix.ObjectModel.IProject )
            {
                caption = Resources.Strings.CAPTION_TYPE_PROJECT;
            }
            else if ( obj is QuateTo.ObjectModel.IVariables )
            {
                caption = Resources.Strings.CAPTION_TYPE_VARIABLES;
            }
            else if ( obj is QuateTo.ObjectModel.IVariable )
            {
                caption = Resources.Strings.CAPTION_TYPE_VARIABLE;
            }
            else if (obj is Torvodex.Olap.ObjectModel.IDatabaseAlias)
            {
                caption = Resources.Strings.CAPTION_TYPE_DATABASEALIAS;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.ICube )
            {
                caption = Resources.Strings.CAPTION_TYPE_CUBE;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.IDimensions )
            {
                caption = Resources.Strings.CAPTION_TYPE_DIMENSIONS;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.IDimension )
            {
                caption = Resources.Strings.CAPTION_TYPE_DIMENSION;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.IHierarchy )
            {
                caption = Resources.Strings.CAPTION_TYPE_HIERARCHY;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.ILevel )
            {
                caption = Resources.Strings.CAPTION_TYPE_LEVEL;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.IMemberProperty )
            {
                caption = Resources.Strings.CAPTION_TYPE_MEMBERPROPERTY;
            }
            else if ( obj is QuateTo.ObjectModel.IProperty )
            {
                caption = Resources.Strings.CAPTION_TYPE_PROPERTY;
            }
            else if (obj is AxisOlapListProperties)
            {
                // Always labelled as a local list: the LOCAL string, a space, then the LIST
                // string.
                StringBuilder captionBuilder = new StringBuilder(256);
                    captionBuilder.Append(Resources.Strings.CAPTION_TYPE_LIST_LOCAL);
                    captionBuilder.Append(" ");
                    captionBuilder.Append(Resources.Strings.CAPTION_TYPE_LIST);
                    caption = captionBuilder.ToString();
            }
            else if ( obj is Torvodex.Olap.ObjectModel.IList )
            {
                Torvodex.Olap.ObjectModel.ListType type = ( (Torvodex.Olap.ObjectModel.IList)obj ).Type;
                StringBuilder captionBuilder = new StringBuilder( 256 );
                // Local is checked before Global, so a type with both flags gets the local prefix;
                // with neither flag the caption is just the LIST string.
                if ( (type & Torvodex.Olap.ObjectModel.ListType.Local) == Torvodex.Olap.ObjectModel.ListType.Local )
                {
                    captionBuilder.Append( Resources.Strings.CAPTION_TYPE_LIST_LOCAL );
                    captionBuilder.Append( " " );
                }
                else if ((type & Torvodex.Olap.ObjectModel.ListType.Global) == Torvodex.Olap.ObjectModel.ListType.Global)
                {
                    captionBuilder.Append( Resources.Strings.CAPTION_TYPE_LIST_GLOBAL );
                    captionBuilder.Append( " " );
                }
                captionBuilder.Append( Resources.Strings.CAPTION_TYPE_LIST );
                caption = captionBuilder.ToString();
            }
            else if ( obj is Torvodex.Olap.ObjectModel.ILists )
            {
                caption = Resources.Strings.CAPTION_TYPE_LISTS;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.IStringHierarchy )
            {
                caption = Resources.Strings.CAPTION_TYPE_STRINGHIERARCHY;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.IStringHierarchyCollection )
            {
                caption = Resources.Strings.CAPTION_TYPE_STRINGHIERARCHIES;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.ICalculations )
            {
                caption = Resources.Strings.CAPTION_TYPE_CALCULATIONS;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.ICalculation )
            {
                caption = Resources.Strings.CAPTION_TYPE_CALCULATION;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.ISet )
            {
                caption = Resources.Strings.CAPTION_TYPE_SET;
            }
            else if ( obj is Torvodex.Olap.ObjectModel.ISets )
            {
                caption = Resources.Strings.CAPTION_TYPE_SETS;
            }
            else if (obj is EltaNor.ObjectModel.IFolderCollection)
            {
                caption = Resources.Strings.CAPTION_TYPE_FOLDERS;
            }
            else if (obj is EltaNor.ObjectModel.IFolder || obj is EltaNor.ObjectModel.bridaLor.IFolder)
            {
                caption = Resources.Strings.CAPTION_TYPE_FOLDER;
            }
            else if (obj is EltaNor.ObjectModel.IReport || obj is EltaNor.ObjectModel.bridaLor.IReport)
            {
                caption = Resources.Strings.CAPTION_TYPE_REPORT;
            }
            else if (obj is MemberProperties)
            {
                caption = Resources.Strings.CAPTION_TYPE_MEMBER;
            }
            else if (obj is EltaNor.DatabaseObjectModel.Olap.ICellDataReader)
            {
                caption = Resources.Strings.CAPTION_TYPE_CELL;
            }
            else if (obj is AdhocPropertiesObjects)
            {
                caption = Resources.Strings.CAPTION_TYPE_VIEWDEF;
            }
            else if(obj is IAxisPanel)
            {
                IAxisPanel a = obj as IAxisPanel;
                // Axis types other than Columns and Rows leave the caption null.
                if(a.Type == EltaNor.ViewExecutor.ViewObjectModel.AxisType.Columns) 
                {
                    caption = Resources.Strings.CAPTION_TYPE_AXIS_COLUMNS;
                }
                else if (a.Type == EltaNor.ViewExecutor.ViewObjectModel.AxisType.Rows) 
                {
                    caption = Resources.Strings.CAPTION_TYPE_AXIS_ROWS;
                }
            }
            else if (obj is EltaNor.ObjectModel.bridaLor.IReportVariable)
            {
                caption = Resources.Strings.CAPTION_TYPE_REPORTVARIABLE;
            }
            else if (obj is IObjectFolder)
            {
                IObjectFolder folder = obj as IObjectFolder;
                // Only folders wrapping an ILists collection get a caption; every other folder
                // yields null.
                if (folder.InnerCollection is Torvodex.Olap.ObjectModel.ILists)
                {
                    caption = EltaNor.Forms.Resources.Strings.CAPTION_TYPE_LISTS;
                }
            }
            return caption;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Detaches the previous wrapper before showing the new one. It builds the caption as the
        /// PROPERTIES string, plus " - " and objectName when that is non-empty; for example,
        /// objectName "Cube" gives PROPERTIES followed by " - Cube". The caption goes to both the
        /// caption bar and Text. It does not touch _objectHashCode or _caption; callers maintain
        /// those.
        /// </summary>
        protected void SelectObject( IObjectProperties objectProperties, string objectName )
        {
            if ( _objectProperties != null )
            {
                _objectProperties.Detach();
                // Unhooking here keeps a detached wrapper from still refreshing this grid.
                _objectProperties.Refresh -= new EventHandler( OnEventObjectPropertiesRefresh );
                _objectProperties = null;
            }

            string caption = Resources.Strings.PROPERTIES;
            // A null or empty name leaves the caption as the PROPERTIES string alone.
            if ( string.IsNullOrEmpty( objectName ) == false )
            {
                caption += " - " + objectName;
            }

            InnerCaptionText = caption;

            this.Text = caption;
            _propertyGrid.SelectedObject = objectProperties;
            _objectProperties = objectProperties;
            if ( _objectProperties != null )
            {
                // Only a non-null wrapper is hooked; passing null clears the grid and leaves
                // nothing subscribed.
                _objectProperties.Refresh += new EventHandler( OnEventObjectPropertiesRefresh );
            }
        }

        /// <summary>
        /// Selects a database alias with explicit flags and bypasses the hash and caption cache.
        /// The caption is always the database alias type name, even when databaseAlias is null and
        /// the grid is cleared.
        /// </summary>
        public void SelectDatabaseAliasObject(Torvodex.Olap.ObjectModel.IDatabaseAlias databaseAlias, EltaNor.ObjectProperties.ObjectProperties.ObjectPropertiesFlags flags)
        {
            IObjectProperties objectProperties = null;
            if (databaseAlias != null)
            {
                objectProperties = ObjectProperties.ObjectProperties.GetDatabaseAliasProperties(databaseAlias, flags);
            }
            string objName = EltaNor.Forms.Resources.Strings.CAPTION_TYPE_DATABASEALIAS;
            SelectObject(objectProperties, objName);
            // Invalidates the cache so a later SelectedObject assignment always goes through the
            // rebuild path.
            _objectHashCode = -1;
            _caption = "";
        }

        /// <summary>
        /// Same as the overload above but without flags, using GetDatabaseAliasProperties'
        /// single-argument form.
        /// </summary>
        public void SelectDatabaseAliasObject(Torvodex.Olap.ObjectModel.IDatabaseAlias databaseAlias)
        {
            IObjectProperties objectProperties = null;
            if (databaseAlias != null)
            {
                objectProperties = ObjectProperties.ObjectProperties.GetDatabaseAliasProperties(databaseAlias);
            }
            string objName = EltaNor.Forms.Resources.Strings.CAPTION_TYPE_DATABASEALIAS;
            SelectObject(objectProperties, objName);
            _objectHashCode = -1;
            _caption = "";
        }

        public void RefreshView()
        {
            // Repaints the grid so it re-reads values from the current wrapper.
            _propertyGrid.Refresh();
        }
        #endregion

        #region Event Handers

        private void OnEventObjectPropertiesRefresh( object sender, EventArgs e )
        {
            // Fires when the current wrapper raises Refresh; only the wrapper subscribed in
            // SelectObject reaches this handler.
            _propertyGrid.Refresh();
        }

        private void PropertiesPane_Resize(object sender, EventArgs e)
        {
            // Invalidates only while the caption bar is shown, since it is otherwise not among the
            // pane's controls.
            if (_showWindowCaption)
            {
                _captionBar.Invalidate();
                this.toolStrip1.Invalidate();
            }
        }

        private void captionBar_CloseButtonClick(object sender, EventArgs e)
        {
            if (CloseButtonEvent != null)
            {
                // Passes the caption bar's close click on with this pane as the sender.
                CloseButtonEvent(this, e);
            }
        }

        private void toolStripButtonAlphabetical_Click(object sender, EventArgs e)
        {
            this._propertyGrid.PropertySort = PropertySort.Alphabetical;
            // The Categorized button's check state is set to the inverse of the Alphabetical
            // button's current state.
            this.toolStripButtonCategorized.Checked = !this.toolStripButtonAlphabetical.Checked;
        }

        private void toolStripButtonCategorized_Click(object sender, EventArgs e)
        {
            this._propertyGrid.PropertySort = PropertySort.Categorized;
            // Mirrors the handler above: the Alphabetical button's check state is set to the
            // inverse of the Categorized button's.
            this.toolStripButtonAlphabetical.Checked = !this.toolStripButtonCategorized.Checked;
        }
        #endregion
    }
}
