/*
 * Represents one link row joining a role to an authorization object in a data-backed object tree,
 * holding its own ID plus the IDs of the role and authorization object it joins. RefreshMember
 * copies the three ID columns from a DataRow into the fields, and UpdateMember writes them back
 * into an object array at the positions of the matching DataTable columns, so both depend on the
 * column names in the MEMBER_ constants. The AleaRole and AuthorizationObject properties turn the
 * stored IDs into objects, first through the root's cache and otherwise by loading a collection
 * filtered on that ID. Their setters accept only non-null objects from the same root.
 * UpdateWithChildCollections saves the row when it is valid and either checked out or new.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using Torvodex.Di;
using Torvodex.Di.Tree;
// -- DWProject
using AlnoLix;
using AlnoLix.Tools;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    public class AleaRoleAuthorizationObject : DataObjectBase
    {
        #region Properties

        internal const string CLASSNAME = "AleaRoleAuthorizationObject";
        /// <summary>
        /// OBJECT_TYPE differs from CLASSNAME; both ObjectType() and the static ObjectName() return
        /// OBJECT_TYPE.
        /// </summary>
        internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";


        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }

        /// <summary>
        /// Lists the same three column names that RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() 
            {
                AleaRoleAuthorizationObject.MEMBER_ID,
                AleaRoleAuthorizationObject.MEMBER_IDROLE,
                AleaRoleAuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECT
				
            };
        }

        #endregion

        #region Construction and Init Methods
        protected internal AleaRoleAuthorizationObject(DataCollectionBase<AleaRoleAuthorizationObject> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }
        #endregion

        #region Identification methods

        public override Guid Identification()
        {
            return this.m_ID;
        }

        /// <summary>
        /// Stays Guid.Empty until Identification(Guid) or RefreshMember assigns it; the ID property
        /// and Identification() both return this field.
        /// </summary>
        private Guid m_ID = Guid.Empty;
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return AleaRoleAuthorizationObject.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return AleaRoleAuthorizationObject.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override String IdentificationName()
        {
            return String.Empty;
        }

        public override String ObjectType()
        {
            return AleaRoleAuthorizationObject.OBJECT_TYPE;
        }

        public static String ObjectName()
        {
            return AleaRoleAuthorizationObject.OBJECT_TYPE;
        }

        #endregion

        #region Refresh & Update Methods


        protected override void RefreshCollections()
        {
            bool fromCreator = (this.ID == Guid.Empty);
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the two link IDs after the base reset; m_ID is not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDRole = Guid.Empty;
            this.m_IDAuthorizationObject = Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Each column is read as text and then converted by DWConvertion.ToGuid, so the same
            // path serves Guid-typed and string-typed columns.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            // The DataTable must contain all three columns; DataColumnCollection.IndexOf returns
            // -1 for a missing name, and indexing the array with -1 throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool valid = this.IsValid;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Returns false only when Update(throwException) returns false; an invalid row, or a valid
        /// row that is neither checked out nor new, counts as success. The recursive flag is not
        /// used because this object holds no child collections.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                        return false;
                }
            }

            return true;
        }

        #endregion

        #region Public Properties & Collections
        public System.Guid ID
        {
            get { return m_ID; }
        }

        private ZalneZa.Common.ObjectId _id; 

        public ZalneZa.Common.ObjectId Oid
        {
            // Built from m_ID on first access and then kept, so a later Identification(Guid) call
            // does not change an Oid that was already read.
            get { return _id = _id ?? new ZalneZa.Common.ObjectId(this.m_ID); }
        }

        /// <summary>
        /// Return an AleaRoleAuthorizationObjectHistories containing AleaRoleAuthorizationObjectHistory 
        /// logs of conten changes to instance of AleaRoleAuthorizationObject.
        /// </summary>
        public AleaRoleAuthorizationObjectHistories History
        {

            get
            {
                // Each read asks the factory for a new histories collection; nothing is cached on
                // this object.
                AleaRoleAuthorizationObjectHistories history = this.Root().Factory.CreateAleaRoleAuthorizationObjectHistories(((DWTreeBase)this.Root()), this);
                return history;
            }
        }

        private Guid m_IDRole;
        /// <summary>
        /// The internal setter assigns the field directly, with no CanChange check, root check or
        /// SetChanged call, unlike the AleaRole setter.
        /// </summary>
        public System.Guid AleaRoleID
        {
            get
            {
                return this.m_IDRole;
            }
            internal set
            {
                this.m_IDRole = value;
            }
        }
        public AleaRole AleaRole
        {
            get
            {
                // An empty role ID throws EmptyMemberPropertyException instead of returning null.
                if (this.m_IDRole != Guid.Empty)
                {
                    // A cache entry that is missing or is not an AleaRole falls through to a
                    // database load.
                    ITreeBase member = this.Root().Cache.GetObject(this.m_IDRole);
                    if (member is AleaRole)
                    {
                        return (AleaRole)member;
                    }
                    else
                    {
                        AleaRoles collection = this.Root().Factory.CreateAleaRoles(null, this.IsReadOnly);
                        // The filter uses the upper-cased GUID text, so a GUID that prints as
                        // "3f2a…" is matched as ID='3F2A…'. The loaded collection is then indexed
                        // by the same ID.
                        collection.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return collection[this.m_IDRole];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AleaRole");
            }
            set
            {
                // When the root allows it, the object is refreshed before the change is checked.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                // If CanChange(true) returns false, the setter silently leaves the ID unchanged.
                if (this.CanChange(true))
                {
                    // A null value throws DWCoreEmptyArgumentException. A value from another root
                    // throws InconsistentMemberPropertyException, which carries both roots' CosID
                    // values.
                    if (value != null)
                        if (this.Root() == value.Root())
                            this.m_IDRole = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    else
                        throw new DWCoreEmptyArgumentException("AleaRole");
                    // Reached only after a successful assignment, because both failure branches
                    // throw.
                    this.SetChanged();
                }
            }
        }

        private Guid m_IDAuthorizationObject;
        public System.Guid AuthorizationObjectID
        {
            get
            {
                return this.m_IDAuthorizationObject;
            }
            internal set
            {
                this.m_IDAuthorizationObject = value;
            }
        }
        /// <summary>
        /// Follows the same resolution and setter rules as AleaRole, applied to the authorization
        /// object ID.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (this.m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase member = this.Root().Cache.GetObject(this.m_IDAuthorizationObject);
                    if (member is AuthorizationObject)
                    {
                        return (AuthorizationObject)member;
                    }
                    else
                    {
                        AuthorizationObjects collection = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                        collection.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return collection[this.m_IDAuthorizationObject];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();

                if (this.CanChange(true))
                {
                    if (value != null)
                        if (this.Root() == value.Root())
                            this.m_IDAuthorizationObject = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    else
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    this.SetChanged();
                }
            }
        }

        #endregion
    }
}
