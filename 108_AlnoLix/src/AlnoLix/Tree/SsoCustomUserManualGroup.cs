using ZalneZa.Common;
using AlnoLix;
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Auto generated class: 'SsoCustomUserManualGroup'.
	/// ObjectGroup defined as SSOObjectGroup = 'true'.
	/// </summary>
	public class SsoCustomUserManualGroup : DataObjectBase
	{
		#region Class Constants

		// frequently used strings as constants for better performance
		internal const string CLASSNAME = "SsoCustomUserManualGroup";
		/// <summary>
		/// "new" hides the base constant with the same name, and ObjectType returns this value.
		/// </summary>
		internal new const string OBJECT_TYPE = "SsoCustomUserManualGroup";
		internal new const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCUSTOMUSER = "IDCustomUser";
		internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";
		#endregion


		#region Load time  variables "Property_<member-names>"
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}


		public static string Property_IDCustomUser
		{
			get { return MEMBER_IDCUSTOMUSER; }
		}


		public static string Property_IDManualGroup
		{
			get { return MEMBER_IDMANUALGROUP; }
		}

		#endregion

		
		#region Definition of 'SsoCustomUserManualGroup'

		/// <summary>
		/// Returns definition of all database stored data members and users private shared variables.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// The names listed here must match the column names used in RefreshMember and
			// UpdateMember.
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDCUSTOMUSER,
				MEMBER_IDMANUALGROUP
			};
		}
		#endregion


		protected internal SsoCustomUserManualGroup(DataCollectionBase<SsoCustomUserManualGroup> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {}

		#region Identification Members
		// note: identifying properties should not have de methodes CanChange() and SetChanged() in the 'set' statement.

        private ZalneZa.Common.ObjectId _id;

		/// <summary>
		/// The primary key is set through Identification(Guid) or when a row is read, and it has no
		/// public setter.
		/// </summary>
		private Guid m_ID;
		#endregion

		#region Optional Members 
		#endregion
		
		#region Collection Members 
		#endregion

        #region Parent Members 
        /// <summary>
        /// Both parent links start as Guid.Empty until they are set; the parent getters throw while
        /// a link is empty.
        /// </summary>
        private Guid m_IDCustomUser;
        private Guid m_IDManualGroup;
        #endregion


		#region Members defined as StampMembers

		#endregion 


		#region Base Object Members with out setter methodes

		/// <summary>
		/// Returns the Object Identification in Guid-type.
		/// </summary>
		public override Guid Identification()
		{
			return this.m_ID;
		}
		#endregion

        #region Virtual/Runtime Methodes

        /// <summary>
        /// Set Identification of this Object.
        /// </summary>
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

        /// <summary>
        /// This methode returns the name of the primary key member
        /// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

        /// <summary>
        /// SsoCustomUserManualGroup is a sso table
        /// </summary>
		internal override bool IsSsoMember()
		{
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// This methode returns the Object identifierer.
		/// </summary>
		public override string IdentificationName()
		{
			// An empty name means this link row is never looked up by name.
			return "";
		}


        /// <summary>
        /// This methode returns the Object type.
        /// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// This static methode returns the Object type.
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}



		/// <summary>
		/// Refresh's all loaded collections of that object.
		/// </summary>
		protected override void RefreshCollections()
		{
			// This type has no child collections, so the method does nothing beyond the empty-ID
			// check.
			if (this.ID == Guid.Empty)
				return;  // if member not initialized/empty: nothing to do
		}


		/// <summary>
		///  Makes the member's name unique.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}


		/// <summary>
		/// Reset members of current instance
		/// </summary>
		protected internal override void Clear()
		{
			// The base is reset first, and then the parent links are cleared so that a reused
			// instance keeps no old links.
			base.Clear();
            m_IDCustomUser = Guid.Empty;
            m_IDManualGroup = Guid.Empty;
		}


		internal override bool SupportLazyLoading()
		{
			return false;
		}


		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read as text and converted, so the row values must be Guid strings or
			// Guid values.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDCustomUser = DWConvertion.ToGuid(dr[MEMBER_IDCUSTOMUSER].ToString());
            this.m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString());
        }


        /// <summary>
        /// Update member to database
        /// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Columns are found by name, so this assumes the table has each column; IndexOf gives
			// -1 for a missing one and the assignment then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCUSTOMUSER)] = m_IDCustomUser;
			arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = m_IDManualGroup;
	
		}


        /// <summary>
        /// Perform any after update task.
        /// </summary>
		protected override void UpdateMemberFinished()
		{   
		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
			}
		}


        protected override void FreeUnchangedLazyProperties(bool recursive) 
		{
        }


		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
		    bool result = true;
			if (this.IsValid)
            {
                // Only new or checked-out members are written, and unchanged loaded members cost
                // no database call.
                if (this.IsCheckedout || this.IsNew)
                {
				    // A failed update stops the save and returns false; otherwise the method
				    // always returns true.
				    result = this.Update(throwException);
				    if (!result)
				        return false;  // something went wrong, member was probably invalid
			    }
			}
			return true;
		}

        #endregion

		#region Public Members

		/// <summary>
		/// Gets the Identification('Guid') member of 'SsoCustomUserManualGroup'
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Gets the Object Identification of 'SsoCustomUserManualGroup'
		/// </summary>
		public ObjectId Oid
		{
		    get 
		    {
		        // The ObjectId is built once and kept, so it does not follow later changes to
		        // m_ID.
		        return _id ?? (_id = new ObjectId(m_ID));
		    }
		}


		/// <summary>
		/// Get's history 'SsoCustomUserManualGroupHistories'.
		/// </summary>
		public SsoCustomUserManualGroupHistories History
		{
			get
			{
				// Each read creates a new history collection, so callers should keep a reference
				// if they use it more than once.
				SsoCustomUserManualGroupHistories _hist = Root().Factory.CreateSsoCustomUserManualGroupHistories(this.Root(), this);
                return _hist;
			}
		}


        /// <summary>
        /// 'SsoCustomUserID' of 'SsoCustomUserManualGroup', 'this' instance belongs to.
        /// </summary>
        public Guid SsoCustomUserID
        {
            get
            {
				return m_IDCustomUser;
            }
			internal set
			{
				m_IDCustomUser = value;
			}
        }


        /// <summary>
        /// Gets or sets 'SsoCustomUser' instance, 'this' instance belongs to.
        /// throws exception on empty argument
        /// </summary>
        public SsoCustomUser SsoCustomUser
        {
            get
            {
                if (m_IDCustomUser != Guid.Empty)
                {
	                // The shared cache is checked first, which avoids a database query when the
	                // parent is already loaded.
	                ITreeBase parent = this.Root().Cache.GetObject(m_IDCustomUser); 
                    if (parent is SsoCustomUser)
                        return (SsoCustomUser)parent;

                    SsoCustomUsers col = Root().Factory.CreateSsoCustomUsers(null, this.IsReadOnly);
				    // The Guid is put into the filter in upper case, for example "ID='1A2B...'",
				    // to match the stored key text.
				    col.Init(WC_PREFIX + "ID='" + m_IDCustomUser.ToString().ToUpper() + "'");
				    // This returns whatever the Guid indexer of the collection gives when no row
				    // matches.
				    return col[m_IDCustomUser];
	            }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoCustomUser");
            }
            set
            {

                // The member is only refreshed before a change when the root allows it.
                if (this.Root().AllowSetterToRefreshMember)
				    this.OnAccess();

				// When CanChange is false the assignment is silently ignored.
				if (CanChange(true))
				{
                    if (value != null)
                    {
                        // A parent from another root is rejected, because its ID would point into
                        // a different repository.
                        if (Root() == value.Root())
                            m_IDCustomUser = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }   
		            else
                        throw new DWCoreEmptyArgumentException("SsoCustomUser");
                    // This is reached only after a valid assignment, because the failure paths
                    // throw before it.
                    SetChanged();
                }
            }
        }


        /// <summary>
        /// 'SsoManualGroupID' of 'SsoCustomUserManualGroup', 'this' instance belongs to.
        /// </summary>
        public Guid SsoManualGroupID
        {
            get
            {
				return m_IDManualGroup;
            }
			internal set
			{
				m_IDManualGroup = value;
			}
        }


        /// <summary>
        /// Gets or sets 'SsoManualGroup' instance, 'this' instance belongs to.
        /// throws exception on empty argument
        /// </summary>
        public SsoManualGroup SsoManualGroup
        {
            get
            {
                if (m_IDManualGroup != Guid.Empty)
                {
	                // This works the same way as the custom-user getter: the cache is tried first
	                // and the database is queried only if needed.
	                ITreeBase parent = this.Root().Cache.GetObject(m_IDManualGroup); 
                    if (parent is SsoManualGroup)
                        return (SsoManualGroup)parent;

                    SsoManualGroups col = Root().Factory.CreateSsoManualGroups(null, this.IsReadOnly);
				    col.Init(WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'");
				    return col[m_IDManualGroup];
	            }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoManualGroup");
            }
            set
            {

                // The manual group link follows the same rules as SsoCustomUser: refresh if
                // allowed, CanChange, same root and not null.
                if (this.Root().AllowSetterToRefreshMember)
				    this.OnAccess();

				if (CanChange(true))
				{
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDManualGroup = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }   
		            else
                        throw new DWCoreEmptyArgumentException("SsoManualGroup");
                    SetChanged();
                }
            }
        }
        #endregion
	}
}
