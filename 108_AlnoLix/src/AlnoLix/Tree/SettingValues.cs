using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Auto generated class: 'SettingValues'.
	/// Description: Collection of 'SettingValue'
	/// ObjectGroup defined as SSOObjectGroup = 'false'.
	/// </summary>
	public class SettingValues : DataCollectionBase<SettingValue>
	{
        #region CTOR/DTOR

        protected internal SettingValues(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {}
        #endregion

        #region Trash Methodes

        /// <summary>
        /// Search for deleted members in trash.
        /// </summary>
        /// <returns>Collection</returns>
        public SettingValues RummageTrashcan()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			// The trash collection has no parent and is read-only; the root is set by hand so that
			// it can load.
			SettingValues trashCol = new SettingValues(null, true);
			trashCol.IsTrash = true;
			trashCol.Root(this.Root());
			trashCol.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid, SettingValue> pair in this.TrashCan)
				if (pair.Value != null)
					trashCol.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

			// The database is only read when the cached trash is empty, and errors are logged and
			// then reported as null.
			if (trashCol.Count == 0)
			{
				try
				{
					trashCol.Refresh(true);
					foreach (SettingValue _SettingValue in trashCol)
						this.TrashCan[_SettingValue.Identification()] = _SettingValue;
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

        #region Virtual Member Functions

        /// <summary>
        ///  This methode returs the collection tab name.
        /// </summary>
        public override string ObjectType()
		{
			// ObjectType is the value used for table and exception names for this collection.
			return "SettingValue";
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


		//USING Visual Studio Module Wizard an 'User' doesnt know the right member type
		//SO we have to make some border line crossings.
		protected internal override SettingValue CreateMember(DataRow dr)
		{
			Guid _id = new Guid(dr[this.IdentificationColumn()].ToString());
			SettingValue mem = Root().Factory.CreateSettingValue(_id, this, this.IsReadOnly);
			if (mem != null)
			{
				// Loaded row values never overwrite a member that is checked out or already valid.
				if (!mem.IsValid && !mem.IsCheckedout)
				    mem.Refresh(dr);

				//and now set the correct, load time private variables etc
				try
				{
					// A bad or missing StampStatus is swallowed, and PostInitialize is skipped
					// along with it.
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
        /// Create new member: 'SettingValue' with new Identification ('Guid')
        /// </summary>
        /// <returns>new 'SettingValue'</returns>
        public SettingValue Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Create new member: 'SettingValue'
        /// </summary>
        /// <param name="id">Identification</param>
        /// <returns>new 'SettingValue'</returns>
		public SettingValue Add(Guid id)
		{
			this.OnAccess();
            SettingValue mem = null;
			if (!this.IsReadOnly)
			{
                SettingValue temp = Root().Factory.CreateSettingValue(id, this, this.IsReadOnly);
				if (temp != null)
				{
					// New members are marked Inserted, so the next update writes them as new rows.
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
