/*
 * Maps database rows to five tree types: two link objects, each holding its own ID plus two
 * foreign-key GUIDs, and three typed collections of other entities. Collections turn DataRows into
 * members through the root's Factory. Members are then kept in the base class's m_diction,
 * m_orderlist and m_trashcan. A link object loads its GUIDs from a DataRow in RefreshMember and
 * writes them back into a row array in UpdateMember. Each linked entity is resolved on demand,
 * first from the root's Cache and otherwise by loading a collection filtered on that ID. Setters
 * store only the target's ID, and only after CanChange(true) and a same-root check.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using QuateTo.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Link object joining a ProjectAlias and a Reporting. Apart from its own ID it stores only the
	/// two foreign-key GUIDs, so every navigation property resolves its target on each read.
	/// </summary>
	public class ReportingAlias : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingAlias";
		internal const string OBJECT_TYPE = "ReportingAlias";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";
		internal const string MEMBER_IDREPORTING = "IDReporting";
		/// <summary>
		/// Row values: own identity plus the two foreign keys; Guid.Empty in a foreign key means
		/// "not set" and makes the matching navigation getter throw.
		/// </summary>
		Guid m_ID;
		Guid m_IDProjectAlias;
		Guid m_IDReporting;
		public static string Property_ID
		{
		get
		{
			return MEMBER_ID;
		}
		}
		public static string Property_IDProjectAlias
		{
		get
		{
			return MEMBER_IDPROJECTALIAS;
		}
		}
		public static string Property_IDReporting
		{
		get
		{
			return MEMBER_IDREPORTING;
		}
		}
		/// <summary>
		/// Column names this object reads and writes; RefreshMember and UpdateMember use exactly
		/// these three, so a column added here must be handled in both.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDPROJECTALIAS, MEMBER_IDREPORTING };
		}
		protected internal ReportingAlias(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		public override Guid Identification()
		{
			return m_ID;
		}
		internal override void Identification(Guid ID)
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
		/// <summary>
		/// True lets this object type appear under more than one kind of parent; its Parent
		/// property still casts to ReportingAliass.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}
		/// <summary>
		/// The object has no name of its own, so the identification name is empty and
		/// MakeNameUnique below has nothing to adjust.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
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
			if (ID == Guid.Empty)
				return;
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Resets only the foreign keys after the base reset; m_ID is left for the base class and
		/// Identification(Guid) to manage.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectAlias = Guid.Empty;
			m_IDReporting = Guid.Empty;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// Each column is read as a string and converted with DWConvertion.ToGuid, so a row with a
		/// missing column throws here before any field after it is set.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectAlias = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
			m_IDReporting = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
	    }
		/// <summary>
		/// DataColumnCollection.IndexOf returns -1 for an unknown name, so the table must hold all
		/// three columns or the array write throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
	    }
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
			/// <summary>
			/// No child collections exist here, so only this object is written, and only if it is
			/// valid and either new or checked out. The result is false only when Update fails
			/// without throwing.
			/// </summary>
			internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if ((IsCheckedout) || (IsNew))
				{
					if (!Update(throwException))
						return false;
				}
			}
				return true;
		}
			 			public Guid ID
			{
			get
			{
					return m_ID;
			}
			}
			/// <summary>
			/// OnAccess runs before the cast; the cast throws if the object sits under a collection
			/// of another type.
			/// </summary>
			public ReportingAliass Parent
		{
		get
		{
			OnAccess();
				return (ReportingAliass)m_Parent;
		}
		}
		/// <summary>
		/// Builds a new history collection through the factory on every read; nothing is cached, so
		/// callers should keep the result if they need it twice.
		/// </summary>
		public ReportingAliasHistories History
		{
		get
		{
				ReportingAliasHistories Coll = this.Root().Factory.CreateReportingAliasHistories(this.Root(), this);
				return Coll;
		}
		}
		/// <summary>
		/// The internal setter writes the raw GUID without CanChange or SetChanged, unlike the
		/// ProjectAlias setter, so it does not mark the object as changed.
		/// </summary>
		public Guid ProjectAliasID
		{
		get
			{
				return m_IDProjectAlias;
			}
		    internal set
			{
				m_IDProjectAlias = value;
			}
		}
		/// <summary>
		/// Resolution order: the root cache first, then a filtered load. Any cached entry that is
		/// not a ProjectAlias, null included, falls through to the database path.
		/// </summary>
		public ProjectAlias ProjectAlias
		{
			get
			{
				if (m_IDProjectAlias != Guid.Empty)
				{
					ITreeBase treeBase = this.Root().Cache.GetObject(m_IDProjectAlias);
					if (treeBase is ProjectAlias)
					{
						return (ProjectAlias)treeBase;
					}
					else
					{
						ProjectAliass aCollection = this.Root().Factory.CreateProjectAliass(null,IsReadOnly);
				             // The GUID is upper-cased into the filter after WC_PREFIX, giving a
				             // clause ending ID='<UPPER-CASE GUID>'. The result is then taken from
				             // that collection by GUID, so what happens when nothing matches
				             // depends on the ProjectAliass indexer.
				             aCollection.Init(WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper()+"'");
				            return aCollection[m_IDProjectAlias];
					}
				}
				else
			    {
				 // An unset foreign key is an error rather than a null result.
				 throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectAlias");
		    	}
		    }
				// Guard order: optional OnAccess, then CanChange(true), then null check, then
				// same-root check. When CanChange returns false the setter leaves the field
				// untouched without throwing here.
				set
			{
			 if (this.Root().AllowSetterToRefreshMember)
						OnAccess();
				if (CanChange(true))
		    {
					if (value != null)
					{
						// The target must belong to the same root, compared by reference; the
						// exception reports both roots' CosID values.
						if (this.Root() == value.Root())
							m_IDProjectAlias = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
				    {
					 throw new DWCoreEmptyArgumentException("ProjectAlias");
				    }
					// Reached only after the ID has been stored, because both other branches throw
					// first.
					SetChanged();
		    }
					}
		}
		public Guid ReportingID
		{
		get
			{
				return m_IDReporting;
			}
		    internal set
			{
				m_IDReporting = value;
			}
		}
		/// <summary>
		/// Same lookup as ProjectAlias, over the Reporting foreign key: cache, then a collection
		/// filtered on the upper-cased ID, and an exception when the key is Guid.Empty.
		/// </summary>
		public Reporting Reporting
		{
			get
			{
				if (m_IDReporting != Guid.Empty)
				{
					ITreeBase treeBase = this.Root().Cache.GetObject(m_IDReporting);
					if (treeBase is Reporting)
					{
						return (Reporting)treeBase;
					}
					else
					{
						Reportings aCollection = this.Root().Factory.CreateReportings(null,IsReadOnly);
				             aCollection.Init(WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper()+"'");
				            return aCollection[m_IDReporting];
					}
				}
				else
			    {
				 throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Reporting");
		    	}
		    }
				// Same guards as the ProjectAlias setter; only value.Identification() is kept,
				// never the Reporting instance itself.
				set
			{
			 if (this.Root().AllowSetterToRefreshMember)
						OnAccess();
				if (CanChange(true))
		    {
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDReporting = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
				    {
					 throw new DWCoreEmptyArgumentException("Reporting");
				    }
					SetChanged();
		    }
					}
		}
				 	}
	
	/// <summary>
	/// Typed collection of RegisterredApplication objects with lookup by GUID, position and name.
	/// It also adds new members, builds members from rows, and offers a read-only view of deleted
	/// members.
	/// </summary>
	public class RegisterredApplications : DataCollectionBase
	{
		protected internal RegisterredApplications(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// A missing key yields null. It throws MemberDoesNotExistOrIsNotAccessibleException only
		/// when the root's IndexerThrowsException is true.
		/// </summary>
		public RegisterredApplication this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o=m_diction[key];
			if (o == null && this.Root().IndexerThrowsException == true)
				throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				else
				    return (RegisterredApplication)o;
			}
		}
		/// <summary>
		/// Positional lookup. Without an order list it walks the enumerator in dictionary order;
		/// with one it maps the position to a GUID and then uses the GUID indexer.
		/// </summary>
		public RegisterredApplication this[int Index]
		{
			get
			{
				int i = (-1);
				RegisterredApplication curObj = null;
				// i starts at -1 and is incremented before the compare, so Index 0 returns the
				// first member. A negative or too-large Index ends the walk and falls through to
				// null.
				if (m_orderlist == null)
				{
					RegisterredApplications.RegisterredApplicationsEnumerator iter = GetEnumerator();
					while (iter.MoveNext())
					{
						i++;
						curObj = iter.Current;
						if (i == Index)
							return curObj;
					}
				}
				else
				{
					// Members present in m_diction but missing from the order list are appended
					// with key equal to the current count. Example: the list holds 0 and 1, the
					// dictionary holds three members, and Index is 2. The third member's ID goes
					// in under key 2 and is then returned.
					if (Index >= m_orderlist.Count)
					{
						foreach(System.Collections.DictionaryEntry de in m_diction) 
						{
							DataObjectBase dob = (DataObjectBase)de.Value;
							Guid g = dob.Identification();
							if(!m_orderlist.ContainsValue(g))
								m_orderlist.Add(m_orderlist.Count,dob.Identification());
						}
					}
					// Still out of range after the top-up, for example Index 5 with three members,
					// so the method returns null instead of throwing.
					if (Index < m_orderlist.Count)
					{
						Guid key = m_orderlist[Index];
						return this[key];
	            }
				}
				return null;
			}
		}
		/// <summary>
		/// CheckTimeStamp and OnAccess run before iteration starts. The typed wrapper unpacks the
		/// DictionaryEntry values of the base enumerator.
		/// </summary>
		public RegisterredApplications.RegisterredApplicationsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new RegisterredApplications.RegisterredApplicationsEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Builds a detached, read-only collection that shares this root and where clause, filled
		/// with the non-null entries of m_trashcan. It returns null rather than an empty collection
		/// when nothing is found.
		/// </summary>
		public RegisterredApplications RummageTrashcan()
		{
			CheckTimeStamp();  
			OnAccess();
			RegisterredApplications Coll = new RegisterredApplications(null, true);
			Coll.m_isTrash = true;
			Coll.Root(this.Root());
      Coll.m_WhereClause = m_WhereClause;
			foreach(DictionaryEntry de in m_trashcan)
			{
				RegisterredApplication ob = (RegisterredApplication)de.Value;
			if (ob != null)
					Coll.m_diction.Add(ob.Identification(), ob);
			}
			// When the in-memory trash is empty, the method loads from storage with Refresh(true)
			// and copies each result back into m_trashcan by ID, so the next call is served from
			// memory.
			if (Coll.Count == 0)
			{
				// A failed load is only logged. The caller then receives null, the same result as
				// an empty trash.
				try
				{
					Coll.Refresh(true);
					 foreach (DataObjectBase o in Coll)
						 m_trashcan[o.Identification()] = o;
				}
				catch (Exception err)
				{
					LOG.WriteError(err);
				}
			}
			if (Coll.Count > 0)
				return Coll;
			else
				return null;
		}
	    /// <summary>
	    /// Lookup by name, null-or-throw in the same way as the GUID indexer.
	    /// </summary>
	    public RegisterredApplication this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				RegisterredApplication o=Name(memberName);
			if (o == null && this.Root().IndexerThrowsException == true)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				 return o;
			}
		}
		public bool ContainsName(string name)
		{
			return Name(name)==null?false:true;
			}
		
	    /// <summary>
	    /// Linear, case-insensitive scan comparing ToUpper forms. It returns the first match in
	    /// enumeration order; a null name or a member with a null Name never matches.
	    /// </summary>
	    private RegisterredApplication Name(string membername)
		{
			if (membername == null)
				return null;
			RegisterredApplication curObj = null;
			RegisterredApplications.RegisterredApplicationsEnumerator iter = GetEnumerator();
		while (iter.MoveNext())
			{
				curObj = iter.Current;
			if (curObj != null && curObj.Name != null && curObj.Name.ToUpper().Equals(membername.ToUpper()))
					return curObj;
			}
			return null;
			}
		
	    public override string ObjectType()
		{
			return "RegisterredApplication";
		}
			internal override string IdentificationColumn()
		{
			return "ID";
		}
			internal override bool IsSsoMember()
		{
				return false ;
		}
			internal override bool MultipleParentType()
		{
				return true ;
		}
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		/// <summary>
		/// The ID column is parsed with new Guid(string), so a malformed value throws here. The
		/// factory supplies the instance for that ID.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			RegisterredApplication Object = this.Root().Factory.CreateRegisterredApplication(id,
					this,IsReadOnly);
			// Row data is applied only to an object that is not yet valid and not checked out, so
			// a checked-out object keeps its current values.
			if (Object != null && Object.IsValid == false && Object.IsCheckedout == false)
				Object.Refresh(dr);
			// Any failure while reading StampStatus, setting the status or running PostInitialize
			// is swallowed, and the object is returned anyway.
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					Object.InitStatus(status, false);
				Object.PostInitialize();
			}
			catch (Exception)
			{ }
			return Object;    
		}
		public RegisterredApplication Add()
		{
			return Add(Guid.NewGuid());
		}
		/// <summary>
		/// A new member is created with status Inserted and post-initialised before it joins the
		/// collection. A read-only collection throws instead of returning null.
		/// </summary>
		public RegisterredApplication Add(Guid id)
		{
			OnAccess();
			RegisterredApplication NewMember = null;
		if (!IsReadOnly)
			{
				RegisterredApplication NewObject = this.Root().Factory.CreateRegisterredApplication(
						id,this,IsReadOnly);
			if (NewObject != null)
				{
					NewObject.InitStatus(EObjectStatus.Inserted, true);
				NewObject.PostInitialize();
				base.AddMemberToCollection(NewObject);
				NewMember = NewObject;
	        }
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return NewMember;
		}
		/// <summary>
		/// Typed wrapper over the base dictionary enumerator; Current casts each
		/// DictionaryEntry.Value, so the order is the dictionary's, not m_orderlist's.
		/// </summary>
		public class RegisterredApplicationsEnumerator
			{
			IEnumerator baseEnumerator;
			public RegisterredApplicationsEnumerator(IEnumerator baseEnum)
				{
				baseEnumerator = baseEnum;
				}
			public bool MoveNext()
				{
				return baseEnumerator.MoveNext();
				}
			public RegisterredApplication Current
				{
				 get
				{
				 object o = baseEnumerator.Current;
					 return (RegisterredApplication)(((DictionaryEntry)o).Value);
				 }
				}
			public void Reset()
				{
				baseEnumerator.Reset();
				}
		 }
		            }
	
	/// <summary>
	/// Link object joining a ProjectRole and an AuthorizationObject through the IDRole and
	/// IDAuthorizationObject columns. Its persistence and navigation logic matches ReportingAlias.
	/// </summary>
	public class ProjectRoleAuthorizationObject : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectRoleAuthorizationObject";
		/// <summary>
		/// ObjectType() and ObjectName() report this string, which differs from CLASSNAME, so any
		/// code matching on type names must use "ModelRoleAuthorizationObject".
		/// </summary>
		internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		Guid m_ID;
		Guid m_IDRole;
		Guid m_IDAuthorizationObject;
		public static string Property_ID
		{
		get
		{
			return MEMBER_ID;
		}
		}
		public static string Property_IDRole
		{
		get
		{
			return MEMBER_IDROLE;
		}
		}
		public static string Property_IDAuthorizationObject
		{
		get
		{
			return MEMBER_IDAUTHORIZATIONOBJECT;
		}
		}
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDAUTHORIZATIONOBJECT };
		}
		protected internal ProjectRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		public override Guid Identification()
		{
			return m_ID;
		}
		internal override void Identification(Guid ID)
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
		public override string IdentificationName()
		{
			return string.Empty;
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
			if (ID == Guid.Empty)
				return;
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// The role foreign key is read from the IDRole column, though the public property is named
		/// ProjectRoleID.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
	    }
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
	    }
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
			internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if ((IsCheckedout) || (IsNew))
				{
					if (!Update(throwException))
						return false;
				}
			}
				return true;
		}
			 			public Guid ID
			{
			get
			{
					return m_ID;
			}
			}
			public ProjectRoleAuthorizationObjects Parent
		{
		get
		{
			OnAccess();
				return (ProjectRoleAuthorizationObjects)m_Parent;
		}
		}
		public ProjectRoleAuthorizationObjectHistories History
		{
		get
		{
				ProjectRoleAuthorizationObjectHistories Coll = this.Root().Factory.CreateProjectRoleAuthorizationObjectHistories(this.Root(), this);
				return Coll;
		}
		}
		/// <summary>
		/// Raw GUID of the role; the internal setter skips CanChange and SetChanged.
		/// </summary>
		public Guid ProjectRoleID
		{
		get
			{
				return m_IDRole;
			}
		    internal set
			{
				m_IDRole = value;
			}
		}
		/// <summary>
		/// Cache first. A cached entry of another type, or none, triggers a ProjectRoles load
		/// filtered on the upper-cased role ID. Guid.Empty throws EmptyMemberPropertyException.
		/// </summary>
		public ProjectRole ProjectRole
		{
			get
			{
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase treeBase = this.Root().Cache.GetObject(m_IDRole);
					if (treeBase is ProjectRole)
					{
						return (ProjectRole)treeBase;
					}
					else
					{
						ProjectRoles aCollection = this.Root().Factory.CreateProjectRoles(null,IsReadOnly);
				             aCollection.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper()+"'");
				            return aCollection[m_IDRole];
					}
				}
				else
			    {
				 throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectRole");
		    	}
		    }
				// Only the role's identification is stored, after the CanChange, null and
				// same-root checks; SetChanged follows only on success.
				set
			{
			 if (this.Root().AllowSetterToRefreshMember)
						OnAccess();
				if (CanChange(true))
		    {
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDRole = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
				    {
					 throw new DWCoreEmptyArgumentException("ProjectRole");
				    }
					SetChanged();
		    }
					}
		}
		public Guid AuthorizationObjectID
		{
		get
			{
				return m_IDAuthorizationObject;
			}
		    internal set
			{
				m_IDAuthorizationObject = value;
			}
		}
		/// <summary>
		/// Same resolution as ProjectRole, applied to the authorization-object foreign key and the
		/// AuthorizationObjects collection.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase treeBase = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (treeBase is AuthorizationObject)
					{
						return (AuthorizationObject)treeBase;
					}
					else
					{
						AuthorizationObjects aCollection = this.Root().Factory.CreateAuthorizationObjects(null,IsReadOnly);
				             aCollection.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper()+"'");
				            return aCollection[m_IDAuthorizationObject];
					}
				}
				else
			    {
				 throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
		    	}
		    }
				// Rejects null and objects from another root with exceptions; on success it marks
				// this object changed.
				set
			{
			 if (this.Root().AllowSetterToRefreshMember)
						OnAccess();
				if (CanChange(true))
		    {
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDAuthorizationObject = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
				    {
					 throw new DWCoreEmptyArgumentException("AuthorizationObject");
				    }
					SetChanged();
		    }
					}
		}
				 	}
	
	/// <summary>
	/// Typed collection of ProjectDataSourceSetting objects. Lookup, enumeration, trash handling
	/// and row creation work as in RegisterredApplications; Add differs.
	/// </summary>
	public class ProjectDataSourceSettings : DataCollectionBase
	{
		protected internal ProjectDataSourceSettings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		public ProjectDataSourceSetting this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o=m_diction[key];
			if (o == null && this.Root().IndexerThrowsException == true)
				throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				else
				    return (ProjectDataSourceSetting)o;
			}
		}
		/// <summary>
		/// Positional lookup: enumeration order without an order list, otherwise the order list
		/// topped up from m_diction and resolved through the GUID indexer.
		/// </summary>
		public ProjectDataSourceSetting this[int Index]
		{
			get
			{
				int i = (-1);
				ProjectDataSourceSetting curObj = null;
				if (m_orderlist == null)
				{
					ProjectDataSourceSettings.ProjectDataSourceSettingsEnumerator iter = GetEnumerator();
					while (iter.MoveNext())
					{
						i++;
						curObj = iter.Current;
						if (i == Index)
							return curObj;
					}
				}
				else
				{
					if (Index >= m_orderlist.Count)
					{
						foreach(System.Collections.DictionaryEntry de in m_diction) 
						{
							DataObjectBase dob = (DataObjectBase)de.Value;
							Guid g = dob.Identification();
							if(!m_orderlist.ContainsValue(g))
								m_orderlist.Add(m_orderlist.Count,dob.Identification());
						}
					}
					if (Index < m_orderlist.Count)
					{
						Guid key = m_orderlist[Index];
						return this[key];
	            }
				}
				return null;
			}
		}
		public ProjectDataSourceSettings.ProjectDataSourceSettingsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ProjectDataSourceSettings.ProjectDataSourceSettingsEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns a detached read-only collection of deleted settings, loading from storage once
		/// when m_trashcan is empty; it returns null when none exist or the load fails.
		/// </summary>
		public ProjectDataSourceSettings RummageTrashcan()
		{
			CheckTimeStamp();  
			OnAccess();
			ProjectDataSourceSettings Coll = new ProjectDataSourceSettings(null, true);
			Coll.m_isTrash = true;
			Coll.Root(this.Root());
      Coll.m_WhereClause = m_WhereClause;
			foreach(DictionaryEntry de in m_trashcan)
			{
				ProjectDataSourceSetting ob = (ProjectDataSourceSetting)de.Value;
			if (ob != null)
					Coll.m_diction.Add(ob.Identification(), ob);
			}
			if (Coll.Count == 0)
			{
				try
				{
					Coll.Refresh(true);
					 foreach (DataObjectBase o in Coll)
						 m_trashcan[o.Identification()] = o;
				}
				catch (Exception err)
				{
					LOG.WriteError(err);
				}
			}
			if (Coll.Count > 0)
				return Coll;
			else
				return null;
		}
		
	    public override string ObjectType()
		{
			return "ProjectDataSourceSetting";
		}
			internal override string IdentificationColumn()
		{
			return "ID";
		}
			internal override bool IsSsoMember()
		{
				return false ;
		}
			internal override bool MultipleParentType()
		{
				return true ;
		}
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		/// <summary>
		/// The row's ID is parsed strictly. The object is filled from the row unless it is already
		/// valid or checked out, and status errors are ignored.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ProjectDataSourceSetting Object = this.Root().Factory.CreateProjectDataSourceSetting(id,
					this,IsReadOnly);
			if (Object != null && Object.IsValid == false && Object.IsCheckedout == false)
				Object.Refresh(dr);
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					Object.InitStatus(status, false);
				Object.PostInitialize();
			}
			catch (Exception)
			{ }
			return Object;    
		}
		public ProjectDataSourceSetting Add()
		{
			return Add(Guid.NewGuid());
		}
		/// <summary>
		/// Besides the usual Inserted status, the new setting is tied to this collection's parent
		/// when that parent is a ProjectDataSource.
		/// </summary>
		public ProjectDataSourceSetting Add(Guid id)
		{
			OnAccess();
			ProjectDataSourceSetting NewMember = null;
		if (!IsReadOnly)
			{
				ProjectDataSourceSetting NewObject = this.Root().Factory.CreateProjectDataSourceSetting(
						id,this,IsReadOnly);
			if (NewObject != null)
				{
					NewObject.InitStatus(EObjectStatus.Inserted, true);
						// The link is set before PostInitialize and before insertion, so both run
						// on an object that already has its data source; other parent types leave
						// it unset.
						if (m_Parent is AlnoLix.Tree.ProjectDataSource)
							NewObject.ProjectDataSource = (AlnoLix.Tree.ProjectDataSource)m_Parent;
				NewObject.PostInitialize();
				base.AddMemberToCollection(NewObject);
				NewMember = NewObject;
	        }
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return NewMember;
		}
		public class ProjectDataSourceSettingsEnumerator
			{
			IEnumerator baseEnumerator;
			public ProjectDataSourceSettingsEnumerator(IEnumerator baseEnum)
				{
				baseEnumerator = baseEnum;
				}
			public bool MoveNext()
				{
				return baseEnumerator.MoveNext();
				}
			public ProjectDataSourceSetting Current
				{
				 get
				{
				 object o = baseEnumerator.Current;
					 return (ProjectDataSourceSetting)(((DictionaryEntry)o).Value);
				 }
				}
			public void Reset()
				{
				baseEnumerator.Reset();
				}
		 }
		            }
	
	/// <summary>
	/// Typed collection of ModelUserSetting objects owned by a model. New members get their owner
	/// ID from the collection's parent.
	/// </summary>
	public class ModelUserSettings : DataCollectionBase
	{
		protected internal ModelUserSettings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		public ModelUserSetting this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o=m_diction[key];
			if (o == null && this.Root().IndexerThrowsException == true)
				throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				else
				    return (ModelUserSetting)o;
			}
		}
		public ModelUserSetting this[int Index]
		{
			get
			{
				int i = (-1);
				ModelUserSetting curObj = null;
				if (m_orderlist == null)
				{
					ModelUserSettings.ModelUserSettingsEnumerator iter = GetEnumerator();
					while (iter.MoveNext())
					{
						i++;
						curObj = iter.Current;
						if (i == Index)
							return curObj;
					}
				}
				else
				{
					if (Index >= m_orderlist.Count)
					{
						foreach(System.Collections.DictionaryEntry de in m_diction) 
						{
							DataObjectBase dob = (DataObjectBase)de.Value;
							Guid g = dob.Identification();
							if(!m_orderlist.ContainsValue(g))
								m_orderlist.Add(m_orderlist.Count,dob.Identification());
						}
					}
					if (Index < m_orderlist.Count)
					{
						Guid key = m_orderlist[Index];
						return this[key];
	            }
				}
				return null;
			}
		}
		public ModelUserSettings.ModelUserSettingsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelUserSettings.ModelUserSettingsEnumerator(base.GetEnumerator());
		}
		public ModelUserSettings RummageTrashcan()
		{
			CheckTimeStamp();  
			OnAccess();
			ModelUserSettings Coll = new ModelUserSettings(null, true);
			Coll.m_isTrash = true;
			Coll.Root(this.Root());
      Coll.m_WhereClause = m_WhereClause;
			foreach(DictionaryEntry de in m_trashcan)
			{
				ModelUserSetting ob = (ModelUserSetting)de.Value;
			if (ob != null)
					Coll.m_diction.Add(ob.Identification(), ob);
			}
			if (Coll.Count == 0)
			{
				try
				{
					Coll.Refresh(true);
					 foreach (DataObjectBase o in Coll)
						 m_trashcan[o.Identification()] = o;
				}
				catch (Exception err)
				{
					LOG.WriteError(err);
				}
			}
			if (Coll.Count > 0)
				return Coll;
			else
				return null;
		}
		
	    /// <summary>
	    /// Reports "ProjectOrModelUserSetting", not the collection's element type name; exception
	    /// messages from the indexers use this string.
	    /// </summary>
	    public override string ObjectType()
		{
			return "ProjectOrModelUserSetting";
		}
			internal override string IdentificationColumn()
		{
			return "ID";
		}
			internal override bool IsSsoMember()
		{
				return false ;
		}
			internal override bool MultipleParentType()
		{
				return true ;
		}
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		/// <summary>
		/// A direct cast, so it throws InvalidCastException if the collection's parent is not a
		/// Model.
		/// </summary>
		internal Model Parent
		{
		get
		{
			return (Model)m_Parent;
		}
		}
		/// <summary>
		/// Same row handling as the other collections: strict GUID parse, a conditional refresh,
		/// and swallowed status errors.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ModelUserSetting Object = this.Root().Factory.CreateModelUserSetting(id,
					this,IsReadOnly);
			if (Object != null && Object.IsValid == false && Object.IsCheckedout == false)
				Object.Refresh(dr);
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					Object.InitStatus(status, false);
				Object.PostInitialize();
			}
			catch (Exception)
			{ }
			return Object;    
		}
		public ModelUserSetting Add()
		{
			return Add(Guid.NewGuid());
		}
		/// <summary>
		/// The new setting gets IDProjectOrModel from the parent's Identification() before
		/// PostInitialize and insertion; a read-only collection throws
		/// CollectionIsReadOnlyException.
		/// </summary>
		public ModelUserSetting Add(Guid id)
		{
			OnAccess();
			ModelUserSetting NewMember = null;
		if (!IsReadOnly)
			{
				ModelUserSetting NewObject = this.Root().Factory.CreateModelUserSetting(id,
						this,IsReadOnly);
			if (NewObject != null)
				{
					NewObject.InitStatus(EObjectStatus.Inserted, true);
				NewObject.IDProjectOrModel = m_Parent.Identification();
				NewObject.PostInitialize();
				base.AddMemberToCollection(NewObject);
				NewMember = NewObject;
	        }
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return NewMember;
		}
		/// <summary>
		/// Unwraps DictionaryEntry values from the base enumerator into ModelUserSetting; Reset is
		/// forwarded unchanged.
		/// </summary>
		public class ModelUserSettingsEnumerator
			{
			IEnumerator baseEnumerator;
			public ModelUserSettingsEnumerator(IEnumerator baseEnum)
				{
				baseEnumerator = baseEnum;
				}
			public bool MoveNext()
				{
				return baseEnumerator.MoveNext();
				}
			public ModelUserSetting Current
				{
				 get
				{
				 object o = baseEnumerator.Current;
					 return (ModelUserSetting)(((DictionaryEntry)o).Value);
				 }
				}
			public void Reset()
				{
				baseEnumerator.Reset();
				}
		 }
		            }
	}
