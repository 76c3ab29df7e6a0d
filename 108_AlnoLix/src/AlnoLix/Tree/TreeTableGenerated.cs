namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Data;

	using ZalneZa.Common.Application;
	using AlnoLix.Tools;
	using DWConvertion = AlnoLix.Tools.DWConvertion;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Database;

	// ==========================================
	// History Class for Class [ModelSetStep]
// ModelSetStepHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// This class represents the history class for ModelSetStep.
	/// </summary>
	public class ModelSetStepHistory : HistoryBase
	{
		#region VariableDeclaration
		
		private System.Guid m_ID;
		private int m_Ordinal;
		private System.Guid m_IDModelSet;
		private System.Guid m_IDProjectCommand;
		private string m_MDXCube;
		private string m_MDXDimension;
		private string m_MDXHierarchy;
		private string m_MDXProperty;
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);
		#endregion

		internal ModelSetStepHistory(DataObjectBase Parent)
			: base(Parent)
		{ }
		
		/// <summary>
		/// Nullable columns map to Guid.Empty, null or a null IntValue, so a DBNull never reaches a
		/// property.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_IDModelSet = DWConvertion.ToGuid(dr["IDModelSet"]);
			if (!(dr["IDProjectCommand"] is DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			else m_IDProjectCommand = System.Guid.Empty;
			if (!(dr["MDXCube"] is DBNull))
				m_MDXCube = (string) dr["MDXCube"];
			else m_MDXCube = null;
			if (!(dr["MDXDimension"] is DBNull))
				m_MDXDimension = (string) dr["MDXDimension"];
			else m_MDXDimension = null;
			if (!(dr["MDXHierarchy"] is DBNull))
				m_MDXHierarchy = (string) dr["MDXHierarchy"];
			else m_MDXHierarchy = null;
			if (!(dr["MDXProperty"] is DBNull))
				m_MDXProperty = (string) dr["MDXProperty"];
			else m_MDXProperty = null;
			if (!(dr["MDXElementSource"] is DBNull))
				m_MDXElementSource.Value = Convert.ToInt32(dr["MDXElementSource"]);
			else m_MDXElementSource.SetNull();
		}
		
		public System.Guid ID
		{
			get
			{
				// History values are filled on first read of any property.
				if (!Loaded) this.GetMembers();
				
				return m_ID;
			}
		}

		public int Ordinal
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_Ordinal;
			}
		}

		public System.Guid IDModelSet
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_IDModelSet;
			}
		}

		public System.Guid IDProjectCommand
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_IDProjectCommand;
			}
		}

		public string MDXCube
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_MDXCube;
			}
		}

		public string MDXDimension
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_MDXDimension;
			}
		}

		public string MDXHierarchy
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_MDXHierarchy;
			}
		}

		public string MDXProperty
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_MDXProperty;
			}
		}

		public IntValue MDXElementSource
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_MDXElementSource;
			}
		}

	}
#endif
//End of class ModelSetStepHistory


	// ==========================================
	// Collection Class for class [ModelSet]
	/// <summary>
	/// This class represents a collection of ModelSet objects.
	/// </summary>
	public class ModelSets : DataCollectionBase<ModelSet>
	{
		protected internal ModelSets(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

		/// <summary>
		/// Returns null rather than an empty collection when nothing deleted is found.
		/// </summary>
		public Tree.ModelSets RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The result is a separate read-only collection with no parent, marked as trash and
            // sharing this collection's root and filter, so the deleted rows are looked up with
            // the same filter.
            ModelSets deletedMembers = new ModelSets(null, true);
            deletedMembers.IsTrash = true;
            deletedMembers.Root(this.Root());
            deletedMembers.WhereClause = this.WhereClause;

            foreach (KeyValuePair<Guid, ModelSet> item in this.TrashCan)
                if (item.Value != null) deletedMembers.InnerDictionary.Add(item.Value.Identification(), item.Value);

            // Only when the in-memory trash can holds nothing is the database asked for deleted
            // rows, and the rows found are stored back into TrashCan so later calls reuse them.
            if (deletedMembers.Count == 0)
            {
                try
                {
                    deletedMembers.Refresh(true);
                    foreach (ModelSet member in deletedMembers)
                        TrashCan[member.Identification()] = member;
                }
                catch (Exception exp)
                {
                    // A failed database read is logged and not rethrown, so the caller gets null
                    // as if the trash can were empty.
                    ApplicationContext.Log.Error(this.GetType(), exp);
                }
            }

            //return null, wenn collection unverändert empty ist
            return (deletedMembers.Count == 0) ? null : deletedMembers;
        }

		public Tree.ModelSet this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				Tree.ModelSet returnVal = this.Name(memberName);
				// A missing name returns null unless the root is configured to throw instead.
				if (returnVal == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return returnVal;
			}
		}

		public bool ContainsName(string name)
		{
			return !(this.Name(name) == null);
		}

		private ModelSet Name(string membername)
		{
			if (membername == null) return null;
			// Case-insensitive match by upper-casing both sides; the first match wins, and a null
			// name or member name never matches.
			foreach(ModelSet item in this)
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			return null;
		}

		public override string ObjectType()
		{
			return ModelSet.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return ModelSet.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ModelSet.OBJECTGROUP_SSO;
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
			get { return (ModelDimension) this.ParentObject; }
		}

		protected internal override ModelSet CreateMember(DataRow dr)
		{
			// The identification column is read as text and parsed, so a value that is not a GUID
			// throws here.
			Guid nID = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelSet ret = this.Root().Factory.CreateModelSet(nID, this, this.IsReadOnly);
			// The factory may hand back an instance the root already holds. It is filled from the
			// row only when it is not yet valid and not checked out, so local edits on a
			// checked-out object are not overwritten by the database row.
			if (ret != null && !ret.IsValid && !ret.IsCheckedout)
				ret.Refresh(dr);
			try
			{
				// A missing or unconvertible StampStatus column is swallowed, which also skips
				// PostInitialize for that member; the member is still returned.
				long nStatus = Convert.ToInt32(dr["StampStatus"]);
				ret.InitStatus((EObjectStatus)nStatus, false);
				ret.PostInitialize();
			}
			catch (Exception) { }
			return ret;
		}

		public Tree.ModelSet Add()
		{
			return this.Add(System.Guid.NewGuid());
		}

		public Tree.ModelSet Add(System.Guid id)
		{
			this.OnAccess();
			Tree.ModelSet ret = null;
			if (!this.IsReadOnly)
			{
				ModelSet obj = this.Root().Factory.CreateModelSet(id, this, this.IsReadOnly);
				if (obj != null)
				{
					// The object is marked as inserted before the parent key is set, so the setter
					// runs on an object already known as new.
					obj.InitStatus(EObjectStatus.Inserted, true);
					
 					// The new set always takes the owning dimension's ID as its foreign key.
 					obj.IDModelDimension = this.ParentObject.Identification();
					
					obj.PostInitialize();
					this.AddMemberToCollection(obj);
					ret = obj;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());

			return ret;
		}
	}
//End of class ModelSet

	// ==========================================
	// Collection Class for class [ModelSetMember]
	/// <summary>
	/// This class represents a collection of ModelSetMember objects.
	/// </summary>
	public class ModelSetMembers : DataCollectionBase<ModelSetMember>
	{
		protected internal ModelSetMembers(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

		/// <summary>
		/// Returns null rather than an empty collection when nothing deleted is found.
		/// </summary>
		public Tree.ModelSetMembers RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ModelSetMembers deletedMembers = new ModelSetMembers(null, true);
            deletedMembers.IsTrash = true;
            deletedMembers.Root(this.Root());
            deletedMembers.WhereClause = this.WhereClause;

            foreach (KeyValuePair<Guid, ModelSetMember> item in this.TrashCan)
                if (item.Value != null) deletedMembers.InnerDictionary.Add(item.Value.Identification(), item.Value);

            // Only when the in-memory trash can holds nothing is the database asked for deleted
            // rows, and the rows found are stored back into TrashCan so later calls reuse them.
            if (deletedMembers.Count == 0)
            {
                try
                {
                    deletedMembers.Refresh(true);
                    foreach (ModelSetMember member in deletedMembers)
                        TrashCan[member.Identification()] = member;
                }
                catch (Exception exp)
                {
                    // A failed database read is logged and not rethrown, so the caller gets null
                    // as if the trash can were empty.
                    ApplicationContext.Log.Error(this.GetType(), exp);
                }
            }

            //return null, wenn collection unverändert empty ist
            return (deletedMembers.Count == 0) ? null : deletedMembers;
        }

		public Tree.ModelSetMember this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				Tree.ModelSetMember returnVal = this.Name(memberName);
				// A missing name returns null unless the root is configured to throw instead.
				if (returnVal == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return returnVal;
			}
		}

		public bool ContainsName(string name)
		{
			return !(this.Name(name) == null);
		}

		private ModelSetMember Name(string membername)
		{
			if (membername == null) return null;
			// Case-insensitive match by upper-casing both sides; the first match wins, and a null
			// name or member name never matches.
			foreach(ModelSetMember item in this)
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			return null;
		}

		public override string ObjectType()
		{
			return ModelSetMember.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return ModelSetMember.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ModelSetMember.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override ModelSetMember CreateMember(DataRow dr)
		{
			Guid nID = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelSetMember ret = this.Root().Factory.CreateModelSetMember(nID, this, this.IsReadOnly);
			// The factory may hand back an instance the root already holds. It is filled from the
			// row only when it is not yet valid and not checked out, so local edits on a
			// checked-out object are not overwritten by the database row.
			if (ret != null && !ret.IsValid && !ret.IsCheckedout)
				ret.Refresh(dr);
			try
			{
				// A missing or unconvertible StampStatus column is swallowed, which also skips
				// PostInitialize for that member; the member is still returned.
				long nStatus = Convert.ToInt32(dr["StampStatus"]);
				ret.InitStatus((EObjectStatus)nStatus, false);
				ret.PostInitialize();
			}
			catch (Exception) { }
			return ret;
		}

		public Tree.ModelSetMember Add()
		{
			return this.Add(System.Guid.NewGuid());
		}

		public Tree.ModelSetMember Add(System.Guid id)
		{
			this.OnAccess();
			Tree.ModelSetMember ret = null;
			if (!this.IsReadOnly)
			{
				ModelSetMember obj = this.Root().Factory.CreateModelSetMember(id, this, this.IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					
 					// The parent link is set only when this collection belongs to a ModelSet;
 					// otherwise the new member has no set until one is assigned.
 					if (this.ParentObject is ModelSet)
						obj.ModelSet = (ModelSet)this.ParentObject;
					
					obj.PostInitialize();
					this.AddMemberToCollection(obj);
					ret = obj;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());

			return ret;
		}
	}
//End of class ModelSetMember

	// ================================================
	// History Collection Class for class [ModelSetMember]
// ModelSetMemberHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// This class represents a collection of ModelSetMemberHistory objects.
	/// </summary>
	public class ModelSetMemberHistories : HistoryCollectionBase<ModelSetMemberHistory>
	{
		#region ImplementationMethods
		
		protected override ModelSetMemberHistory CreateHistory()
		{
			return this.Root.Factory.CreateModelSetMemberHistory(this.Root,this.Parent);
		}

		#endregion
	}
#endif
//End of Class ModelSetMemberHistories

	// ==========================================
	// History Class for Class [ModelScript]
// ModelScriptHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// This class represents the history class for ModelScript.
	/// </summary>
	public class ModelScriptHistory : HistoryBase
	{
		#region VariableDeclaration
		
		private System.Guid m_ID;
		private System.Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private string m_Script;
		private bool m_IsSubMain;
		#endregion

		internal ModelScriptHistory(DataObjectBase Parent)
			: base(Parent)
		{ }
		
		/// <summary>
		/// Name and IsSubMain are read without a DBNull check, so those columns must be filled in
		/// every history row.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (string) dr["Name"];
			if (!(dr["Description"] is DBNull))
				m_Description = (string) dr["Description"];
			else m_Description = null;
			if (!(dr["Script"] is DBNull))
				m_Script = (string) dr["Script"];
			else m_Script = null;
			m_IsSubMain = DWConvertion.ToBoolean(dr["IsSubMain"]);
		}
		
		public System.Guid ID
		{
			get
			{
				// History values are filled on first read of any property.
				if (!Loaded) this.GetMembers();
				
				return m_ID;
			}
		}

		public System.Guid IDModel
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_IDModel;
			}
		}

		public string Name
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_Description;
			}
		}

		public string Script
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_Script;
			}
		}

		public bool IsSubMain
		{
			get
			{
				if (!Loaded) this.GetMembers();
				
				return m_IsSubMain;
			}
		}

	}
#endif
//End of class ModelScriptHistory


	// ==========================================
	// DataObject Class for Class [ModelScript]
// ModelScript: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// This class represents the object for the database table ModelScript.
	/// </summary>
	public class ModelScript : DataObjectBase
	{
		#region VariableDeclaration

		internal const string CLASSNAME                = "ModelScript";
		internal const string OBJECT_TYPE              = "ModelScript";
		internal const bool OBJECTGROUP_SSO            = false;
		
		internal const string MEMBER_ID                = "ID";
		internal const string MEMBER_IDMODEL           = "IDModel";
		internal const string MEMBER_NAME              = "Name";
		internal const string MEMBER_DESCRIPTION       = "Description";
		internal const string MEMBER_SCRIPT            = "Script";
		internal const string MEMBER_ISSUBMAIN         = "IsSubMain";

		private global::ZalneZa.Common.ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDModel;
		private string m_Description;
		private string m_Script;
		private bool m_Lazy_Script    = false;
		private bool m_Changed_Script = false;
		private bool m_IsSubMain;
		private Tree.ModelScriptParameters m_ModelScriptParameters;
		#endregion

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
		public static string Property_Script
		{ 
			get { return MEMBER_SCRIPT; }
		}
		public static string Property_IsSubMain
		{ 
			get { return MEMBER_ISSUBMAIN; }
		}

		internal override StringCollection DataMembers()
		{
			return new StringCollection()
				{
					MEMBER_ID,
					MEMBER_IDMODEL,
					MEMBER_NAME,
					MEMBER_DESCRIPTION,
					MEMBER_SCRIPT,
					MEMBER_ISSUBMAIN,
				};
		}

		protected internal ModelScript(DataCollectionBase<ModelScript> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		private string m_Name = "";
		
		public override string IdentificationName()
		{
			this.OnAccess();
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
			// An object without an ID has no stored children to reload; only an already created
			// parameter collection is refreshed.
			if (this.ID == System.Guid.Empty) return;
			if (m_ModelScriptParameters != null) m_ModelScriptParameters.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every loaded field except the ID; the name goes back to an empty string, not
		/// null, and the parameter collection is dropped to be rebuilt on demand.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDModel = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_Script = null;
			m_IsSubMain = false;
			m_ModelScriptParameters = null;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Script is left out here on purpose; it is filled by LoadLazy.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			else m_Description = null;
			m_IsSubMain = DWConvertion.ToBoolean(dr[MEMBER_ISSUBMAIN]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy columns are loaded before the row is built; otherwise an unloaded Script would
			// be written as null over the stored text.
			if (!this.LazyLoaded()) this.LoadLazyProperties(true);
				
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = this.m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_SCRIPT)] = this.m_Script;
			arr[dt.Columns.IndexOf(MEMBER_ISSUBMAIN)] = this.m_IsSubMain;
		}

		protected override void UpdateMemberFinished()
		{
			// After a save the script counts as unchanged again, so FreeUnchangedLazyProperties
			// may drop it.
			m_Changed_Script = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
				// Reads the column when it was never loaded, or reloads it when a refresh is asked
				// for; a loaded value is otherwise kept.
				if ((m_Lazy_Script == false) || (m_Lazy_Script && refresh != false))
				{
					if (!(dr[MEMBER_SCRIPT] is DBNull))
						m_Script = (string) dr[MEMBER_SCRIPT];
					else m_Script = null;
					
					m_Lazy_Script = true;
					m_Changed_Script = false;
				}		
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only an unchanged script is dropped, so unsaved edits survive an unload; child
			// parameters are unloaded only when recursive.
			if (m_Lazy_Script && !m_Changed_Script)
			{
				m_Lazy_Script = false;
				m_Script = null;
			}
			if (recursive && m_ModelScriptParameters != null) m_ModelScriptParameters.UnloadLazyProperties(true);
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Saves this object only when it is checked out or new, then its children; the first
			// failure stops the walk and returns false.
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
					if (!this.Update(throwException)) return false;
				if (recursive)
				{
					if (m_ModelScriptParameters != null && !m_ModelScriptParameters.UpdateChilds(recursive, throwException)) return false;
				}
			}
			return true;
		}

		public System.Guid ID
		{
			get { return m_ID; }
		}

		public ModelScriptHistories History
		{
			get
			{
				// A new history collection is created on every read; nothing is cached.
				ModelScriptHistories returnValue = this.Root().Factory.CreateModelScriptHistories(this.Root(),this);
				return returnValue;
			}
		}

		public System.Guid IDModel
		{
			get 
			{ 
				this.OnAccess();
				return m_IDModel; 
			} 
			set
			{
				// A setter reloads the object first only when the root allows it; CanChange
				// decides whether the value is taken at all.
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_IDModel = value; 
					// When the new model resolves, the object moves into that model's ModelScripts
					// collection so the parent collection stays in step with the foreign key.
					if (this.Model != null && !this.Parent.Equals(this.Model.ModelScripts))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ModelScript {0} is changing Parent to {1}", this.Identification(), this.Model.Identification());
						this.Parent = this.Model.ModelScripts;
					}
					this.SetChanged();
				}
			}
		}
		
		public Tree.Model Model
		{
			get
			{
				 Tree.Model returnValue = null;
				// Returns null for an empty key or when no model with that ID is found. The cache
				// is tried first; otherwise a one-row collection is loaded with the GUID
				// upper-cased in the filter.
				if (m_IDModel != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModel);
					if (obj is Model)
						return (Model)obj;
					else
					{
						Models coll = this.Root().Factory.CreateModels(null, this.IsReadOnly);
						coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
						returnValue = coll[m_IDModel];
					}
				}
				return returnValue;
			}
		}

		public string Name
		{
			get 
			{ 
				this.OnAccess();
				return m_Name; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_Name = value; 
					this.SetChanged();
				}
			}
		}

		public string Description
		{
			get 
			{ 
				this.OnAccess();
				return m_Description; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_Description = value; 
					this.SetChanged();
				}
			}
		}

		public string Script
		{
			get 
			{ 
				this.OnAccess();
				// Script is a lazy column: RefreshMember does not read it, so it is fetched on
				// first read.
				if (!m_Lazy_Script && !this.LazyLoaded()) this.LoadLazyProperties(true);
				return m_Script; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_Script = value; 
					// Marking the value as loaded stops the getter from reloading it from the
					// database and replacing the new text.
					m_Lazy_Script = true; m_Changed_Script = true;
					this.SetChanged();
				}
			}
		}

		public bool IsSubMain
		{
			get 
			{ 
				this.OnAccess();
				return m_IsSubMain; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_IsSubMain = value; 
					this.SetChanged();
				}
			}
		}

		public Tree.ModelScriptParameters ModelScriptParameters
		{
			get
			{
				// Created on first access and kept; an object with an empty ID gets null. The
				// second Init argument tells whether the script is already stored.
				if (m_ModelScriptParameters == null && this.Identification() != System.Guid.Empty)
				{
					m_ModelScriptParameters = this.Root().Factory.CreateModelScriptParameters(this, this.IsReadOnly);
					m_ModelScriptParameters.Init(DataObjectBase.WC_PREFIX + "IDModelScript='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_ModelScriptParameters;
			}
		}
		/// <summary>
		/// Built once from m_ID on first access and reused afterwards.
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid { get { return this._id ?? (this._id = new global::ZalneZa.Common.ObjectId(this.m_ID)); } }

	}
#endif
//End of class ModelScript

	// ================================================
	// History Collection Class for class [ModelRoleAuthorizationObject]
// ModelRoleAuthorizationObjectHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// This class represents a collection of ModelRoleAuthorizationObjectHistory objects.
	/// </summary>
	public class ModelRoleAuthorizationObjectHistories : HistoryCollectionBase<ModelRoleAuthorizationObjectHistory>
	{
		#region ImplementationMethods
		
		protected override ModelRoleAuthorizationObjectHistory CreateHistory()
		{
			return this.Root.Factory.CreateModelRoleAuthorizationObjectHistory(this.Root,this.Parent);
		}

		#endregion
	}
#endif
//End of Class ModelRoleAuthorizationObjectHistories

	// ==========================================
	// DataObject Class for Class [ModelReplicationVariable]
// ModelReplicationVariable: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// This class represents the object for the database table ModelReplicationVariable.
	/// </summary>
	public class ModelReplicationVariable : DataObjectBase
	{
		#region VariableDeclaration

		internal const string CLASSNAME                = "ModelReplicationVariable";
		internal const string OBJECT_TYPE              = "ModelReplicationVariable";
		internal const bool OBJECTGROUP_SSO            = false;
		
		internal const string MEMBER_ID                              = "ID";
		internal const string MEMBER_IDREPLICATIONVARIABLESET        = "IDReplicationVariableSet";
		internal const string MEMBER_NAME                            = "Name";
		internal const string MEMBER_DESCRIPTION                     = "Description";
		internal const string MEMBER_VALUE                           = "Value";

		private global::ZalneZa.Common.ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDReplicationVariableSet;
		private string m_Description;
		private string m_Value;
		private bool m_Lazy_Value    = false;
		private bool m_Changed_Value = false;
		#endregion

		public static string Property_ID
		{ 
			get { return MEMBER_ID; }
		}
		public static string Property_IDReplicationVariableSet
		{ 
			get { return MEMBER_IDREPLICATIONVARIABLESET; }
		}
		public static string Property_Name
		{ 
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{ 
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_Value
		{ 
			get { return MEMBER_VALUE; }
		}

		internal override StringCollection DataMembers()
		{
			return new StringCollection()
				{
					MEMBER_ID,
					MEMBER_IDREPLICATIONVARIABLESET,
					MEMBER_NAME,
					MEMBER_DESCRIPTION,
					MEMBER_VALUE,
				};
		}

		protected internal ModelReplicationVariable(DataCollectionBase<ModelReplicationVariable> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		private string m_Name = "";
		
		public override string IdentificationName()
		{
			this.OnAccess();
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
			if (this.ID == System.Guid.Empty) return;
			// No child collections available
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every loaded field except the ID; the name goes back to an empty string, not
		/// null.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDReplicationVariableSet = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_Value = null;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Value is left out here on purpose; it is filled by LoadLazy.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReplicationVariableSet = DWConvertion.ToGuid(dr[MEMBER_IDREPLICATIONVARIABLESET].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			else m_Description = null;
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy columns are loaded before the row is built; otherwise an unloaded Value would
			// be written as null over the stored text.
			if (!this.LazyLoaded()) this.LoadLazyProperties(true);
				
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPLICATIONVARIABLESET)] = this.m_IDReplicationVariableSet;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = this.m_Value;
		}

		protected override void UpdateMemberFinished()
		{
			// After a save the value counts as unchanged again, so FreeUnchangedLazyProperties may
			// drop it.
			m_Changed_Value = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
				// Reads the column when it was never loaded, or reloads it when a refresh is asked
				// for; a loaded value is otherwise kept.
				if ((m_Lazy_Value == false) || (m_Lazy_Value && refresh != false))
				{
					if (!(dr[MEMBER_VALUE] is DBNull))
						m_Value = (string) dr[MEMBER_VALUE];
					else m_Value = null;
					
					m_Lazy_Value = true;
					m_Changed_Value = false;
				}		
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only an unchanged value is dropped, so unsaved edits survive an unload.
			if (m_Lazy_Value && !m_Changed_Value)
			{
				m_Lazy_Value = false;
				m_Value = null;
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Saves this object only when it is checked out or new; there are no child collections
			// to walk.
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
					if (!this.Update(throwException)) return false;
			}
			return true;
		}

		public System.Guid ID
		{
			get { return m_ID; }
		}

		public ModelReplicationVariableHistories History
		{
			get
			{
				// A new history collection is created on every read; nothing is cached.
				ModelReplicationVariableHistories returnValue = this.Root().Factory.CreateModelReplicationVariableHistories(this.Root(),this);
				return returnValue;
			}
		}

		public System.Guid IDReplicationVariableSet
		{
			get 
			{ 
				this.OnAccess();
				return m_IDReplicationVariableSet; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_IDReplicationVariableSet = value; 
					// When the new set resolves, the object moves into that set's variable
					// collection so the parent collection stays in step with the foreign key.
					if (this.ReplicationVariableSet != null && !this.Parent.Equals(this.ReplicationVariableSet.ModelReplicationVariables))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ModelReplicationVariable {0} is changing Parent to {1}", this.Identification(), this.ReplicationVariableSet.Identification());
						this.Parent = this.ReplicationVariableSet.ModelReplicationVariables;
					}
					this.SetChanged();
				}
			}
		}
		
		public Tree.ModelReplicationVariableSet ReplicationVariableSet
		{
			get
			{
				 Tree.ModelReplicationVariableSet returnValue = null;
				// Returns null for an empty key or when no set with that ID is found. The cache is
				// tried first; otherwise a one-row collection is loaded with the GUID upper-cased
				// in the filter.
				if (m_IDReplicationVariableSet != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDReplicationVariableSet);
					if (obj is ModelReplicationVariableSet)
						return (ModelReplicationVariableSet)obj;
					else
					{
						ModelReplicationVariableSets coll = this.Root().Factory.CreateModelReplicationVariableSets(null, this.IsReadOnly);
						coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReplicationVariableSet.ToString().ToUpper() + "'");
						returnValue = coll[m_IDReplicationVariableSet];
					}
				}
				return returnValue;
			}
		}

		public string Name
		{
			get 
			{ 
				this.OnAccess();
				return m_Name; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_Name = value; 
					this.SetChanged();
				}
			}
		}

		public string Description
		{
			get 
			{ 
				this.OnAccess();
				return m_Description; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_Description = value; 
					this.SetChanged();
				}
			}
		}

		public string Value
		{
			get 
			{ 
				this.OnAccess();
				// Value is a lazy column: RefreshMember does not read it, so it is fetched on
				// first read.
				if (!m_Lazy_Value && !this.LazyLoaded()) this.LoadLazyProperties(true);
				return m_Value; 
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
					this.OnAccess();

				if (this.CanChange(true))
				{
					m_Value = value; 
					// Marking the value as loaded stops the getter from reloading it from the
					// database and replacing the new text.
					m_Lazy_Value = true; m_Changed_Value = true;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// Built once from m_ID on first access and reused afterwards.
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid { get { return this._id ?? (this._id = new global::ZalneZa.Common.ObjectId(this.m_ID)); } }

	}
#endif
//End of class ModelReplicationVariable

}//end of root namespace
