/*
 * Declares the shared selection marker names, the fields set at construction, the abstract hooks
 * through which subclasses reach their own or inherited setting, and the identity overrides.
 * Equality and hashing both rest on ID. The root-folder test and the name lookup with its
 * trash-can fallback support the lifecycle code in the other parts of the class.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    using QuateTo.ObjectModel;
    using AlnoLix.Tree;
    using AlnoLix.ObjectModel;
    using EltaNor.Common;
    using Torvodex.Olap.ObjectModel;

    internal abstract partial class PointOfViewBase
    {
        #region Shared

        /// <summary>
        /// Gets the "Current" selection name for the current object.
        /// </summary>
        /// <value>The "Current" selection name for the current object.</value>
        public static string CurrentSelectionName
        {
            get
            {
                // Storing this marker in Setting.Value is what SelectionMode reads back as
                // CurrentValue.
                return "<Current>";
            }
        }
        
        /// <summary>
        /// Gets the "First" selection name for the current object.
        /// </summary>
        /// <value>The "First" selection name for the current object.</value>
        public static string FirstSelectionName
        {
            get
            {
                // Storing this marker in Setting.Value is what SelectionMode reads back as
                // FirstValue.
                return "<First>";
            }
        }

        public static string[] PreclaimList
        {
            get
            {
                // A new array of the five object type names is built on every read, so callers
                // cannot change a shared copy.
                return new string[]
                { 
                    ReportingPOV.ObjectName(),
                    ReportingPOVSetting.ObjectName(),
                    ProjectSharedString.ObjectName(), 
                    ProjectSharedStringValue.ObjectName(),
                    ProjectLanguage.ObjectName()
                };
            }
        }
        #endregion

        /// <summary>
        /// Gets the parent collection of this element.
        /// </summary>
        /// <value>
        /// The parent collection of this element.
        /// </value>
        public PointOfViews Parent
        {
            get
            {
                return this.parent;
            }
        }

        public ReportingPOV DWPointOfView
        {
            get
            {
                return this.pov;
            }
        }

        public ReportingPOVSetting DWPointOfViewSetting
        {
            get
            {
                return this.Setting;
            }
        }

        /// <summary>
        /// Unlike Move, this sets the order without shifting siblings or saving; zero and negatives
        /// are ignored, and there is no upper bound.
        /// </summary>
        public void ChangePosition( int newPosition )
        {
            if( newPosition <= 0 )
            {
                return;
            }
            this.pov.ChildOrder = newPosition;
        }

        #region abstract overridable methods

        public abstract ReportingPOVSetting RootSetting
        {
            get;
        }
        public abstract ReportingPOVSetting Setting
        {
            get;
        }

        /// <summary>
        /// When true, this view has no setting of its own; the setters call CreateOwnSettings
        /// before writing.
        /// </summary>
        protected abstract bool Inherited
        {
            get;
        }

        public abstract bool CheckOutInternal();
        protected abstract bool CheckInInternal( string comment );
        protected abstract bool UndoCheckOutInternal();
        public abstract bool UpdateInternal();
        public abstract void DeleteInternal();

        /// <summary>
        /// Called by the Selection, SelectionMode and Visible setters and by InheritSettings when
        /// the view still inherits.
        /// </summary>
        protected abstract bool CreateOwnSettings();
        #endregion

        #region Constructors

        protected PointOfViewBase( PointOfViews _parent, ReportingPOV _pov )
        {
            this.parent = _parent;
            this.pov = _pov;
        }
        #endregion

        #region Standard overrides

        public override string ToString()
        {
            return this.LocalizedName;
        }

        public override bool Equals( object obj )
        {
            // Equality compares by ID, matching GetHashCode below so equal views hash alike.
            return DWCoreObjectUpdater.Equals( this, obj,
                    p => p.ID );
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }
        #endregion

        #region protected members

        /// <summary>
        /// Both are fixed by the constructor; every property reads through them.
        /// </summary>
        protected readonly PointOfViews parent;
        protected readonly ReportingPOV pov;

        /// <summary>
        /// Built lazily by History and ContextObject and reset to null by Refresh.
        /// </summary>
        private PointOfViewHistoryCollection history;
        private PointOfViewContextObject contextObject;
        #endregion

        #region private members

        protected bool IsRootSetting
        {
            get
            {
                // False when the parent collection has no folder, so a view outside any folder is
                // treated as non-root.
                return this.parent.ParentFolder != null &&
                    this.parent.ParentFolder.IsRootFolder;
            }
        }

        protected IString GetName()
        {
            // When the record no longer resolves its shared string, the project's trash can is
            // searched by ProjectSharedStringID; the result is null if the trash can is null or
            // the entry is not an IString.
            if( this.Name == null )
            {
                Project project =
                    this.parent.Project.Service<Project>();

                if( project.ProjectSharedStrings.RummageTrashcan() != null )
                {
                    IString name = project
                        .ProjectSharedStrings
                        .RummageTrashcan()[pov.ProjectSharedStringID]
                        as IString;

                    return name;
                }
            }

            return this.Name;
        }
        #endregion
    }
}
