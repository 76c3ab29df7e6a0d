/*
 * Keyed collection of SettingDataType objects stored in an inherited dictionary under their
 * Identification Guid, with lookups by Guid, by position, by case-insensitive name and by enum
 * value. The name, enum and positional lookups all end in GetEnumerator or the Guid indexer, and
 * those two call CheckTimeStamp and OnAccess before reading the dictionary. Members arrive either
 * through CreateMember, which builds one from a database row, or through Add, which creates a
 * fresh one marked Inserted. RummageTrashcan gives a separate read-only view of the inherited
 * trashcan dictionary, and reloads it from storage when that dictionary is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;


using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// An indexer miss returns null unless the root's IndexerThrowsException flag is set, in which
    /// case it throws MemberDoesNotExistOrIsNotAccessibleException. ContainsName calls Name
    /// directly, so it never takes that path.
    /// </summary>
    public class SettingDataTypes : DataCollectionBase
    {
        #region protected and internal constructors
        /// <summary>
        /// Not public: instances come from the root's factory, or from RummageTrashcan with a null
        /// parent.
        /// </summary>
        protected internal SettingDataTypes(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
            
        }
		#endregion protected and internal constructors

		#region indexer properties

        public SettingDataType this[ Guid key ]
        {
            get
            {
                // GetEnumerator and the name indexer make the same pair of calls before they read.
                CheckTimeStamp();
                OnAccess();

                object obj = m_diction[key];
                // A missing key gives null here, and the root's IndexerThrowsException flag
                // decides whether that null is returned or thrown.
                if (obj == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                
                return (SettingDataType)obj;
            }
        }

        /// <summary>
        /// Zero-based position lookup that returns null for a negative index or one past the end.
        /// Without an order list the position follows the dictionary's enumeration order.
        /// </summary>
        public SettingDataType this[Int32 Index]
        {
            get
            {
                Int32  idx = -1;
                SettingDataType obj = null;

                if (m_orderlist == null)
                {
                    // it is implemented under the assumption, that the collection uses
                    // the dictionary by default. Indizes may have different objects, if items are removed

                    SettingDataTypes.SettingDataTypesEnumerator enume = GetEnumerator();
                    // Counting starts at -1, so for Index 2 the third item returned by MoveNext is
                    // the match. A negative or too large index runs the loop out and falls through
                    // to return null.
                    while (enume.MoveNext())
                    {
                        idx = idx + 1;
                        obj = enume.Current;
                        if (idx == Index) return obj;
                    }
                }
                else
                {
                    // An index past the known order means some dictionary members have no order
                    // entry yet, so each one is appended at the next free position. Example: the
                    // order list holds positions 0 and 1 and the dictionary has three members;
                    // Index 2 appends the third key at position 2, and the lookup below then finds
                    // it.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (object objDict in m_diction)
                        {
                            // Each dictionary item is a DictionaryEntry whose Value is the member,
                            // and that member's Identification is what the order list stores.
                            DataObjectBase baseObj = (DataObjectBase)((System.Collections.DictionaryEntry)objDict).Value;
                            Guid _key = baseObj.Identification();

                            if (!m_orderlist.ContainsValue(_key))
                            {
                                m_orderlist.Add(m_orderlist.Count, baseObj.Identification());
                            }
                        }
                    }

                    // If the index is still past the end after the catch-up, the position does not
                    // exist and null is returned. Otherwise the Guid indexer resolves it, with its
                    // own null or throw handling.
                    if (Index < m_orderlist.Count)
                    {
                        Guid key = m_orderlist[Index];
                        return this[key];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Wraps the base enumerator in a typed enumerator, after CheckTimeStamp and OnAccess.
        /// </summary>
        public SettingDataTypes.SettingDataTypesEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SettingDataTypes.SettingDataTypesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Returns a read-only view of deleted members, or null when there are none.
        /// </summary>
        public SettingDataTypes RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The view has no parent and is read-only, and it takes this collection's root and
            // where clause before any Refresh runs.
            SettingDataTypes trashColl = new SettingDataTypes(null, true);
            trashColl.m_isTrash = true;
            trashColl.Root(Root());
            trashColl.m_WhereClause = m_WhereClause;
            // The view is filled from the in-memory trashcan first, and entries whose value is
            // null are skipped.
            foreach (object item in this.m_trashcan)
            {
                SettingDataType _obj = (SettingDataType)((System.Collections.DictionaryEntry)item).Value;
                if (_obj != null)
                {
                    trashColl.m_diction.Add(_obj.Identification(), _obj);
                }
            }
            // With an empty trashcan the view is reloaded from storage with enforce set. Each
            // loaded member is written back into m_trashcan under its Identification, so the next
            // call is served from memory without a Refresh.
            if (trashColl.Count == 0)
            {
                try
                {
                    trashColl.Refresh( /* enforce */true);
                    foreach (DataObjectBase obj_ in trashColl)
                    {
                        m_trashcan[obj_.Identification()] = obj_;
                    }
                }
                catch (Exception exc)
                {
                    // A failed reload is logged and treated as an empty trash, which ends in a
                    // null return.
                    LOG.WriteError(exc);
                }
            }

            if (trashColl.Count == 0)
            {
                return null;
            }
            return trashColl;
        }

        /// <summary>
        /// Case-insensitive lookup through Name. A miss is returned as null or thrown, as with the
        /// Guid indexer.
        /// </summary>
        public SettingDataType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();

                SettingDataType obj = Name(memberName);
                if (obj == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                
                return obj;
            }
        }

        /// <summary>
        /// True when a member of that name exists, compared without regard to case.
        /// </summary>
        public bool ContainsName(string name)
        {
            return !(Name(name) == null);
        }

        /// <summary>
        /// Linear scan of the enumeration with both sides upper-cased, so "abc" matches a member
        /// named "ABC". When names repeat the first match wins, and a null argument or a member
        /// without a name never matches.
        /// </summary>
        private SettingDataType Name(string membername)
        {
            if (membername == null)
                return null;
            SettingDataType obj = null;

            SettingDataTypes.SettingDataTypesEnumerator e = GetEnumerator();
            while (e.MoveNext())
            {
                obj = e.Current;
                if ((obj != null) && (obj.Name != null) && obj.Name.ToUpper().Equals(membername.ToUpper()))
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// The enum value is turned into its Guid by SettingDataType.GetEnumID, then the Guid
        /// indexer's miss handling applies.
        /// </summary>
        public SettingDataType this[ESettingDataType enumKey]
        {
            get
            {
                Guid enumID = SettingDataType.GetEnumID(enumKey);
                return this[enumID];
            }
        }
	
        #endregion indexer properties
        
        #region internal, virtual methods
        /// <summary>
        /// Type name passed to the exceptions thrown by the indexers and by Add.
        /// </summary>
        public override string ObjectType()
        {
            return "SettingDataType";
        }

        /// <summary>
        /// Column that CreateMember parses to get each member's Guid.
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
            return false;
        }

        /// <summary>
        /// Builds a member from a database row. The factory creates the object for the row's ID,
        /// and the row is loaded into it only if the object is neither valid nor checked out, so a
        /// checked-out object isn't overwritten from the row.
        /// </summary>
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
        {
            // new Guid throws a FormatException if the column text is not a valid Guid.
            Guid GuidT = new Guid(dr[IdentificationColumn()].ToString());
            SettingDataType newObj = Root().Factory.CreateSettingDataType(GuidT, this, IsReadOnly);
            if (newObj != null && !newObj.IsValid && !newObj.IsCheckedout)
                newObj.Refresh(dr);

            try
            {
                // Status 0 sets no flags, unlike Add, which passes Inserted. Any exception from
                // initialisation is swallowed and the object is still returned.
                EObjectStatus objStatus = 0;
                newObj.InitStatus(objStatus, false);
                newObj.PostInitialize();
            }
            catch (Exception){ }
            return newObj;
        }
        #endregion internal, virtual methods

        #region Add - public functions
        /// <summary>
        /// Overload that gives the new member a fresh random Guid.
        /// </summary>
        public SettingDataType Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Creates a member with the given id and marks it Inserted. It throws
        /// CollectionIsReadOnlyException on a read-only collection and returns null if the factory
        /// yields no object.
        /// </summary>
        public SettingDataType Add(Guid id)
        {
			OnAccess();
            SettingDataType NewObj = null;
            if (!IsReadOnly)
            {
                SettingDataType createdObj = Root().Factory.CreateSettingDataType(id, this, IsReadOnly);
                if (createdObj != null)
                {
                    // Status and PostInitialize are set before AddMemberToCollection, so the
                    // member is initialised by the time it joins the collection.
                    createdObj.InitStatus(EObjectStatus.Inserted, true);
                    createdObj.PostInitialize();
                    AddMemberToCollection(createdObj);
                    NewObj = createdObj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());
            
            return NewObj;
        }
        #endregion Add

		#region enumerator		
        /// <summary>
        /// Typed wrapper whose Current unwraps DictionaryEntry.Value and casts it. It therefore
        /// needs a base enumerator that yields DictionaryEntry items holding SettingDataType
        /// values.
        /// </summary>
        public class SettingDataTypesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public SettingDataTypesEnumerator( System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SettingDataType Current 
            { 
                get 
                {
                    object obj = baseEnumerator.Current;
                    return (SettingDataType)((System.Collections.DictionaryEntry)obj).Value;
                } 
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
		#endregion enumerator		
    }
}
