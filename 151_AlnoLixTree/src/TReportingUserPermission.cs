using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using System.Data.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class holds the object collection for ProjectOrModelUserPermission objects.
	/// This collection, containing ProjectOrModelUserPermission objects should be retrieved by calling the associated Root class method.
	/// You should never instantiate this class directly, always use the Factory property of the Root class to do this.
	/// </summary>
	public class ReportingUserPermissions : DataCollectionBase
	{
    protected internal ReportingUserPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingUserPermission"/> at the specified key.
    /// </summary>
    /// <value></value>
    public ReportingUserPermission this[Guid key]
		{
			get
			{
                CheckTimeStamp();
				OnAccess();

				// A missing key gives null. It throws only when the root's IndexerThrowsException
				// is set.
				object diction_obj = m_diction[key];
				if ( (diction_obj == null) && (this.Root().IndexerThrowsException) )//if not exist exception
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				else
				{
					return (ReportingUserPermission)diction_obj;
				}
			}
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingUserPermission"/> at the specified index.
    /// </summary>
    /// <value></value>
    public ReportingUserPermission this[int Index]
		{
			get
			{
				// Starts at -1 so the first MoveNext makes it 0. Out-of-range Index values return
				// null when there is no order list.
				int index = -1;
				ReportingUserPermission return_value = null;

				if (m_orderlist == null)
				{
					ReportingUserPermissions.ReportingUserPermissionsEnumerator thisEnum = GetEnumerator();
					while (thisEnum.MoveNext())
					{
						index += 1;
						return_value = thisEnum.Current;
						if (index == Index) 
						{
							return return_value;
						}
					}
				}
				else
				{					
					//check if ordered list need to be Updated
					if (Index >= m_orderlist.Count)
					{						
						// Unlisted members are appended under the next free position. Example:
						// with positions 0 to 4 taken and one new member, it gets 5.
						foreach (System.Collections.DictionaryEntry Entry in m_diction)
						{
							DataObjectBase buff = (DataObjectBase)Entry.Value;
							Guid ID = buff.Identification();
							if (!m_orderlist.ContainsValue(ID))
							{
								m_orderlist.Add(m_orderlist.Count, buff.Identification());
							}
						}
					}
				
					if (Index < m_orderlist.Count)
					{
						Guid id = m_orderlist[Index];
						// Goes through the Guid indexer, so a stale id gives null or throws under
						// IndexerThrowsException.
						return this[id];
					}
				}

				return null;
			}
		}

    /// <summary>
    /// Gets an enumerator that can iterate through the <see cref="AlnoLix.Tree.ReportingUserPermissions"/>.
    /// </summary>
    /// <returns>An <see cref="AlnoLix.Tree.ReportingUserPermissions.ReportingUserPermissionsEnumerator"/> for the <see cref="AlnoLix.Tree.ReportingUserPermissions"/>.</returns>
		public ReportingUserPermissions.ReportingUserPermissionsEnumerator GetEnumerator()
		{
            CheckTimeStamp();
			OnAccess();

			return new ReportingUserPermissions.ReportingUserPermissionsEnumerator(base.GetEnumerator());
		}

    /// <summary>
    /// Searches the trashcan for previously deleted objects and returns a
    /// collection of such objects.
    /// </summary>
    /// <returns></returns>
		public ReportingUserPermissions RummageTrashcan()
		{
            CheckTimeStamp();
			OnAccess();

			// The trash view has no parent and is read-only. It takes over this root and where
			// clause before any reload.
			ReportingUserPermissions trash = new ReportingUserPermissions(null, true);

			trash.m_isTrash = true;
			trash.Root(this.Root());
			trash.m_WhereClause = this.m_WhereClause;

			//copy deleted objects currently in trashcan collection (like dataobjectbase prop. lazy load)
			foreach (System.Collections.DictionaryEntry Entry in m_trashcan)
			{
				ReportingUserPermission buff = (ReportingUserPermission)Entry.Value;
				if (buff != null)
				{
					trash.m_diction.Add(buff.Identification(), buff); 
				}
			}

			if (trash.Count == 0)	//no deleted objects in trashcan collection => try pull them from source
			{
				try
				{
					trash.Refresh(true);//cos ref vars: where clause,sort
					
					foreach(DataObjectBase dObjBase in trash)
					{
						// Caches loaded rows in m_trashcan, so later calls skip the query.
						m_trashcan[dObjBase.Identification()] = dObjBase;
					}
				}
				catch (Exception exc)
				{
					// Failures are logged and swallowed, and the caller receives null.
					AlnoLix.Tools.Log.LOG.WriteError(exc);
					//do nothing, empty collection of deleted objects will be returned
				}
			}

			// Nothing found means null, not an empty collection.
			if (trash.Count == 0)
			{
				return null;
			}

			return trash;
		}

    /// <summary>
    /// Object collection type - use this string when referencing this collection object type.
    /// </summary>
    /// <returns></returns>
		public override string ObjectType()
		{
      // The type name is ProjectOrModelUserPermission, not the class name. It equals
      // ReportingUserPermission.OBJECT_TYPE and appears in this collection's exceptions.
      return "ProjectOrModelUserPermission";
		}

    /// <summary>
    /// Identification column name - used when iterating the data rows returned in queries.
    /// </summary>
    /// <returns></returns>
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
			// Checkout is enabled for these members, unlike the setting-level and report-type
			// collections.
			return true;
		}
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
      // The id column must parse as a Guid, or FormatException leaves this method.
      Guid id = new Guid(dr[IdentificationColumn()].ToString());

      ReportingUserPermission newMember = this.Root().Factory.CreateReportingUserPermission(id, this, IsReadOnly);
			// A member the factory returns already valid or checked out keeps its state. The row
			// is applied only to a fresh instance.
			if ( (newMember != null) && !newMember.IsValid && !newMember.IsCheckedout)
			{
				newMember.Refresh(dr);
			}

			try
			{
				// Status comes from the StampStatus column. If that column is missing, null or not
				// an integer, the exception is swallowed and both InitStatus and PostInitialize
				// are skipped for this member.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);			
				newMember.InitStatus(status, false);
				newMember.PostInitialize();
			}
			catch (Exception)
			{
			}

			return newMember;
		}

    /// <summary>
    /// Creates a new ProjectOrModelUserPermission object and appends it to this collection.
    /// </summary>
    /// <returns></returns>
		public ReportingUserPermission Add()
		{
			return Add(System.Guid.NewGuid());
		}

    /// <summary>
    /// Creates a new ProjectOrModelUserPermission object and appends it to this collection.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ReportingUserPermission Add(Guid id)
		{
			OnAccess();

			ReportingUserPermission return_value = null;

			// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
			// returns null and adds nothing.
			if (!this.IsReadOnly)
			{
        ReportingUserPermission newMember = this.Root().Factory.CreateReportingUserPermission(id, this, IsReadOnly);
				if (newMember != null)
				{
					newMember.InitStatus(EObjectStatus.Inserted, true);
          // Under a Reporting parent, the new permission is linked to it after being marked NEW
          // and before PostInitialize. The Reporting setter demands the same root and flags the
          // change.
          if (this.m_Parent is Reporting)
					{
            newMember.Reporting = (Reporting)this.m_Parent;
					}
					newMember.PostInitialize();
					//add object to collection make it a member of the collection
					this.AddMemberToCollection(newMember);

					return_value = newMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return return_value;
		}

		/// <summary>
		/// Summary description for ProjectOrModelUserPermissionsEnumerator.
		/// </summary>
		public class ReportingUserPermissionsEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public ReportingUserPermissionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingUserPermission Current
			{
				get
				{
					object entry = baseEnumerator.Current;
					// Items from the base enumerator must be DictionaryEntry values holding a
					// ReportingUserPermission.
					return (ReportingUserPermission)((System.Collections.DictionaryEntry)entry).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
	}
	/// <summary>
	/// One permission row linking a permission, an authorization object and a reporting by id. Its
	/// stored object type is ProjectOrModelUserPermission.
	/// </summary>
	public class ReportingUserPermission : DataObjectBase	// ProjectOrModel
	{
		/// <summary>
		/// Object class name - should only be called to check the class type 
		/// </summary>
    internal const string CLASSNAME = "ReportingUserPermission";

		/// <summary>
		/// Object type - use this string when referencing this class object type.
		/// It is recommended that this member be hidden in the C# client
		/// This value represents the &apos;Object_Type&apos; member in the OBJ table
		/// </summary>
    internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";

		/// <summary>
		/// Object group type - use this string when referencing the object group for this object.
		/// </summary>
    internal const bool OBJECTGROUP_SSO = false;


    #region Class definition
		/// <summary>
    /// Identification private member - Gets the property ID value.
		/// </summary>
		internal const string MEMBER_ID = "ID";

		/// <summary>
    /// IDPermission private member - Gets the property IDPermission value.
		/// </summary>
		internal const string MEMBER_IDPERMISSION = "IDPermission";

		/// <summary>
    /// IDAuthorizationObject private member - Gets the property IDAuthorizationObject value.
		/// </summary>
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

		/// <summary>
    /// IDProjectOrModel private member - Gets the property IDProjectOrModel value.
		/// </summary>
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";

    private Guid      m_ID;
    private Guid      m_IDPermission;
    private Guid      m_IDAuthorizationObject;
    private Guid      m_IDProjectOrModel;

    public static string Property_ID
    {
      get { return ReportingUserPermission.MEMBER_ID; }
    }
    public static string Property_IDPermission
    {
      get { return ReportingUserPermission.MEMBER_IDPERMISSION; }
    }
    public static string Property_IDAuthorizationObject
    {
      get { return ReportingUserPermission.MEMBER_IDAUTHORIZATIONOBJECT; }
    }
    public static string Property_IDProjectOrModel
    {
      get { return ReportingUserPermission.MEMBER_IDPROJECTORMODEL; }
    }

		/// <summary>
		/// Lists the four persisted columns. A new column needs a MEMBER_ constant here, in
		/// RefreshMember, in UpdateMember and in Clear.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection strl = new StringCollection();
			strl.Add(ReportingUserPermission.MEMBER_ID);
			strl.Add(ReportingUserPermission.MEMBER_IDPERMISSION);
			strl.Add(ReportingUserPermission.MEMBER_IDAUTHORIZATIONOBJECT);
			strl.Add(ReportingUserPermission.MEMBER_IDPROJECTORMODEL);

			return strl;
		}
		#endregion

		protected internal ReportingUserPermission(DataCollectionBase Parent, bool ReadOnly) 
      : base (Parent, ReadOnly)
		{
		}

    #region Object Identification methods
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
      return ReportingUserPermission.OBJECTGROUP_SSO;
    }
    internal override bool MultipleParentType()
    {
      return true;
    }
		/// <summary>
		/// This type has no display name, and MakeNameUnique returns false for it.
		/// </summary>
		public override string IdentificationName()
		{
			return String.Empty;
		}
		public override string ObjectType()
		{
            return ReportingUserPermission.OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion

		protected override void RefreshCollections()
		{
      if (ID != System.Guid.Empty)
      {

      }
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}

		#region Inherited methods
		/// <summary>
		/// Clears the object back to a comparable state of NEW.
		/// </summary>
		protected internal override void Clear()
		{
			// base.Clear runs first. This method leaves m_ID alone, so the object keeps its id
			// while the three link ids return to Guid.Empty.
			base.Clear();
      m_IDPermission = System.Guid.Empty;
      m_IDAuthorizationObject = System.Guid.Empty;
      m_IDProjectOrModel = System.Guid.Empty;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
      // The row must carry every column from DataMembers, or the DataRow indexer throws
      // ArgumentException. m_ID is overwritten from the row as well.
      m_ID = Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString()); 
      m_IDPermission = Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
      m_IDAuthorizationObject = Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
      m_IDProjectOrModel = Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
      // DataColumnCollection.IndexOf returns -1 for an absent column, and writing arr[-1] throws
      // IndexOutOfRangeException, so the table must contain all four columns.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
      arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
			}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      //local collections
      if (IsValid)
      {
	      // Only a valid object that is new or checked out is written. Any other state reports
	      // success without saving, and no child collections are written.
	      if (IsCheckedout || IsNew)
	      {
		      // A failed Update is passed back as false.
		      if (!this.Update(throwException))
		      {
			      return false;
		      }
	      }
      }

      return true;
    }
		#endregion

    /// <summary>
    /// Gets the property ID value.
    /// </summary>
    /// <value></value>
    public Guid ID
    {
      get
      {
        return m_ID;
      }//get
    }

		/// <summary>
		/// Returns the parent collection of objects for this object.
		/// </summary>
    public new ReportingUserPermissions Parent
		{
			get
			{
				OnAccess();
        // The cast assumes the parent is a ReportingUserPermissions. Any other collection type
        // throws InvalidCastException.
        return (ReportingUserPermissions)this.m_Parent;
			}
		}

		/// <summary>
		/// Returns the history collection of objects for this object.
		/// </summary>
    public ReportingUserPermissionHistories History
		{
			get
			{
        // Each get builds a new history collection through the factory. Nothing is cached here.
        ReportingUserPermissionHistories histories = this.Root().Factory.CreateReportingUserPermissionHistories(this.Root(), this);
				return histories;
			}
		}

    /// <summary>
    /// Gets the property PermissionID value.
    /// </summary>
    public Guid PermissionID
		{
			get
			{
				return m_IDPermission;
			}
			// Writes the id directly, bypassing CanChange, the root check and SetChanged that the
			// Permission setter applies.
			internal set
			{
        m_IDPermission = value;
      }//set
		} //IDPermission

    /// <summary>
    /// Gets the property IDPermission value.
    /// </summary>
    public Permission Permission
    {
      get
      {
        // Guid.Empty means unset, and reading it throws EmptyMemberPropertyException.
        if (m_IDPermission != System.Guid.Empty)
        {
          // The root cache is tried first. On a miss, a collection filtered to this single id is
          // loaded.
          ITreeBase objBase = this.Root().Cache.GetObject(m_IDPermission);
          if (objBase is Permission)
          {
            return (Permission)objBase;
          }
          else
          {
            Permissions col = this.Root().Factory.CreatePermissions(null, IsReadOnly);
            // The id is quoted in upper-case hyphenated form, e.g.
            // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'.
            col.Init(WC_PREFIX  + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
            // A row that is not found gives null or throws, following the root's
            // IndexerThrowsException.
            return col[m_IDPermission];
          }
        }
        else
        {
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
        }
      }//get
      set
      {
				// Setters call OnAccess only when the root allows it.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// When CanChange returns false, the id is left as is and no change is flagged.
				if (CanChange(true))
				{
				  if (value != null)
				  {
					  // The new target must belong to this root. Otherwise
					  // InconsistentMemberPropertyException reports both CosID values.
					  if (this.Root() == value.Root())
					  {
						  m_IDPermission = value.Identification();
					  }//rootid																																		
					  else
					  {
						  throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					  }

				  }//val!=null
				  else
				  {
					  throw new DWCoreEmptyArgumentException("Permission");
				  }
				  // Reached only after the id was assigned, because null and foreign-root values
				  // throw first.
				  SetChanged();
				}//canchange
      }//set
    } //IDPermission

    /// <summary>
    /// Gets the property AuthorizationObjectID value.
    /// </summary>
    public Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
			}
			// Direct write with no change tracking or root check, unlike the AuthorizationObject
			// setter.
			internal set
			{
        m_IDAuthorizationObject = value;
      }//set
		} //IDAuthorizationObject

    /// <summary>
    /// Gets the property IDAuthorizationObject value.
    /// </summary>
    public AuthorizationObject AuthorizationObject
    {
      get
      {
        // Empty id throws. Otherwise the cache is tried before a one-row load by upper-case id.
        if (m_IDAuthorizationObject != System.Guid.Empty)
        {
          ITreeBase objBase = this.Root().Cache.GetObject(m_IDAuthorizationObject);
          if (objBase is AuthorizationObject)
          {
            return (AuthorizationObject)objBase;
          }
          else
          {
            AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
            col.Init(WC_PREFIX  + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
            return col[m_IDAuthorizationObject];
          }
        }
        else
        {
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
        }
      }//get
      set
      {
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
				  if (value != null)
				  {
					  if (this.Root() == value.Root())
					  {
						  m_IDAuthorizationObject = value.Identification();
					  }//rootid																																		
					  else
					  {
						  throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					  }

				  }//val!=null
				  else
				  {
					  throw new DWCoreEmptyArgumentException("AuthorizationObject");
				  }
				  SetChanged();
				}//canchange
      }//set
    } //IDAuthorizationObject

    /// <summary>
    /// Gets the property ReportingID value.
    /// </summary>
    public Guid ReportingID
		{
			get
			{
				// ReportingID is backed by the IDProjectOrModel column.
				return m_IDProjectOrModel;
			}
			internal set
			{
        m_IDProjectOrModel = value;
      }//set
		} //IDProjectOrModel

    /// <summary>
    /// Gets the property IDProjectOrModel value.
    /// </summary>
    public Reporting Reporting
    {
      get
      {
        // Empty id throws. Otherwise the cache is tried before loading the Reporting by upper-case
        // id.
        if (m_IDProjectOrModel != System.Guid.Empty)
        {
          ITreeBase objBase = this.Root().Cache.GetObject(m_IDProjectOrModel);
          if (objBase is Reporting)
          {
            return (Reporting)objBase;
          }
          else
          {
            Reportings col = this.Root().Factory.CreateReportings(null, IsReadOnly);
            col.Init(WC_PREFIX  + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
            return col[m_IDProjectOrModel];
          }
        }
        else
        {
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Reporting");
        }
      }//get
      set
      {
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
				  if (value != null)
				  {
					  if (this.Root() == value.Root())
					  {
						  // Same root rule and change flagging as the Permission setter.
						  m_IDProjectOrModel = value.Identification();
					  }//rootid																																		
					  else
					  {
						  throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					  }

				  }//val!=null
				  else
				  {
					  throw new DWCoreEmptyArgumentException("Reporting");
				  }
				  SetChanged();
				}//canchange
      }//set
    } //IDProjectOrModel
  }
}
