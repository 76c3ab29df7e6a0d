/*
 * Stores a preferred role for a project or model and an authorization object as three Guid
 * references plus its own ID, mapped to and from a DataRow by column name. Model,
 * AuthorizationObject and ModelRole each resolve one stored Guid, first through the root cache and
 * then by loading a collection filtered by ID. Their setters accept only a non-null object from
 * the same root. The object has no child collections, so the lifecycle overrides have nothing to
 * refresh, unload or cascade.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ModelPreferredRole : DataObjectBase
    {
        internal const String CLASSNAME = "ModelPreferredRole";
        /// <summary>
        /// OBJECT_TYPE differs from CLASSNAME, and ObjectType() and ObjectName() return
        /// OBJECT_TYPE, so lookups keyed by object type must use
        /// "PreferredModelRoleAuthorizationObject" rather than the class name.
        /// </summary>
        internal const String OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";

        internal const Boolean OBJECTGROUP_SSO = false; //NOSONAR: parameterized dynamic codegeneration

        internal const String MEMBER_ID = "ID";
        /// <summary>
        /// Public property names differ from the columns: ModelID maps to IDProjectOrModel, and
        /// ModelRoleID maps to IDRole.
        /// </summary>
        internal const String MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const String MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const String MEMBER_IDROLE = "IDRole";

        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDRole;

        public static String Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static String Property_IDProjectOrModel
        {
            get
            {
                return MEMBER_IDPROJECTORMODEL;
            }
        }

        public static String Property_IDAuthorizationObject
        {
            get
            {
                return MEMBER_IDAUTHORIZATIONOBJECT;
            }
        }

        public static String Property_IDRole
        {
            get
            {
                return MEMBER_IDROLE;
            }
        }

        /// <summary>
        /// The four names listed here are the same ones RefreshMember reads and UpdateMember
        /// writes, so adding a column means changing all three methods.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection result = new StringCollection();

            result.Add(MEMBER_ID);
            result.Add(MEMBER_IDPROJECTORMODEL);
            result.Add(MEMBER_IDAUTHORIZATIONOBJECT);
            result.Add(MEMBER_IDROLE);
            return result;

        }

        protected internal ModelPreferredRole(DataCollectionBase<ModelPreferredRole> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns the unique ID of the object.
        /// </summary>
        /// <returns>the unique ID of the object</returns>
        public override Guid Identification() 
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the unique ID of the object.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override String IdentificationColumn()
        {
           return MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
           return OBJECTGROUP_SSO;
        }

        internal override Boolean MultipleParentType()
        {
           return true;
        }

        /// <summary>
        /// Returns the property name used as object name.
        /// </summary>
        public override String IdentificationName()
        {
            return "";
        }

        /// <summary>
        /// Object type of the class as used in data objects and collections.
        /// </summary>       
        public override String ObjectType()
        {
            // Returns the authorization-object type string rather than the class name.
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Object type of the class as used in data objects and collections.
        /// </summary>       
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// With no child collections, the method returns in both cases and has no work beyond the
        /// empty-ID guard.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) 
            {
                return; 
            }
        }

        protected override Boolean MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Only the three reference IDs are reset to Guid.Empty; m_ID keeps its value, so identity
        /// survives a Clear.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDProjectOrModel = System.Guid.Empty;
            m_IDAuthorizationObject = System.Guid.Empty;
            m_IDRole = System.Guid.Empty;
        }

        internal override Boolean SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Each column is passed through ToString and DWConvertion.ToGuid, so all four columns are
        /// read as Guids whatever their stored type.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }

        /// <summary>
        /// Writes each Guid at the index of its column in dt; the column names must match the ones
        /// RefreshMember reads.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, Boolean refresh) 
        {
            Boolean dummy = IsValid; 
        } 

        /// <summary>
        /// Left empty because there are no child collections to unload.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {

        }

        /// <summary>
        /// Saves only when the object is valid and either checked out or new; the other cases
        /// return true without saving. The recursive flag has no effect here.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {

            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (! Update(throwException)) 
                    { 
                        return false; 
                    }
                }
            }
            return true; 
        }

        public Guid ID             
        {            
            get             
            {             
                return m_ID;
            }
        }

        /// <summary>
        /// Created from m_ID on the first read and reused afterwards.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ObjectId(m_ID);
                }
                return _id;
            }
        }

        /// <summary>
        /// A new histories collection comes from the factory on every read.
        /// </summary>
        public ModelPreferredRoleHistories History
        {
            get
            {
                ModelPreferredRoleHistories histories = Root().Factory.CreateModelPreferredRoleHistories(Root(), this);
                return histories; 
            }
        }

        /// <summary>
        /// The internal setter assigns IDProjectOrModel without CanChange or SetChanged, so the
        /// change is not flagged for saving.
        /// </summary>
        public Guid ModelID
        {
            get
            {
                return m_IDProjectOrModel;
            }
            internal set
            { 
                m_IDProjectOrModel = value; 
            }
        }

        /// <summary>
        /// Checks the cache with an "is Model" test, so an entry of another type under the same
        /// Guid is ignored and the Models collection is loaded. An empty ID throws
        /// EmptyMemberPropertyException naming "Model".
        /// </summary>
        public Model Model
        {
            get
            {
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase tmp = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (tmp is Model)
                    {
                        return (Model)tmp; 
                    }

                    Models objs = Root().Factory.CreateModels(null, IsReadOnly);
                    // Builds the ID filter from the upper-case Guid text, then reads the result
                    // back through the collection's Guid indexer.
                    objs.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return objs[m_IDProjectOrModel];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Model");
            }
            // Setter order: optional OnAccess, then the CanChange gate, then null and root checks,
            // then the store and SetChanged; when CanChange is false the call does nothing.
            set
            {
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectOrModel = value.Identification(); 
                        }
                        else
                        {
                            // A Model from another root is refused, and the exception carries both
                            // CosID values.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Model");
                    }
                    SetChanged(); 
                }
            }
        }

        /// <summary>
        /// Internal setter stores the authorization object ID without checks or change tracking.
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            internal set
            { 
                m_IDAuthorizationObject = value; 
            }
        }

        /// <summary>
        /// Resolved like Model, but typed to AuthorizationObject and loaded through the
        /// AuthorizationObjects collection when the cache has no matching entry.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase tmp = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (tmp is AuthorizationObject)
                    {
                        return (AuthorizationObject)tmp; 
                    }

                    AuthorizationObjects objs = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return objs[m_IDAuthorizationObject];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
            }
            set
            {
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification(); 
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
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

        /// <summary>
        /// Backed by the IDRole column; the internal setter writes it without CanChange or
        /// SetChanged.
        /// </summary>
        public Guid ModelRoleID
        {
            get
            {
                return m_IDRole;
            }
            internal set
            { 
                m_IDRole = value; 
            }
        }

        /// <summary>
        /// Resolved like the other references; a null value passed to the setter throws
        /// DWCoreEmptyArgumentException naming "ModelRole".
        /// </summary>
        public ModelRole ModelRole
        {
            get
            {
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase tmp = Root().Cache.GetObject(m_IDRole);
                    if (tmp is ModelRole)
                    {
                        return (ModelRole)tmp; 
                    }

                    ModelRoles objs = Root().Factory.CreateModelRoles(null, IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return objs[m_IDRole];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelRole");
            }
            set
            {
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDRole = value.Identification(); 
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ModelRole");
                    }
                    SetChanged(); 
                }
            }
        }
    }
}
