/*
 * Represents one SSO link record that ties a custom group to a role, stored as three Guid columns.
 * RefreshMember reads the columns from a DataRow, and UpdateMember writes them back into the row
 * array by the column names that DataMembers lists. SsoCustomGroup and SsoRole look up their ids
 * first in the root cache and then by loading a collection filtered on ID. Their setters accept
 * only objects of the same root, require CanChange, and mark the record changed. Lazy loading is
 * not supported and no child collection is held, so saving writes only this record.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents SsoCustomGroupRole object
	/// </summary>
	public class SsoCustomGroupRole : DataObjectBase 
	{


		internal const String CLASSNAME = "SsoCustomGroupRole";
		/// <summary>
		/// ObjectType and ObjectName both report this value, not CLASSNAME.
		/// </summary>
		internal const String OBJECT_TYPE = "SsoRoleAuthenticationObj";
		internal const bool OBJECTGROUP_SSO = true;

		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const String MEMBER_IDROLE = "IDRole";

        /// <summary>
        /// Holds the ObjectId that the Oid property builds on its first read.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        public static String Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static String Property_IDCombAuthObj
        {
            get { return MEMBER_IDCOMBAUTHOBJ; }
        }

        public static String Property_IDRole
        {
            get { return MEMBER_IDROLE; }
        }


        /// <summary>
        /// These are the same constants that RefreshMember and UpdateMember use to find columns.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection { 
MEMBER_ID,
MEMBER_IDCOMBAUTHOBJ,
MEMBER_IDROLE
                 };
        }


		private Guid m_ID;

			/// <summary>
			/// Guid.Empty marks an unset link, and the relation getters throw
			/// EmptyMemberPropertyException in that case.
			/// </summary>
			private Guid m_IDCombAuthObj;
			private Guid m_IDRole;


        protected internal SsoCustomGroupRole(DataCollectionBase<SsoCustomGroupRole> Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }


        #region DataObjectBase

        public override Guid Identification() { return m_ID; }


        internal override void Identification(Guid ID) { m_ID = ID; }


        internal override String IdentificationColumn() { return MEMBER_ID; }

        internal override bool IsSsoMember() { return true; }

        internal override bool MultipleParentType() { return true; }


        public override String IdentificationName()
        {
         
            // Returns an empty string, since the record carries no name column.
            return "";
        }

		public override String ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static String ObjectName()
		{
			return OBJECT_TYPE;
		}


        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
                return;

            
        }


        protected override bool MakeNameUnique() {
            return false;
        }


        /// <summary>
        /// After the base Clear, both link ids go back to Guid.Empty; m_ID is left as it is.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();

                
            m_IDCombAuthObj = Guid.Empty;
            m_IDRole = Guid.Empty;
                    
        }


        internal override bool SupportLazyLoading() { return false; }

        internal override void RefreshMember(DataRow dr)
        {
			m_ID = (Guid)DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCombAuthObj = (Guid)DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
			m_IDRole = (Guid)DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());

		}


        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            
			// Each value is placed at its column's index in dt, so the array must match dt's
			// columns; the order in DataMembers does not matter here.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;

		}

        
        protected override void UpdateMemberFinished()
        {
            
        }

       
        protected override void LoadLazy(DataRow dr, bool refresh)
        { 
            if (IsValid == false)
                return;

            
        }


        protected override void FreeUnchangedLazyProperties(bool recursive) {
                
        }

        /// <summary>
        /// Writes this record only when it is valid and either checked out or new. It returns false
        /// only when Update fails, and an invalid record counts as success. The recursive flag has
        /// no effect because there are no children.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid) {

                if (IsCheckedout || IsNew) {
                    if ( Update(throwException) == false)
                        return false;
                }


			}
        
            return true;
        }


        #endregion


        public Guid ID { get { return m_ID; } }
        
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is built once from m_ID and is not rebuilt if m_ID later changes,
                // for example through RefreshMember.
                _id = _id ?? new ZalneZa.Common.ObjectId(m_ID);
                return _id;
            }
        }

        public SsoCustomGroupRoleHistories History
        {
            get
            {
                // A new histories collection is created on every read.
                SsoCustomGroupRoleHistories histories = Root().Factory.CreateSsoCustomGroupRoleHistories(Root(), this);

                return histories;
            }
        }
        
		/// <summary>
		/// Gets or sets the member variable SsoCustomGroupID.
		/// </summary>
		public Guid SsoCustomGroupID
		{
			get {
                return m_IDCombAuthObj;
			}
            // The internal setter writes the id directly, without CanChange or SetChanged, unlike
            // the SsoCustomGroup setter.
            internal set {
                m_IDCombAuthObj = value;		
            }
		}
		
		
		/// <summary>
		/// Gets or sets the OneToOne relation SsoCustomGroup.
		/// </summary>
		public SsoCustomGroup SsoCustomGroup
		{
			get {

				if (m_IDCombAuthObj != Guid.Empty)
				{
					// Only a cached object of the right type is returned. Otherwise a collection
					// filtered on the upper-case id is loaded, and the member is taken from it by
					// id.
					ITreeBase itb = Root().Cache.GetObject(m_IDCombAuthObj);
					if (itb is SsoCustomGroup)
						return (SsoCustomGroup)itb;

					SsoCustomGroups tmpList = Root().Factory.CreateSsoCustomGroups(null, IsReadOnly);
					tmpList.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
					return tmpList[m_IDCombAuthObj];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomGroup");
			}
			set {
                // OnAccess runs only when the root allows setters to refresh members. When
                // CanChange is false, nothing is stored. A null value throws
                // DWCoreEmptyArgumentException, and an object from another root throws
                // InconsistentMemberPropertyException naming both CosIDs.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if ( CanChange(true) ) 
                {		
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDCombAuthObj = value.Identification();						
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoCustomGroup");
					}

					SetChanged();
				}
			}
		}		
		
		
		
		/// <summary>
		/// Gets or sets the member variable SsoRoleID.
		/// </summary>
		public Guid SsoRoleID
		{
			get {
                return m_IDRole;
			}
            internal set {
                m_IDRole = value;		
            }
		}
		
		
		/// <summary>
		/// Gets or sets the OneToOne relation SsoRole.
		/// </summary>
		public SsoRole SsoRole
		{
			get {

				// Uses the same cache-then-load lookup as SsoCustomGroup, keyed on the role id.
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase itb = Root().Cache.GetObject(m_IDRole);
					if (itb is SsoRole)
						return (SsoRole)itb;

					SsoRoles tmpList = Root().Factory.CreateSsoRoles(null, IsReadOnly);
					tmpList.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return tmpList[m_IDRole];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
			}
			set {
                // Follows the same rules as the SsoCustomGroup setter: an optional OnAccess, the
                // CanChange guard, a null check, and a same-root check before SetChanged.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if ( CanChange(true) ) 
                {		
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDRole = value.Identification();						
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoRole");
					}

					SetChanged();
				}
			}
		}		
		
	}
}
