/*
 * Typed collection of ProjectCalculation objects, held in the base dictionary m_diction keyed by
 * Guid, with an optional position map in m_orderlist. Members can be looked up by Guid, by
 * position or by name. The Guid and name lookups call CheckTimeStamp and OnAccess first, and for a
 * missing member they either return null or throw, depending on the root's IndexerThrowsException.
 * CreateMember builds members from database rows, while Add creates new inserted members linked to
 * the parent ProjectAlias. RummageTrashcan and GetObjectsWithOwnerID return separate collections
 * built from this collection's where clause.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
namespace AlnoLix.Tree
{
	public class ProjectCalculations : DataCollectionBase
	{

		protected internal ProjectCalculations
			(DataObjectBase Parent, bool ReadOnly) 
			: base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// Unwraps each DictionaryEntry from the base enumerator. This relies on the base
		/// enumeration yielding dictionary entries whose values are ProjectCalculation objects.
		/// </summary>
		public class ProjectCalculationsEnumerator
		{
			IEnumerator baseEnumerator;
			public ProjectCalculationsEnumerator
			(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public ProjectCalculation
				Current
			{
				get 
				{
					object currItem;
					currItem = baseEnumerator.Current;
					return (ProjectCalculation) ((DictionaryEntry) currItem).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}

		public ProjectCalculation this[Guid key]
		{
			get 
			{
				CheckTimeStamp();
				OnAccess();
				object member = m_diction[key] ;
				if ((member == null) && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ProjectCalculation) member;
			}

		}
		/// <summary>
		/// Without an order map, the members are walked in enumeration order and the Index-th one
		/// is returned. A negative or too-large index gives null. With an order map, an index past
		/// its end first appends the ids of unmapped members. For example, a map with 2 entries and
		/// a dictionary with 3 members, asked for Index 2, gets the third id added at key 2 and
		/// returns that member.
		/// </summary>
		public ProjectCalculation this[int Index]
		{
			get
			{
				int i = -1;
				ProjectCalculation current = null;
				if (m_orderlist == null)
				{
					ProjectCalculationsEnumerator enu = GetEnumerator();
					while (enu.MoveNext())
					{
						i++;
						current = enu.Current;
						if (i == Index)
							return current;
					}
				}
				else
				{
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry de in m_diction)
						{
							DataObjectBase objo = (DataObjectBase) de.Value;
							Guid id = objo.Identification();
							if (!m_orderlist.ContainsValue(id))
								m_orderlist.Add(m_orderlist.Count, objo.Identification());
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
		public ProjectCalculations.ProjectCalculationsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ProjectCalculationsEnumerator
				(base.GetEnumerator());
		}
		/// <summary>
		/// The trash view is read-only. If the in-memory trashcan is empty, the view is refreshed
		/// from the database with the same where clause and the results are cached back into
		/// m_trashcan. Load errors are logged, not thrown, and null is returned when nothing is
		/// found.
		/// </summary>
		public ProjectCalculations RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectCalculations memberCol = 
				new ProjectCalculations(null, true);
			memberCol.m_isTrash = true;
			memberCol.Root(this.Root());
			memberCol.m_WhereClause = m_WhereClause;
			foreach (DictionaryEntry de in m_trashcan)
			{
				ProjectCalculation obj = (ProjectCalculation) de.Value;
				if (obj != null)
					memberCol.m_diction.Add(obj.Identification(), obj);
			}
			if (memberCol.Count == 0)
			{
				try
				{
					memberCol.Refresh(true);
					foreach (DataObjectBase obj in memberCol)
						m_trashcan[obj.Identification()] = obj;
				}
				catch (Exception e)
				{
					LOG.WriteError(e);
				}
			}
			if (memberCol.Count == 0) return null;
			return memberCol;
		}





		public ProjectCalculation this[string memberName]
		{ 
			get 
			{ 
				CheckTimeStamp();
				OnAccess();
				ProjectCalculation member = Name(memberName);
				if ((member == null) && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return member;
			}
		}


		/// <summary>
		/// checks if there is a member with the given name
		/// </summary>
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		/// <summary>
		/// Linear scan that compares names case-insensitively through ToUpper and returns the first
		/// match. A null name, or members with null names, never match.
		/// </summary>
		private ProjectCalculation Name(string membername)
		{
			if (membername == null) return null;
			ProjectCalculation m = null;
			ProjectCalculations.ProjectCalculationsEnumerator enu = GetEnumerator();
			while (enu.MoveNext())
			{
				m = enu.Current;
				if (m != null)
					if (m.Name != null)
						if (m.Name.ToUpper().Equals(membername.ToUpper()))
							return m;
			}
			return null;
		}


		public override string ObjectType() 
		{
			return "ProjectCalculation";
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


		internal ProjectAlias Parent
		{
			get
			{return (ProjectAlias) m_Parent;}
		}

		/// <summary>
		/// The id is parsed with new Guid, which throws for a malformed value. Field data from the
		/// row is applied only when the object is neither valid nor checked out, so local edits to
		/// a checked-out object are kept. Any failure reading StampStatus is swallowed, which also
		/// skips InitStatus and PostInitialize.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			ProjectCalculation obj = this.Root().Factory.CreateProjectCalculation(ID, this, IsReadOnly);
			if (obj != null)
			{
				if (!obj.IsValid && !obj.IsCheckedout)
					obj.Refresh(dr);
				try
				{
					EObjectStatus st = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
					obj.InitStatus(st, false);
					obj.PostInitialize();
				}
				catch (Exception)
				{
				}
			}
			return obj;
		}



		public ProjectCalculation Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// A read-only collection throws instead of adding. The new member is marked as Inserted
		/// and linked to the parent's id and Project, which requires the parent to be a
		/// ProjectAlias, or the cast throws.
		/// </summary>
		public ProjectCalculation Add(Guid id)
		{
			OnAccess();
			ProjectCalculation obj = null;
			if (!IsReadOnly)
			{
				obj = this.Root().Factory.CreateProjectCalculation(id, this, IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					obj.IDProjectAlias = m_Parent.Identification();
					obj.Project = ((ProjectAlias) this.m_Parent).Project;
					obj.PostInitialize();
					AddMemberToCollection(obj);
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return obj;
		}
		/// <summary>
		/// Get all elements with OwnerID
		/// </summary>
		public ProjectCalculations GetObjectsWithOwnerID(string OwnerID)
		{
			ProjectCalculations memberCol = this.Root().Factory.CreateProjectCalculations(m_Parent, IsReadOnly);
			// Single quotes are doubled before the owner id is embedded in the filter, and the
			// filter is ANDed with the existing where clause in parentheses.
			string safeOwnerID = OwnerID == null ? null : OwnerID.Replace("'", "''");
			memberCol.Init("(" + m_WhereClause + ") and (@@OwnerID='" + safeOwnerID + "')");
			return memberCol;
		}
	}
}
