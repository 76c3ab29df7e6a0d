namespace AlnoLix.Tools
{
	/// <summary>
	/// DWCore Data base connection string check property
	/// </summary>
	public struct DWCoreDataBaseConnectionStringCheck
	{
		/// <summary>
		/// Is connected check flag
		/// </summary>
		private bool m_Connected;

		/// <summary>
		/// Is COS database check flag
		/// </summary>
		private bool m_CosDatabase;

		/// <summary>
		/// Constructs the check
		/// </summary>
		/// <param name="bConnected">Is the connection valid to make a connection</param>
		/// <param name="bCosDatabase">Is the database a COS database</param>
		public DWCoreDataBaseConnectionStringCheck( bool bConnected, bool bCosDatabase )
		{
			// A plain value pair: copies of the struct are independent, so a setter on a copy
			// leaves the original unchanged.
			m_Connected = bConnected;
			m_CosDatabase = bCosDatabase;
		}

		/// <summary>
		/// Gets or sets connected
		/// </summary>
		public bool Connected
		{
			get
			{
				return m_Connected;
			}
			set
			{
				m_Connected = value;
			}
		}

		/// <summary>
		/// Gets or sets whether it is a COS database
		/// </summary>
		public bool COSDatabase
		{
			get
			{
				return m_CosDatabase;
			}
			set
			{
				m_CosDatabase = value;
			}
		}
	}
}
