using ZalneZa.Common.Application;
using AlnoLix;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Generic;
using System.Data;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Auto generated class: 'SsoManualUsers'.
	/// Description: Collection of 'SsoManualUser'
	/// ObjectGroup defined as SSOObjectGroup = 'true'.
	/// </summary>
	public class SsoManualUsers : DataCollectionBase<SsoManualUser>
	{
        #region CTOR/DTOR

        protected internal SsoManualUsers(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {}
        #endregion

        #region Trash Methodes

        /// <summary>
        /// Search for deleted members in trash.
        /// </summary>
        /// <returns>Collection</returns>
        public SsoManualUsers RummageTrashcan()
		{
			// Both checks run before the trash is read, so the trash reflects the collection's
			// current state.
			this.CheckTimeStamp();
			this.OnAccess();
			// The trash collection has no parent and is read-only, so nothing restored through it
			// can be saved back through this collection's parent.
			SsoManualUsers trashCol = new SsoManualUsers(null, true);
			trashCol.IsTrash = true;
			// The parent is null, so the root has to be set by hand before Refresh can reach the
			// factory and cache.
			trashCol.Root(this.Root());
			// The same where clause limits the trash query to the rows this collection covers.
			trashCol.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid, SsoManualUser> pair in this.TrashCan)
				if (pair.Value != null)
					trashCol.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

			// The database is only read when no deleted members are already cached in TrashCan.
			if (trashCol.Count == 0)
			{
				try
				{
					// Every member found is written back into TrashCan, so the next call can skip
					// the database.
					trashCol.Refresh(true);
					foreach (SsoManualUser _SsoManualUser in trashCol)
						this.TrashCan[_SsoManualUser.Identification()] = _SsoManualUser;
				}
				catch(Exception ex)
				{
					// A failed load is only logged, and the method then returns null as if the
					// trash were empty.
					ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}
			// An empty trash gives null, not an empty collection, so callers must check for null.
			if (trashCol.Count == 0)
				return null;
			return trashCol;
		}
        #endregion

        #region Indexer

		/// <summary>
		/// Access collection member by its name:, throws exception if collection is not initialized.
		/// </summary>
        public SsoManualUser this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                SsoManualUser found = Name(memberName);
				// Whether a missing name throws or gives null depends on the root's
				// IndexerThrowsException setting.
				if(found == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return found;
            }
        }
        #endregion

		#region Searching Methodes

		/// <summary>
		/// Determine whether the object of the specified name is in collection. Collection doesnt need to be initialized.
		/// </summary>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// First, search for member in collection. Return 'null' if not found.
        /// </summary>
        private SsoManualUser Name(string membername)
        {
            // A null name, or a member with no name, never matches.
            if (membername == null)
                return null;
            // This is a linear, case-insensitive scan that uses ToUpper in the current culture,
            // and the first match wins if names repeat.
            foreach(SsoManualUser mem in this)
                if (mem != null && mem.Name != null && mem.Name.ToUpper().Equals(membername.ToUpper()))
                    return mem;
            return null;
        }
        #endregion

		#region Virtual Member Functions

        /// <summary>
        ///  This methode returs the collection tab name.
        /// </summary>
        public override string ObjectType()
		{
			return "SsoManualUser";
		}

		/// <summary>
		/// This methode returs the name of the primary key member.
		/// </summary>
		internal override string IdentificationColumn()
		{
			return "ID";
		}


		internal override bool IsSsoMember()
		{
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}


		//USING Visual Studio Module Wizard an 'AlnoLix.Tree.SsoUser' doesnt know the right member type
		//SO we have to make some border line crossings.
		protected internal override SsoManualUser CreateMember(DataRow dr)
		{
			// This throws if the ID column does not hold a valid Guid string.
			Guid _id = new Guid(dr[this.IdentificationColumn()].ToString());
			SsoManualUser mem = Root().Factory.CreateSsoManualUser(_id, this, this.IsReadOnly);
			if (mem != null)
			{
				// A member that is already valid or checked out keeps its in-memory values, so
				// local edits are not overwritten by the row.
				if (!mem.IsValid && !mem.IsCheckedout)
				    mem.Refresh(dr);

				//and now set the correct, load time private variables etc
				try
				{
					// If the row has no StampStatus column or the value is not numeric, the error
					// is swallowed, and then PostInitialize is skipped as well.
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					mem.InitStatus(status, false);
					mem.PostInitialize();
				}
				catch (Exception) {  }
			}
			return mem;
		}
        #endregion

        #region Add Methode

        /// <summary>
        /// Create new member: 'SsoManualUser' with new Identification ('Guid')
        /// </summary>
        /// <returns>new 'SsoManualUser'</returns>
        public SsoManualUser Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Create new member: 'SsoManualUser'
        /// </summary>
        /// <param name="id">Identification</param>
        /// <returns>new 'SsoManualUser'</returns>
		public SsoManualUser Add(Guid id)
		{
			this.OnAccess();
            SsoManualUser mem = null;
			// A read-only collection throws here rather than returning null; null is only returned
			// when the factory creates nothing.
			if (!this.IsReadOnly)
			{
                SsoManualUser temp = Root().Factory.CreateSsoManualUser(id, this, this.IsReadOnly);
				if (temp != null)
				{
					// The member is marked Inserted before it is added, so the next update saves
					// it as a new row.
					temp.InitStatus(EObjectStatus.Inserted, true);
					
				    temp.PostInitialize();

					//but it in the list of all childs of this collection
				    AddMemberToCollection(temp);
					mem = temp;
				}
			}
			else
                throw new CollectionIsReadOnlyException(this.ObjectType());
			return mem;
		}

        #endregion
    }
}
