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
// 10.3.2 at 6. 2. 2026 12:45:43(UTC)

/// <summary>
///SsoPropertyDefinitions
/// </summary>
namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of SsoPropertyDefinition members keyed by Guid in m_diction. Members can be
	/// reached by ID, by position or by name, and deleted members are kept apart in m_trashcan.
	/// </summary>
	public class SsoPropertyDefinitions : DataCollectionBase
	{
		#region Constructors

		protected internal SsoPropertyDefinitions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

		#endregion

		#region Public Accessors

		/// <summary name="this[Guid]">
		/// Indexer of collection, the parameter is key string
		/// </summary>
		public SsoPropertyDefinition this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o = m_diction[key];
				// A missing key yields null unless the root has IndexerThrowsException set, in
				// which case the lookup throws instead.
				if (o == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				return (SsoPropertyDefinition)o;
			}
		}

		/// <summary name="this[Int32]">
		/// Indexer of collection, the parameter is index number
		/// </summary>
		public SsoPropertyDefinition this[int Index]
		{
			get
			{
				int idx;
				SsoPropertyDefinition obj = null;
				// Without an order list, the position is counted along the enumeration order, so
				// the cost grows with Index. An Index past the last member returns null.
				if (m_orderlist == null)
				{
					idx = -1;
					SsoPropertyDefinitionsEnumerator dataobjenum = this.GetEnumerator();
				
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
					// Members present in m_diction but not yet listed are appended at the next
					// free positions. For example, with 3 listed and 2 unlisted members, the
					// unlisted ones get positions 3 and 4 in m_diction enumeration order.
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
						// This goes through the Guid indexer, so a listed key that is no longer in
						// m_diction follows the IndexerThrowsException rule.
						return this[key];
					}
				}
				return null;
			}
		}

		/// <summary name="GetEnumerator">
		/// Iterator support
		/// </summary>
		public SsoPropertyDefinitionsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoPropertyDefinitionsEnumerator(base.GetEnumerator());
		}


		/// <summary>
		/// Returns a read-only collection of deleted members, or null when there are none. Members
		/// already held in m_trashcan are used first. Only when none are held is the trash reloaded
		/// with the same where clause. Reloaded members are stored back into m_trashcan so the next
		/// call finds them there. A failed reload is logged and ends in null.
		/// </summary>
		public SsoPropertyDefinitions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The result has no parent, so Root and the where clause are copied over for Refresh
			// to work against.
			SsoPropertyDefinitions coll = new SsoPropertyDefinitions(null, true);
			coll.m_isTrash = true;
			coll.Root(Root());
			coll.m_WhereClause = m_WhereClause;
			
			foreach(DictionaryEntry de in m_trashcan)
			{
				SsoPropertyDefinition np = (SsoPropertyDefinition)de.Value;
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

		#region Internal Implementation

		/// <summary name="this[String]">
		/// Indexer of collection, the parameter is name of member
		/// </summary>
		public SsoPropertyDefinition this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				SsoPropertyDefinition ssopropertydefinition = Name(memberName);
				if(ssopropertydefinition == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return ssopropertydefinition;
			}
		}

		/// <summary name="ContainsName">
		/// Test, if object with specified key exists in collection
		/// </summary>
		/// <param name="name" type="String">
		/// <para>
		/// Name of member
		/// </para>
		/// </param>
		public bool ContainsName(string name)
		{
			return (Name(name) == null ? false : true) ;
		}

		/// <summary name="Name">
		/// Sequentially search for a member with specified name
		/// </summary>
		private SsoPropertyDefinition Name(string membername)
		{
			// A null name matches nothing, and members with a null Name are skipped. Both sides
			// are upper-cased, so "Login" and "LOGIN" match. The first match in enumeration order
			// is returned.
			if (membername == null)
				return null;
			SsoPropertyDefinition ssopropertydefinition;
			SsoPropertyDefinitionsEnumerator dataobjenum = this.GetEnumerator();
			while (dataobjenum.MoveNext())
			{
				ssopropertydefinition = dataobjenum.Current;
				if (ssopropertydefinition != null && ssopropertydefinition.Name != null && ssopropertydefinition.Name.ToUpper().Equals(membername.ToUpper()))
					return ssopropertydefinition;
			}
			return null;
		}

		#endregion

		#region Basic Info and Methods

		/// <summary name="ObjectType">
		/// <para>
		/// Returns the name of the objecttype which this collection represents
		/// </para>
		/// </summary>
		public override string ObjectType()  {
			return "SsoPropertyDefinition";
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
		internal SsoPropertyDefinitionSet Parent
		{
			get
			{
				return (SsoPropertyDefinitionSet)m_Parent;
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
			// The ID column must hold Guid text; anything else makes the Guid constructor throw.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			SsoPropertyDefinition newSsoPropertyDefinition = Root().Factory.CreateSsoPropertyDefinition(id,this,this.IsReadOnly);
			// A member that is already valid or checked out is not overwritten from the row.
			if(newSsoPropertyDefinition!=null)
				if(!newSsoPropertyDefinition.IsValid && !newSsoPropertyDefinition.IsCheckedout)
					newSsoPropertyDefinition.Refresh(dr);
			// zistim ci bol dany objekt optime locking-om predefinovany
			try
			{
				// Status comes from the StampStatus column. Any failure here, such as a missing
				// column, a non-numeric value or a null member, is swallowed, and the member keeps
				// its previous status.
				EObjectStatus stat = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				newSsoPropertyDefinition.InitStatus(stat, false);
				newSsoPropertyDefinition.PostInitialize();
			}
			catch(Exception){};
			return newSsoPropertyDefinition;
		}
		#endregion

		#region Collection Management Methods

		/// <summary name="Add">
		/// <para>
		/// Create and add new SsoPropertyDefinition object
		/// </para>
		/// </summary>
		/// <returns>
		/// Returns created SsoPropertyDefinition instance
		/// </returns>
		public SsoPropertyDefinition Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary name="Add">
		/// <para>
		/// Create and add new SsoPropertyDefinition object, identification ID is explicitely given
		/// </para>
		/// </summary>
		/// <param name="id" type="System.Guid">
		/// <para>
		/// Specify ID for new record
		/// </para>
		/// </param>
		/// <returns>
		/// Returns created SsoPropertyDefinition instance
		/// </returns>
		public SsoPropertyDefinition Add(Guid id)
		{
			OnAccess();
			SsoPropertyDefinition ssopropertydefinition = null;
			// A read-only collection throws. If the factory returns null, the result is null and
			// nothing is added.
			if (!IsReadOnly)
			{
				SsoPropertyDefinition newmember = Root().Factory.CreateSsoPropertyDefinition(id, this, this.IsReadOnly);
				if (newmember != null)
				{
					// The member is marked NEW and linked to the parent set before PostInitialize
					// runs and before it enters the collection.
					newmember.InitStatus(EObjectStatus.Inserted, true);
					// m_Parent is required here. Collections built with a null parent in
					// RummageTrashcan are read-only and never reach this line.
					newmember.IDSsoPropertyDefinitionSet = this.m_Parent.Identification();
					newmember.PostInitialize();
					AddMemberToCollection(newmember);
					ssopropertydefinition = newmember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return ssopropertydefinition;
		}
		#endregion

		#region Overriden Enumerator
		/// <summary name="SsoPropertyDefinitionsEnumerator">
		/// Inner class which hides base CollectionEnumerator class. Needed for typed Current property
		/// </summary>
		public class SsoPropertyDefinitionsEnumerator
		{
			IEnumerator baseEnumerator;

			public SsoPropertyDefinitionsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoPropertyDefinition Current
			{
				get
				{
					object o = baseEnumerator.Current;
					return (SsoPropertyDefinition)((DictionaryEntry)o).Value;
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
