using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Auto generated class: 'Settings'.
	/// Description: Collection of 'Setting'
	/// ObjectGroup defined as SSOObjectGroup = 'false'.
	/// </summary>
	public class Settings : DataCollectionBase<Setting>
	{
        #region CTOR/DTOR

        protected internal Settings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {}
        #endregion

        #region Trash Methodes

        /// <summary>
        /// Search for deleted members in trash.
        /// </summary>
        /// <returns>Collection</returns>
        public Settings RummageTrashcan()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			// This is the same trash pattern as in the other collections: no parent, read-only,
			// root and filter copied.
			Settings trashCol = new Settings(null, true);
			trashCol.IsTrash = true;
			trashCol.Root(this.Root());
			trashCol.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid, Setting> pair in this.TrashCan)
				if (pair.Value != null)
					trashCol.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

			// The trash is loaded from the database only when nothing is cached, and on failure
			// null is returned.
			if (trashCol.Count == 0)
			{
				try
				{
					trashCol.Refresh(true);
					foreach (Setting _Setting in trashCol)
						this.TrashCan[_Setting.Identification()] = _Setting;
				}
				catch(Exception ex)
				{
					ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}
			if (trashCol.Count == 0)
				return null;
			return trashCol;
		}
        #endregion

        #region Indexer

		/// <summary>
		/// Access collection member by its name:, throws exception if collection is not initialized.
		/// </summary>
        public Setting this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                Setting found = Name(memberName);
				// The root's IndexerThrowsException decides whether an unknown name throws or
				// gives null.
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
        private Setting Name(string membername)
        {
            if (membername == null)
                return null;
            // The name match ignores case and returns the first match found.
            foreach(Setting mem in this)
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
			return "Setting";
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
        ///  This property returns collection's parent object.
        /// </summary>
		internal Setting Parent
		{
			get
			{
				// This cast throws when the collection belongs to something other than a Setting.
				return (Setting)this.ParentObject;
			}
		}


		//USING Visual Studio Module Wizard an 'AlnoLix.Tree.Setting' doesnt know the right member type
		//SO we have to make some border line crossings.
		protected internal override Setting CreateMember(DataRow dr)
		{
			Guid _id = new Guid(dr[this.IdentificationColumn()].ToString());
			Setting mem = Root().Factory.CreateSetting(_id, this, this.IsReadOnly);
			if (mem != null)
			{
				if (!mem.IsValid && !mem.IsCheckedout)
				    mem.Refresh(dr);

				//and now set the correct, load time private variables etc
				try
				{
					// A failed status read is swallowed, and PostInitialize is skipped too.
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
        /// Create new member: 'Setting' with new Identification ('Guid')
        /// </summary>
        /// <returns>new 'Setting'</returns>
        public Setting Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Create new member: 'Setting'
        /// </summary>
        /// <param name="id">Identification</param>
        /// <returns>new 'Setting'</returns>
		public Setting Add(Guid id)
		{
			this.OnAccess();
            Setting mem = null;
			if (!this.IsReadOnly)
			{
                Setting temp = Root().Factory.CreateSetting(id, this, this.IsReadOnly);
				if (temp != null)
				{
					temp.InitStatus(EObjectStatus.Inserted, true);
					// Settings can be nested: when the owning object is itself a Setting, the new
					// member is linked to it as its parent setting.
					if (this.ParentObject != null && temp.GetType() == this.ParentObject.GetType())
		               temp.IDParentSetting = this.ParentObject.Identification();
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
