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
        public class ProjectCommands : DataCollectionBase
        {
                /// <summary>
                /// Constructor.  Internal meaning that it can only be invoked from within this assembly.
                /// </summary>
                /// <param name="Parent">The parent object for this particular collection.</param>
                /// <param name="ReadOnly">Set to true if this collection will be acting as a read only reference.</param>
                protected internal ProjectCommands(DataObjectBase Parent, bool ReadOnly)
                        : base(Parent, ReadOnly)
                {
                }

                /// <summary>
                /// Indexor.  Allow references such as ProjectCommands[UUID].
                /// </summary>
                /// <param name="key">
                /// The UUID as a <see cref="System.Guid"/> instance to be queried.
                /// </param>
                /// <returns>
                /// An instance of <see cref="AlnoLix.Tree.ProjectCommand"/>.
                /// </returns>
                public ProjectCommand this[Guid key]
                {
                        get
                        {
                                // CheckTimeStamp and OnAccess run before the dictionary is read.
                                // Keep this order so a lookup never reads m_diction ahead of them.
                                CheckTimeStamp();
                                OnAccess();

                                object o = m_diction[key];

                                // A missing key leaves o null. The result is then null or an
                                // exception, per the root's IndexerThrowsException setting.
                                if (o == null && Root().IndexerThrowsException)
                                {
                                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                                }

                                return (ProjectCommand)o;
                        }
                }

                /// <summary>
                /// This opertaor returns the refrenced object at the specified location.
                /// </summary>
                /// <paramref name="Index">The location to be referenced.</paramref>
                /// <value>The referenced object instance.</value>
                /// <since> v1.0.0</since>
                public ProjectCommand this[int Index]
                {
                        get
                        {
                                // i starts at -1, so the first member is position 0. A negative
                                // Index never matches and returns null.
                                int i = -1;
                                ProjectCommand o = null;
                                //Just retrieve from the collection.
                                if( m_orderlist == null)
                                {
                                        // Without an order list, a position is the dictionary's
                                        // enumeration order, found by a linear walk on every call.
                                        ProjectCommandsEnumerator _enum =GetEnumerator();
		                       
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
                                        // The order list can fall behind the dictionary. For an
                                        // index past its end, cached members not yet listed are
                                        // appended under the next free positions. With 2 listed
                                        // and 4 cached, the missing two get positions 2 and 3.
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
                public ProjectCommandsEnumerator GetEnumerator()
                {
                        CheckTimeStamp();
                        OnAccess();
                        return (new ProjectCommandsEnumerator(base.GetEnumerator()));
                }

                /// <summary>
                /// Builds a separate read-only, parentless collection marked as trash, sharing this
                /// root and where clause. Cached trash items are copied first, and null entries are
                /// skipped.
                /// </summary>
                public ProjectCommands RummageTrashcan()
                {
                        CheckTimeStamp();
                        OnAccess();
                        ProjectCommands collection = new ProjectCommands(null, true);
                        collection.m_isTrash = true;
                        collection.Root(this.Root());
                        collection.m_WhereClause = m_WhereClause;
                        ProjectCommand obj;
                        foreach (DictionaryEntry item in m_trashcan)
                        {
                                obj = (ProjectCommand)item.Value;
                                if (obj != null)
                                {
                                        collection.m_diction.Add(obj.Identification(), obj);
                                }
                        }
                        // The database is queried only when the trash cache gave nothing. The
                        // results are stored back into m_trashcan by ID, so later calls are served
                        // from the cache.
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
                                        // sees null, as for an empty trash.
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
                /// This operator is specifically used by this  collection class to return the Indexed
                /// access to this collection core.
                /// </summary>
                /// <param name="memberName"> Name of the indexed member object.</param>
                /// <returns>
                /// The object of the target type or null.
                /// </returns>
                /// <since> v1.0.0</since>
                public ProjectCommand this[string memberName]
                {
                        get
                        {
                                // The checks run here and again inside Name through GetEnumerator,
                                // so each name lookup performs them twice.
                                CheckTimeStamp();
                                OnAccess();

                                ProjectCommand OrdinalObject = Name(memberName);
                                // A null name or no match gives null, or an exception when
                                // IndexerThrowsException is set.
                                if (OrdinalObject == null && Root().IndexerThrowsException)
                                {
                                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                                }
                                return OrdinalObject;
                        }
                }

                /// <summary>
                /// This is is a routine validation.  Return true
                /// indicates that this collection already contains the object else it may not
                /// or null was supplied or no member properties are loaded.
                /// </summary>
                /// <param name="name"> String which represents the obect property name.</param>
                /// <returns> Returns a Boolean which represents whether the object is contained by this collection.</returns>
                /// <since> v2.0.0</since>
                public bool ContainsName(string name)
                {
                        // This calls Name directly, so a missing or null name gives false even
                        // when the root's indexer would throw.
                        return !(Name(name) == null);
                }


                /// <summary>
                /// This method returns a reference to the ProjectCommand object identificed
                /// by the member name member.
                /// </summary>
                /// <param name="membername">
                /// The name of the object member to be retrieved.
                /// </param>
                /// <returns>An instance of AlnoLix.Tree.ProjectCommand.</returns>
                /// <since>v1.0.0</since>
                private ProjectCommand Name(string membername)
                {
                        // A null name never matches, not even a member whose Name is null.
                        if (membername == null)
                        {
                                return null;
                        }

                        //Walk it manaully
                        ProjectCommand obj = null;
                        ProjectCommandsEnumerator _enum = GetEnumerator();
                        while (_enum.MoveNext())
                        {
                                obj = _enum.Current;
                                // Matching is case-insensitive, upper-casing both sides with the
                                // current culture. The first match in enumeration order wins, and
                                // members with a null Name are skipped.
                                if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
                                {
                                        return obj;
                                }
                        }

                        return null;
                }

                /// <summary>
                /// Returns a string object representing the TreeBase type of
                /// collection being managed.
                /// </summary>
                /// <returns>The TreeBase type as a string.</returns>
                public override string ObjectType()
                {
                        return "ProjectCommand";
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

                internal Project Parent
                {
                        get
                        {
                                // A parent of another type makes this cast throw
                                // InvalidCastException. A null parent returns null.
                                return (Project)m_Parent;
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
                        ProjectCommand childobject = Root().Factory.CreateProjectCommand(guid, this, IsReadOnly);
                        // An object that is already valid or checked out keeps its in-memory
                        // values. Only other objects are filled from this row.
                        if (childobject != null && !childobject.IsValid && !childobject.IsCheckedout)
                        {
                                childobject.Refresh(dr);
                        }

                        // Any failure here, such as a missing or null StampStatus column, is
                        // swallowed, and PostInitialize is then skipped too.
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
                public ProjectCommand Add()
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
                public ProjectCommand Add(Guid id)
                {
                        OnAccess();
                        ProjectCommand obj = null;

                        if (!IsReadOnly)
                        {
                                ProjectCommand childobj = Root().Factory.CreateProjectCommand(id, this, IsReadOnly);
                                // If the factory returns null, nothing is added and null is
                                // returned.
                                if (childobj != null)
                                {
                                        // The object is marked New before IDProject is set and
                                        // before PostInitialize and registration. It therefore
                                        // enters the collection already linked to its parent
                                        // project.
                                        childobj.InitStatus(EObjectStatus.Inserted, true);

                                        childobj.IDProject = m_Parent.Identification();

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
                /// This is not an IEnumerator, but MoveNext and Current are enough for foreach. The
                /// base enumerator yields DictionaryEntry pairs, and Current returns the Value.
                /// </summary>
                public class ProjectCommandsEnumerator
                {
                        private IEnumerator baseEnumerator;

                        public ProjectCommandsEnumerator(IEnumerator baseEnum)
                        {
                                baseEnumerator = baseEnum;
                        }

                        public bool MoveNext()
                        {
                                return (baseEnumerator.MoveNext());
                        }

                        public ProjectCommand Current
                        {
                                get
                                {
                                        object cur = baseEnumerator.Current;
                                        return (ProjectCommand)((DictionaryEntry)cur).Value;
                                }
                        }

                        public void Reset()
                        {
                                baseEnumerator.Reset();
                        }
                }
                
        } // end of class
} // end of namespace
