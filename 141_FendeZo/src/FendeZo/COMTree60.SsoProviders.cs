using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
    #region SsoProviders class
    /// <summary>
    /// The collection object for data type SsoProvider
    /// </summary>
    [
    Description("The collection object for data type SsoProvider"),
    ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDual),
    Guid("ae6b518c-efef-47ba-b986-035a14b7ee99")
    ]
    public class SsoProviders : DataCollectionBase
    {
        #region Internal constructors
        /// <summary>Default constructor</summary>
        /// <param name="Parent">Parent DataObjectBase object</param>
        /// <param name="ReadOnly">If set collection will be read-only</param>
        protected internal SsoProviders(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }
        #endregion

        /// <summary>Enumerator needed for internal fuctions like indexcounting</summary>
        internal SsoProvidersEnumerator GetStrongEnumerator()
        {
            // The timestamp check and access hook run before the enumerator is taken, so every
            // caller that walks the collection through this method gets them.
            CheckTimeStamp();
            OnAccess();
            return new SsoProvidersEnumerator(this.m_Collection.Values.GetEnumerator());
        }

        #region Public methods
        /// <summary>
        /// Returns a SsoProvider object by key. the function returns an exception if the key does not exist.
        /// </summary>
        [
        DispId(50000),
        Description("Returns a SsoProvider object by key. the function returns an exception if the key does not exist.")
        ]
        public SsoProvider ItemByGuid(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // A string that is not a valid GUID throws here, and the catch wraps that error in
                // COMTreeException. A missing key is caught by the null check below, not by the
                // lookup.
                object FoundItem = this.m_Collection[new Guid(key)];

                if (FoundItem == null)
                throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

                return (SsoProvider)FoundItem;
            }
            catch (Exception ex) { throw new COMTreeException(ex); }
        }
        /// <summary>key for SsoProvider object by Guid.</summary>
        internal SsoProvider ItemByGuid(Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                object FoundItem = this.m_Collection[key];

                if (FoundItem == null)
                throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

                return (SsoProvider)FoundItem;
            }
            catch (Exception ex) { throw new COMTreeException(ex); }
        }

        /// <summary>
        /// Returns a SsoProvider object by numeric index. The function returns null if no SsoProvider object with the given index was found.
        /// </summary>
        [
        Description("Returns a SsoProvider object by numeric index. The function returns null if no SsoProvider object with the given index was found."),
        DispId(50001)
        ]
        public SsoProvider Item(Int32 Index)
        {
            try
            {
                // The counter starts at -1 so the first member gets index 0. A negative index or
                // one past the last member returns null, not an error.
                Int32 counter = -1;
                SsoProvider obj = null;
                // GetStrongEnumerator does the timestamp check and access hook, so Item does not
                // call them itself.
                SsoProvidersEnumerator enumerator = GetStrongEnumerator();
                while (enumerator.MoveNext())
                {
                    counter++;
                    obj = enumerator.Current;
                    if (counter == Index)
                        return obj;
                }
                return null;
            }
            catch (Exception ex) { throw new COMTreeException(ex); }

        }

        /// <summary>
        /// Returns a SsoProvider object by SsoType key. The function returns null if no SsoProvider object with the given type was found.
        /// </summary>
        [
        DispId(50004),
        Description("Returns a SsoProvider object by SsoType key. the function returns an exception if the key does not exist.")
        ]
        public SsoProvider ItemBySsoType(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                SsoProvider cur_obj = null;
                SsoProvidersEnumerator enumerator = GetStrongEnumerator();
                while (enumerator.MoveNext())
                {
                    cur_obj = enumerator.Current;
                    // Both sides are upper-cased, so the match ignores case: "saml" finds "SAML".
                    // The first match in enumeration order wins. A null key throws, and the error
                    // is wrapped. No match returns null.
                    if (cur_obj.SSOType.ToUpper() == key.ToUpper())
                        return cur_obj;
                }
                return null;
            }
            catch (Exception ex) { throw new COMTreeException(ex); }
        }
        /// <summary>
        /// Returns the deleted SsoProviders which were moved to the trashcan. A checkin empties the trashcan.
        /// </summary>
        [
        Description("Returns the deleted SsoProviders which were moved to the trashcan. A checkin empties the trashcan."),
        DispId(50005)
        ]
        public SsoProviders Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // The result is a new read-only list with no parent. It shares this collection's
                // root so its members resolve against the same factory.
                SsoProviders list = new SsoProviders(null, true);
                list.m_isTrash = true;
                list.SetRoot(this.Root);

                foreach (System.Collections.DictionaryEntry item in this.m_trashcan)
                {
                    SsoProvider member = (SsoProvider)item.Value;
                    // Null entries in the trashcan are skipped.
                    if (member != null)
                        list.m_Collection.Add(member.Identification(), member);
                }

                // If nothing is held in memory, the list reloads itself from the store. Whatever
                // it finds is written back into m_trashcan, so later calls can use those entries
                // without reloading. A failed reload is only logged, and the caller then gets
                // null.
                if (list.Count == 0)
                {
                    try
                    {
                        list.Refresh(true);

                        foreach (DataObjectBase goMember in list)
                            m_trashcan[goMember.Identification()] = goMember;
                    }
                    catch (Exception ex) { LOG.WriteError(ex); }
                }

                // An empty trashcan gives null, never an empty collection.
                return (list.Count == 0) ? null : (list);
            }
            catch (Exception ex) { throw new COMTreeException(ex); }
        }
        #endregion

        #region Internal Functions
        /// <summary>
        /// Returns Object type name of contained data type.
        /// </summary>
        [ComVisible(false)]
        public override string ObjectType()
        {
            return ("SsoProvider");
        }
        /// <summary>Returns the name of the unique identification column.</summary>
        /// <returns>The column name</returns>
        internal override string IdentificationColumn()
        {
            return ("ID");
        }
        /// <summary>Returns wether the collection is a SSO member collection.</summary>
        /// <returns>True / False</returns>
        internal override bool IsSsoMember()
        {
            return true;
        }
        /// <summary>Returns wether the parent type is a MultiType collection.</summary>
        /// <returns>True / False</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>Returns wether checkout is enabled.</summary>
        /// <returns>Flag to indicate Checkout Mode.</returns>
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>Creates a contained data object into memory.</summary>
        /// <param name="dr">The DataRow the member will be refreshed with</param>
        /// <returns>The newly created DataObjectBase data type</returns>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column must hold GUID text. Any other value throws here, and this method does
            // not catch it.
            Guid Identification = new Guid(dr[IdentificationColumn()].ToString());
            SsoProvider item = Root.Factory.CreateSsoProvider(Identification, this, IsReadOnly);
            // A valid, checked-out object is not refreshed from the row, so its in-memory state is
            // kept. All other objects take the row's values.
            if (item != null)
                if (!item.IsValid || !item.IsCheckedout)
                    item.Refresh(dr);

            // Errors here are swallowed, such as a missing or non-numeric StampStatus or a null
            // item. The member is still returned, and it is null if the factory gave null.
            try
            {
                // The numeric StampStatus value is cast straight to EObjectStatus.
                EObjectStatus Status = (EObjectStatus)(System.Convert.ToInt32(dr["StampStatus"]));
                item.InitStatus(Status, false);
                item.PostInitialize();
            }
            catch { }

            return item;
        }
        #endregion

        #region Other methods
        /// <summary>
        /// Create a new SsoProvider object and add it to the collection
        /// </summary>
        [
        DispId(50010),
        Description("Create a new SsoProvider object and add it to the collection")
        ]
        public SsoProvider Add()
        {
            try
            {
                OnAccess();
                SsoProvider NewObj = null;
                if (IsReadOnly == false)
                {
                    // Each new object gets a fresh GUID as its identity before it is stored.
                    Guid TempGuid = System.Guid.NewGuid();
                    SsoProvider TempObj = Root.Factory.CreateSsoProvider(TempGuid, this, IsReadOnly);
                    if (TempObj != null)
                    {
                        // The object is marked DEEP_CREATED and initialized before it joins the
                        // collection. If the factory returns null, Add returns null without an
                        // error.
                        TempObj.InitStatus(EObjectStatus.Inserted, true);
                        TempObj.PostInitialize();
                        AddMemberToCollection(TempObj);
                        NewObj = TempObj;
                    }
                }
                else
                {
                    // The catch below wraps this in COMTreeException, like every other error here.
                    throw new CollectionIsReadOnlyException(ObjectType());
                }
                return (NewObj);
            }
            catch (Exception ex) { throw new COMTreeException(ex); }
        }
        #endregion

        /// <summary>
        /// Typed wrapper over the collection's value enumerator. Current casts each value to
        /// SsoProvider, so any other value type throws an invalid-cast error.
        /// </summary>
        internal class SsoProvidersEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public SsoProvidersEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            { return baseEnumerator.MoveNext(); }

            public SsoProvider Current
            {
                get
                {
                    object tmp = baseEnumerator.Current;
                    SsoProvider result = (SsoProvider)tmp;
                    return result;
                }
            }
            public void Reset()
            { baseEnumerator.Reset(); }
        }

    }
    #endregion
}
