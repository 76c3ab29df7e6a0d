/*
 * A collection of AleaRole objects, built from data rows through the root's factory. Members can
 * be found by name with a case-insensitive scan, and Add creates new members with Inserted status
 * and places them in the collection. RummageTrashcan assembles a separate read-only collection
 * from the trashcan entries, and loads them from storage when none are held in memory.
 */
using System;
using System.Collections.Generic;


namespace AlnoLix.Tree
{
	public class AleaRoles : DataCollectionBase<AleaRole>
	{

		//--------------------------------------------------------------------------------
		protected internal AleaRoles(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
		{        
		}
		
		//--------------------------------------------------------------------------------
		public AleaRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// The trash copy is read-only, has no parent, is marked as trash, is attached to this
			// root and reuses this collection's where clause.
			AleaRoles ColTrash = new AleaRoles(null, true);
			ColTrash.IsTrash = true;
			ColTrash.Root(this.Root());
			ColTrash.WhereClause = WhereClause;

			foreach (KeyValuePair<Guid, AleaRole> pair in TrashCan)
			{
				if (pair.Value != null)
					ColTrash.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
			}

			// Only when the in-memory trashcan supplied no members is the copy refreshed from
			// storage; the members found are stored back in TrashCan for the next call. A failure
			// is logged and leaves the copy empty, so the method returns null.
			if (ColTrash.Count == 0)
			{
				try
				{
					ColTrash.Refresh(true);
					foreach (AleaRole member in ColTrash)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e)
				{
					global::ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}
			if (ColTrash.Count == 0)
				return null;
			return ColTrash;
		}
        
		//--------------------------------------------------------------------------------
		/// <summary>
		/// indexer retrieves member by member name
		/// </summary>
		public AleaRole this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
                
				AleaRole retobj = Name(memberName);
				// A name that is not found gives null, unless the root is set to make the indexer
				// throw.
				if (retobj == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

				return retobj;
			}
		}

		//--------------------------------------------------------------------------------
		public bool ContainsName(string name)
		{
			return !(Name(name) == null);
		}

		//--------------------------------------------------------------------------------
		private AleaRole Name(string membername)
		{
			// Each member gets two checks: case-insensitive equality with the query, then equality
			// with the query after its spaces are removed. For example, "Project Lead" matches a
			// member named "ProjectLead" on the second check.
			if (membername == null)
				return null;
			foreach (AleaRole memberI in this)
			{
				if (memberI != null && memberI.Name != null &&
					memberI.Name.ToUpper().Equals(membername.ToUpper()))
					return memberI;

				if (memberI != null && memberI.Name != null &&
					memberI.Name.ToUpper().Equals(membername.Replace(" ", "").ToUpper()))
					return memberI;

			}
			return null;
		}

		//--------------------------------------------------------------------------------
		public override string ObjectType()
		{
			return "ProjectOrModelRole"; 
		}

		//-------------------------------------------------------------------------------- 
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		//--------------------------------------------------------------------------------
		internal override bool IsSsoMember()
		{
			return false;
		}

		//--------------------------------------------------------------------------------
		internal override bool MultipleParentType()
		{
			return true;
		}

		//--------------------------------------------------------------------------------
		internal override bool CheckoutEnabled()
		{
			return true;
		}
 
		//--------------------------------------------------------------------------------
		protected internal override AleaRole CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold Guid text; any other value makes new Guid throw, and this
			// line is outside the try block.
			Guid newGuid = new Guid(dr[IdentificationColumn()].ToString());
            AleaRole treeb = Root().Factory.CreateAleaRole(newGuid, this, IsReadOnly); 
			// A member that is already valid or checked out is not overwritten from the row.
			if (treeb != null &&
					  !treeb.IsValid && !treeb.IsCheckedout)
				treeb.Refresh(dr);
			// Any exception while reading StampStatus or initializing the member is caught and
			// ignored, and the member is still returned.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				treeb.InitStatus(status, false);
				treeb.PostInitialize();
			}
			catch (Exception)
			{
			}
			return treeb;
		}
            
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Creates new AleaRole object by specifying a unique GUID
		/// </summary>
		public AleaRole Add()
		{
			return Add(System.Guid.NewGuid());
		}

		//--------------------------------------------------------------------------------
		/// <summary>
        /// Creates a new AleaRole object using the specified identification for the object.
		/// </summary>
		public AleaRole Add(Guid id)
		{
			OnAccess();
			AleaRole treeb = null;
			// A read-only collection throws instead of creating anything. If the factory returns
			// null, Add returns null.
			if (!IsReadOnly)
			{
                AleaRole newObj = Root().Factory.CreateAleaRole(id, this, IsReadOnly);
				if (newObj != null)
				{
					newObj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					// The parent link is set only when this collection belongs to an Alea.
					if (ParentObject is Alea) { newObj.Alea = (Alea)ParentObject; };
					newObj.PostInitialize();
					AddMemberToCollection(newObj);
					treeb = newObj;
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(ObjectType());
			}
			return treeb;
		}
	}
}
