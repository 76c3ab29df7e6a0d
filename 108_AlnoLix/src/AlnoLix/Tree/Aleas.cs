using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class contains instances of the Alea class.
	/// </summary>
	public class Aleas : DataCollectionBase<Alea>
	{

		#region Constructors
//.Constructor
		protected internal Aleas(DataObjectBase Parent,  
			                bool ReadOnly): base( Parent,  ReadOnly)
		{
		}
		#endregion

		#region Trashcan
		/// <summary>
		/// Search for deleted objects in the trashcan and stores it in a private
		/// copy for restoring or accessing later.
		/// </summary>
		/// <returns></returns>
		public Aleas RummageTrashcan()
		{
			// The timestamp check and OnAccess run before the trash is read, the same order the
			// name indexer uses.
			CheckTimeStamp();
			OnAccess();

			//.First return values inside trashcan will be returned quickly
			Aleas rt = new Aleas(null, true);
			rt.IsTrash = true;
			rt.Root(Root());
			rt.WhereClause = this.WhereClause;
			foreach(KeyValuePair<System.Guid, Alea> kvp in TrashCan)
				if(kvp.Value != null)
					rt.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			//.If there are no objects inside private trashcan, fetch from DW
			if(rt.Count == 0)
				try
				{
					rt.Refresh(true);
					//.After refresh, copy references of objects to our TrashCan
					foreach(Alea t in rt)
						TrashCan[t.Identification()] = t;
				}
				catch (Exception ex)
				{
					// A failed fetch is logged, not rethrown. The empty result then makes the
					// method return null.
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			// An empty trash yields null, not an empty collection, so callers must check for null.
			if(rt.Count == 0)
				return null;
			return rt;
		}
		#endregion

		#region Indexer operation on name
		/// <summary>
		/// Returns the member or private collection member. 
		/// NOTE! If you keep a private reference to an member in a member list and the members need to refresh the reference to this member might become invalid.
		/// </summary>
		public Alea this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				Alea m = Name(memberName);
				// A missing name gives null, unless the root is set to make the indexer throw.
				if(m == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return m;
			}
		}

		/// <summary>
		/// Returns true if the collection contains a member with the specified name
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		
		private Alea Name(string membername)
		{
			if(membername == null)
				return null;
			
			foreach(Alea o in this)
			{
				// The match ignores case through ToUpper, and members with a null Name are
				// skipped. The scan is linear, and the first match wins when names repeat.
				if(o != null && o.Name != null && o.Name.ToUpper().Equals(membername.ToUpper()))
					return o;
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Returns the object type, used mainly when raising an exception
		/// </summary>
		public override string ObjectType()
		{
			return "Alea";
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
		/// Property to obtain object by Foreigned Identification, IDProject.
		/// Can return null reference
		/// </summary>
		internal AlnoLix.Tree.Project Parent { 
			get 
			{
				return (AlnoLix.Tree.Project)ParentObject;
			}
		}

		/// <summary>
		/// The template method pattern is used to create an instance of this object, this method 
		/// will override that method. It will create an object of type Alea. 
		/// </summary>
		protected internal override Alea CreateMember(DataRow dr)
		{
			// The ID column is parsed with the Guid constructor, so a NULL or malformed value
			// throws here.
			Guid Identification = new Guid(dr[IdentificationColumn()].ToString());
			Alea tempVar = Root().Factory.CreateAlea(Identification, this, IsReadOnly);
			if(tempVar != null)
			{
				// An entry that is already valid or checked out keeps its in-memory values, so
				// pending edits are not overwritten by the row.
				if(tempVar.IsValid == false && tempVar.IsCheckedout == false)
					tempVar.Refresh(dr);
			}
            try
            {
                // A missing or NULL StampStatus column, or a null tempVar, throws inside the try
                // block. The empty catch then skips InitStatus and PostInitialize, so no error is
                // raised.
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                tempVar.InitStatus(status, false);
                tempVar.PostInitialize();
            }
            catch { }
			return tempVar;
		}



		/// <summary>
		/// This method will add an object to the Collection. It will create a new instance
		/// of the class Alea.
		/// </summary>
		public Alea Add()
		{
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// This method will add an object to the Collection. It will create a new instance
		/// of the class Alea.
		/// </summary>
		public Alea Add(System.Guid id)
		{
			OnAccess();
			Alea tempCo = null;
			if(IsReadOnly == false)
			{
				Alea tempVar = Root().Factory.CreateAlea(id, this, IsReadOnly);
				if(tempVar != null)
				{
					// The status is set to Inserted first. IDProject is then assigned from the
					// owning parent, and PostInitialize runs before the entry joins the
					// collection.
					tempVar.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    tempVar.IDProject = ParentObject.Identification();
					tempVar.PostInitialize();
					AddMemberToCollection(tempVar);
					tempCo = tempVar;
				}
			}
            else throw new CollectionIsReadOnlyException(this.ObjectType());
			return tempCo;
		}
	}
}
