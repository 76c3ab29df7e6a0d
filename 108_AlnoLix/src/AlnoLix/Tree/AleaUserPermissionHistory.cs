namespace AlnoLix.Tree
{
    /// <summary>
    /// AleaUserPermission historical object, to track the DB changes.
    /// </summary>
    public class AleaUserPermissionHistory : HistoryBase
    {

        #region  "   Constructor "

        /// <summary>
        /// Initializes a new instance of the AleaUserPermissionHistory class.
        /// </summary>
        /// <param name="Parent">Parent of the History Object.</param>
        internal AleaUserPermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
			//Nothing to do!
        }
		#endregion






		#region "   Members "

		private System.Guid m_ID;
		private System.Guid m_IDPermission;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDProjectOrModel;
		#endregion








		#region  "   Refresh "

		/// <summary>
        /// Refresh the member of this instance
        /// </summary>
        /// <param name="dr">Containing the values for the members of this object</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
			// All four Guid columns are converted with DWConvertion.ToGuid and none is tested for
			// DBNull here.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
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
		/// Property IDPermission
		/// </summary>
		public System.Guid IDPermission
		{
			get
			{
				// IDPermission is loaded together with the other members on first access.
				if(!Loaded)
					GetMembers();
				return m_IDPermission;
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



		#endregion

    }
}
