/*
 * Holds one link record that joins an SSO role to an SSO permission through two Guids. A DataRow
 * fills the Guids in RefreshMember, and UpdateMember puts them back into a row array by column
 * name. The SsoPermission and SsoRole properties resolve the Guids through the root cache or a
 * one-ID collection query. Their setters check the value and its root before storing the Guid and
 * marking the object changed. The record has no collections or lazy data of its own, so saving
 * means at most one Update.
 */
using System;
using System.Data;

using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
        public class SsoRolePermission : DataObjectBase
        {
                internal const string CLASSNAME = "SsoRolePermission";
                /// <summary>
                /// ObjectType and the static ObjectName both return this string.
                /// </summary>
                internal const string OBJECT_TYPE = "SsoRolePermission";
                
                /// <summary>
                /// Value returned by IsSsoMember.
                /// </summary>
                internal const bool OBJECTGROUP_SSO = true;
                /// <summary>
                /// CosID unique Object ID
                /// </summary>
                internal const string MEMBER_ID = "ID";
                /// <summary>
                /// CosID of SsoPermission object (AOM_SSO)
                /// </summary>
                internal const string MEMBER_IDPERM = "IDPerm";
                /// <summary>
                /// CosID of SsoRole object (AOM_SSO)
                /// </summary>
                internal const string MEMBER_IDROLE = "IDRole";
                
                /// <summary>
                /// Key of the record, stored under column "ID" and set only by Identification(Guid)
                /// or RefreshMember.
                /// </summary>
                private System.Guid m_ID; 
                /// <summary>
                /// Permission side of the link; Guid.Empty makes the SsoPermission getter throw
                /// EmptyMemberPropertyException.
                /// </summary>
                private System.Guid m_IDPerm; 
                /// <summary>
                /// Role side of the link; Guid.Empty makes the SsoRole getter throw
                /// EmptyMemberPropertyException.
                /// </summary>
                private System.Guid m_IDRole; 
                
                #region Property_

                /// <summary>
                /// Static names so callers can refer to the columns without string literals.
                /// </summary>
                public static string Property_ID { get { return MEMBER_ID; } }
                public static string Property_IDPerm { get { return MEMBER_IDPERM; } }
                public static string Property_IDRole { get { return MEMBER_IDROLE; } }

                #endregion
                
                /// <summary>
                /// A new list on each call. Its entries match the columns used in RefreshMember and
                /// UpdateMember, so a column added to one must be added to all three.
                /// </summary>
                internal override StringCollection DataMembers()
                {
                        return new StringCollection {MEMBER_ID ,MEMBER_IDPERM ,MEMBER_IDROLE  };
                }
	
	        #region Constructors 
                
		protected internal SsoRolePermission(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

                #endregion

                #region Methods Overridden (implementation of abstract methods) 


                public override System.Guid Identification()
                {
                        return m_ID;
                }

                /// <summary>
                /// Assigns the key directly, without CanChange or SetChanged.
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

                internal override bool MultipleParentType() { return true; }

                /// <summary>
                /// No display name exists for this link, so the result is an empty string and
                /// MakeNameUnique returns false.
                /// </summary>
                public override string IdentificationName()
                {
                        return string.Empty;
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
                        if (ID != null && ID != Guid.Empty)
                        { 
                        }
                }
                
                protected override bool MakeNameUnique()
                {
                        return false;
                }

                /// <summary>
                /// After base.Clear only the role and permission Guids go back to Guid.Empty; m_ID
                /// stays.
                /// </summary>
                protected internal override void Clear()
                {
                        base.Clear();

                        m_IDPerm = System.Guid.Empty; 
                        m_IDRole = System.Guid.Empty; 
                }
                
                /// <summary>
                /// Both link Guids come with the row in RefreshMember, so there is nothing to load
                /// later.
                /// </summary>
                internal override bool SupportLazyLoading()
                {
                        return false;
                }
                
                /// <summary>
                /// Every column is read by name through ToString and DWConvertion.ToGuid; a column
                /// absent from the row makes the DataRow indexer throw ArgumentException.
                /// </summary>
                internal override void RefreshMember(DataRow dr)
                {
                        m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                        m_IDPerm = DWConvertion.ToGuid(dr[MEMBER_IDPERM].ToString());
                        m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
                }

                /// <summary>
                /// Slots are located with IndexOf by name, so column order is irrelevant, but an
                /// absent column yields -1 and the assignment throws IndexOutOfRangeException.
                /// </summary>
                protected override void UpdateMember(DataTable dt, ref object[] arr)
                {
                        arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
                        arr[dt.Columns.IndexOf(MEMBER_IDPERM)] = m_IDPerm;
                        arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
                }

                protected override void UpdateMemberFinished()
                {
                }
                
                protected override void LoadLazy(DataRow dr, bool refresh)
                {
                        if (IsValid)
                        {
                        }
                }

                protected override void FreeUnchangedLazyProperties(bool recursive)
                {
                }

                /// <summary>
                /// Returns false only if Update fails for a valid record that is checked out or
                /// new; every other case returns true, with or without a save.
                /// </summary>
                internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
                {
                        if (IsValid)
                                if ((IsCheckedout || IsNew) && !Update(throwException))
                                        return false;
                        return true;
                }

                #endregion

                #region Properties of object 

                public System.Guid ID { get { return m_ID; } }

                /// <summary>
                /// Hides the base Parent; after OnAccess it casts m_Parent, which throws
                /// InvalidCastException for any other collection type.
                /// </summary>
                public new SsoRolePermissions Parent
                {
                        get
                        {
                                OnAccess();
                                return (SsoRolePermissions)m_Parent;
                        }
                }

                /// <summary>
                /// The factory builds a new histories collection on each read.
                /// </summary>
                public SsoRolePermissionHistories History
                {
                        get
                        {
                                SsoRolePermissionHistories hist = Root().Factory.CreateSsoRolePermissionHistories
                                        (Root(), this);
                                return hist;
                        }
                }
                #endregion

                #region Properties of SsoPermission object (AOM_SSO) 

                /// <summary>
                /// The internal setter neither checks CanChange nor calls SetChanged.
                /// </summary>
                public System.Guid SsoPermissionID
                {
                        get { return m_IDPerm; }
                        internal set { m_IDPerm = value; }
                }

                /// <summary>
                /// CosID is set from internal method
                /// </summary>
		public SsoPermission SsoPermission
		{
			// The cache is checked first. An entry that is missing or not an SsoPermission leads
			// to a new parentless SsoPermissions, filtered on the uppercase ID text and then
			// indexed by the Guid.
			get
			{
				if (m_IDPerm != System.Guid.Empty)
				{
					object bc = Root().Cache.GetObject(m_IDPerm);
					if (bc is SsoPermission)
					{
					        return (SsoPermission)bc;
					}
					else // load from DB
					{
						SsoPermissions bcc = Root().Factory.CreateSsoPermissions(null, IsReadOnly);
						bcc.Init(WC_PREFIX + "ID='" + m_IDPerm.ToString().ToUpper() + "'");
						return bcc[m_IDPerm];
					}
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoPermission");
			}
			// OnAccess runs only when the root allows setters to refresh. If CanChange(true) is
			// false the call does nothing. Null throws DWCoreEmptyArgumentException and a foreign
			// root throws InconsistentMemberPropertyException, both before SetChanged.
			set
			{
                                if (Root().AllowSetterToRefreshMember)
                                {
                                        OnAccess();
                                }
				if (CanChange(true))
				{
                                        if (value != null)
                                        {
                                                if (Root() == value.Root())
                                                        m_IDPerm = value.Identification();
                                                else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                                        }
                                        else throw new DWCoreEmptyArgumentException("SsoPermission");
					SetChanged();
				}
			}
		}

                #endregion
                #region Properties of SsoRole object (AOM_SSO) 

                public System.Guid SsoRoleID
                {
                        get { return m_IDRole; }
                        internal set { m_IDRole = value; }
                }

                /// <summary>
                /// CosID is set from internal method
                /// </summary>
		public SsoRole SsoRole
		{
			// Resolved like SsoPermission, but through m_IDRole and an SsoRoles collection.
			get
			{
				if (m_IDRole != System.Guid.Empty)
				{
					object bc = Root().Cache.GetObject(m_IDRole);
					if (bc is SsoRole)
					{
					        return (SsoRole)bc;
					}
					else // load from DB
					{
						SsoRoles bcc = Root().Factory.CreateSsoRoles(null, IsReadOnly);
						bcc.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
						return bcc[m_IDRole];
					}
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
			}
			// Same order of checks as the SsoPermission setter; only m_IDRole is written before
			// SetChanged.
			set
			{
                                if (Root().AllowSetterToRefreshMember)
                                {
                                        OnAccess();
                                }
				if (CanChange(true))
				{
                                        if (value != null)
                                        {
                                                if (Root() == value.Root())
                                                        m_IDRole = value.Identification();
                                                else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                                        }
                                        else throw new DWCoreEmptyArgumentException("SsoRole");
					SetChanged();
				}
			}
		}

                #endregion
        }

}
