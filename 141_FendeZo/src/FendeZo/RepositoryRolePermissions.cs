using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;

using FendeZo;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using System.Runtime.InteropServices;


namespace FendeZo
{
    /// <summary>
    /// The collection contains all data objects of the RepositoryRolePermission.
    /// </summary>
    /// <example>
    /// This example shows how to access a collection object.
    /// <code>
    /// using System;
    /// 
    ///  using FendeZo;
    /// 
    /// 	namespace DWCoreCS
    /// 	{
    /// 		/// <summary>
    /// 		/// This class demonstrates usage of collection objects in visual c#.
    /// 		/// This sample uses a connection for windows authentication to the FendeZo library to retrieve project objects from the server.
    /// 		/// </summary>
    /// 		class MainDemo
    /// 		{
    /// 			/// <summary>
    /// 			/// The main entry point for the CS application.
    /// 			/// </summary>
    /// 			[STAThread]
    /// 			static void Main(string[] args)
    /// 			{
    /// 			try
    /// 			{
    /// 				ApplicationInfo appinfo = new ApplicationInfo();
    /// 				// a connection will automatically be created if a connect to the server was executed
    /// 				appinfo.ConnectToLocal = true;
    /// 
    /// 				// retrieve the Projects collection for all projects for the full hierarchy - no filtering
    /// 				Projects projs = appinfo.Projects;
    /// 				projs.Init();
    /// 
    /// 				// enumerate all projects
    /// 				foreach (Project proj in projs)
    /// 				{
    /// 					//... do something with the Project object
    /// 				}
    /// 
    /// 				// use of CollectionIndexOutOfBoundsException exception if the filter is defined
    /// 				// access the first object
    /// 				if (projs.Count &gt; 0) {
    /// 					proj = projs.Item(1);
    /// 				} else {					
    /// 				}
    /// 
    /// 				// use of MemberDoesNotExistOrIsNotAccessibleException exception if the filter is defined
    /// 				// access an object with a key
    /// 				Project proj = projs.ItemByGuid("AB52A3CF-1C07-4F1C-8E70-C33B4EB6A9B3");
    /// 			}
    /// 			catch (System.Exception e)
    /// 			{
    /// 				Console.WriteLine(e.Message);
    /// 			}
    /// 		}
    /// 		}
    /// 	}
    /// </code>
    /// </example>
    [ComVisible(true)]
    [Guid("82eaa11b-044d-4961-9d65-bfd20ce5acda")]
    [Description("The collection object for data type RepositoryRolePermission")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RepositoryRolePermissions : DataCollectionBase
	{

        #region construction and destruction
        /// <summary>
        /// The default constructor.
        /// </summary>
        protected internal RepositoryRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region internal support
        /// <summary>
        /// The strong typed enumerator as an internal utility class
        /// </summary>
        internal class RepositoryRolePermissionsEnumerator
        {
            /// <summary>
            /// Construction of the enumerator.
            /// </summary>
            private System.Collections.IEnumerator baseEnumerator;

            /// <summary>
            /// Constructs the enumerator.
            /// </summary>
            public RepositoryRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                // The wrapper keeps the given enumerator and only adds a typed Current; it copies
                // nothing.
                this.baseEnumerator = baseEnum;
            }
            /// <summary>
            /// This function moves to the next
            /// </summary>
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            /// <summary>
            /// The strong typed enumerator.
            /// </summary>
            public RepositoryRolePermission Current
            {
                get
                {
                    object obj = this.baseEnumerator.Current;
                    // This throws InvalidCastException if a stored value is not a
                    // RepositoryRolePermission.
                    return (RepositoryRolePermission)obj;
                }
            }

            /// <summary>
            /// This function resets the enumerator.
            /// </summary>
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }

        /// <summary>
        /// Ienumerator compatible but improved enumerator function
        /// </summary>
        internal RepositoryRolePermissionsEnumerator GetStrongEnumerator()
        {
            // The timestamp and access checks run once when enumeration starts, not on each
            // MoveNext.
            this.CheckTimeStamp();
            this.OnAccess();
            // Enumeration order follows m_Collection.Values, and Item(Index) counts positions in
            // that same order.
            return new RepositoryRolePermissionsEnumerator(this.m_Collection.Values.GetEnumerator());
        }
        #endregion

        #region accessors

        /// <summary>
        /// Returns a RepositoryRolePermission object by key. Returns an exception if the key does not exist.
        /// </summary>
        /// <returns>Returns the particular RepositoryRolePermission object.</returns> with 
        [DispId(50000), Description("Returns a RepositoryRolePermission object by key. the function returns an exception if the key does not exist.")]
        public RepositoryRolePermission ItemByGuid(string key)
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // new Guid(key) throws for null or malformed text, and this surfaces as
                // COMTreeException. A well-formed key with no member gives
                // MemberDoesNotExistOrIsNotAccessibleException.
                RepositoryRolePermission ret = (RepositoryRolePermission) m_Collection[new System.Guid(key)];
                if (ret == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                return ret;
            }
            catch (System.Exception ex)
            {
            	throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Returns a RepositoryRolePermission object by key. Returns an exception if the key does not exist.
        /// </summary>
        /// <returns>Returns the particular RepositoryRolePermission object.</returns> with 
        internal RepositoryRolePermission ItemByGuid(System.Guid key)
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // This runs the same checks as the string overload, without the parsing step.
                RepositoryRolePermission ret = (RepositoryRolePermission) m_Collection[key];
                if (ret == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                return ret;
            }
            catch (System.Exception ex)
            {
            	throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Returns a RepositoryRolePermission object by numeric index. Returns null if no RepositoryRolePermission object with the given index
        /// was found in the collection. The index is zero-based.
        /// </summary>
        /// <returns>Returns the particular RepositoryRolePermission object.</returns> with 
        [Description("Returns a RepositoryRolePermission object by numeric index. The function returns null if no RepositoryRolePermission object with the given index was found."), DispId(50001)]
        public RepositoryRolePermission Item(int Index)
        {
            try
            {
                // cnt starts at -1 so the first member counts as index 0; Index 2 returns the
                // third member. A negative or too large index walks the whole collection and
                // returns null rather than throwing.
                int cnt = -1;
                RepositoryRolePermission member = null;
                RepositoryRolePermissions.RepositoryRolePermissionsEnumerator iter = GetStrongEnumerator();
                while(iter.MoveNext())
                {
                    cnt = cnt + 1;
                    member = iter.Current;
                    if (cnt == Index)
                        return member;
                }
                return null;
            }
            catch (System.Exception ex)
            {
            	throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Returns the collection of deleted data objects as a new object.
        /// </summary>
        /// <returns>Returns a collection of deleted data objects as a new object.</returns>
        [Description("Returns the deleted RepositoryRolePermissions which were moved to the trashcan. A checkin empties the trashcan."), DispId(50005)]
        public RepositoryRolePermissions Trashcan() 
        {
            // The result is a separate read-only collection with no parent, flagged as trash and
            // sharing this Root. Add on it therefore always throws.
            try
            {
                // check if the data has changed since loading
                this.CheckTimeStamp();
                // access (might raise an exception)
                this.OnAccess();
                // create new object instance
	            RepositoryRolePermissions tempcoll = new RepositoryRolePermissions(null, true);
                // set trashcollection on
                tempcoll.m_isTrash = true;
                // set root
                tempcoll.SetRoot(this.Root);
                // initialize the temp collection with the cached objects
                RepositoryRolePermission obj = null;
                // Cached trash entries are copied first, and null values are skipped.
                foreach (System.Collections.DictionaryEntry each in this.m_trashcan)
                {
                    obj = (RepositoryRolePermission) each.Value;
                    if (obj != null)
                        tempcoll.m_Collection.Add(obj.Identification(), obj);
                }
                // if the cache is empty, load the data from the database
                if (tempcoll.Count == 0)
                {
                    // The database is read only when the cache supplied nothing. Loaded objects
                    // are then stored in m_trashcan by Identification, so later calls are served
                    // from the cache.
                    try 
                    {
                        // initialize the trashcan
                        tempcoll.Refresh(true);
                        foreach (DataObjectBase dataobj in tempcoll)
                        {
                            m_trashcan[dataobj.Identification()] = dataobj;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Load errors are logged, not thrown. The method then returns null, as it
                        // does for an empty trashcan.
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                // if there are no values in the collection, return nothing
                if (tempcoll.Count != 0)
                    return tempcoll;
                // An empty trashcan yields null, not an empty collection, so COM clients must test
                // for Nothing.
                return null;
            }
            catch (System.Exception ex)
            {
            	throw new COMTreeException(ex);
            }
        }
        #endregion


        /// <summary>
        /// Returns a fixed text which identifies the type of the collection to the server
        /// This is needed for the dynamic query of type RepositoryRolePermission
        /// </summary>
        /// <returns>
        /// Returns the type name of the object.
        /// </returns>
        /// <remarks>
        /// The method must be overridden in a derived class. It is necessary to instanciate
        /// the right collection type after query.
        /// </remarks> with 
        [ComVisible(false)]
        public override string ObjectType()
        {
            // The server uses this text to pick the type for dynamic queries, so it must stay
            // "RepositoryRolePermission".
            return "RepositoryRolePermission";
        }

        /// <summary>
        /// returns the name of the column in the data view which contains the identification.
        /// </summary>
        internal override string IdentificationColumn()
        {
            return RepositoryRolePermission.MEMBER_ID;
        }
        /// <summary>
        /// Overridable function that provides information if the type of the object is sso.
        /// </summary>
        /// <returns>
        /// Returns true if the object related with the collection is a sso specific. By default it returns false.
        /// </returns>
        /// <remarks>
        /// When overridden returns true if the object type is a sso specific object.
        /// </remarks>
        internal override bool IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// tells if there will be defined different parents in the multiple inheritance hierarchy.
        /// </summary>
        /// <returns>
        /// Returns true if this is a multiple inheritance hierarchy and a true inheritance exists.
        /// </returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Return if checkout is enabled.
        /// This collection offers checkout function
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// Creates a new member of the collection.
        /// </summary>
        /// <param name="dr">Takes the values of the new RepositoryRolePermission member from the input data view.</param>
        /// <returns>Returns the new created RepositoryRolePermission object.</returns>
        /// <remarks>
        /// This function creates a new dataobject as a specific type of RepositoryRolePermission object, defined by the derived member class.
        /// </remarks> with 
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The key is parsed from the text of the row's ID column. DBNull or malformed text
            // throws here, before any object exists.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			// 0 --> create a new instance
            RepositoryRolePermission obj = Root.Factory.CreateRepositoryRolePermission(id, this, IsReadOnly);
            // Only an invalid or not checked-out object is refreshed from the row. A checked-out
            // object keeps its local edits instead of having them overwritten by the loaded
            // values.
            if (obj != null) {
                if (!obj.IsValid || !obj.IsCheckedout) {
					obj.Refresh(dr);
				}
            }

            // get the original object status
            try
            {
                // If StampStatus is missing or not numeric, the exception is swallowed, and
                // neither InitStatus nor PostInitialize runs for this member.
                EObjectStatus status = (EObjectStatus) System.Convert.ToInt32(dr["StampStatus"]);
                // inits the original status
                obj.InitStatus(status, false);
                // will initialize the reference members
                obj.PostInitialize();
            }
            catch (System.Exception)
            {
            }
            if (obj != null)
                return obj;
            else
                return null;
        }
        /// <summary>
        /// Adds a new object to the collection.
        /// </summary>
        /// <returns>
        /// Returns a newly added RepositoryRolePermission object.
        /// </returns>
        /// <remarks>
        /// You must not call the RepositoryRolePermission constructor directly, instead, use the Add method
        /// to create a new RepositoryRolePermission object. The Add method will add this object to the
        /// RepositoryRolePermissions collection automatically and return a pointer to the new RepositoryRolePermission.
        /// </remarks> with 
        [Description("Create a new RepositoryRolePermission object and add it to the collection"), DispId(50010)]
        public RepositoryRolePermission Add()
        {
	        try
	        {
                // OnAccess runs before the read-only test, so its exceptions take precedence over
                // CollectionIsReadOnlyException.
                this.OnAccess();
                RepositoryRolePermission obj = null;

                // allow modification of the collection only on writable collections
                if (!this.IsReadOnly)
                {
                    // Every new member gets a fresh random Guid as its key.
                    System.Guid g = new Guid();
                    g = System.Guid.NewGuid();
                    obj = Root.Factory.CreateRepositoryRolePermission(g, this, IsReadOnly);
                    if (obj != null)
                    {
                        // set the status
                        obj.InitStatus(EObjectStatus.Inserted, true);
						// The role link is preset only when the parent's runtime type is exactly
						// RepositoryRole. A subclass or any other parent leaves RepositoryRole for
						// the caller to set.
						if (this.m_Parent.GetType() == typeof(RepositoryRole))
							obj.RepositoryRole = (RepositoryRole) this.m_Parent;
                        
                        // will initialize the reference members
                        obj.PostInitialize();

                        // call the AddMemberToCollection to complete the process
                        this.AddMemberToCollection(obj);
                        obj = obj;
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(this.ObjectType());
                }
                // Null is returned only when the factory yields no object.
                return obj;
            }
			catch (System.Exception ex)
			{
            	throw new COMTreeException(ex);
			}
        }
    }
}
