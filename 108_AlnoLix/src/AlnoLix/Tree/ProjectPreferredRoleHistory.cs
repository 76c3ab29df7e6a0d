using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Read-only history record of one preferred role entry: every getter loads the row on first
	/// use through GetMembers, so no field is read before Loaded is true.
	/// </summary>
	public class ProjectPreferredRoleHistory: HistoryBase
	{


		#region Member Variablen


		private System.Guid m_ID;

		private System.Guid m_IDProjectOrModel;

		private System.Guid m_IDAuthorizationObject;

		private System.Guid m_IDRole;

		#endregion


		#region Constructor


		///<summary>
		///Constructor of the history base class. As parent it will have the data object which the user
		///wants the history to get from.
		///</summary>
		///<param name="Parent">The data object of its history is to be extracted from.</param>
		internal ProjectPreferredRoleHistory(DataObjectBase Parent): base(Parent)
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
			// No column here is checked for DBNull, so every one of these four columns must always
			// hold a value in the history row.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);		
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
		///IDProjectOrModel
		///</summary>
		public System.Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectOrModel;
			}
		}


		///<summary>
		///IDAuthorizationObject
		///</summary>
		public System.Guid IDAuthorizationObject
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDAuthorizationObject;
			}
		}


		///<summary>
		///IDRole
		///</summary>
		public System.Guid IDRole
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDRole;
			}
		}


		#endregion

	}

}
