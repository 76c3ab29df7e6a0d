using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Parameters;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for HistoryType.
	/// </summary>
	[Serializable()]
	public class ApplicationBookingLockHistory: HistoryBase
	{
		#region Private member declarations

		private System.Guid m_ID;
		private System.Guid m_IDApplicationBookingStore;
		private int m_Year;
		private string m_Period;
		private string m_Scenario;
		private string m_Company;
		private string m_Consolidation;
		#endregion

		#region DefaultConstructor

		/// <summary>
		/// Standard c'tor receiving a parent reference.
		/// </summary>
		internal ApplicationBookingLockHistory(DataObjectBase Parent)
				: base(Parent)
		{/*Do Nothing*/}
		#endregion

		#region RefreshMember

		/// <summary>
		/// this object refreshes itself using a DataRow.
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			// Every column is required: a DBNull in a string column makes the cast throw, and Year
			// must convert to an int.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
			m_Year = System.Convert.ToInt32(dr["Year"]);
			m_Period = (string)dr["Period"];
			m_Scenario = (string)dr["Scenario"];
			m_Company = (string)dr["Company"];
			m_Consolidation = (string)dr["Consolidation"];

		}
		#endregion

		#region Member Properties

		/// <summary>
		/// Member Property declarations.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Every getter loads all members once through GetMembers, so the first read of any
				// property fills them all.
				if (!Loaded)
					GetMembers();

				return m_ID;
			}
		}
		/// <summary>
		/// Member Property declarations.
		/// </summary>
		public System.Guid IDApplicationBookingStore
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_IDApplicationBookingStore;
			}
		}
		/// <summary>
		/// Member Property declarations.
		/// </summary>
		public int Year
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Year;
			}
		}
		/// <summary>
		/// Member Property declarations.
		/// </summary>
		public string Period
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Period;
			}
		}
		/// <summary>
		/// Member Property declarations.
		/// </summary>
		public string Scenario
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Scenario;
			}
		}
		/// <summary>
		/// Member Property declarations.
		/// </summary>
		public string Company
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Company;
			}
		}
		/// <summary>
		/// Member Property declarations.
		/// </summary>
		public string Consolidation
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Consolidation;
			}
		}
		#endregion
	}

}
