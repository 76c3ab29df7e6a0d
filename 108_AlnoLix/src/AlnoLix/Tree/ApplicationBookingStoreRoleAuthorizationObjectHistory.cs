namespace AlnoLix.Tree
{
    /// <summary>
    /// ApplicationBookingStoreRoleAuthorizationObject historical object, to track the DB changes.
    /// </summary>
    public class ApplicationBookingStoreRoleAuthorizationObjectHistory : HistoryBase
    {

        #region  "   Constructor "

        /// <summary>
        /// Initializes a new instance of the ApplicationBookingStoreRoleAuthorizationObjectHistory class.
        /// </summary>
        /// <param name="Parent">Parent of the History Object.</param>
        internal ApplicationBookingStoreRoleAuthorizationObjectHistory(DataObjectBase Parent)
            : base(Parent)
        {
			//Nothing to do!
        }
		#endregion






		#region "   Members "

		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDAuthorizationObject;
		#endregion








		#region  "   Refresh "

		/// <summary>
        /// Refresh the member of this instance
        /// </summary>
        /// <param name="dr">Containing the values for the members of this object</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
			// All three Guid columns are converted from raw row values with DWConvertion.ToGuid;
			// none of them is tested for DBNull here.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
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
				// The first access loads all members through GetMembers; later reads use the
				// cached fields.
				if(!Loaded)
					GetMembers();
				return m_ID;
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


		/// <summary>
		/// Property IDAuthorizationObject
		/// </summary>
		public System.Guid IDAuthorizationObject
		{
			get
			{
				// IDAuthorizationObject is loaded together with the other members on first access.
				if(!Loaded)
					GetMembers();
				return m_IDAuthorizationObject;
			}
		}



		#endregion

    }
}
