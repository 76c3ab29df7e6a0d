/*
 * Exposes a stored ReportingPOV record and its setting through the point-of-view and repository
 * interfaces: identity, names and description, check and deletion state, position, permission,
 * lazily built history and context, and display settings. Global list and format are read from the
 * root setting and can be written only by a root-folder view; other views' writes are silently
 * ignored. Selection, selection mode and visibility are read from Setting, throwing
 * CorruptedPointOfViewException when it is missing, and a view that still inherits first gets its
 * own settings through CreateOwnSettings before any write.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    using QuateTo.ObjectModel;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using EltaNor.Common;
    using Torvodex.Olap.ObjectModel;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class represents the point of view.
    /// </summary>
    internal abstract partial class PointOfViewBase : IPointOfView,
        ILocalizableRepositoryObject, INamedRepositoryObject, IRepositoryObject,
        IRepositoryObjectServiceProvider, AlnoLix.ObjectModel.INamedObject, ILocalizableObject,
        ICheckable
    {
        #region IOnVisionTreeObject implementation

        /// <summary>
        /// Gets the unique ID of the current element.
        /// </summary>
        /// <value>
        /// The unique ID of the current element.
        /// </value>
        public Guid ID
        {
            get
            {
                return this.pov.ID;
            }
        }
        #endregion

        #region IOnVisionNamedTreeObject implementation

        public string UniqueName
        {
            get
            {
                return this.pov.Name;
            }
            set
            {
                // The value passes through EnsureStringMaxLength with a limit of 50 characters
                // before it reaches the record.
                MaxValues.EnsureStringMaxLength( ref value, 50, null );
                this.pov.Name = value;
            }
        }

        public IString Name
        {
            get
            {
                // The cast yields null when the record's shared string is not an IString; GetName
                // then falls back to the trash can.
                return this.pov.ProjectSharedString as IString;
            }
        }

        public string LocalizedName
        {
            get
            {
                // Reads and writes go straight to the shared name string, so a root-folder view
                // must save that string too, as Update does.
                return this.Name.LocalizedText;
            }
            set
            {
                this.Name.LocalizedText = value;
            }
        }

        public string Description
        {
            get
            {
                return this.pov.Description;
            }
            set
            {
                // Descriptions are limited to 200 characters by the same helper used for
                // UniqueName.
                MaxValues.EnsureStringMaxLength( ref value, 200, null );
                this.pov.Description = value;
            }
        }

        public IString LocalizedDescription
        {
            get
            {
                // Every read throws; only the plain Description is supported.
                throw new NotImplementedException( "Not supported on this object." );
            }
        }
        #endregion

        #region ICheckable implementation

        public CheckStatus CheckStatus
        {
            get
            {
                return DWCoreObjectUpdater.GetCheckStatus( this.pov );
            }
        }

        public bool HasNewParent
        {
            get
            {
                // Always false; a view is never reported as moved to another parent.
                return false;
            }
        }

        public string CheckedOutBy
        {
            get
            {
                return DWCoreObjectUpdater.GetCheckOutBy( this.pov );
            }
        }
        #endregion

        #region IDeletable implementation

        /// <summary>
        /// Gets a value indicating whether the current object is deleted.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if current object is deleted, 
        /// <see langword="false"/> otherwise.
        /// </value>
        public bool IsDeleted
        {
            get
            {
                return DWCoreObjectUpdater.IsDeleted( this.pov );
            }
        }
        #endregion

        #region INewable implementation

        /// <summary>
        /// Gets a value indicating whether the current object is new.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if current object is new, 
        /// <see langword="false"/> otherwise.
        /// </value>
        public bool IsNew
        {
            get
            {
                return DWCoreObjectUpdater.IsNew( this.pov, false );
            }
        }
        #endregion

        #region ISortableAndReparentableTreeObject implementation

        public int Position
        {
            get
            {
                // The checked conversion makes an order value outside the int range throw
                // OverflowException instead of wrapping.
                return checked( (int) this.pov.ChildOrder );
            }
        }
        #endregion

        #region IAuthorizable implementation

        /// <summary>
        /// Gets the <see cref="ObjectPermissionAccess">access permission</see>
        /// of the current object for the user.
        /// </summary>
        /// <value>The <see cref="ObjectPermissionAccess">access permission</see>
        /// of the current object for the user.</value>
        public ObjectPermissionAccess Permission
        {
            get
            {
                ObjectPermissionAccess access = ObjectPermissionAccess.Read;

                // Access depends only on the parent collection's insert flag. If the parent has
                // it, this object gets read, change and administrate access; if not, it gets
                // read access.
                if( ( this.parent.Permission &
                    CollectionPermissionAccess.Insert ) == CollectionPermissionAccess.
                        Insert )
                {
                    access = ObjectPermissionAccess.Read |
                        ObjectPermissionAccess.Modify |
                        ObjectPermissionAccess.Administer;
                }

                return access;
            }
        }
        #endregion
               
        public IHistoryCollection History
        {
            get
            {
                // Created once on first read and kept until Refresh clears it.
                if( this.history == null )
                {
                    this.history = new PointOfViewHistoryCollection( this );
                }

                return this.history;
            }
        }

        public IContextObject ContextObject
        {
            get
            {
                // Same lazy pattern as History, and likewise reset by Refresh.
                if( this.contextObject == null )
                {
                    this.contextObject = new PointOfViewContextObject( this );
                }

                return this.contextObject;
            }
        }

        public bool InheritSettings
        {
            get
            {
                return this.Inherited;
            }
            set
            {
                // Root-folder views ignore this flag. For other views, setting false while
                // inheriting creates own settings, and setting true while not inheriting deletes
                // the own setting; a value equal to the current state does nothing.
                if( !this.IsRootSetting && value != this.Inherited )
                {
                    if( this.Inherited )
                    {
                        this.CreateOwnSettings();
                    }
                    else
                    {
                        // Delete this setting so that it falls back on
                        // the Root setting
                        DWCoreObjectUpdater.ExecuteNoCheckIn(
                            new Action( this.DeleteInternal ) );
                    }
                }
            }
        }

        public IGlobalList List
        {
            get
            {
                return this.RootSetting.ProjectList as IGlobalList;
            }
            set
            {
                // Writes from non-root views are dropped without error, though reads always come
                // from the root setting.
                if( this.IsRootSetting )
                {
                    this.RootSetting.ProjectList =
                        value as ProjectList;
                }
            }
        }

        public MemberFormat Format
        {
            get
            {
                IntValue intFormat = this.RootSetting.FormatType;

                // A null stored format reads as Index_None.
                if( intFormat.Null )
                {
                    return MemberFormat.Index_None;
                }

                // Values 0 to 16 are cast directly, for example 3 gives (MemberFormat)3; -1 or 17
                // reach the ArgumentException.
                if( intFormat.Value > -1 && intFormat.Value < 17 )
                {
                    return( MemberFormat ) intFormat.Value;
                }

                throw new ArgumentException(
                    "Not supported point of view format type: " +
                    intFormat.Value );
            }
            set
            {
                if( this.IsRootSetting )
                {
                    this.RootSetting.FormatType = new IntValue( ( int ) value, false );
                }
            }
        }

        public POVSelectionMode SelectionMode
        {
            get
            {
                // A missing setting means the record is inconsistent; the exception names the view
                // by its localized name.
                if( this.Setting == null )
                {
                    throw new CorruptedPointOfViewException( 
                        this.LocalizedName );
                }

                // Only an exact match with a marker selects CurrentValue or FirstValue; any other
                // value, including empty, reads as UserDefined.
                if( string.Compare( this.Setting.Value,
                    PointOfViewBase.CurrentSelectionName ) == 0 )
                {
                    return POVSelectionMode.CurrentValue;
                }

                if( string.Compare( this.Setting.Value,
                    PointOfViewBase.FirstSelectionName ) == 0 )
                {
                    return POVSelectionMode.FirstValue;
                }

                return POVSelectionMode.UserDefined;
            }
            set
            {
                // Own settings are created first so the change lands on this view's setting and
                // not on the one it inherits.
                if( this.Inherited )
                {
                    this.CreateOwnSettings();
                }

                if( value == POVSelectionMode.CurrentValue )
                {
                    this.Setting.Value = PointOfViewBase.CurrentSelectionName;
                }
                else if( value == POVSelectionMode.FirstValue )
                {
                    this.Setting.Value = PointOfViewBase.FirstSelectionName;
                }
                else
                {
                    // Any other mode stores an empty string, which SelectionMode reads back as
                    // UserDefined.
                    this.Setting.Value = String.Empty;
                }
            }
        }

        public string Selection
        {
            get
            {
                if( this.Setting == null )
                {
                    throw new CorruptedPointOfViewException( 
                        this.LocalizedName );
                }

                // The raw stored value is returned, so for the two special modes this is the
                // marker text itself.
                return this.Setting.Value;
            }
            set
            {
                if( this.Inherited )
                {
                    this.CreateOwnSettings();
                }

                // The value is stored unchanged; writing a marker such as "<First>" switches
                // SelectionMode to FirstValue.
                this.Setting.Value = value;
            }
        }

        public bool Visible
        {
            get
            {
                if( this.Setting == null )
                {
                    throw new CorruptedPointOfViewException( 
                        this.LocalizedName );
                }

                // Visibility is stored inverted, as a hidden flag on the setting.
                return !this.Setting.IsHidden;
            }
            set
            {
                if( this.Inherited )
                {
                    this.CreateOwnSettings();
                }

                this.Setting.IsHidden = !value;
            }
        }
    }
}
