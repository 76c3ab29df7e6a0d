using System;
using System.Data;
using System.Collections.Specialized;
using System.Collections.Generic;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    // Begin class ModelReplicationVariableSet
    // DataObject
// ModelReplicationVariableSet: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ModelReplicationVariableSet : DataObjectBase
    {
        // This objecttype represents table ReplicationVariableSet
        internal const string CLASSNAME = "ModelReplicationVariableSet";
        internal const string OBJECT_TYPE = "ModelReplicationVariableSet";
        internal const bool OBJECTGROUP_SSO = false;
    
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_USEEXTERNALFILE = "UseExternalFile";
        internal const string MEMBER_EXTERNALFILENAME = "ExternalFilename";
	
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        public static string Property_IDModel
        {
            get { return MEMBER_IDMODEL; }
        }
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
        public static string Property_UseExternalFile
        {
            get { return MEMBER_USEEXTERNALFILE; }
        }
        public static string Property_ExternalFilename
        {
            get { return MEMBER_EXTERNALFILENAME; }
        }

        internal override StringCollection DataMembers()
        {
            return new StringCollection(){MEMBER_ID,
            MEMBER_IDMODEL,
            MEMBER_NAME,
            MEMBER_DESCRIPTION,
            MEMBER_USEEXTERNALFILE,
            MEMBER_EXTERNALFILENAME};
        }
    
    
        private ZalneZa.Common.ObjectId _id = null;
    
        // Attributes
        private Guid m_ID;
        private Guid m_IDModel;
        private string m_Name = "";
        private string m_Description;
        private bool m_UseExternalFile;
        private string m_ExternalFilename;

        private ModelReplicationVariables m_ModelReplicationVariables;
    
        protected internal ModelReplicationVariableSet(DataCollectionBase<ModelReplicationVariableSet> Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        // Attribute accessor methods
        public override Guid Identification()
        {
            return m_ID;
        }
    
        internal override void Identification( Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        internal override bool IsSsoMember()
        {
            return false;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;

        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;        	
        }   

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
     
        protected override void RefreshCollections()
        {
			
            // A set without an ID has no child rows to reload, so the refresh is skipped;
            // collections never loaded stay unloaded.
            if(ID == Guid.Empty)
            {
                return;
            }

            if(m_ModelReplicationVariables != null)
            {
                m_ModelReplicationVariables.ForceRefresh();
            }
  
        }
        protected override bool MakeNameUnique()
        {
			return false;
        }
    
        protected internal override void Clear()
        {
            base.Clear();
  
            m_IDModel = System.Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_UseExternalFile = false;
            m_ExternalFilename = null;

            m_ModelReplicationVariables = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
            // Name is cast straight from the row, so a database null here throws; Description and
            // ExternalFilename allow nulls and map them to null.
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            m_UseExternalFile = DWConvertion.ToBoolean(dr[MEMBER_USEEXTERNALFILE]);
            if (!(dr[MEMBER_EXTERNALFILENAME] is System.DBNull))
            {
                m_ExternalFilename = (string)dr[MEMBER_EXTERNALFILENAME];
            }
            else
            {
                m_ExternalFilename = null;
            }
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_USEEXTERNALFILE)] = m_UseExternalFile;
            arr[dt.Columns.IndexOf(MEMBER_EXTERNALFILENAME)] = m_ExternalFilename;
        }
        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid) {}
         }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only already-loaded children are unloaded; a non-recursive call leaves them
            // untouched because this object itself supports no lazy members.
            if(recursive)
            {
		        if (m_ModelReplicationVariables != null) m_ModelReplicationVariables.UnloadLazyProperties(true);
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // The own row is written only when it is checked out or new; child collections
                    // are still saved when recursive is set, so children can be written even if
                    // this row is unchanged. The first failure stops the walk and returns false.
                    if (!Update(throwException)) { return false; }
                }

                if(recursive)
                {
                    if(m_ModelReplicationVariables != null)
                    {
                        if (!m_ModelReplicationVariables.UpdateChilds(recursive, throwException)) { return false; }
                    }
                }
            }

            return true;
        }
        public Guid ID
        {
            get {  
                return m_ID; 
            }
        }
	
    	/// <summary>	
    	/// The ObjectId for this object.
    	/// </summary>
    	public ZalneZa.Common.ObjectId Oid
    	{
    		get
    		{
    			// The ObjectId is built once from the current ID and kept; a later change of the
    			// ID through Identification(Guid) does not update it.
    			if(_id == null)
    			{
    				_id = new ZalneZa.Common.ObjectId(m_ID);
    			}
    			return _id;
    		}
    	}

        /// <summary>
        /// Returns the collection representing the history
        /// </summary>
        public ModelReplicationVariableSetHistories History
        {
            get
            {
                // A new history collection is created on every access, so callers should keep the
                // result rather than read History repeatedly.
                ModelReplicationVariableSetHistories hist = Root().Factory.CreateModelReplicationVariableSetHistories(Root(), this);
                return hist;
            }
        }


        public Guid IDModel
        {
            get
            {
            	OnAccess();
                return m_IDModel;
            }
            set
    	    {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDModel = value;
                    // Moving the set to another model also moves it into that model's
                    // ModelReplicationVariableSets collection, so the in-memory tree follows the
                    // foreign key. If the model cannot be found, only the ID changes and the
                    // parent collection stays as it was.
                    if(this.Model != null)
                    {
                        if(!this.Parent.Equals(this.Model.ModelReplicationVariableSets))
                        {
                            ApplicationContext.Log.Debug(this.GetType(),101, "ModelReplicationVariableSet {0} is changing Parent to {1}", this.Identification(), this.Model.Identification());
                            this.Parent = this.Model.ModelReplicationVariableSets;
                        }
                    }
                    SetChanged();
                }
            }
  
        }


        public Model Model
        {
            get
            {
                if(m_IDModel != System.Guid.Empty)
                {
                    // The cache is tried first; on a miss a read-only (or writable, matching this
                    // object) Models collection is loaded with a filter on the model ID. The ID is
                    // upper-cased so the filter text matches the form used by the other lookups
                    // here.
                    ITreeBase obj = Root().Cache.GetObject(m_IDModel);
                    if(obj is Model) return (Model)obj;

                    Models objs = Root().Factory.CreateModels(null, IsReadOnly);
                    objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModel.ToString().ToUpper() + "'");
                    return objs[m_IDModel];
                }
                return null;
            }
        }

        public string Name
        {
            get
            {
            	OnAccess();
                return m_Name;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
  
        }

        public string Description
        {
            get
            {
            	OnAccess();
                return m_Description;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
  
        }

        public bool UseExternalFile
        {
            get
            {
            	OnAccess();
                return m_UseExternalFile;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_UseExternalFile = value;
                    SetChanged();
                }
            }
  
        }

        public string ExternalFilename
        {
            get
            {
            	OnAccess();
                return m_ExternalFilename;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_ExternalFilename = value;
                    SetChanged();
                }
            }
  
        }

        public ModelReplicationVariables ModelReplicationVariables
        {
            get
            {
                // The child collection is only created once an ID exists, so a set with an empty
                // ID returns null. For a new object the collection is initialised without reading
                // the database, because no child rows can exist yet.
                if(m_ModelReplicationVariables == null && Identification() != Guid.Empty)
                    
                {
                    m_ModelReplicationVariables = Root().Factory.CreateModelReplicationVariables(this, IsReadOnly);
                    m_ModelReplicationVariables.Init(WC_PREFIX + "IDReplicationVariableSet='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }

                return m_ModelReplicationVariables;
            }
        }

    }
#endif
    // End class ModelReplicationVariableSet
    // Begin class ModelDocumentationExcelHistories
// ModelDocumentationExcelHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ModelDocumentationExcelHistories : HistoryCollectionBase<ModelDocumentationExcelHistory>
    {
        protected override ModelDocumentationExcelHistory CreateHistory()
        {
            return Root.Factory.CreateModelDocumentationExcelHistory(Root, Parent);
        }
    }
#endif
    // End class ModelDocumentationExcelHistories

    // Begin class ModelDocumentationExcel
    // DataObject
// ModelDocumentationExcel: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ModelDocumentationExcel : DataObjectBase
    {
        // This objecttype represents table ModelDocumentationExcel
        internal const string CLASSNAME = "ModelDocumentationExcel";
        internal const string OBJECT_TYPE = "ModelDocumentationExcel";
        internal const bool OBJECTGROUP_SSO = false;
    
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_DESTINATIONFILENAME = "DestinationFilename";
        internal const string MEMBER_TEMPLATENAME = "Templatename";
        internal const string MEMBER_IDMODELSQLLIST = "IDModelSQLList";
	
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        public static string Property_IDModel
        {
            get { return MEMBER_IDMODEL; }
        }
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
        public static string Property_DestinationFilename
        {
            get { return MEMBER_DESTINATIONFILENAME; }
        }
        public static string Property_Templatename
        {
            get { return MEMBER_TEMPLATENAME; }
        }
        public static string Property_IDModelSQLList
        {
            get { return MEMBER_IDMODELSQLLIST; }
        }

        internal override StringCollection DataMembers()
        {
            return new StringCollection(){MEMBER_ID,
            MEMBER_IDMODEL,
            MEMBER_NAME,
            MEMBER_DESCRIPTION,
            MEMBER_DESTINATIONFILENAME,
            MEMBER_TEMPLATENAME,
            MEMBER_IDMODELSQLLIST};
        }
    
    
        private ZalneZa.Common.ObjectId _id = null;
    
        // Attributes
        private Guid m_ID;
        private Guid m_IDModel;
        private string m_Name = "";
        private string m_Description;
        private string m_DestinationFilename;
        private string m_Templatename;
        private Guid m_IDModelSQLList;

        private ModelDocumentationExcelSteps m_ModelDocumentationExcelSteps;
    
        protected internal ModelDocumentationExcel(DataCollectionBase<ModelDocumentationExcel> Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        // Attribute accessor methods
        public override Guid Identification()
        {
            return m_ID;
        }
    
        internal override void Identification( Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        internal override bool IsSsoMember()
        {
            return false;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;

        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;        	
        }   

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
     
        protected override void RefreshCollections()
        {
			
            if(ID == Guid.Empty)
            {
                return;
            }

            if(m_ModelDocumentationExcelSteps != null)
            {
                m_ModelDocumentationExcelSteps.ForceRefresh();
            }
  
        }
        protected override bool MakeNameUnique()
        {
			return false;
        }
    
        protected internal override void Clear()
        {
            base.Clear();
  
            m_IDModel = System.Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_DestinationFilename = null;
            m_Templatename = null;
            m_IDModelSQLList = System.Guid.Empty;

            m_ModelDocumentationExcelSteps = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            if (!(dr[MEMBER_DESTINATIONFILENAME] is System.DBNull))
            {
                m_DestinationFilename = (string)dr[MEMBER_DESTINATIONFILENAME];
            }
            else
            {
                m_DestinationFilename = null;
            }
            if (!(dr[MEMBER_TEMPLATENAME] is System.DBNull))
            {
                m_Templatename = (string)dr[MEMBER_TEMPLATENAME];
            }
            else
            {
                m_Templatename = null;
            }
            // A null SQL list column becomes Guid.Empty, the value UpdateMember writes back as
            // DBNull.
            if (!(dr[MEMBER_IDMODELSQLLIST] is System.DBNull))
            {
                m_IDModelSQLList = DWConvertion.ToGuid(dr[MEMBER_IDMODELSQLLIST].ToString());
            }
            else
            {
                m_IDModelSQLList = System.Guid.Empty;
            }
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_DESTINATIONFILENAME)] = m_DestinationFilename;
            arr[dt.Columns.IndexOf(MEMBER_TEMPLATENAME)] = m_Templatename;
            // Guid.Empty stands for "no SQL list" and is written as DBNull, so the foreign key
            // column holds null rather than an all-zero value. RefreshMember maps a null back to
            // Guid.Empty, so the round trip keeps the same state.
            if (m_IDModelSQLList == System.Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)] = m_IDModelSQLList;
            }
        }
        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid) {}
         }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if(recursive)
            {
		        if (m_ModelDocumentationExcelSteps != null) m_ModelDocumentationExcelSteps.UnloadLazyProperties(true);
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Same save order as the other data objects: own row first, then steps,
                    // stopping at the first failure.
                    if (!Update(throwException)) { return false; }
                }

                if(recursive)
                {
                    if(m_ModelDocumentationExcelSteps != null)
                    {
                        if (!m_ModelDocumentationExcelSteps.UpdateChilds(recursive, throwException)) { return false; }
                    }
                }
            }

            return true;
        }
        public Guid ID
        {
            get {  
                return m_ID; 
            }
        }
	
    	/// <summary>	
    	/// The ObjectId for this object.
    	/// </summary>
    	public ZalneZa.Common.ObjectId Oid
    	{
    		get
    		{
    			if(_id == null)
    			{
    				_id = new ZalneZa.Common.ObjectId(m_ID);
    			}
    			return _id;
    		}
    	}

        /// <summary>
        /// Returns the collection representing the history
        /// </summary>
        public ModelDocumentationExcelHistories History
        {
            get
            {
                ModelDocumentationExcelHistories hist = Root().Factory.CreateModelDocumentationExcelHistories(Root(), this);
                return hist;
            }
        }


        public Guid IDModel
        {
            get
            {
            	OnAccess();
                return m_IDModel;
            }
            set
    	    {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDModel = value;
                    // Same rule as for replication variable sets: a workbook whose IDModel changes
                    // is moved into the new model's ModelDocumentationExcels collection, but only
                    // when that model can be resolved.
                    if(this.Model != null)
                    {
                        if(!this.Parent.Equals(this.Model.ModelDocumentationExcels))
                        {
                            ApplicationContext.Log.Debug(this.GetType(),101, "ModelDocumentationExcel {0} is changing Parent to {1}", this.Identification(), this.Model.Identification());
                            this.Parent = this.Model.ModelDocumentationExcels;
                        }
                    }
                    SetChanged();
                }
            }
  
        }


        public Model Model
        {
            get
            {
                if(m_IDModel != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDModel);
                    if(obj is Model) return (Model)obj;

                    Models objs = Root().Factory.CreateModels(null, IsReadOnly);
                    objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModel.ToString().ToUpper() + "'");
                    return objs[m_IDModel];
                }
                return null;
            }
        }

        public string Name
        {
            get
            {
            	OnAccess();
                return m_Name;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
  
        }

        public string Description
        {
            get
            {
            	OnAccess();
                return m_Description;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
  
        }

        public string DestinationFilename
        {
            get
            {
            	OnAccess();
                return m_DestinationFilename;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_DestinationFilename = value;
                    SetChanged();
                }
            }
  
        }

        public string Templatename
        {
            get
            {
            	OnAccess();
                return m_Templatename;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Templatename = value;
                    SetChanged();
                }
            }
  
        }

        /// <summary>
        /// Raw ID access without OnAccess, so it can return a value from before any pending
        /// refresh; the setter bypasses CanChange and SetChanged and does not mark the object as
        /// modified.
        /// </summary>
        public Guid ModelSQLListID
        {
            get
            {
                return m_IDModelSQLList;
            }
            internal set
            {
                m_IDModelSQLList = value;
            }
        }

        public ModelSQLList ModelSQLList
        {
            get
            {
                OnAccess();
                if(m_IDModelSQLList != System.Guid.Empty)
                {
                    // Same cache-then-query lookup as Model, keyed by the SQL list ID; an empty ID
                    // means no list and returns null without a query.
                    ITreeBase obj = Root().Cache.GetObject(m_IDModelSQLList);
                    if(obj is ModelSQLList) return (ModelSQLList)obj;

                    ModelSQLLists objs = Root().Factory.CreateModelSQLLists(null, IsReadOnly);
                    objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModelSQLList.ToString().ToUpper() + "'");
                    return objs[m_IDModelSQLList];
                }
                return null;
            }
            set
            {
            	if(Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // Only an object from the same Root keeps its identity; a null value or one
                    // from another repository root clears the link to Guid.Empty, which is then
                    // saved as a database null.
                    if(value != null) { if (Root() == value.Root()){m_IDModelSQLList = value.Identification();} else {m_IDModelSQLList = Guid.Empty;}}else{m_IDModelSQLList = Guid.Empty;};
                    SetChanged();
                }
            }
  
        }


        public ModelDocumentationExcelSteps ModelDocumentationExcelSteps
        {
            get
            {
                // Created on first access and only when an ID is set; new workbooks skip the
                // database read because their steps cannot be stored yet.
                if(m_ModelDocumentationExcelSteps == null && Identification() != Guid.Empty)
                    
                {
                    m_ModelDocumentationExcelSteps = Root().Factory.CreateModelDocumentationExcelSteps(this, IsReadOnly);
                    m_ModelDocumentationExcelSteps.Init(WC_PREFIX + "IDModelDocumentationExcel='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }

                return m_ModelDocumentationExcelSteps;
            }
        }

    }
#endif
    // End class ModelDocumentationExcel
    // Begin class ModelDimensionSteps
    // DataObjectCollection
// ModelDimensionSteps: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ModelDimensionSteps : DataCollectionBase<ModelDimensionStep>
    {
        protected internal ModelDimensionSteps(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Builds a read-only trash collection sharing this collection's root and filter. Cached
        /// trash entries are used first; only when none exist is the database queried, and those
        /// results are stored in the trash cache for the next call. Returns null when nothing is
        /// found.
        /// </summary>
        public ModelDimensionSteps RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ModelDimensionSteps c = new ModelDimensionSteps(null, true);
            c.IsTrash = true;
            c.Root(Root());
            c.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid,ModelDimensionStep> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    c.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }

            if (c.Count == 0)
            {
                try
                {
                    // A failed trash query is logged and swallowed, so the caller gets null as if
                    // the trash were empty.
                    c.Refresh(true);
                    foreach (ModelDimensionStep o in c) { TrashCan[o.Identification()] = o; }
                    
                }
                catch(Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }

            if (c.Count == 0) return null;
            return c;
        }

        public override string ObjectType()
        {
            return "ModelDimensionStep";		
        }
    
        internal override string IdentificationColumn()
        {
            return "ID";		
        }
        internal override bool IsSsoMember()
        {
            return false;		
        }
        internal override bool MultipleParentType()
        {
            return true;		
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        
        internal ModelDimension Parent
        {
            get
            {
                return (ModelDimension)ParentObject;
            }
        }

        protected internal override ModelDimensionStep CreateMember(DataRow dr)
        {

            // The row must hold a GUID in the ID column; anything else makes the Guid constructor
            // throw.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());

            ModelDimensionStep o = Root().Factory.CreateModelDimensionStep(id, this, IsReadOnly);

            // An object already loaded or checked out keeps its in-memory state instead of being
            // overwritten by the row.
            if (o != null)
            if (!o.IsValid && !o.IsCheckedout)
            {
                o.Refresh(dr);
            }

            // Rows without a StampStatus column, or a null object, fall into the empty catch,
            // leaving the object without an initial status or PostInitialize.
            try
            {
                EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                o.InitStatus(status, false);
                o.PostInitialize();
            }
            catch
            {}
            return o;
        }
        
        public ModelDimensionStep Add()
        {
            return Add(Guid.NewGuid());
        }
    
        public ModelDimensionStep Add(Guid id)
        {
            OnAccess();
			
            ModelDimensionStep newObj = null;
 
           if (!this.IsReadOnly) 
            {
                ModelDimensionStep o = Root().Factory.CreateModelDimensionStep(id, this, IsReadOnly);
                if(o != null)
                {
                    // The new step is marked inserted and tied to the parent dimension before it
                    // joins the collection, so it is saved as a new row under that dimension.
                    o.InitStatus(EObjectStatus.Inserted, true);
                    o.IDModelDimension = this.ParentObject.Identification();
                    o.PostInitialize();
                    AddMemberToCollection(o);
                    newObj = o;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException("ModelDimensionStep");
            }

            return newObj;
        }


    }
#endif
    // End class ModelDimensionSteps
    // Begin class ModelDimensions
    // DataObjectCollection
    public class ModelDimensions : DataCollectionBase<ModelDimension>
    {
        protected internal ModelDimensions(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        public ModelDimensions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ModelDimensions c = new ModelDimensions(null, true);
            c.IsTrash = true;
            c.Root(Root());
            c.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid,ModelDimension> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    c.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }

            if (c.Count == 0)
            {
                try
                {
                    c.Refresh(true);
                    foreach (ModelDimension o in c) { TrashCan[o.Identification()] = o; }
                    
                }
                catch(Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }

            if (c.Count == 0) return null;
            return c;
        }
    
        public ModelDimension this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // The lookup by name ignores case and returns the first match; whether a missing
                // name throws or gives null depends on the root's IndexerThrowsException setting.
                ModelDimension o = Name(memberName);
                if(o == null && Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return o;
            }
        }
    
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        private ModelDimension Name(string membername)
        {
            // A null name never matches, and members with a null Name are skipped.
            if(membername == null) return null;
        
            foreach(ModelDimension o in this)
            {
                if(o != null && o.Name != null)
                {
                    if(o.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        public override string ObjectType()
        {
            return "ModelDimension";		
        }
    
        internal override string IdentificationColumn()
        {
            return "ID";		
        }
        internal override bool IsSsoMember()
        {
            return false;		
        }
        internal override bool MultipleParentType()
        {
            return true;		
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        
        internal Model Parent
        {
            get
            {
                return (Model)ParentObject;
            }
        }

        protected internal override ModelDimension CreateMember(DataRow dr)
        {

            Guid id = new Guid(dr[IdentificationColumn()].ToString());

            ModelDimension o = Root().Factory.CreateModelDimension(id, this, IsReadOnly);

            if (o != null)
            if (!o.IsValid && !o.IsCheckedout)
            {
                o.Refresh(dr);
            }

            try
            {
                EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                o.InitStatus(status, false);
                o.PostInitialize();
            }
            catch
            {}
            return o;
        }
        
        public ModelDimension Add()
        {
            return Add(Guid.NewGuid());
        }
    
        public ModelDimension Add(Guid id)
        {
            OnAccess();
			
            ModelDimension newObj = null;
 
           if (!this.IsReadOnly) 
            {
                ModelDimension o = Root().Factory.CreateModelDimension(id, this, IsReadOnly);
                if(o != null)
                {
                    o.InitStatus(EObjectStatus.Inserted, true);
                    // Setting IDModel through the property also runs its change check and may move
                    // the dimension's parent before it is added here.
                    o.IDModel = this.ParentObject.Identification();
                    o.PostInitialize();
                    AddMemberToCollection(o);
                    newObj = o;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException("ModelDimension");
            }

            return newObj;
        }



    }
    // End class ModelDimensions

    // Begin class ModelCubeRuleHistory
    // DataObjectHistory
// ModelCubeRuleHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ModelCubeRuleHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDModelCube;
        private Guid m_IDModelRule;
        private int m_Ordinal;

        internal ModelCubeRuleHistory(DataObjectBase Parent) : 
                base(Parent)
        {
        }
        /// <summary>
        /// History rows are read by fixed column names; Ordinal must be convertible to Int32.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModelCube = DWConvertion.ToGuid(dr["IDModelCube"]);
            m_IDModelRule = DWConvertion.ToGuid(dr["IDModelRule"]);
            m_Ordinal = System.Convert.ToInt32(dr["Ordinal"]);
        }
        public Guid ID
        {
            get
            {
                // Each history getter loads the row on first use, so reading any one property
                // fills all four values.
                if(!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDModelCube
        {
            get
            {
                if(!Loaded) GetMembers();
                return m_IDModelCube;
            }
        }
        public Guid IDModelRule
        {
            get
            {
                if(!Loaded) GetMembers();
                return m_IDModelRule;
            }
        }
        public int Ordinal
        {
            get
            {
                if(!Loaded) GetMembers();
                return m_Ordinal;
            }
        }

    }
#endif
    // End class ModelCubeRuleHistory

    // Begin class ModelCubeHistories
// ModelCubeHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ModelCubeHistories : HistoryCollectionBase<ModelCubeHistory>
    {
        protected override ModelCubeHistory CreateHistory()
        {
            return Root.Factory.CreateModelCubeHistory(Root, Parent);
        }
    }
#endif
    // End class ModelCubeHistories

}
