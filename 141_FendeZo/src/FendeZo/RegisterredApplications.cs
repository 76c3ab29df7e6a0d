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
    /// The collection contains all data objects of the RegisterredApplication.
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
    ///		}
    /// 		}
    /// 	}
    /// </code>
    /// </example>
    [ComVisible(true)]
    [Guid("e81ea425-e71d-44ec-b4d1-1fc87882e82c")]
    [Description("The collection object for data type RegisterredApplication")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RegisterredApplications : DataCollectionBase
	{

        #region construction and destruction
        /// <summary>
        /// The default constructor.
        /// </summary>
        protected internal RegisterredApplications(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region internal support
        /// <summary>
        /// The strong typed enumerator as an internal utility class
        /// </summary>
        internal class RegisterredApplicationsEnumerator
        {
            /// <summary>
            /// Construction of the enumerator.
            /// </summary>
            private System.Collections.IEnumerator baseEnumerator;

            /// <summary>
            /// Constructs the enumerator.
            /// </summary>
            public RegisterredApplicationsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                // The given enumerator is kept as it is; this class only adds the typed Current.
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
            public RegisterredApplication Current
            {
                get
                {
                    object obj = this.baseEnumerator.Current;
                    // This throws InvalidCastException if a stored value is not a
                    // RegisterredApplication.
                    return (RegisterredApplication)obj;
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
        internal RegisterredApplicationsEnumerator GetStrongEnumerator()
        {
            // The timestamp and access checks run once, when the enumerator is created.
            this.CheckTimeStamp();
            this.OnAccess();
            // Order follows m_Collection.Values, and both Item(Index) and the name search walk in
            // that order.
            return new RegisterredApplicationsEnumerator(this.m_Collection.Values.GetEnumerator());
        }
        #endregion

        #region accessors

        /// <summary>
        /// Returns a RegisterredApplication object by key. Returns an exception if the key does not exist.
        /// </summary>
        /// <returns>Returns the particular RegisterredApplication object.</returns> with 
        [DispId(50000), Description("Returns a RegisterredApplication object by key. the function returns an exception if the key does not exist.")]
        public RegisterredApplication ItemByGuid(string key)
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // Null or malformed key text makes the Guid constructor throw, and this arrives
                // wrapped in COMTreeException. A valid key with no member raises
                // MemberDoesNotExistOrIsNotAccessibleException.
                RegisterredApplication ret = (RegisterredApplication) m_Collection[new System.Guid(key)];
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
        /// Returns a RegisterredApplication object by key. Returns an exception if the key does not exist.
        /// </summary>
        /// <returns>Returns the particular RegisterredApplication object.</returns> with 
        internal RegisterredApplication ItemByGuid(System.Guid key)
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // This runs the same checks as the string overload, minus the parsing.
                RegisterredApplication ret = (RegisterredApplication) m_Collection[key];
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
        /// Returns a RegisterredApplication object by numeric index. Returns null if no RegisterredApplication object with the given index
        /// was found in the collection. The index is zero-based.
        /// </summary>
        /// <returns>Returns the particular RegisterredApplication object.</returns> with 
        [DispId(50001), Description("Returns a RegisterredApplication object by numeric index. The function returns null if no RegisterredApplication object with the given index was found.")]
        public RegisterredApplication Item(int Index)
        {
            try
            {
                // The count starts at -1 so the first member is index 0; for example, Index 1
                // returns the second member. An index outside the range returns null after a full
                // walk.
                int cnt = -1;
                RegisterredApplication member = null;
                RegisterredApplications.RegisterredApplicationsEnumerator iter = GetStrongEnumerator();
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
        /// Returns a RegisterredApplication by name. Returns null or an exception if no RegisterredApplication object with name memberName was found.
        /// </summary>
        /// <returns>Returns the particular RegisterredApplication object.</returns> with 
        [Description("Returns a RegisterredApplication by name. Returns an exception if no RegisterredApplication object with name memberName was found."), DispId(50002)]
        public RegisterredApplication ItemByName(string memberName)
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // The lookup does not depend on case, and the first match wins. A null or unknown
                // name is reported as MemberDoesNotExistOrIsNotAccessibleException.
                RegisterredApplication obj = this.Name(memberName);
                if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return obj;
            }
            catch (System.Exception ex)
            {
            	throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Tests if the name is contained in this collection.
        /// </summary>
        [Description("Tests if the member with the name is contained in this collection."), DispId(50003)]
        public bool ContainsName(string name)
        {
            // A null or unknown name gives false. Unlike ItemByName, errors from the timestamp or
            // access checks are not wrapped in COMTreeException.
            if (Name(name) != null)
                return true;
            else
                return false;
        }
        /// <summary>
        /// This is a linear scan that compares upper-cased names, so "Sales" matches "SALES". If
        /// two members share a name, the first in enumeration order is returned.
        /// </summary>
        private RegisterredApplication Name(string membername)
        {
            if (membername == null) return null;
            RegisterredApplication obj = null;
            RegisterredApplicationsEnumerator iter = this.GetStrongEnumerator();
            while(iter.MoveNext())
            {
                obj = iter.Current;
			    // Null members and members without a name are skipped rather than compared.
			    if (obj != null && obj.Name != null)
                {
                    // ToUpper uses the current culture, so matching can vary with the thread's
                    // culture settings.
                    if (obj.Name.ToUpper().Equals(membername.ToUpper()))
                        return obj;
                    else
                        continue;
                }
                else
                    continue;
            }
            return null;
        }

        /// <summary>
        /// Returns the collection of deleted data objects as a new object.
        /// </summary>
        /// <returns>Returns a collection of deleted data objects as a new object.</returns>
        [Description("Returns the deleted RegisterredApplications which were moved to the trashcan. A checkin empties the trashcan."), DispId(50005)]
        public RegisterredApplications Trashcan() 
        {
            // The trashcan is a new read-only collection without a parent, marked as trash and
            // bound to this Root, so Add on it always throws.
            try
            {
                // check if the data has changed since loading
                this.CheckTimeStamp();
                // access (might raise an exception)
                this.OnAccess();
                // create new object instance
	            RegisterredApplications tempcoll = new RegisterredApplications(null, true);
                // set trashcollection on
                tempcoll.m_isTrash = true;
                // set root
                tempcoll.SetRoot(this.Root);
                // initialize the temp collection with the cached objects
                RegisterredApplication obj = null;
                // Entries cached in m_trashcan are taken first, and null values are skipped.
                foreach (System.Collections.DictionaryEntry each in this.m_trashcan)
                {
                    obj = (RegisterredApplication) each.Value;
                    if (obj != null)
                        tempcoll.m_Collection.Add(obj.Identification(), obj);
                }
                // if the cache is empty, load the data from the database
                if (tempcoll.Count == 0)
                {
                    // The server is queried only when the cache gave nothing. The results are
                    // cached by Identification so that later calls skip the query.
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
                        // A load failure is only logged. The call then ends in null, exactly as
                        // for an empty trashcan.
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                // if there are no values in the collection, return nothing
                if (tempcoll.Count != 0)
                    return tempcoll;
                // An empty trashcan returns null rather than an empty collection.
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
        /// This is needed for the dynamic query of type RegisterredApplication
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
            // The server maps this text to the type used for dynamic queries, so it must stay
            // "RegisterredApplication".
            return "RegisterredApplication";
        }

        /// <summary>
        /// returns the name of the column in the data view which contains the identification.
        /// </summary>
        internal override string IdentificationColumn()
        {
            return RegisterredApplication.MEMBER_ID;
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
        /// <param name="dr">Takes the values of the new RegisterredApplication member from the input data view.</param>
        /// <returns>Returns the new created RegisterredApplication object.</returns>
        /// <remarks>
        /// This function creates a new dataobject as a specific type of RegisterredApplication object, defined by the derived member class.
        /// </remarks> with 
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID cell is parsed through its text, so DBNull or malformed content throws before
            // the factory is called.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			// 0 --> create a new instance
            RegisterredApplication obj = Root.Factory.CreateRegisterredApplication(id, this, IsReadOnly);
            if (obj != null) {
                // A checked-out, valid object is not refreshed, so unsaved local changes survive a
                // reload of the collection.
                if (!obj.IsValid || !obj.IsCheckedout) {
					obj.Refresh(dr);
				}
            }

            // get the original object status
            try
            {
                // A missing or non-numeric StampStatus is swallowed, which skips both InitStatus
                // and PostInitialize for this member.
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
        /// Returns a newly added RegisterredApplication object.
        /// </returns>
        /// <remarks>
        /// You must not call the RegisterredApplication constructor directly, instead, use the Add method
        /// to create a new RegisterredApplication object. The Add method will add this object to the
        /// RegisterredApplications collection automatically and return a pointer to the new RegisterredApplication.
        /// </remarks> with 
        [Description("Create a new RegisterredApplication object and add it to the collection"), DispId(50010)]
        public RegisterredApplication Add()
        {
	        try
	        {
                // Access errors from OnAccess come before the read-only check.
                this.OnAccess();
                RegisterredApplication obj = null;

                // allow modification of the collection only on writable collections
                if (!this.IsReadOnly)
                {
                    System.Guid g = new Guid();
                    // Each new application gets a freshly generated Guid as its key. Unlike
                    // RepositoryRolePermissions.Add, no reference is preset from the parent.
                    g = System.Guid.NewGuid();
                    obj = Root.Factory.CreateRegisterredApplication(g, this, IsReadOnly);
                    if (obj != null)
                    {
                        // set the status
                        obj.InitStatus(EObjectStatus.Inserted, true);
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
                // Null is possible only when the factory returns no object.
                return obj;
            }
			catch (System.Exception ex)
			{
            	throw new COMTreeException(ex);
			}
        }
    }
}
