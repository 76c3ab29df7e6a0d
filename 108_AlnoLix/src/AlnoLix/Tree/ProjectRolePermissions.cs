using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents a set of permissions of the project role to the project or model
    /// </summary>
    public class ProjectRolePermissions : DataCollectionBase<ProjectRolePermission>
    {
        #region Constructors

        protected internal ProjectRolePermissions( DataObjectBase Parent, bool ReadOnly )
            : base( Parent, ReadOnly )
        {
        }

        #endregion

        /// <summary>
        /// Creates new Collection initialized from TrashCan of this collection
        /// with objects the have been deleted
        /// If Tree session doesn't have a live transaction the result would be the same
        /// as if calling the refresh() on this (the same objects)
        /// </summary>
        /// <returns>null if TrashCan is empty</returns>
        public ProjectRolePermissions RummageTrashcan()
        {
            // CheckTimeStamp and OnAccess run before the trash collection is built, so the source
            // collection is current when its TrashCan is copied.
            CheckTimeStamp();
            OnAccess();
            // Create new colleciton 
            ProjectRolePermissions c = new ProjectRolePermissions( null, true );
            c.IsTrash = true;
            // The trash collection has no parent but shares this Root, so the factory and cache it
            // uses are the same session's.
            c.Root( this.Root() );
            // Prepopulate the collection with objects from current Trash (if any) 
            c.WhereClause = WhereClause;

            foreach ( KeyValuePair<Guid, ProjectRolePermission> p in TrashCan )
            {
                if ( p.Value != null )
                    c.InnerDictionary.Add( p.Value.Identification(), p.Value );
            }
            // If TrashCan isn't initialized, force the refresh
            if ( c.Count == 0 )
            {
                try
                {
                    c.Refresh( true );
                    // force TrashCan to database
                    foreach ( ProjectRolePermission item in c )
                    {
                        TrashCan[ item.Identification() ] = item;
                    }
                }
                catch ( Exception e )
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error( this.GetType(), e, null );
                }
            }

            return ( c.Count != 0 ) ? c : null;
        }

        #region Overridden methods defined for DataCollectionBase

        /// <summary>
        /// Gets Object type - for the collection itself
        /// </summary>
        /// <returns></returns>
        /// 
        public override string ObjectType()
        {
            return "ProjectOrModelRolePermission";
        }

        /// <summary>
        /// Gets the column name to be used as object identification
        /// property 
        /// </summary>
        /// <returns> "ID" </returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        /// <summary>
        /// This collection behaves like a collection of non-sso members
        /// </summary>
        /// <returns> false </returns>
        internal override bool IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// This collection queries a view which returns all the 
        /// permissions granted to users and assigned a project role and 
        /// a project or a project model
        /// </summary>
        /// <returns> true </returns>
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Get the value for checkout-enabled 
        /// </summary>
        /// <returns>returns true</returns>
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// Overrides the collection method with the same name
        /// </summary>
        /// <param name="dr"></param>
        /// <returns>Newly created ProjectRolePermission object refreshed and initialized from supplied DataRow</returns>
        /// 
        protected internal override ProjectRolePermission CreateMember( DataRow dr )
        {
            // This will always create a member with the same identification taken from supplied datarow
            Guid id = new Guid( dr[ IdentificationColumn() ].ToString() );

            // The factory may hand back an existing instance for this id; a member that is already
            // valid or checked out keeps its in-memory state and is not overwritten by the row.
            ProjectRolePermission cObj = Root().Factory.CreateProjectRolePermission( id, this, IsReadOnly );
            if ( cObj != null && !cObj.IsValid && !cObj.IsCheckedout )
                cObj.Refresh( dr );
            // A missing or non-numeric StampStatus column is swallowed, leaving the member without
            // an initialized status or PostInitialize call.
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32( dr[ "StampStatus" ] );
                cObj.InitStatus( status, false );
                cObj.PostInitialize();
            }
            catch ( Exception )
            {
            }

            return cObj;
        }
        #endregion

        #region Interface to UserInterface

        /// <summary>
        /// Adds a new member to the collection and gives it default and auto generated id
        //  and updates proper parent (project/model) and role
        //  This action is not possible when collection is opened in readonly mode
        /// </summary>
        /// <returns>new member</returns>
        public ProjectRolePermission Add()
        {
            return Add( Guid.NewGuid() );
        }

        /// <summary>
        ///  Adds a new member to the collection with the identification supplied
        //  and updates proper parent (project/model) and role
        //  This action is not possible when collection is opened in readonly mode 
        //  and this read only functionality is forced through IsReadOnly property of this collection
        /// </summary>
        /// <param name="id">member id</param>
        /// <returns></returns>
        public ProjectRolePermission Add( Guid id )
        {
            OnAccess();
            ProjectRolePermission cObj = null;
            // Read-only collections refuse new members by throwing, so the method returns null
            // only when the factory returns null.
            if ( !IsReadOnly )
            {
                cObj = Root().Factory.CreateProjectRolePermission( id, this, IsReadOnly );
                if ( cObj != null )
                {
                    cObj.InitStatus( EObjectStatus.Inserted, true );
                    // The role link is set only when the parent is a ProjectRole; under a project
                    // or model parent the caller must set the role.
                    if ( ParentObject is ProjectRole )
                        cObj.ProjectRole = (ProjectRole)ParentObject;
                    cObj.PostInitialize();
                    AddMemberToCollection( cObj );
                }
            }
            else
                throw new CollectionIsReadOnlyException( ObjectType() );
            return cObj;

        }
        #endregion
    }
}
