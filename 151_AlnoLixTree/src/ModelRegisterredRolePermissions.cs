/*
 * Holds a typed collection of ModelRegisterredRolePermission objects keyed by Guid, built on the
 * dictionary, order list and trashcan it inherits from DataCollectionBase. Lookups by key or
 * position first call CheckTimeStamp and OnAccess, through the enumerator or the Guid indexer.
 * Members arrive from data rows through CreateMember, which asks the root's Factory for an
 * instance and sets its status from the StampStatus column. Add instead creates an Inserted
 * member, tied to a ModelRolePermission parent when there is one. RummageTrashcan gathers removed
 * members into a separate read-only collection.
 */
using System;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// ModelRegisterredRolePermissions is a collection of RegisterredModelRolePermission ...
	/// </summary>		
	public class ModelRegisterredRolePermissions : DataCollectionBase
	{
		#region Constructor(s), Desctructors and initializer(s)
		protected internal ModelRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}
		
		#endregion
		#region Members

		/// <summary>
		/// A missing key returns null, unless the root's IndexerThrowsException is set, in which
		/// case it throws.
		/// </summary>
		public ModelRegisterredRolePermission this[Guid key]
		{
			get
			{
				this.CheckTimeStamp();
				this.OnAccess();
				object obj = m_diction[key];
				if (obj == null && this.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ModelRegisterredRolePermission)obj;
			}
		}

		/// <summary>
		/// Without an order list, walks the enumerator and returns the Index-th item it yields; for
		/// example, Index 2 returns the third item. A negative or too-large Index falls through to
		/// null.
		/// </summary>
		public ModelRegisterredRolePermission this[int Index]
		{
			get
			{
				int i = -1;
				ModelRegisterredRolePermission loObj = null;
				if (m_orderlist == null)
				{
					ModelRegisterredRolePermissionsEnumerator lenumDefinitions = this.GetEnumerator();
					while (lenumDefinitions.MoveNext())
					{
						i++;
						loObj = lenumDefinitions.Current;
						if (i == Index)
						{
							return loObj;
						}
					}
				}
				else
				{
					// When Index lies past the order list, dictionary members not yet listed are
					// appended under the next integer position, so the list catches up before the
					// lookup.
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry entry in m_diction)
						{
							DataObjectBase obj = (DataObjectBase)entry.Value;
							Guid ID = obj.Identification();
							if (!(m_orderlist.ContainsValue(ID)))
							{
								m_orderlist.Add(m_orderlist.Count, obj.Identification());
							}
						}
					}
					if (Index < m_orderlist.Count)
					{
						Guid key = m_orderlist[Index];
						// Goes through the Guid indexer, so its timestamp check and possible
						// exception apply here too.
						return this[key];
					}
				}
				return null;
			}
		}
				
		#endregion
		#region Methods

		public ModelRegisterredRolePermissionsEnumerator GetEnumerator()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			return new ModelRegisterredRolePermissionsEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns null when no trashed members are found.
		/// </summary>
		public ModelRegisterredRolePermissions RummageTrashcan ()
   		{
      		this.CheckTimeStamp();
      		this.OnAccess();
			ModelRegisterredRolePermissions moTemp = new ModelRegisterredRolePermissions(null, true);
			moTemp.m_isTrash = true;
			moTemp.Root(this.Root());
			moTemp.m_WhereClause = this.m_WhereClause;
			foreach (DictionaryEntry loEntry in m_trashcan)
			{
				ModelRegisterredRolePermission loTemp = (ModelRegisterredRolePermission)loEntry.Value;
				if (loTemp != null)
        		{          
					moTemp.m_diction.Add(loTemp.Identification(),loTemp);
				}
			}
			// If the in-memory trashcan held nothing, the trash collection is refreshed and each
			// result is cached in m_trashcan for later calls. Any failure is logged and treated as
			// empty.
			if (moTemp.Count == 0)
			{
				try
				{
					moTemp.Refresh(true);
					foreach (DataObjectBase objDataObject in moTemp)
					{
						m_trashcan[objDataObject.Identification()] = objDataObject;
					}
				}
				catch (Exception ex)
				{
					Tools.Log.LOG.WriteError(ex);
				}
			}
			if (moTemp.Count == 0)
			{
				return null;
			}
      		return moTemp;
   		}
		public override string ObjectType()
		{
			return "RegisterredModelRolePermission";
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
      	/// <summary>
      	/// The row's ID column is parsed as a Guid. Row data is applied only when the factory's
      	/// object is not yet valid and not checked out, leaving checked-out objects untouched.
      	/// </summary>
      	protected internal override DataObjectBase CreateMember (System.Data.DataRow dr)
		{
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			ModelRegisterredRolePermission moItem = this.Root().Factory.CreateModelRegisterredRolePermission(ID, this, this.IsReadOnly);
			if (moItem != null && !moItem.IsValid && !moItem.IsCheckedout)
			{
			    moItem.Refresh(dr);
			}
			// Errors reading StampStatus or initializing are swallowed, and the member is returned
			// anyway.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus oStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				moItem.InitStatus(oStatus, false);
				moItem.PostInitialize ();
			}
			catch (Exception ) {}
			return moItem;
		}
				
		#endregion
		#region NewMember(s)
		
		public ModelRegisterredRolePermission Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection, and returns null if the
		/// factory yields nothing. The member is marked Inserted before PostInitialize runs and
		/// before it joins the collection.
		/// </summary>
		public ModelRegisterredRolePermission Add(Guid id)
		{
			this.OnAccess();
			ModelRegisterredRolePermission moObj = null;
			if (!(this.IsReadOnly))
			{
				ModelRegisterredRolePermission loNewObj = this.Root().Factory.CreateModelRegisterredRolePermission(id, this, this.IsReadOnly);
				if (loNewObj != null)
				{
					loNewObj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					if (m_Parent is ModelRolePermission)
					{
						loNewObj.ModelRolePermission = (ModelRolePermission)m_Parent;
					}
					loNewObj.PostInitialize ();
					this.AddMemberToCollection(loNewObj);
					moObj = loNewObj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());			
			}
			return moObj;
		}
		
		#endregion
		#region Nested types
				
		#region ModelRegisterredRolePermissionsEnumerator
		
		/// <summary>
		/// The base enumerator yields DictionaryEntry items, and Current casts each entry's value
		/// to the member type.
		/// </summary>
		public class ModelRegisterredRolePermissionsEnumerator
		{
			private IEnumerator baseEnumerator;			
			public ModelRegisterredRolePermissionsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			} 
			public ModelRegisterredRolePermission Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					DictionaryEntry entry = (DictionaryEntry)obj;
					ModelRegisterredRolePermission memberValue = (ModelRegisterredRolePermission)(entry.Value);
					return memberValue;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
				
		#endregion
	}
}
