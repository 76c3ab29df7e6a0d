/*
 * Holds one read-only historical state of a dashboard, copied from a history DataRow by
 * RefreshMember into private fields. No property has a setter, so the values change only when
 * RefreshMember runs again. Each getter first checks the base class's Loaded flag and calls
 * GetMembers when it is false, so reading any property may trigger that load before the field is
 * returned. Two columns may be DBNull: IDDescProjectSharedString and LastModifier. They become
 * Guid.Empty and null.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;


	using ZalneZa.Common;
	using ZalneZa.Common.Application;

	using AlnoLix.Tools;


	/// <summary>
	/// History Object
	/// </summary>
	public class DashboardHistory: HistoryBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal DashboardHistory( DataObjectBase Parent ): base( Parent )
		{}

		/// <summary>
		/// Resfeshes history members
		/// </summary>

		internal override void RefreshMember( DataRow dr )
		{

			this.m_ID = DWConvertion.ToGuid( dr[(string) "ID"] );
			this.m_IDDashboardParentFolder = DWConvertion.ToGuid( dr[(string) "IDDashboardParentFolder"] );
			this.m_Name = (string) dr[(string) "Name"];
			this.m_IDNameProjectSharedString = DWConvertion.ToGuid( dr[(string) "IDNameProjectSharedString"] );
			// The description link is optional in the row, so DBNull is tested before conversion
			// and mapped to Guid.Empty instead of being passed to DWConvertion.ToGuid.
			if ( ! ( dr[(string) "IDDescProjectSharedString"] is System.DBNull ) ) {
				this.m_IDDescProjectSharedString = DWConvertion.ToGuid( dr[(string) "IDDescProjectSharedString"] );
			}
			else
			{
				this.m_IDDescProjectSharedString = System.Guid.Empty;
			}
			this.m_ChildOrder = Convert.ToDouble( dr[(string) "ChildOrder"] );
			// Creator, CreationTime and LastModifiedTime are cast directly with no DBNull test, so
			// a null or differently typed value in any of these columns throws
			// InvalidCastException and stops the refresh partway.
			this.m_Creator = (string) dr[(string) "Creator"];
			this.m_CreationTime = (System.DateTime ) dr[(string) "CreationTime"];
			this.m_LastModifiedTime = (System.DateTime ) dr[(string) "LastModifiedTime"];
			// LastModifier is the only string column treated as optional; DBNull becomes null, so
			// callers must expect a null LastModifier.
			if ( ! ( dr[(string) "LastModifier"] is System.DBNull ) ) {
				this.m_LastModifier = (string) dr[(string) "LastModifier"];
			}
			else
			{
				this.m_LastModifier = null;
			}

		}
		
		#region members

			/// <summary>
			/// These fields are written only by RefreshMember. Until it runs they keep their
			/// defaults: Guid.Empty, null, 0.0 and DateTime.MinValue.
			/// </summary>
			private System.Guid m_ID;
			private System.Guid m_IDDashboardParentFolder;
			private string m_Name;
			private System.Guid m_IDNameProjectSharedString;
			private System.Guid m_IDDescProjectSharedString;
			private double m_ChildOrder;
			private string m_Creator;
			private System.DateTime m_CreationTime;
			private System.DateTime m_LastModifiedTime;
			private string m_LastModifier;


		#endregion

		#region Simple member properties

		#region In-Database-Properties

		/// <summary>
		/// Gets member ID
		/// </summary>

		public System.Guid ID
		{
			get
			{
				// The same load-on-first-read check is repeated in every getter below, so any one
				// of them can be read first.
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_ID;
			}
		}
	
		/// <summary>
		/// Gets member IDDashboardParentFolder
		/// </summary>

		public System.Guid IDDashboardParentFolder
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_IDDashboardParentFolder;
			}
		}
	
		/// <summary>
		/// Gets member Name
		/// </summary>

		public System.String Name
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_Name;
			}
		}
	
		/// <summary>
		/// Gets member IDNameProjectSharedString
		/// </summary>

		public System.Guid IDNameProjectSharedString
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_IDNameProjectSharedString;
			}
		}
	
		/// <summary>
		/// Gets member IDDescProjectSharedString
		/// </summary>

		public System.Guid IDDescProjectSharedString
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_IDDescProjectSharedString;
			}
		}
	
		/// <summary>
		/// Gets member ChildOrder
		/// </summary>

		public System.Double ChildOrder
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_ChildOrder;
			}
		}
	
		/// <summary>
		/// Gets member Creator
		/// </summary>

		public System.String Creator
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_Creator;
			}
		}
	
		/// <summary>
		/// Gets member CreationTime
		/// </summary>

		public System.DateTime CreationTime
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_CreationTime;
			}
		}
	
		/// <summary>
		/// Gets member LastModifiedTime
		/// </summary>

		public System.DateTime LastModifiedTime
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_LastModifiedTime;
			}
		}
	
		/// <summary>
		/// Gets member LastModifier
		/// </summary>

		public System.String LastModifier
		{
			get
			{
				if ( ! Loaded )
				{
					GetMembers();
				}
				return this.m_LastModifier;
			}
		}
	

		#endregion



		#endregion

	}
}
