using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Read-only history record of one model set member. All four columns are read without DBNull
	/// checks, so each must be non-null.
	/// </summary>
	public class ModelSetMemberHistory: HistoryBase
	{


		#region Member Variablen


		private System.Guid m_ID;

		private System.Guid m_IDModelSet;

		private string m_Name;

		private int m_Ordinal;

		#endregion


		#region Constructor


		///<summary>
		///Constructor of the history base class. As parent it will have the data object which the user
		///wants the history to get from.
		///</summary>
		///<param name="Parent">The data object of its history is to be extracted from.</param>
		internal ModelSetMemberHistory(DataObjectBase Parent): base(Parent)
		{
		}

		#endregion


		#region Methods


		///<summary>
		///Internal method to refresh properties of object instance with data.
		///</summary>
		///<param name="dr">Data row.</param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelSet = DWConvertion.ToGuid(dr["IDModelSet"]);
			m_Name = (string)dr["Name"];
			// Convert.ToInt32 accepts the provider's numeric type, so a decimal column value of 2
			// becomes 2.
			m_Ordinal = System.Convert.ToInt32(dr["Ordinal"]);
		}

		#endregion


		#region Properties Historiedaten


		///<summary>
		///ID
		///</summary>
		public System.Guid ID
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


		///<summary>
		///IDModelSet
		///</summary>
		public System.Guid IDModelSet
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDModelSet;
			}
		}


		///<summary>
		///Name
		///</summary>
		public string Name
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Name;
			}
		}


		///<summary>
		///Ordinal
		///</summary>
		public int Ordinal
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Ordinal;
			}
		}


		#endregion

	}

}
