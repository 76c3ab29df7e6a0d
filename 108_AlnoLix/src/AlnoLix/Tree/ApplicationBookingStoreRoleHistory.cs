namespace AlnoLix.Tree
{
    /// <summary>
    /// ApplicationBookingStoreRole historical object, to track the DB changes.
    /// </summary>
    public class ApplicationBookingStoreRoleHistory : HistoryBase
    {

        #region  "   Constructor "

        /// <summary>
        /// Initializes a new instance of the ApplicationBookingStoreRoleHistory class.
        /// </summary>
        /// <param name="Parent">Parent of the History Object.</param>
        internal ApplicationBookingStoreRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
			//Nothing to do!
        }
		#endregion






		#region "   Members "

		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private string m_Name;
		private string m_Description;
        /// <summary>
        /// ChildOrder is never null as an object; a NULL in the database shows up as SetNull on the
        /// DoubleValue.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		#endregion








		#region  "   Refresh "

		/// <summary>
        /// Refresh the member of this instance
        /// </summary>
        /// <param name="dr">Containing the values for the members of this object</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
			// ID and IDProjectOrModel are passed to DWConvertion.ToGuid as raw row values, without
			// ToString.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// This is a direct cast, so a DBNull in Name throws; Description and ChildOrder are
			// the only columns that may be null.
			m_Name = (System.String)(dr["Name"]);
			if(!(dr["Description"] is System.DBNull))
				m_Description = (System.String)(dr["Description"]);
			else
				m_Description = null;
			// ChildOrder keeps a single DoubleValue instance and changes it in place on each
			// refresh.
			if(!(dr["ChildOrder"] is System.DBNull))
				m_ChildOrder.Value = System.Convert.ToDouble(dr["ChildOrder"]);
			else
                m_ChildOrder.SetNull();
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
				// The first read of any property loads every member; this relies on GetMembers
				// setting Loaded.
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
				if(!Loaded)
					GetMembers();
				return m_IDProjectOrModel;
			}
		}


		/// <summary>
		/// Property Name
		/// </summary>
		public string Name
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_Name;
			}
		}


		/// <summary>
		/// Property Description
		/// </summary>
		public string Description
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_Description;
			}
		}


		/// <summary>
		/// Property ChildOrder
		/// </summary>
		public DoubleValue ChildOrder
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_ChildOrder;
			}
		}



		#endregion

    }
}
