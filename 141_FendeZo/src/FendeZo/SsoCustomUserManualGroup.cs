using System;
using AlnoLix.Tools;
using AlnoLix.ServerConnect;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerLibrary;

namespace FendeZo
{
    /// <summary>
    /// COM object representing an SSO custom user manual group.
    /// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual),
	Guid("12b5da18-f2b7-4f19-98d1-e7022baef0f4"), Description("Map of custom user to manual group")]
    public class SsoCustomUserManualGroup :DataObjectBase
	{
		/// <summary>
		/// Returned by both ObjectType and the static ObjectName, so instance and type lookups give
		/// the same string.
		/// </summary>
		internal const string OBJECT_TYPE = "SsoCustomUserManualGroup";

		private Guid m_ID;

		private Guid m_IDCustomUser;

		private Guid m_IDManualGroup;


		internal const bool OBJECTGROUP_SSO = true;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCUSTOMUSER = "IDCustomUser";
		internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";


		protected internal SsoCustomUserManualGroup(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}


		/// <summary>
		/// return the primary key of the group
		/// </summary>
		/// <returns></returns>
		[ComVisible(false)]
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// set the primary key
		/// </summary>
		/// <param name="ID"></param>
		/// <remarks></remarks>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// name of the object identifier column in the data table
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// indicates that this object actually is
		/// a SSO Object 
		/// </summary>
		/// <returns>true, this object belongs to the SSO object group</returns>
		internal override bool IsSsoMember()
		{
			return true;
		}

		/// <summary>
		/// indicates, that this object may be a member
		/// of more than one parent object type
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}


		/// <summary>
		/// return the name of the object
		/// </summary>
		/// <returns></returns>
		[ComVisible(false)]
		public override string IdentificationName()
		{

			// The link has no name of its own. This matches MakeNameUnique always returning false.
			return string.Empty;
		}

		/// <summary>
		/// indicate, which type of object actually we are representing
		/// </summary>
		/// <returns></returns>
		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}


		/// <summary>
		///  refresh subcollection objects of this object. This subcollection objects
		///if they are refreshed will refresh their subcollection and so on.....
		/// </summary>
		/// <remarks>this subroutine tests, if ID has been set</remarks>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty.ToString()) 
			{
				return;
			} 
		}

		/// <summary>
		/// this object has no name or other identification property that could be made unique
		/// </summary>
		/// <returns>always false</returns>
		protected override bool MakeNameUnique()
		{
			return false; 
						
		}



		/// <summary>
		///  clear all members of the object
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			// Guid.Empty marks a reference as unset. After Clear, both getters throw
			// EmptyMemberPropertyException until a setter assigns a value.
			m_IDCustomUser = System.Guid.Empty;
			m_IDManualGroup = System.Guid.Empty;
		}


		/// <summary>
		/// refresh members based on a datarow
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			
			// Each column is converted through its string form. The history classes instead pass
			// the raw column value to ToGuid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCustomUser = DWConvertion.ToGuid(dr[MEMBER_IDCUSTOMUSER].ToString());
			m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString());						
		}






        /// <summary>
        /// update data in a datatable object
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="arr"></param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
        {

            // Lazy properties are loaded before the row array is written, so the array gets the
            // full state.
            if (!(LazyLoaded()))
            {
                LoadLazyProperties(true);
            }

            // Columns are found by name, so column order in dt does not matter. A missing column
            // gives IndexOf -1, and indexing arr with -1 throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCUSTOMUSER)] = m_IDCustomUser;
			arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = m_IDManualGroup;				
		}


		/// <summary>
        /// Lazy load the members of this SsoCustomUserManualGroup and optionally
        /// update the base object array
		/// </summary>
        /// <param name="dr"></param>
        /// <param name="refresh"></param>
        /// <remarks></remarks>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
			if(this.IsValid)
			{
			}			
        }

		/// <summary>
		/// Saves only this object, and only when it is valid and either checked out or new. In
		/// every other case it returns true without writing. A false result from Update is passed
		/// back as false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{

			if (IsValid)
			{
				if ((IsCheckedout || IsNew))
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;

		}



		/// <summary>
		/// read-only ID of the data object
		/// </summary>
		[DispId(50000), Description("read-only ID of the data object")]
		public string ID
		{
			get
			{
				// Unlike the reference getters, this reads the field directly, without wrapping or
				// a CanChange check.
				return m_ID.ToString();
			}
		}

		/// <summary>
		/// Returns the parent object.
		/// </summary>
		[DispId(50001), Description("Returns the parent object.")]
		public new SsoCustomUserManualGroups Parent
		{
			get
			{
				OnAccess();
				return (SsoCustomUserManualGroups)base.m_Parent;
			}
		}

		/// <summary>
		/// return the SsoCustomUserManualGroupHistories collection
		/// </summary>
		[DispId(50002), Description("return the SsoCustomUserManualGroupHistories collection")]
		public SsoCustomUserManualGroupHistories History
		{
			get
			{
				try
				{
					// A new history collection is built on every read, so two reads return
					// separate objects.
					SsoCustomUserManualGroupHistories coll = new SsoCustomUserManualGroupHistories(this.Root);
					coll.Init(this);
					return coll;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}


		/// <summary>
		/// Referenced ID of the windows user
		/// </summary>
		
		[DispId(110), Description("Referenced ID of the windows user")]
		public SsoCustomUser SsoCustomUser
		{
			get
			{
				try
				{

					// The read-only flag is passed on, so a read-only link returns the user from a
					// read-only collection.
					if (m_IDCustomUser != System.Guid.Empty)
					{
						SsoCustomUsers coll = this.Root.Factory.CreateSsoCustomUsers(null, this.IsReadOnly);
						// The GUID is upper-cased in the filter. For example, it becomes WC_PREFIX
						// + "ID='12B5DA18-F2B7-4F19-98D1-E7022BAEF0F4'".
						coll.Init(WC_PREFIX + "ID='" + m_IDCustomUser.ToString().ToUpper() + "'");
						return coll.ItemByGuid(m_IDCustomUser);

					}
					else
					{
						// An unset reference raises EmptyMemberPropertyException, which the catch
						// below wraps in COMTreeException.
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomUser");
					}
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}

			set
			{
				try 
				{
				        // When CanChange returns false, the assignment is ignored without an
				        // error. A null value throws, and so does a value from a different Root;
				        // the exception reports both CosIDs.
				        if (CanChange(true))
				        {
				            if (!(value == null))
				            {
				                if (this.Root == value.Root)
				                {
				                    m_IDCustomUser = value.Identification();
				                }
				                else
								{
									throw new InconsistentMemberPropertyException(
										  InconsistentMemberPropertyException.Property.Root
										, this.ObjectType(), this.Root.CosID, value.Root.CosID);
				                }
				            }
				            else
				            {
				                throw new DWCoreEmptyArgumentException("SsoCustomUser");
				            }
				            // Reached only after the ID has been assigned. Each throw above skips
				            // it, so a rejected value never marks the object changed.
				            SetChanged();
				        }
				}
				catch (System.Exception exc) 
				{
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Referenced ID of the manual group
		/// </summary>
		
		[DispId(120), Description("Referenced ID of the manual group")]
		public SsoManualGroup SsoManualGroup
		{
            get
            {
                try
                {

                    if (!(m_IDManualGroup == System.Guid.Empty))
                    {
                        // Same lookup as SsoCustomUser: the read-only flag is passed on and the
                        // filter uses the upper-cased ID.
                        SsoManualGroups coll = this.Root.Factory.CreateSsoManualGroups(null, this.IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'");
                        return coll.ItemByGuid(m_IDManualGroup);

                    }
                    else
                    {
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualGroup");
                    }
                }
                catch (System.Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }

			set
			{
				try 
				{
				        // Same rules as the SsoCustomUser setter: it is ignored when CanChange is
				        // false, rejects null and a different Root, and calls SetChanged only on
				        // success.
				        if (CanChange(true))
				        {
				            if (!(value == null))
				            {
				                if (this.Root == value.Root)
				                {
				                    m_IDManualGroup = value.Identification();
				                }
				                else
								{
									throw new InconsistentMemberPropertyException(
										  InconsistentMemberPropertyException.Property.Root
										, this.ObjectType(), this.Root.CosID, value.Root.CosID);
				                }
				            }
				            else
				            {
				                throw new DWCoreEmptyArgumentException("SsoManualGroup");
				            }
				            SetChanged();
				        }
				}
				catch (System.Exception exc) 
				{
					throw new COMTreeException(exc);
				}
			}
		}


	}
}
