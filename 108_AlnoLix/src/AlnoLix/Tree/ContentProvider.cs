using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Xml;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    #region ContentProvider

    /// <summary>
    /// Repository object linking an identification to a provider Guid; it has no child collections
    /// and no name, so IdentificationName returns an empty string.
    /// </summary>
    public class ContentProvider : DataObjectBase
    {
        #region Constant
        internal const string CLASSNAME = "ContentProvider";
        internal const string OBJECT_TYPE = "ContentProvider";
        /// <summary>
        /// Reported by IsSsoMember; content providers are never treated as SSO group members.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false; // == IsSsoMember

        public static string Property_ID { get { return MEMBER_ID; } }
        internal const string MEMBER_ID = "ID";
        public static string Property_IDProvider { get { return MEMBER_IDPROVIDER; } }
        internal const string MEMBER_IDPROVIDER = "IDProvider";
		#endregion Constant 

        #region Membervariables
        private System.Guid m_ID;
        private System.Guid m_IDProvider;
        #endregion Membervariables

        #region Members Collection
        /// <summary>
        /// Column names listed here must match those read in RefreshMember and written in
        /// UpdateMember.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() {MEMBER_ID, 
                                           MEMBER_IDPROVIDER};
        }

        #endregion Members Collection


        #region Constructors

        protected internal ContentProvider(DataCollectionBase<ContentProvider> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {}

        #endregion Constructors


        #region Identification

        public override Guid Identification()
        {
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            return "";
        }
        #endregion Identification


        #region Object Name
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return "ContentProvider";
        }


        #endregion Object Name


        #region RefreshCollections
        /// <summary>
        /// No child collections exist, so there is nothing to refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
        }
        #endregion RefreshCollections


        #region Methods
        /// <summary>
        /// Returning false means no rename command is issued when another provider has the same
        /// name.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // Command to make the name unique is not necessary because
            // name uniqueness is not a requirement for content provider objects.
            return false;
        }

        // Clear: Sets all public purpose members back to their default values.
        //        Sets the 'ReadOnly' property of all public collections back to
        //        the default value.
        //        Sets the state of the instance to 'NotLoaded'.
        //        Do not change any connection to other objects.
        protected internal override void Clear()
        {
            base.Clear();

            // Only the provider ID is reset; m_ID stays because Clear must not alter the object's
            // identification.
            m_IDProvider = System.Guid.Empty;
        }

        /// <summary>
        /// Lazy loading is off, so every member is read from the row in RefreshMember and LoadLazy
        /// has nothing to fetch.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        internal override void RefreshMember(DataRow dr)
        {
            // Values are passed as strings to ToGuid, so both columns must hold a Guid or its text
            // form.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProvider = DWConvertion.ToGuid(dr[MEMBER_IDPROVIDER].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // IndexOf returns -1 for a missing column, which makes this assignment throw
            // IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROVIDER)] = m_IDProvider;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {}
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        #endregion Methods


        #region UpdateWithChildCollections

        /// <summary>
        /// Writes only this object, since there are no children; a valid object that is neither
        /// checked out nor new is skipped and still counts as success.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // If this instance is valid (valid means contains data) UPDATE this instance
            if (IsValid)
            {// Create and run the query only if the collection member is valid
             // Update this collection member only if it is checked out or new

                if (IsCheckedout || IsNew)
                {
                    // A false result from Update is returned as is, so callers can stop a
                    // recursive save.
                    if (!Update(throwException))
                    {// Update returned with 'false' -> return immediately with 'false'.
                        return false;
                    }
                }
            }

            return true;
        }

           #endregion UpdateWithChildCollections


        #region Properties

        /// <summary>
        /// Returns the identification of the content provider
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        /// <summary>
        /// Cached on first use; it is not rebuilt if m_ID changes later through
        /// Identification(Guid).
        /// </summary>
        ObjectId _id;
        /// <summary>
        /// Returns the object identification of the content provider
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }

        /// <summary>
        /// History entries of this content provider
        /// </summary>
        public ContentProviderHistories History
        {
            get 
            {
                // Each read creates a new history collection from the factory, so callers should
                // keep the result instead of reading the property repeatedly.
                ContentProviderHistories objects = this.Root().Factory.CreateContentProviderHistories(this.Root(), this);
                return objects;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the provider
        /// </summary>
        public Guid IDProvider
        {
            get
            {
                OnAccess();
                return this.m_IDProvider;
            }
            set
            {
                // The root decides whether a setter first loads pending data; without it, a later
                // load could overwrite the new value.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // The value is stored and marked changed only when CanChange allows it; otherwise
                // the assignment is silently ignored.
                if (this.CanChange(true))
                {
                    m_IDProvider = value;
                    SetChanged();
                }
            }
        }

        #endregion Properties

    }

    #endregion ContentProvider
}
