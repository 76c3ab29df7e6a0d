using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Auto generated class: 'SsoCustomGroupRoles'.
	/// Description: Collection of 'SsoCustomGroupRole'
	/// ObjectGroup defined as SSOObjectGroup = 'true'.
	/// </summary>
	public class SsoCustomGroupRoles : DataCollectionBase<SsoCustomGroupRole>
	{
        #region CTOR/DTOR

        protected internal SsoCustomGroupRoles(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {}
        #endregion

        #region Trash Methodes

        /// <summary>
        /// Search for deleted members in trash.
        /// </summary>
        /// <returns>Collection</returns>
        public SsoCustomGroupRoles RummageTrashcan()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			SsoCustomGroupRoles trashCol = new SsoCustomGroupRoles(null, true);
			trashCol.IsTrash = true;
			trashCol.Root(this.Root());
			trashCol.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid, SsoCustomGroupRole> pair in this.TrashCan)
				if (pair.Value != null)
					trashCol.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

			if (trashCol.Count == 0)
			{
				try
				{
					trashCol.Refresh(true);
					foreach (SsoCustomGroupRole _SsoCustomGroupRole in trashCol)
						this.TrashCan[_SsoCustomGroupRole.Identification()] = _SsoCustomGroupRole;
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
			// The type name here is not "SsoCustomGroupRole", so it must match whatever the base
			// class looks up by ObjectType.
			return "SsoRoleAuthenticationObj";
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

        /// <summary>
        ///  This property returns collection's parent object.
        /// </summary>
		internal DataObjectBase Parent
		{
			get
			{
				return this.ParentObject;
			}
		}


		//USING Visual Studio Module Wizard an 'AlnoLix.Tree.SsoUser' doesnt know the right member type
		//SO we have to make some border line crossings.
		protected internal override SsoCustomGroupRole CreateMember(DataRow dr)
		{
			Guid _id = new Guid(dr[this.IdentificationColumn()].ToString());
			SsoCustomGroupRole mem = Root().Factory.CreateSsoCustomGroupRole(_id, this, this.IsReadOnly);
			if (mem != null)
			{
				if (!mem.IsValid && !mem.IsCheckedout)
				    mem.Refresh(dr);

				//and now set the correct, load time private variables etc
				try
				{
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
        /// Create new member: 'SsoCustomGroupRole' with new Identification ('Guid')
        /// </summary>
        /// <returns>new 'SsoCustomGroupRole'</returns>
        public SsoCustomGroupRole Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Create new member: 'SsoCustomGroupRole'
        /// </summary>
        /// <param name="id">Identification</param>
        /// <returns>new 'SsoCustomGroupRole'</returns>
		public SsoCustomGroupRole Add(Guid id)
		{
			this.OnAccess();
            SsoCustomGroupRole mem = null;
			if (!this.IsReadOnly)
			{
                SsoCustomGroupRole temp = Root().Factory.CreateSsoCustomGroupRole(id, this, this.IsReadOnly);
				if (temp != null)
				{
					temp.InitStatus(EObjectStatus.Inserted, true);
					// A new role link takes its parent from the owning collection, which can be
					// either a custom group or a role.
					if (this.ParentObject is SsoCustomGroup)
						temp.SsoCustomGroup = (SsoCustomGroup)this.ParentObject;
					if (this.ParentObject is SsoRole)
						temp.SsoRole = (SsoRole)this.ParentObject;
				    // The parent link is set before PostInitialize and before the member is added,
				    // so it is already present when they run.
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
