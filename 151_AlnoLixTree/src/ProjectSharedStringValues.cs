using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
        /// <summary>
        /// A faux collection object implementing the IEnumerable interface.
        /// The idea here is that this class is a mechanism for cached
        /// retrieval of a particular type. Once the collection is initalized
        /// with a parent, (such as port A_Port) the object returns the
        /// cached A_Port.[Type] objects. If the parent port does not exist
        /// then this class initializes the cache from the database.
        /// </summary>
        public class ProjectSharedStringValues : DataCollectionBase
        {
                /// <summary>
                /// Constructor.  Internal meaning that it can only be invoked from within this assembly.
                /// </summary>
                /// <param name="Parent">The parent object for this particular collection.</param>
                /// <param name="ReadOnly">Set to true if this collection will be acting as a read only reference.</param>
                protected internal ProjectSharedStringValues(DataObjectBase Parent, bool ReadOnly)
                        : base(Parent, ReadOnly)
                {
                }

                /// <summary>
                /// Indexor.  Allow references such as ProjectSharedStringValues[UUID].
                /// </summary>
                /// <param name="key">
                /// The UUID as a <see cref="System.Guid"/> instance to be queried.
                /// </param>
                /// <returns>
                /// An instance of <see cref="AlnoLix.Tree.ProjectSharedStringValue"/>.
                /// </returns>
                public ProjectSharedStringValue this[Guid key]
                {
                        // CheckTimeStamp and OnAccess run before the dictionary is read. Keep this
                        // order so a lookup never reads m_diction ahead of them.
                        get
                        {
                                CheckTimeStamp();
                                OnAccess();

                                object o = m_diction[key];

                                // A missing key leaves o null. The result is then either null or
                                // an exception, depending on the root's IndexerThrowsException
                                // setting.
                                if (o == null && Root().IndexerThrowsException)
                                {
                                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                                }

                                return (ProjectSharedStringValue)o;
                        }
                }

                /// <summary>
                /// This opertaor returns the refrenced object at the specified location.
                /// </summary>
                /// <paramref name="Index">The location to be referenced.</paramref>
                /// <value>The referenced object instance.</value>
                /// <since> v1.0.0</since>
                public ProjectSharedStringValue this[int Index]
                {
                        get
                        {
                                // i starts at -1, so the first member is position 0. A negative
                                // Index never matches and falls through to null.
                                int i = -1;
                                ProjectSharedStringValue o = null;
                                //Just retrieve from the collection.
                                if( m_orderlist == null)
                                {
                                        // Without an order list, a position is the dictionary's
                                        // enumeration order, found by a linear walk on every call.
                                        ProjectSharedStringValuesEnumerator _enum =GetEnumerator();
		                       
		                        while(_enum.MoveNext())
		                        {
			                        i++;
			                        o = _enum.Current;
			                        if( i == Index )
			                        {
			                                return o;
			                        }
		                        }		                                                
                                }
                                else
                                {
                                        // The order list can fall behind the dictionary when
                                        // members are added later. For an index past its end,
                                        // every cached member not yet listed is appended under the
                                        // next free position. With 3 listed and 5 cached, the two
                                        // missing members get positions 3 and 4.
                                        if (Index >= m_orderlist.Count)
                                        {
                                                DataObjectBase childObject;
                                                Guid guid;

                                                foreach (DictionaryEntry item in m_diction)
                                                {
                                                        childObject = (DataObjectBase)item.Value;

                                                        guid = childObject.Identification();
                                                        if (!m_orderlist.ContainsValue(guid))
                                                        {
                                                                m_orderlist.Add(m_orderlist.Count, childObject.Identification());
                                                        }
                                                }
                                        }

                                        // An Index still past the end after this catch-up returns
                                        // null, whatever IndexerThrowsException says.
                                        if (Index < m_orderlist.Count)
                                        {
                                                Guid key = m_orderlist[Index];
                                                // Going through the Guid indexer repeats the cache
                                                // checks and applies its missing-key rule.
                                                return (this[key]);
                                        }
                                }

                                return null;

                        }
                }

                /// <summary>Returns the strongly typed enumerator for this collection.</summary>
                /// <returns>
                /// Returns the strongly typed enumerator for this collection.
                /// </returns>
                public ProjectSharedStringValuesEnumerator GetEnumerator()
                {
                        CheckTimeStamp();
                        OnAccess();
                        return (new ProjectSharedStringValuesEnumerator(base.GetEnumerator()));
                }

                /// <summary>
                /// Builds a separate read-only collection with no parent, marked as trash, sharing
                /// this root and where clause. Items already held in m_trashcan are used first, and
                /// null entries are skipped.
                /// </summary>
                public ProjectSharedStringValues RummageTrashcan()
                {
                        CheckTimeStamp();
                        OnAccess();
                        ProjectSharedStringValues collection = new ProjectSharedStringValues(null, true);
                        collection.m_isTrash = true;
                        collection.Root(this.Root());
                        collection.m_WhereClause = m_WhereClause;
                        ProjectSharedStringValue obj;
                        foreach (DictionaryEntry item in m_trashcan)
                        {
                                obj = (ProjectSharedStringValue)item.Value;
                                if (obj != null)
                                {
                                        collection.m_diction.Add(obj.Identification(), obj);
                                }
                        }
                        // The database is queried only when the trash cache yields nothing. The
                        // results are written back into m_trashcan keyed by ID, so the next call
                        // is served from the cache.
                        if (collection.Count == 0)
                        {
                                try
                                {
                                        collection.Refresh(true);
                                        foreach (DataObjectBase dataobject in collection)
                                        {
                                                m_trashcan[dataobject.Identification()] = dataobject;
                                        }
                                }
                                catch (Exception e)
                                {
                                        // A failed load is logged and swallowed. The caller then
                                        // gets null, the same as for an empty trash.
                                        AlnoLix.Tools.Log.LOG.WriteError(e);
                                }
                        }
                        // An empty result is returned as null, never as an empty collection.
                        if (collection.Count == 0)
                        {
                                return null;
                        }
                        else
                        {
                                return collection;
                        }
                }

                /// <summary>
                /// Returns a string object representing the TreeBase type of
                /// collection being managed.
                /// </summary>
                /// <returns>The TreeBase type as a string.</returns>
                public override string ObjectType()
                {
                        return "ProjectSharedStringValue";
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

                internal ProjectSharedString Parent
                {
                        get
                        {
                                // A parent of another type makes this cast throw
                                // InvalidCastException. A null parent returns null.
                                return (ProjectSharedString)m_Parent;
                        }
                }

                /// <summary>
                /// Implement the virtual method CreateMember which allows this base class
                /// to manage the many roles of this collection object.
                /// </summary>
                /// <paramref name="dr">The data row to load the member from.</paramref>
                /// <returns>A base class reference to DataObjectBase.</returns>
                /// <since>v1.0.0</since>
                protected internal override DataObjectBase CreateMember(DataRow dr)
                {
                        // The ID column must hold Guid text. A malformed or empty value makes the
                        // Guid constructor throw FormatException.
                        Guid guid = new Guid(dr[IdentificationColumn()].ToString());
                        ProjectSharedStringValue childobject = Root().Factory.CreateProjectSharedStringValue(guid, this, IsReadOnly);
                        // An object that is already valid or checked out keeps its in-memory
                        // values. Only other objects are filled from this row.
                        if (childobject != null && !childobject.IsValid && !childobject.IsCheckedout)
                        {
                                childobject.Refresh(dr);
                        }

                        // Any failure here, such as a missing or null StampStatus column, is
                        // swallowed. PostInitialize is then skipped as well.
                        try
                        {
                                EObjectStatus st = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                                childobject.InitStatus(st, false);
                                childobject.PostInitialize();
                        }
                        catch (Exception)
                        {

                        }

                        return childobject;
                }

                 /// <summary>
                /// Adds a new member to the collection and registers the member in the tree.
                /// Can only be used if this collection was retrieved with readonly = false.
                /// Raises the CollectionIsReadOnlyException exception
                /// if the collection is not read/write.
                /// </summary>
                /// <returns>The new member object.</returns>
                /// <since> v1.0.0</since>
                public ProjectSharedStringValue Add()
                {
                        // Each call uses a fresh random Guid as the member ID.
                        return Add(Guid.NewGuid());
                }

                /// <summary>
                /// Adds a new member to the collection and registers the member in the tree.
                /// Can only be used if this collection was retrived with readonly = false.
                /// Raises the CollectionIsReadOnlyException exception
                /// if the collection is not read/write.
                /// </summary>
                /// <param name="id">The ID of the new collection member.</param>
                /// <returns>The new member object.</returns>
                /// <since>v1.0.0</since>
                public ProjectSharedStringValue Add(Guid id)
                {
                        OnAccess();
                        ProjectSharedStringValue obj = null;

                        if (!IsReadOnly)
                        {
                                ProjectSharedStringValue childobj = Root().Factory.CreateProjectSharedStringValue(id, this, IsReadOnly);
                                // If the factory returns null, nothing is added and null is
                                // returned.
                                if (childobj != null)
                                {
                                        // The object is marked New before its parent ID is set and
                                        // before PostInitialize and registration. It therefore
                                        // enters the collection already linked to its parent
                                        // string.
                                        childobj.InitStatus(EObjectStatus.Inserted, true);

                                        childobj.IDProjectSharedString = m_Parent.Identification();

                                        childobj.PostInitialize();
                                        this.AddMemberToCollection(childobj);

                                        obj = childobj;
                                }
                        }
                        else
                        {
                                throw new CollectionIsReadOnlyException(ObjectType());
                        }

                        return obj;
                }

                /// <summary>
                /// This is not an IEnumerator, but MoveNext and Current are enough for foreach over
                /// the collection. The base enumerator yields DictionaryEntry pairs, and Current
                /// returns the Value.
                /// </summary>
                public class ProjectSharedStringValuesEnumerator
                {
                        private IEnumerator baseEnumerator;

                        public ProjectSharedStringValuesEnumerator(IEnumerator baseEnum)
                        {
                                baseEnumerator = baseEnum;
                        }

                        public bool MoveNext()
                        {
                                return (baseEnumerator.MoveNext());
                        }

                        public ProjectSharedStringValue Current
                        {
                                get
                                {
                                        object cur = baseEnumerator.Current;
                                        return (ProjectSharedStringValue)((DictionaryEntry)cur).Value;
                                }
                        }

                        public void Reset()
                        {
                                baseEnumerator.Reset();
                        }
                }

                /// <summary>
                /// This opertaor returns the refrenced object for the specified language.
                /// </summary>
                /// <paramref name="Culture">The culture of the project language to be referenced.</paramref>
                /// <value>The referenced object instance.</value>
                /// <since> v1.0.0</since>
                public ProjectSharedStringValue this[string Culture]
                {
                        get
                        {
                                // A fresh, parentless language collection is loaded from the
                                // database on every call. Nothing is cached between lookups.
                                ProjectLanguages projectLanguages = Root().Factory.CreateProjectLanguages(null, IsReadOnly);
                                string m_Columnname = "Culture";
                                // Single quotes are doubled because the culture is concatenated
                                // into the where clause as a quoted literal, so fr'x becomes
                                // fr''x. A null culture concatenates as an empty string, so it
                                // matches Culture = ''.
                                string escapedCulture = Culture == null ? null : Culture.Replace("'", "''");
                                string m_Where = DataObjectBase.WC_PREFIX + m_Columnname + " = '" + escapedCulture + "'";
                                projectLanguages.Init(m_Where);

                                if (projectLanguages.Count > 0)
                                {
                                        // Only the first matching language is used. Members are
                                        // compared against its stored Culture, not against the
                                        // argument text.
                                        ProjectLanguage projectLanguage = projectLanguages[0];
                                        ProjectSharedStringValue projectSharedStringValue = null;

                                        ProjectSharedStringValuesEnumerator _enum = GetEnumerator();
                                        while (_enum.MoveNext())
                                        {
                                                projectSharedStringValue = _enum.Current;
                                                if (projectSharedStringValue.ProjectLanguage.Culture == projectLanguage.Culture)
                                                {
                                                        return projectSharedStringValue;
                                                }
                                        }
                                }

                                // If there is no matching language, or no member for it, the
                                // result is null or an exception, per IndexerThrowsException.
                                if (Root().IndexerThrowsException)
                                {
                                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), Culture);
                                }

                                return null;
                        }
                }
                
        } // end of class
} // end of namespace
