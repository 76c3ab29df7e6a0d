/*
 * Holds the user setting objects of one booking store, keyed by Guid in m_diction, with an
 * optional m_orderlist that maps positions to IDs. CreateMember turns store rows into members, and
 * Add creates new members marked Inserted whose IDProjectOrModel is the parent store's ID.
 * RummageTrashcan returns a read-only collection of deleted members. It takes them from
 * m_trashcan, or from a store refresh when that is empty, and caches the refreshed ones back into
 * m_trashcan. The key indexer, GetEnumerator and RummageTrashcan run CheckTimeStamp and OnAccess
 * before they touch data.
 */
using System;

namespace AlnoLix.Tree
{
    // --------------------------------------------------------------------- //



    public class ApplicationBookingStoreUserSettings : DataCollectionBase
    {
        protected internal ApplicationBookingStoreUserSettings(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }

        // -----------------------------------------------------------------
        // Datenzugriffsfunktionen :
        // -----------------------------------------------------------------
        public ApplicationBookingStoreUserSetting this[System.Guid key]
        {
            get
            {
                // The time stamp check and OnAccess run before every keyed read.
                CheckTimeStamp();
                OnAccess();
                object result = m_diction[key];
                // A null lookup result throws only when the root's IndexerThrowsException is set;
                // otherwise null is returned.
                if ((result == null) && (Root().IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (ApplicationBookingStoreUserSetting)result;
            }
        }

        public ApplicationBookingStoreUserSetting this[int Index]
        {
            get
            {
                // Counting starts at -1 so that position 0 is the first enumerated member. This
                // branch enumerates from the start on each call, and an out-of-range Index returns
                // null.
                int count = -1;
                ApplicationBookingStoreUserSetting obj = null;
                if (m_orderlist == null)
                {
                    ApplicationBookingStoreUserSettingsEnumerator enu = this.GetEnumerator();
                    while (enu.MoveNext() == true)
                    {
                        count = count + 1;
                        obj = enu.Current;
                        if (count == Index)
                        {
                            return obj;
                        }
                    }
                }
                else
                {
                    // Members missing from the order list are appended at positions
                    // m_orderlist.Count, Count+1 and so on. With 5 listed and 1 unlisted member,
                    // the new one gets position 5.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (System.Collections.DictionaryEntry dicEntry in m_diction)
                        {
                            DataObjectBase obj1 = (DataObjectBase)dicEntry.Value;
                            System.Guid id = obj1.Identification();
                            if (m_orderlist.ContainsValue(id) == false)
                            {
                                m_orderlist.Add(m_orderlist.Count, obj1.Identification());
                            }
                        }
                    }
                    // An Index that is still beyond the extended list falls through to null.
                    if (Index < m_orderlist.Count)
                    {
                        System.Guid id = m_orderlist[Index];
                        // Resolution through the key indexer applies the same time stamp check and
                        // throw rule as a keyed read.
                        return this[id];
                    }
                }
                return null;
            }
        }

        // -----------------------------------------------------------------
        // Suchfunktionen :
        // -----------------------------------------------------------------
        public ApplicationBookingStoreUserSettingsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            // The base enumerator's DictionaryEntry items are wrapped so that Current yields typed
            // settings.
            return new ApplicationBookingStoreUserSettingsEnumerator(base.GetEnumerator());
        }

        // -----------------------------------------------------------------
        // Öffentliche Funktionen der Basisklasse :
        // -----------------------------------------------------------------

        public ApplicationBookingStoreUserSettings RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // Neue Objektliste erzeugen
            ApplicationBookingStoreUserSettings LC = new ApplicationBookingStoreUserSettings(null, true);
            // The new collection is flagged as trash, read-only and parentless, and it borrows the
            // root and where clause so its Refresh covers the same scope.
            LC.m_isTrash = true;
            LC.Root(this.Root());
            LC.m_WhereClause = this.m_WhereClause;

            // Erstmal alles in den Pseudopapierkorb kopieren...

            foreach (System.Collections.DictionaryEntry dicEntry in m_trashcan)
            {
                ApplicationBookingStoreUserSetting obj = (ApplicationBookingStoreUserSetting)dicEntry.Value;
                // Pseudo-TrashCan
                if (obj != null)
                {
                    LC.m_diction.Add(obj.Identification(), obj);
                }
            }

            // Dann nach Verfügbarkeit weiterer Objekte schauen...
            if (LC.Count == 0)
            {
                try
                {
                    LC.Refresh(true);

                    // Peusdo_Papierkorb auffüllen
                    foreach (DataObjectBase obj in LC)
                    {
                        m_trashcan[obj.Identification()] = obj;
                    }
                }
                catch (Exception ex)
                {
                    // A refresh error is logged, and with LC still empty the method returns null.
                    Tools.Log.LOG.WriteError(ex);
                }
            }

            if (LC.Count == 0)
            {
                return null;
            }

            return LC;
        }

        public override string ObjectType()
        {
            // Used as the type name in the exceptions raised by the indexer and by Add.
            return "ProjectOrModelUserSetting";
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
        /// Current casts the DictionaryEntry value to the user setting type and fails for any other
        /// stored type.
        /// </summary>
        public class ApplicationBookingStoreUserSettingsEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;

            public ApplicationBookingStoreUserSettingsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ApplicationBookingStoreUserSetting Current
            {
                get
                {
                    // die aktuelle Kombination lesen
                    object current = this.baseEnumerator.Current;
                    return (ApplicationBookingStoreUserSetting)((System.Collections.DictionaryEntry)(current)).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }

        // -----------------------------------------------------------------
        // Private Member:
        // -----------------------------------------------------------------

        internal ApplicationBookingStore Parent { get { return (ApplicationBookingStore)m_Parent; } }

        // -----------------------------------------------------------------
        // Private Funktionen der internen Basisklassenabstraktion :
        // -----------------------------------------------------------------


        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
        {
            // lesen des Primary Key:
            System.Guid newKey = new System.Guid(dr[IdentificationColumn()].ToString());
            // Instanzierung eines neues TreeObjects:
            ApplicationBookingStoreUserSetting member = this.Root().Factory.CreateApplicationBookingStoreUserSetting(newKey, this, this.IsReadOnly);
            // Refreshing from the row is limited to members that are not yet valid and not checked
            // out, so values being edited under a checkout are kept.
            if ((member != null) && (member.IsValid == false) && (member.IsCheckedout == false))
            {
                member.Refresh(dr);
            }
            try
            {
                // If StampStatus cannot be read or converted, or the member is null, the catch
                // swallows the error. The member is then returned without InitStatus or
                // PostInitialize applied.
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                // Den Status direkt setzen.
                member.InitStatus(status, false);
                member.PostInitialize();
            }
            catch (Exception)
            {
            }
            return member;
        }

        // -----------------------------------------------------------------
        // public methods (hidden):
        // -----------------------------------------------------------------

        /// <summary>
        /// Anlegen eines neuen Eintrags in der Child-Tabelle. Dazu wird eine temporäre ID erzeugt.
        /// </summary>
        public ApplicationBookingStoreUserSetting Add()
        {
            // Generates a new random Guid as the ID of the entry.
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Anlegen eines neuen Eintrags in der Child-Tabelle. Dazu muss eine gültige ID übergeben werden.
        /// </summary>
        public ApplicationBookingStoreUserSetting Add(System.Guid id)
        {
            OnAccess();
            ApplicationBookingStoreUserSetting result = null;
            // A read-only collection throws CollectionIsReadOnlyException.
            if (!IsReadOnly)
            {
                ApplicationBookingStoreUserSetting member = this.Root().Factory.CreateApplicationBookingStoreUserSetting(id, this, IsReadOnly);
                if (member != null)
                {
                    // The status is Inserted and IDProjectOrModel is taken from the parent store
                    // before PostInitialize and insertion into the collection. A null result from
                    // the factory makes the method return null without adding anything.
                    member.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    member.IDProjectOrModel = this.m_Parent.Identification();
                    member.PostInitialize();
                    this.AddMemberToCollection(member);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return result;
        }

    }
    // --------------------------------------------------------------------- //
}
