/*
 * Exposes one booking-lock history record as read-only properties. Each getter calls the inherited
 * GetMembers when Loaded is false and then returns a field. RefreshMember fills those fields from
 * a DataRow, so they change only through that method and never through a setter.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationBookingLockHistory : HistoryBase
	{
		# region "Private Members"

		private Guid m_ID;
		private Guid m_IDApplicationBookingStore;
		private int m_Year;
		private string m_Period;
		private string m_Scenario;
		private string m_Company;
		private string m_Consolidation;
		# endregion
		
		# region "Public Properties"

		public Guid ID
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_ID;
			}
		}

		public Guid IDApplicationBookingStore
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_IDApplicationBookingStore;
			}
		}

		public int Year
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_Year;
			}
		}

		public string Period
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_Period;
			}
		}

		public string Scenario
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_Scenario;
			}
		}

		public string Company
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_Company;
			}
		}

		public string Consolidation
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_Consolidation;
			}
		}

		# endregion

		# region "Constructors"

		/// <summary>
		/// The parent goes straight to HistoryBase and nothing is read here, so data arrives only
		/// once a property getter finds Loaded false.
		/// </summary>
		internal ApplicationBookingLockHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		# endregion

		# region "Internal Methods"

		internal override void RefreshMember(DataRow dr)
		{
			// The Guid columns go through DWConvertion.ToGuid and Year through Convert.ToInt32,
			// while the four string columns are cast directly with no DBNull check. A DBNull in
			// any of those string columns makes the cast throw InvalidCastException.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDApplicationBookingStore = DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
				m_Year = Convert.ToInt32(dr["Year"]);
				m_Period = (string)dr["Period"];
				m_Scenario = (string)dr["Scenario"];
				m_Company = (string)dr["Company"];
				m_Consolidation = (string)dr["Consolidation"];
		}

		# endregion
	}
}
