/*
 * Keeps the SsoManualUserPropertyValue objects of one SsoManualUser parent. Items live in
 * m_diction keyed by Guid, and m_orderlist, when present, maps positions to Guids for the int
 * indexer. Both indexers and GetEnumerator call CheckTimeStamp and OnAccess before they read.
 * CreateMember builds members from DataRows through the root factory. Add creates new Inserted
 * members tied to the parent's Guid. RummageTrashcan builds a separate read-only collection from
 * the trashcan entries, reloading it when that set is empty.
 */
using System;
using System.Data;

using System.Collections;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
        public class SsoManualUserPropertyValues : DataCollectionBase
        {
                /// <summary>
                /// Passes the parent and read-only flag to the base class unchanged.
                /// </summary>
                protected internal SsoManualUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
                        : base(Parent, ReadOnly)
                {
                }

                /// <summary>
                ///="!!!By CosID!!!"
                /// </summary>
                public new SsoManualUserPropertyValue this[System.Guid key]
                {
                        // A lookup that yields null returns null, unless
                        // Root().IndexerThrowsException is set; then it throws
                        // MemberDoesNotExistOrIsNotAccessibleException with ObjectType() and the
                        // key.
                        get
                        {
                                CheckTimeStamp();
                                OnAccess();
                                object item = m_diction[key];
                                if (item == null && Root().IndexerThrowsException)
                                {
                                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                                }
                                else return (SsoManualUserPropertyValue)item;
                        }
                }

                /// <summary>Get object in collection by index.
                /// Restriction : Pokud procházíme kolekci pomoci for, je zde test zda je optatrven order list. Pokud
                /// není, je naplnen seznamem z aktualni diction. To znamená že prvek viz index nemohl být
                /// na odpovídajicím indexu před vynulováním cache. V případě že se zde pracuje s daty 
                /// joinnutými z ostatních tabulek (nichž reálné detailní načítání je v čase vytvoření kolekce odloženo)
                /// a došlo k potřebe objekty vycistit z cache, může se stát že místy kde není dotaz nad všechny záznamy
                /// přijde seznam záznamů jiný que očekáváno. Proto je zde ošetřeno viz výše.</summary>
		public new SsoManualUserPropertyValue this[int Index]
		{
                        // Two paths. Without m_orderlist it walks the enumerator, counting from 0,
                        // and returns the item whose count equals Index. With m_orderlist, an
                        // Index past its end first appends missing items and then resolves through
                        // the Guid indexer. An Index that is never reached gives null.
                        get
                        {
                                int counter = -1;
                                SsoManualUserPropertyValue item = null;
                                if (m_orderlist == null)
                                {
                                        SsoManualUserPropertyValuesEnumerator enumerator = GetEnumerator();
                                        while (enumerator.MoveNext())
                                        {
                                                counter++;
                                                item = enumerator.Current;
                                                if (counter == Index)
                                                {
                                                        return item;
                                                }
                                        }
                                }
                                else 
                                {
                                        // Example: m_orderlist holds 3 Guids and m_diction holds 5
                                        // items. Index 4 appends the 2 missing Guids at positions
                                        // 3 and 4, in dictionary enumeration order, and then
                                        // position 4 is found.
                                        if (Index >= m_orderlist.Count)
                                        {
                                                DataObjectBase dataitem; System.Guid cosid;
                                                foreach (DictionaryEntry entry in m_diction)
                                                {
                                                        dataitem = (DataObjectBase)entry.Value;
                                                        cosid = dataitem.Identification();
                                                        // ContainsValue keeps a Guid from being listed
                                                        // twice, and using Count as the key keeps positions
                                                        // contiguous from 0.
                                                        if (!m_orderlist.ContainsValue(cosid)) {m_orderlist.Add(m_orderlist.Count,dataitem.Identification());}
                                                }
                                        }
                                        if (Index < m_orderlist.Count)
                                        {
                                                System.Guid cosid = m_orderlist[Index];
                                                // Goes through the Guid indexer, so its timestamp
                                                // and access checks and its IndexerThrowsException
                                                // rule apply here too.
                                                return this[cosid];
                                        }
                                }
                                return null;

                        }
		}

                /// <summary>
                /// Hides the base GetEnumerator, so foreach over this collection gets typed
                /// SsoManualUserPropertyValue items through the nested enumerator.
                /// </summary>
                public new SsoManualUserPropertyValuesEnumerator GetEnumerator()
                {
                        CheckTimeStamp();
                        OnAccess();
                        return new SsoManualUserPropertyValuesEnumerator(base.GetEnumerator());
                }

        	/// <summary>
        	/// The result has no parent, is read-only, is flagged as trash, shares this root and
        	/// copies m_WhereClause. It starts with the non-null items in m_trashcan.
        	/// </summary>
        	public SsoManualUserPropertyValues RummageTrashcan()
	        {
                        CheckTimeStamp();
		        OnAccess();
                        SsoManualUserPropertyValues r = new SsoManualUserPropertyValues(null, true);
                        r.m_isTrash = true;
                        r.Root(Root());
                        r.m_WhereClause = m_WhereClause;
                        //diction
                        SsoManualUserPropertyValue item;
                        foreach (object i in m_trashcan)
                        {
                                item = (SsoManualUserPropertyValue)((DictionaryEntry)i).Value;
                                if (item != null)
                                        r.m_diction.Add(item.Identification(), item);
                        }
                        // When no trashcan items were copied, the trash collection is refreshed.
                        // Each object it then holds is stored back into m_trashcan by Guid, so a
                        // later call finds them without refreshing again.
                        if (r.Count == 0)
                        {
                                try
                                {
                                        r.Refresh(true);
                                        foreach (DataObjectBase obj in r)
                                        {
                                                m_trashcan[obj.Identification()] = obj;
                                        }
                                }
                                catch (Exception exc)
                                {
                                        LOG.WriteError(exc);
                                }
                        }
                        // Callers get null rather than an empty collection when there is nothing
                        // in the trash.
                        if (r.Count == 0)
                        {
                                return null;
                        }
                        return r;
	        }


                #region Abstract methods implementation
                /// <summary>
                /// This name appears in the exceptions thrown by the Guid indexer and by Add, and
                /// it differs from the class name.
                /// </summary>
                public override string ObjectType()
                {
                        return "SsoPropertyValue";
                }

                internal override string IdentificationColumn()
                { 
                        return "ID";
                }

                internal override bool IsSsoMember()
                {
                        return true;
                }

                internal override bool MultipleParentType() { return true; }

                internal override bool CheckoutEnabled() { return true; }

                /// <summary>
                /// Casts m_Parent to SsoManualUser without calling OnAccess.
                /// </summary>
                internal new SsoManualUser Parent
                {
                        get
                        {
                                return (SsoManualUser)m_Parent;
                        }
                }

                /// <summary>
                /// The Guid comes from the ID column through new Guid(string), which throws
                /// FormatException on malformed text. A null from the factory is returned as null.
                /// </summary>
                protected internal override DataObjectBase CreateMember(DataRow dr)
                {
                        System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
                        SsoManualUserPropertyValue obj = Root().Factory.CreateSsoManualUserPropertyValue(id, this, IsReadOnly);
                        if (obj != null)
                        {
                                // The row is applied only to an object that is neither valid nor
                                // checked out, so an object already loaded or being edited keeps
                                // its current values.
                                if (!obj.IsValid && !obj.IsCheckedout)
                                        obj.Refresh(dr);
                                // Any exception while reading StampStatus or initializing the
                                // status is swallowed; the object is then returned without
                                // InitStatus and PostInitialize.
                                try
                                {
                                        EObjectStatus StampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                                        obj.InitStatus(StampStatus,false);
                                        obj.PostInitialize();
                                }
                                catch (Exception)
                                {}
                        }
                        return obj;
                }

                #endregion //Abstract methods implementation

                #region Tree editing methods
                /// <summary>
                /// Uses a fresh random Guid as the new member's key.
                /// </summary>
                public SsoManualUserPropertyValue Add()
                {
                        return Add(Guid.NewGuid());
                }

                /// <summary>
                /// A read-only collection throws CollectionIsReadOnlyException. If the factory
                /// returns null, nothing is added and null is returned.
                /// </summary>
                public SsoManualUserPropertyValue Add(System.Guid id)
                {
                        OnAccess();
                        SsoManualUserPropertyValue instance = null;
                        if (!IsReadOnly)
                        {
                                SsoManualUserPropertyValue tmpinstance = Root().Factory.CreateSsoManualUserPropertyValue(id, this, IsReadOnly);
                                if (tmpinstance != null)
                                {
                                        // Order: status Inserted first, then the parent link, then
                                        // PostInitialize, and only then the item joins the
                                        // collection.
                                        tmpinstance.InitStatus(EObjectStatus.Inserted,true);

                                        // Ties the new value to the owning parent's Guid; m_Parent
                                        // must not be null here.
                                        tmpinstance.IDCombAuthObj = m_Parent.Identification();
                                        tmpinstance.PostInitialize();
                                        AddMemberToCollection(tmpinstance);
                                        instance = tmpinstance;
                                }
                        }
                        else throw new CollectionIsReadOnlyException(ObjectType());
                        return instance;

                }
                #endregion

                /// <summary>
                /// Not an IEnumerator itself, but its MoveNext and Current members are enough for
                /// C# foreach. Current reads each base item as a DictionaryEntry and casts its
                /// Value.
                /// </summary>
                public class SsoManualUserPropertyValuesEnumerator
                {
                        System.Collections.IEnumerator baseEnumerator;
                        public SsoManualUserPropertyValuesEnumerator(IEnumerator baseEnum)
                        {
                                baseEnumerator = baseEnum;
                        }
                        public bool MoveNext()
                        {
                                return baseEnumerator.MoveNext();
                        }
                        public SsoManualUserPropertyValue Current
                        {
                                get 
                                {
                                        object o = baseEnumerator.Current;
                                        return (SsoManualUserPropertyValue)((DictionaryEntry)o).Value;
                                }
                        }
                        public void Reset()
                        {
                                baseEnumerator.Reset();
                        }

                }


        }

}
