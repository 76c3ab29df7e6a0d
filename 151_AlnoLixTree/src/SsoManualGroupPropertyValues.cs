using System;
using System.Collections;
using System.Data;
using System.ComponentModel;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;
using System.Collections.Generic;
using AlnoLix.Resource;
using System.Xml.Serialization;

// COS.Generated Class
// Do not modify this file
// 10.3.2 at 6. 2. 2026 12:45:42(UTC)

/// <summary>
///SsoManualGroupPropertyValues
/// </summary>
namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of SsoManualGroupPropertyValue members of an SsoManualGroup, keyed by Guid in
	/// m_diction. ObjectType reports "SsoPropertyValue", not the class name. There is no lookup by
	/// name.
	/// </summary>
	public class SsoManualGroupPropertyValues : DataCollectionBase
	{
		#region Constructors

		protected internal SsoManualGroupPropertyValues(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

		#endregion

		#region Public Accessors

		/// <summary name="this[Guid]">
		/// Indexer of collection, the parameter is key string
		/// </summary>
		public SsoManualGroupPropertyValue this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o = m_diction[key];
				// A missing key yields null unless the root has IndexerThrowsException set.
				if (o == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (SsoManualGroupPropertyValue)o;
			}
		}

		/// <summary name="this[Int32]">
		/// Indexer of collection, the parameter is index number
		/// </summary>
		public SsoManualGroupPropertyValue this[int Index]
		{
			get
			{
				int idx;
				SsoManualGroupPropertyValue obj = null;
				// Without an order list, the position is counted along the enumeration order. An
				// Index past the last member returns null.
				if (m_orderlist == null)
				{
					idx = -1;
					SsoManualGroupPropertyValuesEnumerator dataobjenum = this.GetEnumerator();
				
					// move from record to record
					while(dataobjenum.MoveNext())
					{
						idx = idx + 1;
						obj = dataobjenum.Current;
						if(idx==Index)
							return obj;
					}	
				}
				else
				{
					// Unlisted members in m_diction are appended at the next free positions. For
					// example, with 2 listed and 1 unlisted member, the unlisted one becomes
					// position 2.
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry item in m_diction)
						{
							DataObjectBase i = (DataObjectBase)item.Value;
							Guid key = i.Identification();
							if (!m_orderlist.ContainsValue(key))
								m_orderlist.Add(m_orderlist.Count, i.Identification());
						}
					}
					if (Index < m_orderlist.Count)
					{
						Guid key;
						key = m_orderlist[Index];
						return this[key];
					}
				}
				return null;
			}
		}

		/// <summary name="GetEnumerator">
		/// Iterator support
		/// </summary>
		public SsoManualGroupPropertyValuesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoManualGroupPropertyValuesEnumerator(base.GetEnumerator());
		}


		/// <summary>
		/// Returns a read-only collection of deleted values, or null when there are none. Values
		/// held in m_trashcan are used first. Otherwise the trash is reloaded with the same where
		/// clause, and the loaded values are cached back into m_trashcan. A failed reload is logged
		/// and ends in null.
		/// </summary>
		public SsoManualGroupPropertyValues RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			SsoManualGroupPropertyValues coll = new SsoManualGroupPropertyValues(null, true);
			coll.m_isTrash = true;
			coll.Root(Root());
			coll.m_WhereClause = m_WhereClause;
			
			foreach(DictionaryEntry de in m_trashcan)
			{
				SsoManualGroupPropertyValue np = (SsoManualGroupPropertyValue)de.Value;
				if(np != null)
				{
					coll.m_diction.Add(np.Identification(),np);
				}
			}
			if(coll.Count == 0)
			{
				try
				{
					coll.Refresh(true);
					foreach(DataObjectBase dob in coll)
					{
						m_trashcan[dob.Identification()] = dob;
					}
				}
				catch(Exception e)
				{
					LOG.WriteError(e);
				}
			}
			if(coll.Count == 0)
				return null;
			return coll;
		}
		#endregion

		#region Basic Info and Methods

		/// <summary name="ObjectType">
		/// <para>
		/// Returns the name of the objecttype which this collection represents
		/// </para>
		/// </summary>
		public override string ObjectType()  {
			return "SsoPropertyValue";
		}


		/// <summary name="IdentificationColumn">
		/// Obtains the identification column name
		/// </summary>
		internal override String IdentificationColumn()  {
			return "ID";
		}


		/// <summary name="IsSsoMember">
		/// Returns indication if this collection contains members for SSO authentication
		/// </summary>
		internal override bool IsSsoMember()  {
			return true;
		}

		/// <summary name="MultipleParentType">
		/// Returns indication if this collection's parent can store more than one type of member  
		/// </summary>
		internal override bool MultipleParentType()  {
			return true;
		}
		
		/// <summary name="CheckoutEnabled">
		/// <para>
		/// Determines whether the member collection supports multiple users to checkout its members
		/// </para>
		/// </summary>
		internal override bool CheckoutEnabled()  {
			return true;
		}


		/// <summary name="Parent">
		/// <para>
		/// Returns the parent object of this collection
		/// </para>
		/// </summary>
		/// <returns>
		/// the PARENT type object
		/// </returns>
		internal SsoManualGroup Parent
		{
			get
			{
				return (SsoManualGroup)m_Parent;
			}
		}

		#endregion

		#region Member Manipulation
		/// <summary name="CreateMember">
		/// <para>
		/// Factory method for creating member objects. It is called on every create instance and refresh the member
		/// </para>
		/// </summary>
		/// <param name="dr" type="System.Data.DataRow">
		/// <para>
		/// dataRow 
		/// </para>
		/// </param>
		protected internal override DataObjectBase CreateMember(DataRow dr)  {
			// The ID column must hold Guid text, or the Guid constructor throws.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			SsoManualGroupPropertyValue newSsoManualGroupPropertyValue = Root().Factory.CreateSsoManualGroupPropertyValue(id,this,this.IsReadOnly);
			if(newSsoManualGroupPropertyValue!=null)
				if(!newSsoManualGroupPropertyValue.IsValid && !newSsoManualGroupPropertyValue.IsCheckedout)
					newSsoManualGroupPropertyValue.Refresh(dr);
			// zistim ci bol dany objekt optime locking-om predefinovany
			try
			{
				// Any failure while reading StampStatus or initialising is swallowed, and the
				// member keeps its previous status.
				EObjectStatus stat = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				newSsoManualGroupPropertyValue.InitStatus(stat, false);
				newSsoManualGroupPropertyValue.PostInitialize();
			}
			catch(Exception){};
			return newSsoManualGroupPropertyValue;
		}
		#endregion

		#region Collection Management Methods

		/// <summary name="Add">
		/// <para>
		/// Create and add new SsoManualGroupPropertyValue object
		/// </para>
		/// </summary>
		/// <returns>
		/// Returns created SsoManualGroupPropertyValue instance
		/// </returns>
		public SsoManualGroupPropertyValue Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary name="Add">
		/// <para>
		/// Create and add new SsoManualGroupPropertyValue object, identification ID is explicitely given
		/// </para>
		/// </summary>
		/// <param name="id" type="System.Guid">
		/// <para>
		/// Specify ID for new record
		/// </para>
		/// </param>
		/// <returns>
		/// Returns created SsoManualGroupPropertyValue instance
		/// </returns>
		public SsoManualGroupPropertyValue Add(Guid id)
		{
			OnAccess();
			SsoManualGroupPropertyValue ssomanualgrouppropertyvalue = null;
			// A read-only collection throws. A null from the factory yields null with nothing
			// added.
			if (!IsReadOnly)
			{
				SsoManualGroupPropertyValue newmember = Root().Factory.CreateSsoManualGroupPropertyValue(id, this, this.IsReadOnly);
				if (newmember != null)
				{
					newmember.InitStatus(EObjectStatus.Inserted, true);
					// The new value is bound to the owning group through IDCombAuthObj before
					// PostInitialize and before it enters the collection. m_Parent must therefore
					// be set. Parentless trash collections are read-only and never reach this
					// line.
					newmember.IDCombAuthObj = this.m_Parent.Identification();
					newmember.PostInitialize();
					AddMemberToCollection(newmember);
					ssomanualgrouppropertyvalue = newmember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return ssomanualgrouppropertyvalue;
		}
		#endregion

		#region Internal Implementation
		#endregion

		#region Overriden Enumerator
		/// <summary name="SsoManualGroupPropertyValuesEnumerator">
		/// Inner class which hides base CollectionEnumerator class. Needed for typed Current property
		/// </summary>
		public class SsoManualGroupPropertyValuesEnumerator
		{
			IEnumerator baseEnumerator;

			public SsoManualGroupPropertyValuesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoManualGroupPropertyValue Current
			{
				get
				{
					object o = baseEnumerator.Current;
					// Base items must be DictionaryEntry values holding
					// SsoManualGroupPropertyValue objects.
					return (SsoManualGroupPropertyValue)((DictionaryEntry)o).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
}
