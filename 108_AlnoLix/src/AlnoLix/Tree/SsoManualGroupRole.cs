/*
 * A link object that ties an SSO manual group, stored as IDCombAuthObj, to an SSO role, persisting
 * only the three Guid columns. It reports itself as an SSO member with no display name. Its
 * navigation properties resolve the stored Guids through the root cache or a filtered collection
 * and throw when a Guid is empty. Their setters throw on a null value or one from another root,
 * where other reference setters in this code clear the ID instead.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.QueryModel;
using AlnoLix.Tools;
using ZalneZa.Common;
using System.Collections.Specialized;

namespace AlnoLix.Tree {


    public class SsoManualGroupRole : DataObjectBase {

        internal const string CLASSNAME = "SsoManualGroupRole";
		/// <summary>
		/// The type name reported by ObjectType and ObjectName comes from this constant, not from
		/// CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
        internal const bool OBJECTGROUP_SSO = true;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_IDROLE = "IDRole";


        private ObjectId _id;

        
        // backing fields
        private Guid m_ID;
        private Guid m_IDCombAuthObj;
        private Guid m_IDRole;

        public static string Property_ID { get { return SsoManualGroupRole.MEMBER_ID; } }
        public static string Property_IDCombAuthObj { get { return SsoManualGroupRole.MEMBER_IDCOMBAUTHOBJ; } }
        public static string Property_IDRole { get { return SsoManualGroupRole.MEMBER_IDROLE; } }


        /// <summary>
        /// Returns a new collection each call, holding the three persisted column names.
        /// </summary>
        internal override StringCollection DataMembers() {
            StringCollection names = new StringCollection();
            names.Add(SsoManualGroupRole.MEMBER_ID);
            names.Add(SsoManualGroupRole.MEMBER_IDCOMBAUTHOBJ);
            names.Add(SsoManualGroupRole.MEMBER_IDROLE);
            return names;
        }



        protected internal SsoManualGroupRole(DataCollectionBase<SsoManualGroupRole> Parent, bool ReadOnly)
            : base(Parent, ReadOnly) {

        }

        #region ITB Implementierung

        public override Guid Identification() {
            return m_ID;
        }

        internal override void Identification(Guid ID) {
            m_ID = ID;
        }

        internal override String IdentificationColumn() {
            return MEMBER_ID;
        }

		internal override bool IsSsoMember() {
			return (true);
		}

		internal override bool MultipleParentType() {
			return (true);
		}

		/// <summary>
		/// Always returns an empty string, because this link carries no name of its own.
		/// </summary>
		public override String IdentificationName() {            
			return "";
		}

        public override String ObjectType() {
            return SsoManualGroupRole.OBJECT_TYPE;
        }
        public static String ObjectName() {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections() {
        }

        protected override bool MakeNameUnique() {
            return false;
        }

        #endregion

        #region Implementierung DataObjectBase
        /// <summary>
        /// m_ID survives Clear, and only the two referenced IDs are reset to Guid.Empty.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            m_IDCombAuthObj = Guid.Empty;
            m_IDRole = Guid.Empty;

        }

        internal override bool SupportLazyLoading() {
            return false;  //  Loading is complete in SsoObjectGroups, for InvalidCheck this methods is not needed
        }

        /// <summary>
        /// None of the columns is checked for DBNull. Each is converted through its string form.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
                   }

        #endregion

        #region Implementierung DataObjectBase.DataMembers

        /// <summary>
        /// Each of the three columns must exist in dt, or IndexOf returns -1 and the write throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
                   }

        protected override void UpdateMemberFinished() {
        }

        protected override void LoadLazy(DataRow dr, bool refresh) {
            // needed to get InvalidCheck without exception. IsValid => IsAccessible => Loaded => GetMembers
            if (IsValid) {
            }

        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }

        /// <summary>
        /// Success is reported without saving for an invalid object, or for a valid one that is
        /// neither checked out nor new. Otherwise the result comes from Update(throwException).
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (IsValid) {
                return ((!IsCheckedout && !IsNew) || Update(throwException));
            }
            return (true);
        }

        #endregion

        #region Member Access


        public Guid ID {
            get {
                return m_ID;
            }
        }


        /// <summary>
        /// Built from m_ID on first read and reused afterwards.
        /// </summary>
        public ObjectId Oid {
            get {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }


		/// <summary>
		/// A new histories collection comes from the root factory on every read.
		/// </summary>
		public SsoManualGroupRoleHistories History {
			get {
				SsoManualGroupRoleHistories collection = this.Root().Factory.CreateSsoManualGroupRoleHistories(this.Root(), this);
				return (collection);
			}
		}

		

        /// <summary>
        /// Raw ID access. The internal setter bypasses CanChange and SetChanged.
        /// </summary>
        public Guid SsoManualGroupID {
			get {
                return m_IDCombAuthObj;
			}
			internal set {
				m_IDCombAuthObj = value;
			}
		}

		
		/// <summary>
		/// Throws EmptyMemberPropertyException when no group ID is set, instead of returning null.
		/// Otherwise it returns a cached SsoManualGroup or loads one through a parentless
		/// SsoManualGroups collection filtered on the upper-cased Guid text.
		/// </summary>
		public SsoManualGroup SsoManualGroup {
			get {
				if (m_IDCombAuthObj != Guid.Empty) {
					ITreeBase result = this.Root().Cache.GetObject(m_IDCombAuthObj);
					if (result is SsoManualGroup)
						return result as SsoManualGroup;
					SsoManualGroups container = this.Root().Factory.CreateSsoManualGroups(null, IsReadOnly);
					container.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");                    
                    return container[m_IDCombAuthObj] as SsoManualGroup;
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), Identification(),"SsoManualGroup");
            }
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// A null value throws DWCoreEmptyArgumentException, and a group from another root
				// throws InconsistentMemberPropertyException with both roots' CosID. SetChanged
				// runs only when the assignment succeeds.
				if (CanChange(true)) {                    
                    if (value != null) {
						if ((value.Root() == this.Root()))
							m_IDCombAuthObj = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else {
						throw new DWCoreEmptyArgumentException("SsoManualGroup");
                    }
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Raw ID access. The internal setter does not mark the object as changed.
		/// </summary>
		public Guid SsoRoleID {
			get {
                return m_IDRole;
			}
			internal set {
				m_IDRole = value;
			}
		}

		
		/// <summary>
		/// An empty role ID throws. Otherwise the role comes from the cache, or from an SsoRoles
		/// collection filtered on the upper-cased ID.
		/// </summary>
		public SsoRole SsoRole {
			get {
				if (m_IDRole != Guid.Empty) {
					ITreeBase result = this.Root().Cache.GetObject(m_IDRole);
					if (result is SsoRole)
						return result as SsoRole;
					SsoRoles container = this.Root().Factory.CreateSsoRoles(null, IsReadOnly);
					container.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");                    
                    return container[m_IDRole] as SsoRole;
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), Identification(),"SsoRole");
            }
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// Rejects null and roles from another root with exceptions, so m_IDRole keeps its
				// old value in both cases.
				if (CanChange(true)) {                    
                    if (value != null) {
						if ((value.Root() == this.Root()))
							m_IDRole = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else {
						throw new DWCoreEmptyArgumentException("SsoRole");
                    }
					SetChanged();
				}
			}
		}
		#endregion
	}
}
