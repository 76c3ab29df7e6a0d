using System;using System.Collections;using System.Data;using AlnoLix.ServerAPI;namespace AlnoLix.Tree {	public class SsoRolePermissions : AlnoLix.Tree.DataCollectionBase
	{
		#region Constructor
		protected internal SsoRolePermissions(AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly):base(Parent, ReadOnly){}

		#endregion
		#region Indexers
		/// <summary>
		/// Indexe (Key) get-property of the SsoRolePermissions collection
		/// </summary>		
		/// <param name="key">Key of the requested SsoRolePermission</param>
		/// <returns>Reference to requested SsoRolePermission</returns>
		public AlnoLix.Tree.SsoRolePermission this[Guid key]
		{
			get
			{
				CheckTimeStamp ();                     // check if the time stamp for select actions is still up-to-date
				OnAccess ();                           // sign access to this group			
				// try to get object from hash table
				object obj = m_diction[key];
				// A missing key gives null, or an exception when Root().IndexerThrowsException is
				// set.
				if (obj == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}
				return (SsoRolePermission) obj;
			}
		}

		/// <summary>
		/// Gets the SsoRolePermission by the given index (slow because it only can view for the next object)
		/// </summary>
		/// <param name="Index">Index of the requested SsoRolePermission</param>
		/// <returns>SsoRolePermission object to the specified index</returns>
		public new SsoRolePermission this[int Index]
		{
			get
			{
				// The current index is initialised with -1 so the first object will be read at the index 0
				int currentIndex = -1;
				SsoRolePermission currSsoRolePermission = null;

				if(m_orderlist == null) // orderlist not available
				{
					SsoRolePermissionsEnumerator enumerator = this.GetEnumerator();
					while (enumerator.MoveNext())
					{
						currentIndex++;
						currSsoRolePermission =  enumerator.Current;
						if(currentIndex == Index)
						{
							return currSsoRolePermission;
						}
					}
				}
				else // complete the ordered list and look for index there
				{
					// Dictionary members not yet in the order list are appended, in dictionary
					// order, before the index is tried again. An index still past the end gives
					// null.
					if(Index >= m_orderlist.Count)	// asked for invalid index
					{
						// regenerate order list
						foreach (DictionaryEntry de in m_diction)
						{
							DataObjectBase dataObjectBase    = (DataObjectBase)de.Value;
							Guid id	= dataObjectBase.Identification();
							if(!(m_orderlist.ContainsValue(id)))
							{
								m_orderlist.Add(m_orderlist.Count, dataObjectBase.Identification());
							}
						}
					}
					if (Index < m_orderlist.Count )
					{
						Guid id = m_orderlist[Index];
						// This goes through the key indexer, so it can throw when the id is not in
						// the dictionary.
						return this[id];
					}
				}
				return null;
			}
		}
		#endregion
		#region Class implementation
		/// <summary>
		/// gets the enumerator for the SsoRolePermission
		/// </summary>
		/// <returns>Enumertor for this collection</returns>
		public SsoRolePermissions.SsoRolePermissionsEnumerator GetEnumerator()
		{
			CheckTimeStamp ();    // check if the time stamp for select actions is still up-to-date
			OnAccess ();          // sign access to this group
			return new SsoRolePermissionsEnumerator  (base.GetEnumerator());
		}
		/// <summary>
		/// Builds a read-only trash collection with the same root and where clause, filled from the
		/// cached trashcan first.
		/// </summary>
		public AlnoLix.Tree.SsoRolePermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			SsoRolePermissions ssoRolePermissionss = new SsoRolePermissions (null, true);
			ssoRolePermissionss.m_isTrash = true;
			ssoRolePermissionss.Root(Root());
			ssoRolePermissionss.m_WhereClause = m_WhereClause;
			foreach(DictionaryEntry value in m_trashcan)
			{
				SsoRolePermission ssoRolePermission = (SsoRolePermission) value.Value;
				if (ssoRolePermission != null)
					ssoRolePermissionss.m_diction.Add(ssoRolePermission.Identification(), ssoRolePermission);
			}
			// Only when the cache held nothing is the trash loaded from the store, and the loaded
			// members are cached. Load errors are logged, not raised.
			if(ssoRolePermissionss.Count == 0)
			{
				try
				{
					ssoRolePermissionss.Refresh(true);
					foreach(DataObjectBase dataObjectBase in ssoRolePermissionss)
					{
						m_trashcan[dataObjectBase.Identification()] = dataObjectBase;
					}
				}
				catch(System.Exception ex) 
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}
			// An empty trash is reported as null.
			if (ssoRolePermissionss.Count == 0) return null; else return ssoRolePermissionss;
		}
		public override string ObjectType()
		{
			return "SsoRolePermission";
		}
		internal override string IdentificationColumn() {return "ID";}
		/// <summary>
		/// Unlike the other collections here, this one counts as an SSO member.
		/// </summary>
		internal override bool IsSsoMember(){return true;}
		internal override bool MultipleParentType() {return true;}
		internal override bool CheckoutEnabled() {return true;}
		new internal AlnoLix.Tree.DataObjectBase	Parent{get{return m_Parent;}}
		#endregion
		#region Enumerator
		/// <summary>
		/// Enumerator of SsoRolePermissions for easier programming
		/// </summary>		
		/// <remarks>
		/// An enumerator allows 
		/// 
		///		foreach (SsoRolePermission obj in collection) { }
		///	
		/// </remarks>
		public class SsoRolePermissionsEnumerator 
		{
			private IEnumerator baseEnumerator;

			public SsoRolePermissionsEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}


			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoRolePermission Current
			{
				get
				{
					object o = baseEnumerator.Current;
					return (SsoRolePermission) ((DictionaryEntry) o).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column must hold a Guid string, or the Guid constructor throws.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            var ssorolepermission = Root().Factory.CreateSsoRolePermission(id, this, IsReadOnly);
            // The row is applied only to members that are not yet valid and not checked out, so
            // local edits are kept.
            if (ssorolepermission != null && !ssorolepermission.IsValid && !ssorolepermission.IsCheckedout)
                ssorolepermission.Refresh(dr);
            try
            {
                // A missing or bad StampStatus is swallowed. The status is then not set and
                // PostInitialize is skipped.
                var status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                ssorolepermission.InitStatus(status, false);
                ssorolepermission.PostInitialize();
            }
            catch (Exception)
            {
            }
            return ssorolepermission;
        }
        public SsoRolePermission Add()
        {
            return Add(Guid.NewGuid());
        }

        public SsoRolePermission Add(Guid id)
        {
            OnAccess();
            SsoRolePermission newObject = null;
            // A read-only collection throws instead of adding.
            if (!IsReadOnly)
            {
                var newssorolepermission = Root().Factory.CreateSsoRolePermission(id, this, IsReadOnly);
                if (newssorolepermission != null)
                {
                    newssorolepermission.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    // Only the side that matches the parent's type is linked. With any other
                    // parent, neither link is set here.
                    if (m_Parent is SsoPermission)
                    {
                        newssorolepermission.SsoPermission = (SsoPermission)m_Parent;
                    }
                    if (m_Parent is SsoRole)
                    {
                        newssorolepermission.SsoRole = (SsoRole)m_Parent;
                    }
                    // The links are set before PostInitialize and before the member joins the
                    // collection.
                    newssorolepermission.PostInitialize();

                    AddMemberToCollection(newssorolepermission);
                    newObject = newssorolepermission;
                }//if
            }//if
            else throw new CollectionIsReadOnlyException(this.ObjectType());
            return newObject;
        }
	}
}
