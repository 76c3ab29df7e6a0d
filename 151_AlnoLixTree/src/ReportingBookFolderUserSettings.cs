using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents a collection of <see cref="ReportingBookFolderUserSetting"/> objects.
    /// </summary>

    public class ReportingBookFolderUserSettings : DataCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <b>ReportingBookFolderUserSettings</b> class.
        /// </summary>
        /// <param name="Parent">The parent object of this collection.</param>
        /// <param name="ReadOnly">Determines if the created collection is readonly or not.</param>
        protected internal ReportingBookFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// The key indexer are used to get a certain <see cref="ReportingBookFolderUserSetting"/> object from the 
        /// collection. If the collection has an <see cref="DataObjectBase.OrderList"/>, the object is retrieved in the 
        /// given order.
        /// </summary>
        /// <example>
        /// Assuming objects is an instance of ReportingBookFolderUserSettings:
        /// <code>
        /// ReportingBookFolderUserSetting obj = objects[ new Guid( "5733A4BA-0E90-4336-BDD8-EDC233D9E403" )];
        /// </code>
        /// </example>

        public new ReportingBookFolderUserSetting this[Guid key]
        {
            get
            {
                CheckTimeStamp();

                OnAccess();

                // A missing key gives null. It only throws when Root().IndexerThrowsException is
                // set.
                object obj = m_diction[key];
                if ((obj == null) && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

                return (ReportingBookFolderUserSetting)obj;
            }
        }

        /// <summary>
        /// The index indexer works like the key indexer, but the objects are retrieved by an index instead of the key.
        /// In both indexers, the orderlist can be used to define in which order the objects are retrieved. Indexes
        /// always start with 0. If the collection has no orderlist, the objects are retrieved in an arbitary order.
        /// </summary>
        /// <returns>The returned object or null if no object found.</returns>
        /// <example>
        /// Assuming objects is an instance of ReportingBookFolderUserSettings:
        /// <code>
        /// ReportingBookFolderUserSetting obj = objects[ 0 ];
        /// </code>
        /// </example>

        public new ReportingBookFolderUserSetting this[int Index]
        {
            get
            {
                // cnt starts at -1, so Index 0 matches the first enumerated object. An index past
                // the end, or a negative one, returns null.
                int cnt = -1;
                ReportingBookFolderUserSetting obj = null;

                // With no order list, the lookup walks the enumeration, which costs time in
                // proportion to Index.
                if (m_orderlist == null)
                {
                    ReportingBookFolderUserSettingsEnumerator Etor = GetEnumerator();
                    while (Etor.MoveNext())
                    {
                        cnt++;
                        obj = Etor.Current;
                        if (cnt == Index)
                            return obj;
                    }
                }
                else
                {
                    // Asking past the end of the order list appends every member not yet listed,
                    // numbered on from the current count. For example, with 2 listed ids and 5
                    // members, a request for 3 adds the missing 3 under keys 2, 3 and 4, then
                    // returns the one at key 3. The order list is therefore changed by this
                    // getter.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (DictionaryEntry item in m_diction)
                        {
                            DataObjectBase o = (DataObjectBase)item.Value;
                            Guid no = o.Identification();
                            if (!m_orderlist.ContainsValue(no))
                                m_orderlist.Add(m_orderlist.Count, o.Identification());
                        }
                    }

                    if (Index < m_orderlist.Count)
                    {
                        Guid id = m_orderlist[Index];
                        // The key indexer is used, so the timestamp check and the
                        // IndexerThrowsException rule still apply.
                        return this[id];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The GetEnumerator method returns an enumerator to browse all the collectionitems. If an orderlist 
        /// exists, the collectionitems are browesed in the listed order, else the objects are browsed in
        /// the same order as the keys are stored. This means usually that the objects are enumerated
        /// in no special order and in an undeterministic way.
        /// </summary>
        /// <example>
        /// Assuming objects is an instance of ReportingBookFolderUserSettings:
        /// <code>
        /// ReportingBookFolderUserSettings.ReportingBookFolderUserSettingsEnumerator Etor = objects.GetEnumerator();
        /// while ( Etor.MoveNext() ) { ReportingBookFolderUserSetting obj = Etor.Current;}
        /// </code>
        /// </example>

        public ReportingBookFolderUserSettingsEnumerator GetEnumerator()
        {
            // The check runs on every call before enumeration starts.
            CheckTimeStamp();

            OnAccess();
            return new ReportingBookFolderUserSettingsEnumerator(base.GetEnumerator());
        }


        /// <summary>
        /// The RummageTrashcan method can be used to retreive the removed objects from the collections internal
        /// trashcan. All objects stored in the trashcan are returned as a new collection.
        /// If there is no objects in the trashcan, a null reference is returned.
        /// </summary>
        /// <example>
        /// Assuming objects is an instance of ReportingBookFolderUserSettings:
        /// <code>
        /// ReportingBookFolderUserSettings trashbag = objects.RummageTrashcan();
        /// </code>
        /// </example>
        public new ReportingBookFolderUserSettings RummageTrashcan()
        {
            CheckTimeStamp();

            OnAccess();

            // The copy has no parent, is read-only and is flagged as trash. It shares the root and
            // the where clause, so Refresh loads the same selection.
            ReportingBookFolderUserSettings newcol = new ReportingBookFolderUserSettings(null, true);
            newcol.m_isTrash = true;
            newcol.Root(Root());

            newcol.m_WhereClause = m_WhereClause;

            foreach (DictionaryEntry item in m_trashcan)
            {
                ReportingBookFolderUserSetting obj = (ReportingBookFolderUserSetting)item.Value;
                // Null entries in the trashcan are skipped.
                if (obj != null)
                    newcol.m_diction.Add(obj.Identification(), obj);
            }

            // An empty trashcan is refilled from the database, and the loaded objects are stored
            // back in m_trashcan for later calls.
            if (newcol.Count == 0)
            {
                try
                {
                    newcol.Refresh(true);

                    foreach (DataObjectBase d in newcol)
                        m_trashcan[d.Identification()] = d;
                }
                catch (Exception ex)
                {
                    // A load failure is only logged. The caller then gets null, just as for an
                    // empty trashcan.
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }

            if (newcol.Count == 0)
                return null;

            return newcol;
        }

        /// <summary>
        /// Returns the string representation of the managed object type.
        /// </summary>
        /// <returns>The object type as a string</returns>

        public override string ObjectType()
        {
            return "ReportingObjectUserSetting";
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

        internal ReportingBookFolder Parent
        {
            get { return (ReportingBookFolder)this.m_Parent; }
        }

        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
        {
            // new Guid throws FormatException when the ID column is empty or not a Guid.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());

            ReportingBookFolderUserSetting obj = Root().Factory.CreateReportingBookFolderUserSetting(id, this, IsReadOnly);

            // A factory object that is already valid or checked out is returned without being
            // re-read from this row.
            if ((obj != null) && !obj.IsValid && !obj.IsCheckedout)
                obj.Refresh(dr);

            // Init status of the object if collection validate result.
            try
            {
                // StampStatus is optional. When the column is missing or not a number, the
                // exception is swallowed and both InitStatus and PostInitialize are skipped.
                EObjectStatus stats = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(stats, false);
                obj.PostInitialize();
            }
            catch (Exception) { }

            return obj;
        }

        /// <overloads>
        /// <summary>
        /// Creates a new data object member of type ReportingBookFolderUserSetting.
        /// </summary>
        /// <remarks>
        /// A id key must be supplied for new collections values.
        /// </remarks>
        /// <example>
        /// Assuming objects is an instance of ReportingBookFolderUserSettings:
        /// <code>
        /// ReportingBookFolderUserSetting obj = objects.Add();
        /// </code>
        /// </example>
        /// </overloads>
        public ReportingBookFolderUserSetting Add()
        {
            // Creates the member under a new random id.
            return Add(Guid.NewGuid());
        }


        /// <include file='DWIdentification.xml' path='dwcollection/include[@name="CreateNewID"]'/>
        public ReportingBookFolderUserSetting Add(Guid id)
        {
            OnAccess();

            ReportingBookFolderUserSetting obj = null;
            // A read-only collection throws. A null result from the factory returns null and adds
            // nothing.
            if (!IsReadOnly)
            {
                obj = Root().Factory.CreateReportingBookFolderUserSetting(id, this, IsReadOnly);
                if (obj != null)
                {
                    obj.InitStatus(EObjectStatus.Inserted, true);

                    // The folder id comes from the parent object, so Add needs a parent.
                    // Collections built with a null parent, such as the trashcan copy, are
                    // read-only and throw before reaching this point.
                    obj.IDFolderReport = this.m_Parent.Identification();
                    obj.PostInitialize();

                    // The object is added only after its status, folder id and PostInitialize are
                    // set.
                    AddMemberToCollection(obj);
                }

            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return obj;
        }

        #region ReportingBookFolderUserSettingsEnumerator 

        /// <summary>
        /// The ReportingBookFolderUserSettings.ReportingBookFolderUserSettingsEnumerator type supports a simple enumeration over
        /// a collection of <see cref="ReportingBookFolderUserSetting"/> objects.
        /// </summary>
        /// <remarks>
        /// This class is only to simplify enumerations of collections in the wc-space. Assuming objects is an instance of ReportingBookFolderUserSettings,
        /// the following statements are equal in result.
        /// <code language="CS">
        /// foreach( ReportingBookFolderUserSetting obj in objects ) { }
        /// </code>
        /// <code language="CS">
        /// ReportingBookFolderUserSettings.ReportingBookFolderUserSettingsEnumerator etor = objects.GetEnumerator ();
        /// while( etor.MoveNext() ) 
        /// { 
        ///		ReportingBookFolderUserSetting obj = etor.Current; 
        /// }
        /// </code>
        /// </remarks>

        public class ReportingBookFolderUserSettingsEnumerator
        {
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Creates a new ReportingBookFolderUserSettingsEnumerator instance.
            /// </summary>
            /// <param name="baseEnum">The base IEnumerator object.</param>

            public ReportingBookFolderUserSettingsEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            /// <summary>
            /// The MoveNext method moves the enumerator over the collection to the next object
            /// in the list.
            /// </summary>
            /// <returns>
            /// Returns false if the end of the list is reached, otherwise true.
            /// </returns>

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// The Current property gets the current <see cref="ReportingBookFolderUserSetting"/> object in the list.
            /// </summary>

            public ReportingBookFolderUserSetting Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // The base enumerator must yield DictionaryEntry items whose Value is a
                    // ReportingBookFolderUserSetting. Anything else throws InvalidCastException.
                    DictionaryEntry item = (DictionaryEntry)o;
                    return (ReportingBookFolderUserSetting)item.Value;
                }
            }

            /// <summary>
            /// The Reset() method sets the enumerator to it's initial position, which is before the first element in
            /// the collection list. In effect, you have to call the <see cref="MoveNext"/> method once
            /// to get the first collection element.
            /// </summary>

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        #endregion
    }
}
