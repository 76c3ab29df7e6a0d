/*
 * Represents one link between a custom group and a manual group, stored as its own ID plus the two
 * referenced Guids. RefreshMember reads these from a DataRow and UpdateMember writes them back
 * into a row array by column name. The SsoCustomGroup and SsoManualGroup getters build a new
 * collection filtered on the stored Guid and return the matching item. Their setters accept only a
 * non-null group from the same Root, and then mark the object changed. Exceptions from the public
 * members reach callers as COMTreeException.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using AlnoLix.Tools;
namespace FendeZo
{
	/// <summary>
	/// 	<para>DWCore COM object</para>
	/// </summary>
	[Guid("e97b8546-8659-4ba3-ba84-2f4dec91b158"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
	[Description("Map of custom group to manual group")]
	public class SsoCustomGroupManualGroup : DataObjectBase
	{
	    internal const string OBJECT_TYPE = "SsoCustomGroupManualGroup";
		/// <summary>
		/// Returned by IsSsoMember to put this type in the SSO object group.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = true; 
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCUSTOMGROUP = "IDCustomGroup";
		internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";
		
		private Guid m_ID;
		private Guid m_IDCustomGroup;
		private Guid m_IDManualGroup;
		
		protected internal SsoCustomGroupManualGroup(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly){}

		#region common
		
		[ComVisible(false)]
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
		
		[ComVisible(false)]
		public override string IdentificationName()
		{
			return string.Empty;
		}
		
		/// <summary>
		/// This method returns the object type of the object. This can be used to identify the object to be an object by getting its ancestor or a member, because none object has a duplicate member.
		/// </summary>
		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// This method returns the object type of the object. This can be used to identify the object to be an object by getting its ancestor or a member, because none object has a duplicate member.
		/// </summary>
		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		protected override void RefreshCollections()
		{
		}
	
		#endregion
		
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		protected internal override void Clear()
		{
			base.Clear();
			// After Clear both references are Guid.Empty, so the group getters throw
			// EmptyMemberPropertyException until a group is assigned again.
			m_IDCustomGroup = Guid.Empty;
			m_IDManualGroup = Guid.Empty;
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			// Each value is turned into text before conversion, so the column may hold either a
			// Guid or its string form.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCustomGroup = DWConvertion.ToGuid(dr[MEMBER_IDCUSTOMGROUP].ToString());
			m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString());
		}
		
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Lazy properties are loaded before the fields are copied, so the array is built from
			// a fully loaded object.
			if (!LazyLoaded()) LoadLazyProperties(true);

			// Indexes are looked up by column name, so the array follows the table's column order
			// rather than the order of these lines.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCUSTOMGROUP)] = m_IDCustomGroup;
			arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = m_IDManualGroup;
		}
		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// The mapping has no lazily loaded fields of its own; this only evaluates IsValid.
			bool b = IsValid;
		}
		
		/// <summary>
		/// The object has no child collections, so recursive is not used; it saves only itself. For
		/// example, a valid existing object that is not checked out returns true without calling
		/// Update, and an invalid one also returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) return false;
				}
				}
			return true;
		}
	

        /// <summary>
        /// read-only ID of the data object
        /// </summary>
        [Description("read-only ID of the data object"), DispId(50000)]
        public string ID
        {
            get
            {
                return m_ID.ToString();
            }
        }
        
        
        /// <summary>
        /// Returns the parent object.
        /// </summary>
        [Description("Returns the parent object."), DispId(50001)]
        public SsoCustomGroupManualGroups Parent
        {
            get
            {
                // OnAccess runs before the parent is returned; the parent is cast to the
                // SsoCustomGroupManualGroups collection type.
                OnAccess();
                return (SsoCustomGroupManualGroups)m_Parent;
            }
        }
        
        
        /// <summary>
        /// return the SsoCustomGroupManualGroupHistories collection
        /// </summary>
        [Description("return the SsoCustomGroupManualGroupHistories collection"), DispId(50002)]
        public SsoCustomGroupManualGroupHistories History
        {
            get
            {
 			try
 			{
				// A new history collection is built and initialized with this object on every
				// access, so repeated reads do not share one instance.
				SsoCustomGroupManualGroupHistories h = new SsoCustomGroupManualGroupHistories(Root);
				h.Init(this);
				return h;
			}
			catch (Exception e)
			{
				throw new COMTreeException(e);
			}
            }
        }


        /// <summary>
        /// Referenced ID of the custom group
        /// </summary>
        [Description("Referenced ID of the custom group"), DispId(110)]
        public SsoCustomGroup SsoCustomGroup
        {
            get
            {
 			try
 			{
                // An unset reference throws instead of returning null.
                if (m_IDCustomGroup != Guid.Empty)
                {
    				SsoCustomGroups o = Root.Factory.CreateSsoCustomGroups(null, IsReadOnly);
    				// The filter uses the uppercase Guid text, so hex letters a-f in the stored id
    				// appear as A-F inside ID='...'.
    				o.Init(WC_PREFIX + "ID='" + m_IDCustomGroup.ToString().ToUpper() + "'");
    				return o.ItemByGuid(m_IDCustomGroup);
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomGroup");
                }

            }
			catch (Exception e)
			{
				throw new COMTreeException(e);
			}
            }
            set
            {
				try
				{
					// If CanChange returns false, the setter leaves the value unchanged and
					// returns without an error.
					if (CanChange(true)) 
				    {
                        if (value != null)
    					{
                            // A group from another Root is rejected, and the exception reports the
                            // CosID of both roots.
                            if (Root == value.Root)
                            {
                                m_IDCustomGroup = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
                            }
                        }
						else
						{
							throw new DWCoreEmptyArgumentException("SsoCustomGroup");
						}
						// Reached only after a successful assignment, because both error branches
						// throw before this line.
						SetChanged();
					}
				}
	  			catch (Exception e)
				{
					throw new COMTreeException(e);
				}
            }
        }
        
        
        /// <summary>
        /// Referenced ID of the manual group
        /// </summary>
        [Description("Referenced ID of the manual group"), DispId(120)]
        public SsoManualGroup SsoManualGroup
        {
            get
            {
 			try
 			{
                // Follows the same steps as the SsoCustomGroup getter, but for the manual group
                // reference.
                if (m_IDManualGroup != Guid.Empty)
                {
    				SsoManualGroups o = Root.Factory.CreateSsoManualGroups(null, IsReadOnly);
    				o.Init(WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'");
    				return o.ItemByGuid(m_IDManualGroup);
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualGroup");
                }

            }
			catch (Exception e)
			{
				throw new COMTreeException(e);
			}
            }
            set
            {
				try
				{
					// Uses the same checks as the SsoCustomGroup setter: it must be changeable,
					// the value must not be null, and the value must share the same Root.
					if (CanChange(true)) 
				    {
                        if (value != null)
    					{
                            if (Root == value.Root)
                            {
                                m_IDManualGroup = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
                            }
                        }
						else
						{
							throw new DWCoreEmptyArgumentException("SsoManualGroup");
						}
						// Marks the object changed only after m_IDManualGroup has been set.
						SetChanged();
					}
				}
	  			catch (Exception e)
				{
					throw new COMTreeException(e);
				}
            }
        }
	}
}
