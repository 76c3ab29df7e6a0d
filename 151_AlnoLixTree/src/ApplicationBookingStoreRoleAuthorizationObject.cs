/*
 * Represents one stored link between a role and an authorization object as three Guids: its own
 * ID, the role ID and the authorization object ID. RefreshMember fills these from a DataRow, and
 * UpdateMember writes them back into a row value array, with the column name constants used for
 * both directions. The two navigation properties turn a stored ID into an object. They look in the
 * root's cache first and otherwise load a one-member collection filtered by that ID. Their setters
 * only accept objects from the same root and mark the object changed afterwards.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    // ---------------------------------
    // Class definition:
    // ---------------------------------
    public class ApplicationBookingStoreRoleAuthorizationObject : DataObjectBase
    {
        internal const string CLASSNAME = "ApplicationBookingStoreRoleAuthorizationObject";
        /// <summary>
        /// Both ObjectType and ObjectName return this string, so it is the type key used in the
        /// exceptions this class throws.
        /// </summary>
        internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
        /// <summary>
        /// IsSsoMember returns this constant, so every instance of this class reports false.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These three names are the DataRow column names read in RefreshMember, the array slots
        /// located in UpdateMember and the list returned by DataMembers, so each must match a real
        /// table column.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

        // ---------------------------------
        // private member (fields):
        // ---------------------------------

        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDAuthorizationObject;

        // ---------------------------------
        // private member functions of the base class's abstraction (internal api):
        // ---------------------------------

        // Identity:
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
        /// <summary>
        /// Returns a fresh collection on every call, in the order ID, IDRole,
        /// IDAuthorizationObject.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() {
				MEMBER_ID, 
				MEMBER_IDROLE, 
				MEMBER_IDAUTHORIZATIONOBJECT
            };
        }


        // constructor:
        protected internal ApplicationBookingStoreRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        public override System.Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// Lets the base class assign the primary key. The public ID property has no setter, so
        /// this is the only way m_ID changes apart from RefreshMember.
        /// </summary>
        internal override void Identification(System.Guid ID)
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

        /// <summary>
        /// Links have no display name, so an empty string is returned and MakeNameUnique below
        /// returns false.
        /// </summary>
        public override string IdentificationName()
        {
            return String.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (this.ID == System.Guid.Empty) { }
        }


        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Only the two foreign keys are reset here; m_ID is left as it was after base.Clear.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDRole = System.Guid.Empty;
            m_IDAuthorizationObject = System.Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Each column goes through ToString and DWConvertion.ToGuid. All three columns must exist
        /// in dr, because the DataRow string indexer throws ArgumentException for an unknown column
        /// name.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
        }


        /// <summary>
        /// arr is the value array for a row of dt, and each field lands at the index of its named
        /// column. If dt lacks one of the columns, IndexOf returns -1 and the assignment throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID; 
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// This object has no child collections, so only the object itself is saved, and only when
        /// it is valid and either checked out or new. The method returns false only when Update
        /// returns false. An invalid or unchanged object yields true without saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid == true)
            {
                if ((this.IsCheckedout)
                    || (this.IsNew))
                {
                    if (!this.Update(throwException)) { return false; }
                }
            }
            return true;
        }
        // ---------------------------------
        // public member (properties):
        // ---------------------------------
        public System.Guid ID { get { return m_ID; } }

        // Parent
        public new ApplicationBookingStoreRoleAuthorizationObjects Parent { get { OnAccess(); return (ApplicationBookingStoreRoleAuthorizationObjects)m_Parent; } }

        /// <summary>
        /// The factory is called on every read, so callers that need the histories more than once
        /// should keep the returned collection.
        /// </summary>
        public ApplicationBookingStoreRoleAuthorizationObjectHistories History
        {
            get
            {
                ApplicationBookingStoreRoleAuthorizationObjectHistories histories = this.Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObjectHistories(this.Root(), this);
                return histories;
            }
        }

        /// <summary>
        /// The internal setter writes m_IDRole directly, skipping the CanChange check, the root
        /// comparison and SetChanged that the ApplicationBookingStoreRole setter performs.
        /// </summary>
        public System.Guid ApplicationBookingStoreRoleID
        {
            get { return m_IDRole; }
            internal set { m_IDRole = value; }
        }


        // Rollen-Objekt liefern
        public ApplicationBookingStoreRole ApplicationBookingStoreRole
        {
            get
            {
                if (m_IDRole != System.Guid.Empty)
                {
                    // A cache hit of another type, or no hit at all, falls through to loading from
                    // the store.
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDRole);
                    if (obj is ApplicationBookingStoreRole)
                    {
                        return (ApplicationBookingStoreRole)obj;
                    }

                    else
                    {
                        // Builds a parentless collection with this object's read-only flag and
                        // restricts it to the single ID. Guid.ToString gives the 8-4-4-4-12 hex
                        // form, which ToUpper turns to capitals, for example ID='0A1B…-…'.
                        ApplicationBookingStoreRoles members = this.Root().Factory.CreateApplicationBookingStoreRoles(null, IsReadOnly);
                        members.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return members[m_IDRole];
                    }
                }
                else
                {
                    // An empty role ID is reported as an exception instead of returning null.
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationBookingStoreRole");
                }
            }
            set
            {
                // The refresh before assignment runs only when the root allows setters to refresh
                // the member.
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                // When CanChange(true) returns false, neither m_IDRole nor the changed flag is
                // touched.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Roots are compared as references. A role from another root is rejected,
                        // and both CosIDs are passed to the exception.
                        if (this.Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStoreRole");
                    }
                    // Reached only after a successful assignment, because the null and root checks
                    // above throw first.
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// As with ApplicationBookingStoreRoleID, the internal setter changes the key without the
        /// checks or SetChanged of the AuthorizationObject setter.
        /// </summary>
        public System.Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            internal set { m_IDAuthorizationObject = value; }
        }

        // TreeObject-Object liefern
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (m_IDAuthorizationObject != System.Guid.Empty)
                {
                    // Resolves the same way as ApplicationBookingStoreRole: cache first, then a
                    // collection loaded with a filter on the upper-cased ID.
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (obj is AuthorizationObject)
                    {
                        return (AuthorizationObject)obj;
                    }

                    else
                    {
                        AuthorizationObjects members = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                        members.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return members[m_IDAuthorizationObject];
                    }
                }
                else
                {
                    // An empty authorization object ID throws here, naming the property
                    // AuthorizationObject.
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
                }
            }
            set
            {
                // Mirrors the role setter: optional refresh, CanChange gate, non-null and
                // same-root checks, then SetChanged.
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    SetChanged();
                }
            }
        }
    }
    // --------------------------------------------------------------------- //
}
