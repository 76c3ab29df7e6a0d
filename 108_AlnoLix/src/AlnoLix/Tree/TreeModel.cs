using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Application;
using System.Security.Principal;
using ZalneZa.Common.Security;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree { 
    //-------------------------------------------------------------------
    /// <summary>
    /// QuickView collection of child classes (typically for read-only purposes).
    /// </summary>
    public class VisualFrameworkTreeNodes : DataCollectionBase<VisualFrameworkTreeNode>
    {
        //-------------------------------------------------------------------
        /// <summary>
        /// CREATOR
        /// </summary>
        protected internal VisualFrameworkTreeNodes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }


        //-------------------------------------------------------------------
        /// <summary>
        /// Return the Deleted VisualFrameworkTreeNode from the trash can.
        /// </summary>
        public VisualFrameworkTreeNodes RummageTrashcan()
        {
            // Builds a separate read-only list of deleted nodes; returns null, not an empty list,
            // when nothing is found.
            CheckTimeStamp();
            OnAccess();

            VisualFrameworkTreeNodes returnList = new VisualFrameworkTreeNodes(null, true);
            returnList.IsTrash = true;
            returnList.Root(this.Root());
            returnList.WhereClause = WhereClause;

            // find objects marked as deleted in the deleted objects trashcan
            foreach (KeyValuePair<Guid, VisualFrameworkTreeNode> kvp in TrashCan)
            {
                // Null slots left in the trash can are skipped.
                if (kvp.Value != null)
                    returnList.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }

            // if none found, refresh collection to get stuff from DB
            if (returnList.Count == 0)
            {
                try
                {
                    // Only when the in-memory trash is empty is the database read; the results are
                    // cached back into TrashCan for later calls.
                    returnList.Refresh(true);

                    // Fill up the trash, if we've got stuff...
                    foreach (VisualFrameworkTreeNode l in returnList)
                        TrashCan[l.Identification()] = l;
                }
                catch (Exception ex) { ApplicationContext.Log.Error(GetType(), ex); }
            }

            if (returnList.Count == 0)
                return null;

            // return things found in the trashcan-o-rama!
            return returnList;
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// database table name
        /// </summary>
        public override string ObjectType()
        {
            return "VisualFrameworkTreeNode";
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// primary key in database table
        /// </summary>
        internal override string IdentificationColumn()
        {
            return "ID";
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// object security group
        /// </summary>
        internal override bool IsSsoMember()
        {
            return false;
        }

        //-------------------------------------------------------------------
        internal override bool MultipleParentType()
        {
            return true;
        }

        //-------------------------------------------------------------------
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        //-------------------------------------------------------------------
        internal DataObjectBase Parent
        {
            get { return ParentObject; }
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// faktory method to create one datacontrol member objekt
        /// </summary>
        protected internal override VisualFrameworkTreeNode CreateMember(DataRow dr)
        {
            // The ID column is read through its string form, so the row may hold it as a Guid or
            // as text.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());

            VisualFrameworkTreeNode item = Root().Factory.CreateVisualFrameworkTreeNode(id, this, IsReadOnly);

            // Rows are not applied to an item that is already loaded or checked out, so local
            // edits survive a reload.
            if (item != null && !item.IsValid && !item.IsCheckedout)
            {
                item.Refresh(dr);
            }

            // Missing or non-numeric StampStatus leaves the item without its status and
            // post-initialization, silently.
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                item.InitStatus(status, false);
                item.PostInitialize();
            }
            catch (Exception)
            { }

            return item;
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// add another new childreen
        /// </summary>
        public VisualFrameworkTreeNode Add()
        {
            return Add(Guid.NewGuid());
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// add another new childreen
        /// </summary>
        public VisualFrameworkTreeNode Add(Guid id)
        {
            OnAccess();

            VisualFrameworkTreeNode item = null;

            if (!IsReadOnly)
            {
                item = Root().Factory.CreateVisualFrameworkTreeNode(id, this, IsReadOnly);
                if (item != null)
                {
                    // Inserted status is set before the foreign keys so the following assignments
                    // count as part of the new object.
                    item.InitStatus(EObjectStatus.Inserted, true);
                                       
                    // A node added under another node inherits that node's framework and records
                    // it as parent; a node added directly under a framework takes the framework ID
                    // and has no parent node.
                    if (item.GetType() == this.ParentObject.GetType())
                    {
                        item.IDVisualFramework = ((VisualFrameworkTreeNode)ParentObject).IDVisualFramework;
                    }
                    else
                    {
                        item.IDVisualFramework = this.ParentObject.Identification();
                    }
                    if (item.GetType() == this.ParentObject.GetType())
                    {
                      item.IDParentTreeNode = this.ParentObject.Identification();
                    }

                    item.PostInitialize();
                    
                    AddMemberToCollection(item);
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return item;
        }

    }

    //-------------------------------------------------------------------
// VisualFrameworkRegisterredRolePermissionHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
/// <summary>
/// child class of parent Tree, history for older versions of this object
/// </summary>
public class VisualFrameworkRegisterredRolePermissionHistory : HistoryBase 
{
    private Guid m_ID;
    private Guid m_IDRolePerm;
    private Guid m_IDRegisterredApplication;

    #region INTERNAL INTERFACE

    //-------------------------------------------------------------------
    // CTOR
    internal VisualFrameworkRegisterredRolePermissionHistory(DataObjectBase Parent) : base(Parent) { }

    //-------------------------------------------------------------------
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      // Rows may contain nulls; DWConvertion does the Guid conversion for all three columns.
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
      m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRolePerm"]);
      m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
    }

    #endregion

    public Guid ID 
    {
      // Each getter loads the members on first access.
      get { if (!Loaded) GetMembers(); return m_ID; }
    }
    public Guid IDRolePerm 
    {
      get { 
            if (!Loaded) GetMembers(); 
            return m_IDRolePerm;
          }
    }
    public Guid IDRegisterredApplication 
    {
      get 
      { 
            if (!Loaded) GetMembers(); 
            return m_IDRegisterredApplication;
          }
    }
  }
#endif

    //-------------------------------------------------------------------
// VisualFrameworkMenu: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    /// <summary>
    /// Class that holds main menu on the MM portal
    /// </summary>
    public class VisualFrameworkMenu : DataObjectBase 
   {

    internal const string CLASSNAME = "VisualFrameworkMenu";
    internal const string OBJECT_TYPE = "VisualFrameworkMenu";
    internal const bool OBJECTGROUP_SSO = false;

    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
    internal const string MEMBER_IDENTIFIER = "Identifier";
    internal const string MEMBER_DESCRIPTION = "Description";
    internal const string MEMBER_NAME = "Name";
    private ZalneZa.Common.ObjectId _id;

    private Guid m_ID;
    private Guid m_IDVisualFramework;
    private int m_Identifier;
    private string m_Description;
    private VisualFrameworkMenuItems m_VisualFrameworkMenuItems;
    private VisualFrameworkMenuActions m_VisualFrameworkMenuActions;

    public static string Property_ID
    {
      get{ return MEMBER_ID; }
    }
    public static string Property_IDVisualFramework
    {
      get{ return MEMBER_IDVISUALFRAMEWORK; }
    }
    public static string Property_Identifier
    {
      get{ return MEMBER_IDENTIFIER; }
    }
    public static string Property_Description
    {
      get{ return MEMBER_DESCRIPTION; }
    }
    public static string Property_Name
    {
      get{ return MEMBER_NAME; }
    }

        //-------------------------------------------------------------------
    /// <summary>
    /// INTERNAL DATAMEMBERS are not exposed to external world
    /// not even for VS intellisense
    /// </summary>
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
        // Column names read and written by RefreshMember and UpdateMember; a new persisted field
        // must be added here and in both methods.
        return new System.Collections.Specialized.StringCollection 
            { 
                MEMBER_ID  
                , MEMBER_IDVISUALFRAMEWORK  
                , MEMBER_IDENTIFIER  
                , MEMBER_DESCRIPTION  
                , MEMBER_NAME  
            };
    }


    //-------------------------------------------------------------------
    // CTOR
    protected internal VisualFrameworkMenu(DataCollectionBase<VisualFrameworkMenu> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

    //-------------------------------------------------------------------
    /// <summary>
    /// Return this database objects primary key.
    /// </summary>
    public override Guid Identification() 
    {
        return m_ID;
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// Set this database objects primary key.
    /// </summary>
    internal override void Identification(Guid ID) 
    {
        m_ID = ID;
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// PK in DB TABLE
    /// </summary>
    internal override string IdentificationColumn() 
    {
        return MEMBER_ID;
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// object security group
    /// </summary>
    internal override bool IsSsoMember() 
    {
        return OBJECTGROUP_SSO;
    }

    //-------------------------------------------------------------------
    internal override bool MultipleParentType()
    {
        return true;
    }

    private string m_Name = String.Empty;

    //-------------------------------------------------------------------
    public override string IdentificationName()
    {
        OnAccess();
        return m_Name;
    }
    //-------------------------------------------------------------------
    /// <summary>
    /// database table name
    /// </summary>
    public override string ObjectType()
    {
        return OBJECT_TYPE;
    }

    //-------------------------------------------------------------------
    public static string ObjectName()
    {
        return OBJECT_TYPE;
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// refresh collections (lazy property loading)
    /// </summary>
    protected override void RefreshCollections()
    {
        // Only objects with an ID have child collections loaded from the database.
        if (ID != Guid.Empty)
        {
            if (m_VisualFrameworkMenuItems != null)
                m_VisualFrameworkMenuItems.ForceRefresh();
            
            if (m_VisualFrameworkMenuActions != null)
                m_VisualFrameworkMenuActions.ForceRefresh();
        }
    }

    //-------------------------------------------------------------------
    // if failed, create names with unique number appended
    protected override bool MakeNameUnique()
    {
        // Duplicate names are not renamed with a numeric suffix.
        return false;
    }

    //-------------------------------------------------------------------
    protected internal override void Clear()
    {
        base.Clear();

        // m_ID is kept so the object can still be reloaded after clearing.
        m_IDVisualFramework =  Guid.Empty;
        m_Identifier =  0;
        m_Description =  null;
        m_Name =  String.Empty;
        m_VisualFrameworkMenuItems = null;
        m_VisualFrameworkMenuActions = null;
    }

    //-------------------------------------------------------------------
    internal override bool SupportLazyLoading()
    {
        return false;
    }

    //-------------------------------------------------------------------
    internal override void RefreshMember(System.Data.DataRow dr)
    {
          m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
          m_IDVisualFramework = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
          m_Identifier = Convert.ToInt32(dr[MEMBER_IDENTIFIER]);

          // Description is nullable in the table; Name is cast directly, so a null Name would
          // throw.
          if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            m_Description = (string)dr[MEMBER_DESCRIPTION];
          else
            m_Description = null;

          m_Name = (string)dr[MEMBER_NAME];
    }

    //-------------------------------------------------------------------
    protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
    {
        arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
        arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
        arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
        // A null description is written as null into the row array.
        arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
        arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// update to the repository
    /// </summary>
    protected override void UpdateMemberFinished()
    {
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// for lazy loaded properties and collection
    /// </summary>
    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
    {
        bool isvalid = this.IsValid;
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// resets the lazy loaded properties to default values
    /// </summary>
    /// <param name="recursive">recursive on childreens</param>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
        if (recursive)
        {
            if (m_VisualFrameworkMenuItems != null)
                m_VisualFrameworkMenuItems.UnloadLazyProperties(true);
            if (m_VisualFrameworkMenuActions != null)
                m_VisualFrameworkMenuActions.UnloadLazyProperties(true);
        }
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// only do update when this object is checkedout (IsCheckedout == true), IsNew or has child collections
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
        // Saves itself only when checked out or new, then actions before items; a failing child
        // update stops the rest and returns false.
        if (IsValid)
        {
            if ((IsCheckedout || IsNew))
            {
                if (!Update(throwException))
                    return false;
            }

            if (recursive && m_VisualFrameworkMenuActions != null)
                if (!m_VisualFrameworkMenuActions.UpdateChilds(recursive, throwException))
                    return false;

            if (recursive && m_VisualFrameworkMenuItems != null)
                if (!m_VisualFrameworkMenuItems.UpdateChilds(recursive, throwException))
                    return false;
        }
        return true;
    } 

    //-------------------------------------------------------------------
    // READONLY PROPERTIES
    //-------------------------------------------------------------------
    
    /// <summary>
    /// primary key in db table
    /// </summary>
    public Guid ID 
    {
          get { return m_ID; }
    }

    public ZalneZa.Common.ObjectId Oid
    {
        // Created once from m_ID; if the ID changes later the cached ObjectId still holds the old
        // value.
        get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// DATABASEOBJECTS have an instance of a history collection to get this
    /// data object different old historic versions.
    /// </summary>
    public VisualFrameworkMenuHistories History
    {
      get { 
            // A new history collection is built on every access, not cached.
            VisualFrameworkMenuHistories history = Root().Factory.CreateVisualFrameworkMenuHistories(Root(), this);
            return history;
          }
    }
    //-------------------------------------------------------------------
    // READ WRITE PROPERTIES
    //-------------------------------------------------------------------
    //
    //-------------------------------------------------------------------
    /// <summary>
    /// null value not allowed - set as default value
    /// </summary>
    public Guid IDVisualFramework 
    {
      get 
            { 
                OnAccess();
                return m_IDVisualFramework;
            }
      set 
            {
                if (this.Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true)) {                 
                    m_IDVisualFramework = value;
                    // Changing the framework ID moves the menu into that framework's menu
                    // collection if it is not already there.
                    if(this.VisualFramework != null) {
                        //Parent has changed!
                        if (!Parent.Equals(this.VisualFramework.VisualFrameworkMenus)) {
                            ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "VisualFrameworkMenu {0} is changing Parent to {1}", new object[] { this.Identification(), this.VisualFramework.Identification() });
                            Parent = this.VisualFramework.VisualFrameworkMenus;                    
                        }
                    }
                    SetChanged();
                }
            }
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// find or return the instance with Identification() == value
    /// </summary>
    public VisualFramework VisualFramework 
    {
      get 
            { 
                // Looks in the cache first and falls back to a database query filtered by the
                // upper-case ID.
                if (m_IDVisualFramework != Guid.Empty) 
                { 
                    ITreeBase treeBase = this.Root().Cache.GetObject(m_IDVisualFramework);
                    if  (treeBase is VisualFramework)
                    {
                        return (VisualFramework)treeBase;
                    }
                    else
                    {
                        VisualFrameworks VisualFrameworks = Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
                        VisualFrameworks.Init(WC_PREFIX + MEMBER_ID + "='" +m_IDVisualFramework.ToString().ToUpper()+"'");
                    
                        return VisualFrameworks[m_IDVisualFramework];
                    }
                }
            
                return null;
            }
    }
    //-------------------------------------------------------------------
    public int Identifier 
    {
      get 
            { 
                OnAccess();
                return m_Identifier;
            }
      set 
            {
                if (this.Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true)) {                 
                    m_Identifier = value;
                    SetChanged();
                }
            }
    }
    //-------------------------------------------------------------------
    public string Description 
    {
      get
            {
                OnAccess();
                return m_Description;
            }
      set
            { 
                if (this.Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true)) {                 
                    m_Description = value;
                    SetChanged();
                }
            }
    }
    //-------------------------------------------------------------------
    public string Name 
    {
      get
            {
                OnAccess();
                return m_Name;
            }
      set
            { 
                if (this.Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true)) {                 
                    m_Name = value;
                    SetChanged();
                }
            }
    }


    //-------------------------------------------------------------------
    // COLLECTION READONLY PROPERTIES
    //-------------------------------------------------------------------
    //

    //-------------------------------------------------------------------
    /// <summary>
    /// find collections or create new through factory
    /// </summary>
    public VisualFrameworkMenuItems VisualFrameworkMenuItems 
    {
      get 
            {
                if (m_VisualFrameworkMenuItems == null && Identification() != Guid.Empty) 
                {
                    m_VisualFrameworkMenuItems = Root().Factory.CreateVisualFrameworkMenuItems(this, IsReadOnly);

                    // Only top-level items, those without IDParentMenuItem, belong to this
                    // collection; nested items hang off their parent item.
                    string wc = "(" + WC_PREFIX + "IDVisualFrameworkMenu='" + this.Identification().ToString().ToUpper() + "') and (@@IDParentMenuItem IS NULL)";
                                                            

                    // New menus skip the database read, since nothing can be stored for them yet.
                    m_VisualFrameworkMenuItems.Init(wc , !IsNew);
                }
            
                return m_VisualFrameworkMenuItems;
            }
    }

    //-------------------------------------------------------------------
    /// <summary>
    /// find collections or create new through factory
    /// </summary>
    public VisualFrameworkMenuActions VisualFrameworkMenuActions 
    {
      get 
            {
                if (m_VisualFrameworkMenuActions == null && Identification() != Guid.Empty) 
                {
                    m_VisualFrameworkMenuActions = Root().Factory.CreateVisualFrameworkMenuActions(this, IsReadOnly);
                
                    m_VisualFrameworkMenuActions.Init(WC_PREFIX + "IDVisualFrameworkMenu='" +Identification().ToString().ToUpper()+"'" , !IsNew);
                }
            
                return m_VisualFrameworkMenuActions;
            }
    }
}
#endif

}
