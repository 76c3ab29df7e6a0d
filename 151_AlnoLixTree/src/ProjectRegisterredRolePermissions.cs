/*
 * Holds a typed collection of ProjectRegisterredRolePermission members on top of
 * DataCollectionBase, with members stored in m_diction keyed by their Guid. Lookups by key or by
 * position check the timestamp and record access before reading, and positional lookup uses
 * m_orderlist when it exists. Rows from the data layer become members through CreateMember, while
 * Add creates new members marked Inserted and links them to a ProjectRolePermission parent.
 * RummageTrashcan builds a separate read-only collection of trashed members, and the nested
 * enumerator turns dictionary entries into typed members.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;

using AlnoLix.ServerAPI.Database;



namespace AlnoLix.Tree
{
    public class ProjectRegisterredRolePermissions : DataCollectionBase
    {

        #region Constructors

        protected internal ProjectRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {  }

        #endregion
        #region Accessors

        /// <summary>
        /// When the lookup yields null, this returns null unless the root's IndexerThrowsException
        /// is set, in which case it throws instead.
        /// </summary>
        public ProjectRegisterredRolePermission this[Guid key] {
            get {
                CheckTimeStamp();
                OnAccess();
                object obj = m_diction[key];
                if (obj == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (ProjectRegisterredRolePermission)(obj);
            }
        }

        /// <summary>
        /// Index is zero-based: without m_orderlist the enumeration is walked until the count
        /// matches, so Index 2 returns the third member. A negative or too large Index returns
        /// null.
        /// </summary>
        public ProjectRegisterredRolePermission this[int Index] {
            get {
                int count = -1;
                ProjectRegisterredRolePermission member = null;
                if (m_orderlist == null) {
                    foreach (ProjectRegisterredRolePermission item in this) {
                        count++;
                        member = item;
                        if (count == Index) {
                            return member;
                        }
                    }
                }
                else {
                    // When Index lies past the recorded order, each member not yet in m_orderlist
                    // is appended at the next position. For example, with 3 ordered entries and 5
                    // members, the two missing ones get positions 3 and 4 in dictionary
                    // enumeration order. The ContainsValue check keeps a Guid from being listed
                    // twice.
                    if (Index >= m_orderlist.Count) {
                        foreach (DictionaryEntry de in m_diction) {
                            DataObjectBase dob_data = (DataObjectBase)(de.Value);
                            Guid var = dob_data.Identification();
                            if (!m_orderlist.ContainsValue(var)) {
                                m_orderlist.Add(m_orderlist.Count, dob_data.Identification());
                            }
                        }
                    }
                    // The position resolves through the Guid indexer, so a Guid missing from
                    // m_diction can still throw there.
                    if (Index < m_orderlist.Count) {
                        Guid guid = m_orderlist[Index];
                        return this[guid];
                    }
                }
                return null;
            }
        }

#endregion
        #region Public Methods

        /// <summary>
        /// Hides the base enumerator so foreach over this collection yields typed members rather
        /// than dictionary entries.
        /// </summary>
        public new ProjectRegisterredRolePermissionsEnumerator GetEnumerator() {
            CheckTimeStamp();
            OnAccess();
            return new ProjectRegisterredRolePermissionsEnumerator(base.GetEnumerator());
        }

        public ProjectRegisterredRolePermissions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash collection has no parent and is read-only, but shares this collection's
            // root and where clause, which its Refresh relies on.
            ProjectRegisterredRolePermissions _col = new ProjectRegisterredRolePermissions(null, true);
            _col.m_isTrash = true;
            _col.Root(this.Root());
            _col.m_WhereClause = m_WhereClause;

            foreach (DictionaryEntry item in m_trashcan) {
                ProjectRegisterredRolePermission obs_data = (ProjectRegisterredRolePermission)(item.Value);
                if (obs_data != null)
                    _col.m_diction.Add(obs_data.Identification(), obs_data);
            }
            // Only when the in-memory trashcan gives nothing is the data layer asked. Loaded
            // members are cached back into m_trashcan so later calls find them, and any failure is
            // logged and swallowed.
            if (_col.Count == 0) {
                try {
                    _col.Refresh(true);
                    foreach (DataObjectBase member in _col) {
                        m_trashcan[member.Identification()] = member;
                    }
                }
                catch (Exception ex) {
                    Tools.Log.LOG.WriteError(ex);
                }
            }
            // An empty result is returned as null, not as an empty collection.
            if (_col.Count == 0) {
                return null;
            }
            return _col;
        }
        #endregion
        #region Public Properties

        public override string ObjectType()
        {
            return "RegisterredModelRolePermission";
        }

        #endregion
        #region Internal Properties
        internal override string IdentificationColumn() {
            return "ID";
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

         internal override bool CheckoutEnabled() {
            return true;
         }
        #endregion
        #region Server-Side Methods
        protected internal override DataObjectBase CreateMember(DataRow dr) {
            Guid guid = new Guid(dr[IdentificationColumn()].ToString());
            // The factory may hand back an existing member. It is refreshed from the row only when
            // it is not valid and not checked out, so checked-out local state is not overwritten.
            ProjectRegisterredRolePermission member = Root().Factory.CreateProjectRegisterredRolePermission(guid, this, IsReadOnly);
            if (member != null && !member.IsValid && !member.IsCheckedout) {
                member.Refresh(dr);
            }
            // Any exception here, such as a missing StampStatus column or a null member, is
            // ignored, and PostInitialize is then skipped.
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(status, false);
                member.PostInitialize();
            }
            catch (Exception) { }

            return member;
        }
        #endregion
        #region Server-Side Actions
        public ProjectRegisterredRolePermission Add() {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws on a read-only collection. If the factory returns null, nothing is added and null
        /// is returned.
        /// </summary>
        public ProjectRegisterredRolePermission Add(Guid id) {
            OnAccess();
            ProjectRegisterredRolePermission obs_data = null;
			if (!IsReadOnly) {
                ProjectRegisterredRolePermission member = Root().Factory.CreateProjectRegisterredRolePermission(id, this, IsReadOnly);
				if (member != null) {
					member.InitStatus(EObjectStatus.Inserted, true);
					if ((m_Parent) is ProjectRolePermission) {
						member.ProjectRolePermission = (ProjectRolePermission)(m_Parent);
					}
					member.PostInitialize();
					AddMemberToCollection(member);
                    obs_data = member;
				}
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obs_data;
        }
        #endregion

		/// <summary>
		/// Current assumes the base enumerator yields DictionaryEntry items whose values are
		/// ProjectRegisterredRolePermission instances.
		/// </summary>
		public class ProjectRegisterredRolePermissionsEnumerator
		{

			private IEnumerator baseEnumerator;

			public ProjectRegisterredRolePermissionsEnumerator(IEnumerator baseEnum) {
				baseEnumerator = baseEnum;
			}

			public bool MoveNext() {
				return baseEnumerator.MoveNext();
			}

            public ProjectRegisterredRolePermission Current {
					get {
                        object obj = baseEnumerator.Current;
                        return (ProjectRegisterredRolePermission)(((DictionaryEntry)obj).Value);
				}
			}

			public void Reset() {
				baseEnumerator.Reset();
			}
        }
    }
}
