namespace AlnoLix.Tree
{
    /// <summary>
    /// ApplicationBookingStorePreferredRole historical object, to track the DB changes.
    /// </summary>
    public class ApplicationBookingStorePreferredRoleHistory : HistoryBase
    {

        #region  "   Constructor "

        /// <summary>
        /// Initializes a new instance of the ApplicationBookingStorePreferredRoleHistory class.
        /// </summary>
        /// <param name="Parent">Parent of the History Object.</param>
        internal ApplicationBookingStorePreferredRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
			//Nothing to do!
        }
		#endregion






		#region "   Members "

		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDRole;
		#endregion








		#region  "   Refresh "

		/// <summary>
        /// Refresh the member of this instance
        /// </summary>
        /// <param name="dr">Containing the values for the members of this object</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
			// Each Guid column is read from the row without a DBNull test; DWConvertion.ToGuid
			// handles the value.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// The column order follows this history table and differs from
			// ApplicationBookingStoreRoleAuthorizationObjectHistory.
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
        }

        #endregion






		#region  "   Member Properties (Accessors) "


		/// <summary>
		/// Property ID
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// The first access loads all members through GetMembers.
				if(!Loaded)
					GetMembers();
				return m_ID;
			}
		}


		/// <summary>
		/// Property IDProjectOrModel
		/// </summary>
		public System.Guid IDProjectOrModel
		{
			get
			{
				// IDProjectOrModel is loaded together with the other members on first access.
				if(!Loaded)
					GetMembers();
				return m_IDProjectOrModel;
			}
		}


		/// <summary>
		/// Property IDAuthorizationObject
		/// </summary>
		public System.Guid IDAuthorizationObject
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_IDAuthorizationObject;
			}
		}


		/// <summary>
		/// Property IDRole
		/// </summary>
		public System.Guid IDRole
		{
			get
			{
				// IDRole is loaded together with the other members on first access.
				if(!Loaded)
					GetMembers();
				return m_IDRole;
			}
		}



		#endregion

    }
}
