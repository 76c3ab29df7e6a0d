using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using System.Data.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class holds the object collection for ProjectOrModelRolePermission objects.
	/// This collection, containing ProjectOrModelRolePermission objects should be retrieved by calling the associated Root class method.
	/// You should never instantiate this class directly, always use the Factory property of the Root class to do this.
	/// </summary>
	public class ReportingRolePermissions : DataCollectionBase
	{
    protected internal ReportingRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingRolePermission"/> at the specified key.
    /// </summary>
    /// <value></value>
    public ReportingRolePermission this[Guid key]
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
					return (ReportingRolePermission)diction_obj;
				}
			}
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingRolePermission"/> at the specified index.
    /// </summary>
    /// <value></value>
    public ReportingRolePermission this[int Index]
		{
			get
			{
				// Starts at -1 so the first MoveNext makes it 0. Out-of-range Index values return
				// null.
				int index = -1;
				ReportingRolePermission return_value = null;

				if (m_orderlist == null)
				{
					ReportingRolePermissions.ReportingRolePermissionsEnumerator thisEnum = GetEnumerator();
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
						// Unlisted members are appended under the next free position, keeping
						// positions 0..Count-1 gapless.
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
						return this[id];
					}
				}

				return null;
			}
		}

    /// <summary>
    /// Gets an enumerator that can iterate through the <see cref="AlnoLix.Tree.ReportingRolePermissions"/>.
    /// </summary>
    /// <returns>An <see cref="AlnoLix.Tree.ReportingRolePermissions.ReportingRolePermissionsEnumerator"/> for the <see cref="AlnoLix.Tree.ReportingRolePermissions"/>.</returns>
		public ReportingRolePermissions.ReportingRolePermissionsEnumerator GetEnumerator()
		{
            CheckTimeStamp();
			OnAccess();

			return new ReportingRolePermissions.ReportingRolePermissionsEnumerator(base.GetEnumerator());
		}

    /// <summary>
    /// Searches the trashcan for previously deleted objects and returns a
    /// collection of such objects.
    /// </summary>
    /// <returns></returns>
		public ReportingRolePermissions RummageTrashcan()
		{
            CheckTimeStamp();
			OnAccess();

			// Parentless read-only view sharing this root and where clause.
			ReportingRolePermissions trash = new ReportingRolePermissions(null, true);

			trash.m_isTrash = true;
			trash.Root(this.Root());
			trash.m_WhereClause = this.m_WhereClause;

			//copy deleted objects currently in trashcan collection (like dataobjectbase prop. lazy load)
			foreach (System.Collections.DictionaryEntry Entry in m_trashcan)
			{
				ReportingRolePermission buff = (ReportingRolePermission)Entry.Value;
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
						// Caches loaded rows, so later calls skip the query.
						m_trashcan[dObjBase.Identification()] = dObjBase;
					}
				}
				catch (Exception exc)
				{
					// Errors are logged and swallowed, and the caller gets null.
					AlnoLix.Tools.Log.LOG.WriteError(exc);
					//do nothing, empty collection of deleted objects will be returned
				}
			}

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
      // The type name is ProjectOrModelRolePermission, not the class name. It appears in this
      // collection's exceptions.
      return "ProjectOrModelRolePermission";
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
			// Checkout is enabled for these members.
			return true;
		}
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
      // The id column must parse as a Guid, or FormatException leaves this method.
      Guid id = new Guid(dr[IdentificationColumn()].ToString());

      ReportingRolePermission newMember = this.Root().Factory.CreateReportingRolePermission(id, this, IsReadOnly);
			// Only a member that is neither valid nor checked out takes the row's values.
			if ( (newMember != null) && !newMember.IsValid && !newMember.IsCheckedout)
			{
				newMember.Refresh(dr);
			}

			try
			{
				// A missing, null or non-integer StampStatus throws inside the try. The exception
				// is swallowed, and InitStatus and PostInitialize are skipped.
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
    /// Creates a new ProjectOrModelRolePermission object and appends it to this collection.
    /// </summary>
    /// <returns></returns>
		public ReportingRolePermission Add()
		{
			return Add(System.Guid.NewGuid());
		}

    /// <summary>
    /// Creates a new ProjectOrModelRolePermission object and appends it to this collection.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ReportingRolePermission Add(Guid id)
		{
			OnAccess();

			ReportingRolePermission return_value = null;

			// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
			// returns null and adds nothing.
			if (!this.IsReadOnly)
			{
        ReportingRolePermission newMember = this.Root().Factory.CreateReportingRolePermission(id, this, IsReadOnly);
				if (newMember != null)
				{
					newMember.InitStatus(EObjectStatus.Inserted, true);
          // Under a ReportingRole parent, the new permission is linked to it after being marked
          // NEW and before PostInitialize.
          if (this.m_Parent is ReportingRole)
					{
            newMember.ReportingRole = (ReportingRole)this.m_Parent;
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
		/// Summary description for ProjectOrModelRolePermissionsEnumerator.
		/// </summary>
		public class ReportingRolePermissionsEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public ReportingRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingRolePermission Current
			{
				get
				{
					object entry = baseEnumerator.Current;
					// Base items must be DictionaryEntry values holding a ReportingRolePermission.
					return (ReportingRolePermission)((System.Collections.DictionaryEntry)entry).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
	}
}
