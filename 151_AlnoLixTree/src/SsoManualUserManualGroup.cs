/*
 * Holds one link record that ties a manual user to a manual group by their Guids. RefreshMember
 * reads the three Guid columns from a DataRow, and UpdateMember writes them back into a row array
 * by column name. The SsoManualUser and SsoManualGroup properties turn those Guids into objects:
 * they look in the root cache first, then query a fresh collection. Their setters accept only
 * objects from the same root and mark this record changed. The object has no child collections and
 * no lazy members, so saving it is a single Update call.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.Runtime.CompilerServices;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
        public class SsoManualUserManualGroup : DataObjectBase
        {
                internal const string CLASSNAME = "SsoManualUserManualGroup";
                /// <summary>
                /// Returned by both the instance ObjectType and the static ObjectName, so callers
                /// can get the type name with or without an instance.
                /// </summary>
                internal const string OBJECT_TYPE = "SsoManualUserManualGroup";
                
                /// <summary>
                /// Returned as is by IsSsoMember.
                /// </summary>
                internal const bool OBJECTGROUP_SSO = true;
                /// <summary>
                /// CosID unique Object ID
                /// </summary>
                internal const string MEMBER_ID = "ID";
                /// <summary>
                /// CosID of SsoManualUser object (AOM_SSO)
                /// </summary>
                internal const string MEMBER_IDMANUALUSER = "IDManualUser";
                /// <summary>
                /// CosID of SsoManualGroup object (AOM_SSO)
                /// </summary>
                internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";
                
                /// <summary>
                /// Object key, written under column "ID"; it changes only through
                /// Identification(Guid) or RefreshMember.
                /// </summary>
                private System.Guid m_ID; 
                /// <summary>
                /// Guid.Empty means the user side is unset, and then the SsoManualUser getter
                /// throws EmptyMemberPropertyException.
                /// </summary>
                private System.Guid m_IDManualUser; 
                /// <summary>
                /// Guid.Empty means the group side is unset, and then the SsoManualGroup getter
                /// throws EmptyMemberPropertyException.
                /// </summary>
                private System.Guid m_IDManualGroup; 
                
                #region Property_

                /// <summary>
                /// These static accessors let callers name the columns without repeating the string
                /// literals.
                /// </summary>
                public static string Property_ID { get { return MEMBER_ID; } }
                public static string Property_IDManualUser { get { return MEMBER_IDMANUALUSER; } }
                public static string Property_IDManualGroup { get { return MEMBER_IDMANUALGROUP; } }

                #endregion
                
                /// <summary>
                /// Builds a new collection on every call. Its three names are the same columns that
                /// RefreshMember reads and UpdateMember writes, so all three must stay in step.
                /// </summary>
                internal override StringCollection DataMembers()
                {
                        return new StringCollection {MEMBER_ID ,MEMBER_IDMANUALUSER ,MEMBER_IDMANUALGROUP  };
                }
	
	        #region Constructors 
                
		protected internal SsoManualUserManualGroup(DataCollectionBase Parent, bool ReadOnly)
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
                /// Sets the key directly, without CanChange or SetChanged.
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
                /// The link has no display name, so an empty string is returned; MakeNameUnique
                /// likewise returns false.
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
                /// Only the two link Guids are reset after base.Clear; m_ID is kept, so the object
                /// keeps its identity.
                /// </summary>
                protected internal override void Clear()
                {
                        base.Clear();

                        m_IDManualUser = System.Guid.Empty; 
                        m_IDManualGroup = System.Guid.Empty; 
                }
                
                /// <summary>
                /// All three members are read at once by RefreshMember, so nothing is loaded
                /// lazily.
                /// </summary>
                internal override bool SupportLazyLoading()
                {
                        return false;
                }
                
                /// <summary>
                /// Each column is read by name; a missing column makes the DataRow indexer throw
                /// ArgumentException. Values go through ToString and DWConvertion.ToGuid.
                /// </summary>
                internal override void RefreshMember(DataRow dr)
                {
                        m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                        m_IDManualUser = DWConvertion.ToGuid(dr[MEMBER_IDMANUALUSER].ToString());
                        m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString());
                }

                /// <summary>
                /// Slots are found by column name, so the table's column order does not matter. A
                /// missing column gives IndexOf -1, which makes the array store throw
                /// IndexOutOfRangeException.
                /// </summary>
                protected override void UpdateMember(DataTable dt, ref object[] arr)
                {
                        arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
                        arr[dt.Columns.IndexOf(MEMBER_IDMANUALUSER)] = m_IDManualUser;
                        arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = m_IDManualGroup;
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
                /// Saves only a valid object that is checked out or new, and returns false only
                /// when Update reports failure. An invalid or unchanged object returns true without
                /// saving.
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
                /// Hides the base Parent. OnAccess runs before the cast, and the cast throws
                /// InvalidCastException if m_Parent is another collection type.
                /// </summary>
                public new SsoManualUserManualGroups Parent
                {
                        get
                        {
                                OnAccess();
                                return (SsoManualUserManualGroups)m_Parent;
                        }
                }

                /// <summary>
                /// Asks the factory for a new histories collection on every read; nothing is kept
                /// between calls.
                /// </summary>
                public SsoManualUserManualGroupHistories History
                {
                        get
                        {
                                SsoManualUserManualGroupHistories hist = Root().Factory.CreateSsoManualUserManualGroupHistories
                                        (Root(), this);
                                return hist;
                        }
                }
                #endregion

                #region Properties of SsoManualUser object (AOM_SSO) 

                /// <summary>
                /// The internal setter skips CanChange and SetChanged, so a value set this way does
                /// not mark the object as changed.
                /// </summary>
                public System.Guid SsoManualUserID
                {
                        get { return m_IDManualUser; }
                        internal set { m_IDManualUser = value; }
                }

                /// <summary>
                /// CosID is set from internal method
                /// </summary>
		public SsoManualUser SsoManualUser
		{
			// Resolution order: the root cache by Guid first, and only if that yields no
			// SsoManualUser, a new SsoManualUsers with no parent and this object's read-only flag,
			// filtered to that one ID and then indexed by the Guid.
			get
			{
				if (m_IDManualUser != System.Guid.Empty)
				{
					object bc = Root().Cache.GetObject(m_IDManualUser);
					if (bc is SsoManualUser)
					{
					        return (SsoManualUser)bc;
					}
					else // load from DB
					{
						SsoManualUsers bcc = Root().Factory.CreateSsoManualUsers(null, IsReadOnly);
						// Guid.ToString gives lowercase hex, and ToUpper turns it to uppercase
						// before it is put into the ID filter.
						bcc.Init(WC_PREFIX + "ID='" + m_IDManualUser.ToString().ToUpper() + "'");
						return bcc[m_IDManualUser];
					}
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualUser");
			}
			// Steps: OnAccess only when the root allows it, then CanChange(true). A false result
			// leaves the value unchanged without an error. A null value throws
			// DWCoreEmptyArgumentException, and an object from another root throws
			// InconsistentMemberPropertyException. SetChanged runs only after the Guid was stored.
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
                                                        m_IDManualUser = value.Identification();
                                                else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                                        }
                                        else throw new DWCoreEmptyArgumentException("SsoManualUser");
					SetChanged();
				}
			}
		}

                #endregion
                #region Properties of SsoManualGroup object (AOM_SSO) 

                public System.Guid SsoManualGroupID
                {
                        get { return m_IDManualGroup; }
                        internal set { m_IDManualGroup = value; }
                }

                /// <summary>
                /// CosID is set from internal method
                /// </summary>
		public SsoManualGroup SsoManualGroup
		{
			// Same cache-then-query lookup as SsoManualUser, using m_IDManualGroup and an
			// SsoManualGroups collection.
			get
			{
				if (m_IDManualGroup != System.Guid.Empty)
				{
					object bc = Root().Cache.GetObject(m_IDManualGroup);
					if (bc is SsoManualGroup)
					{
					        return (SsoManualGroup)bc;
					}
					else // load from DB
					{
						SsoManualGroups bcc = Root().Factory.CreateSsoManualGroups(null, IsReadOnly);
						bcc.Init(WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'");
						return bcc[m_IDManualGroup];
					}
				}
				else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualGroup");
			}
			// Same checks and order as the SsoManualUser setter; only m_IDManualGroup is changed.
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
                                                        m_IDManualGroup = value.Identification();
                                                else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                                        }
                                        else throw new DWCoreEmptyArgumentException("SsoManualGroup");
					SetChanged();
				}
			}
		}

                #endregion
        }

}
