using System;
using System.Runtime.Remoting;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace FendeZo
{
    /// <summary>
    /// The collection object for data type ProjectRoleAuthorizationObject. The class is the main access point for querying and creating ProjectRoleAuthorizationObject objects. There are various overloads of the Init and InitByCriteria functions for a ProjectRoleAuthorizationObjects object.
    /// </summary>
    [Guid("00D59754-8DDE-4a42-A890-33CC6E3F8491"),
    Description("The collection object for data type ProjectRoleAuthorizationObject"),
    ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ProjectRoleAuthorizationObjects : DataCollectionBase
    {
        // ----------------------------------------------------------
        // --- constructor
        // ----------------------------------------------------------
        #region constructor
        /// <summary>
        /// Constructor of the ProjectRoleAuthorizationObjects class.
        /// </summary>
        /// <param name="Parent">The parenting data object (for bottom-up referencing)</param>
        /// <param name="ReadOnly">If ReadOnly is true the colelction is read-only and does not allow adding new objects</param>
        protected internal ProjectRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {

        }
        #endregion
        // ----------------------------------------------------------
        // --- strongly typed enumerator
        // ----------------------------------------------------------
        #region strongly typed enumerator
        /// <summary>
        /// A strongly typed enumerator for the collection
        /// </summary>
        internal class ProjectRoleAuthorizationObjectsEnumerator
        {
            /// <summary>
            /// Wraps the untyped enumerator over the values of m_Collection. The cast to the
            /// element type happens only in Current.
            /// </summary>
            private IEnumerator baseEnumerator;

            /// <summary>
            /// A strongly typed enumerator constructor for the collection
            /// </summary>
            /// <param name="baseEnum">The parent typless enumerator</param>
            public ProjectRoleAuthorizationObjectsEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            /// <summary>
            /// Moves the collection to the next valid item
            /// </summary>
            /// <returns>true if there is still a valid item left in the collection</returns>
            public Boolean MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            /// <summary>
            /// Returns the current item in the collection
            /// </summary>
            public ProjectRoleAuthorizationObject Current
            {
                get
                {
                    Object b = baseEnumerator.Current;
                    // Assumes every value in m_Collection is a ProjectRoleAuthorizationObject. Any
                    // other value throws InvalidCastException here.
                    ProjectRoleAuthorizationObject c = (ProjectRoleAuthorizationObject)b;
                    return c;
                }
            }
            /// <summary>
            /// Resets the pointer in the collection (the base pointer).
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        internal ProjectRoleAuthorizationObjects.ProjectRoleAuthorizationObjectsEnumerator GetStrongEnumerator()
        {
            // The timestamp check and access hook run before the enumerator is built, the same as
            // in the keyed lookups.
            CheckTimeStamp();
            OnAccess();

            return new ProjectRoleAuthorizationObjects.ProjectRoleAuthorizationObjectsEnumerator(
                    m_Collection.Values.GetEnumerator());
        }
        #endregion
        // ----------------------------------------------------------
        // --- access members
        // ----------------------------------------------------------
        #region access operations
        /// <summary>
        /// Returns a ProjectRoleAuthorizationObject object by key. the function returns an exception if the key does not exist.
        /// </summary>
        /// <param name="key">string representation of the unique object id</param>
        /// <returns>An object of type ProjectRoleAuthorizationObject</returns>
        [DispId(50000)]
        [Description("Returns a ProjectRoleAuthorizationObject object by key. the function returns an exception "
             + "if the key does not exist.")]
        public ProjectRoleAuthorizationObject ItemByGuid(String key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // A key that is not in a Guid format throws FormatException, and a null key throws
                // ArgumentNullException. Both, like the not-found case, reach the caller wrapped
                // in COMTreeException.
                Object aobj = m_Collection[new Guid(key)];
                if (aobj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (ProjectRoleAuthorizationObject)aobj;
            }
            catch (Exception exc)
            {
                // Every failure reaches COM clients as a COMTreeException that wraps the original
                // exception, the not-found exception included.
                throw new COMTreeException(exc);
            }
        }
        /// <summary>
        /// Internal overload for callers that already hold a Guid. It skips string parsing but
        /// follows the same not-found and wrapping rules.
        /// </summary>
        internal ProjectRoleAuthorizationObject ItemByGuid(Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                Object aobj = m_Collection[key];
                if (aobj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (ProjectRoleAuthorizationObject)aobj;
            }
            catch (Exception exc)
            {
                throw new COMTreeException(exc);
            }
        }
        [DispId(50001)]
        [Description("Returns a ProjectRoleAuthorizationObject object by numeric index. The function returns " +
            "null if no ProjectRoleAuthorizationObject object with the given index was found.")]
        /// <summary>
        /// Returns a ProjectRoleAuthorizationObject object by numeric index. The function returns null if 
        /// no ProjectRoleAuthorizationObject object with the given index was found.
        /// </summary>
        /// <param name="Index">numeric c# index</param>
        /// <returns>An object of type ProjectRoleAuthorizationObject</returns>
        public ProjectRoleAuthorizationObject Item(int Index)
        {
            try
            {
                // Return make a temp pointer, because that is a function we cast before
                // we return the object.
                Int32 _k = -1;
                // _k starts at -1, so the first item yielded gets index 0. Index 2 returns the
                // third item in the order m_Collection.Values enumerates. A negative or too large
                // Index walks the whole collection and returns null rather than throwing.
                ProjectRoleAuthorizationObject _b = null;

                ProjectRoleAuthorizationObjectsEnumerator _p = this.GetStrongEnumerator();
                while (_p.MoveNext() == true)
                {
                    _k = _k + 1;
                    _b = _p.Current;
                    if (_k == Index)
                    {
                        return _b;
                    }
                }

                return null;
            }
            catch (Exception exc)
            {
                throw new COMTreeException(exc);
            }
        }
        [DispId(50005)]
        [Description("Returns the deleted ProjectRoleAuthorizationObjects which were moved to the trashcan. A checkin empties the trashcan.")]
        /// <summary>
        /// Returns the deleted ProjectRoleAuthorizationObjects which were moved to the trashcan. A checkin empties the trashcan. 
        /// </summary>
        /// <returns>An object of type ProjectRoleAuthorizationObjects (collection)</returns>
        public ProjectRoleAuthorizationObjects Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // The trashcan view is a separate read-only collection with no parent, marked as
                // trash and sharing this collection's root.
                ProjectRoleAuthorizationObjects newColl = new ProjectRoleAuthorizationObjects(null, true);
                newColl.m_isTrash = true;
                newColl.SetRoot(this.Root);

                ProjectRoleAuthorizationObject obj;
                foreach (DictionaryEntry kvp in m_trashcan)
                {
                    obj = (ProjectRoleAuthorizationObject)kvp.Value;
                    if (obj != null)
                    {
                        newColl.m_Collection.Add(obj.Identification(), obj);
                    }
                }
                // When nothing is cached in m_trashcan, the trash collection is loaded with
                // Refresh(true). The loaded objects are stored back into m_trashcan, so the next
                // call finds them without loading again.
                if (newColl.Count == 0)
                {
                    try
                    {
                        newColl.Refresh(true);
                        foreach (DataObjectBase obj2 in newColl)
                        {
                            m_trashcan[obj2.Identification()] = obj2;
                        }
                    }
                    catch (System.Exception exp)
                    {
                        // A failed load is only logged. The caller then gets null, the same as for
                        // an empty trashcan.
                        LOG.WriteError(exp);
                    }
                }
                // An empty trashcan returns null, not an empty collection, so COM callers must
                // test for Nothing.
                if (newColl.Count == 0)
                {
                    return null;
                }
                return newColl;
            }
            catch (Exception exc)
            {
                throw new COMTreeException(exc);
            }

        }
        #endregion
        #region internals for the specific collection
        /// <summary>
        /// Description in the base class
        /// </summary>
        [ComVisible(false)]
        public override String ObjectType()
        {
            return "ModelRoleAuthorizationObject";
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override String IdentificationColumn()
        {
            return "ID";
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override Boolean IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override Boolean MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override Boolean CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// Create data object from a datatable row
        /// </summary>
        /// <param name="dr">database row</param>
        /// <returns>the created data object</returns>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            DataObjectBase obj;
            // The ID column must hold a Guid string. Any other value throws FormatException here,
            // outside the try below.
            Guid oid = new Guid(dr[IdentificationColumn()].ToString());
            obj = this.Root.Factory.CreateProjectRoleAuthorizationObject(oid, this, IsReadOnly);
            if (obj != null)
            {
                // Only an object that is not valid, or not checked out, takes its values from the
                // row. A valid, checked-out instance keeps its in-memory values.
                if (!obj.IsValid || !obj.IsCheckedout)
                {
                    obj.Refresh(dr);
                }
            }
            // Status and post-initialization errors are ignored, for example a row without a
            // StampStatus column. The object is still returned.
            try
            {
                // StampStatus is stored as an integer and cast directly to EObjectStatus.
                EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(objectStatus, false);
                obj.PostInitialize();
            }
            catch (Exception)
            {
            }
            return obj;
        }
        #endregion
        // ----------------------------------------------------------
        // --- add, remove member
        // ----------------------------------------------------------
        #region add, remove member
        /// <summary>
        /// Create a new ProjectRoleAuthorizationObject object and add it to the collection
        /// </summary>
        [DispId(50010)]
        [Description("Create a new ProjectRoleAuthorizationObject object and add it to the collection")]
        public ProjectRoleAuthorizationObject Add()
        {
            try
            {
                OnAccess();
                ProjectRoleAuthorizationObject obj = null;
                // Adding to a read-only collection throws CollectionIsReadOnlyException, wrapped
                // in COMTreeException.
                if (!IsReadOnly)
                {
                    // generate a new guid
                    Guid oid = Guid.NewGuid();

                    // create new ProjectRoleAuthorizationObject object using the O-R factory manager
                    obj = this.Root.Factory.CreateProjectRoleAuthorizationObject(oid, this, IsReadOnly);
                    if (obj != null)
                    {
                        obj.InitStatus(EObjectStatus.Inserted, true);
                        // An exact type comparison: the role link is set only when the parent's
                        // runtime type is ProjectRole itself.
                        if (m_Parent.GetType() == typeof(ProjectRole))
                        {
                            obj.ProjectRole = (ProjectRole)(object)m_Parent;
                        }
                        obj.PostInitialize();
                        // simple add does not trigger a database insert! You have to call update to generate the actual row in the DB
                        AddMemberToCollection(obj);
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(this.ObjectType());
                }
                // If the factory returns null, nothing is added and null is returned.
                return obj;
            }
            catch (Exception exc)
            {
                throw new COMTreeException(exc);
            }
        }
        #endregion
    }
}
