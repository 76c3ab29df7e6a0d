using System;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tools;
namespace AlnoLix.Tree 
{
	/// <summary>
	/// Defines the history of a business object with the class name 'AleaPreferredRole'. </summary>
	/// <seealso cref="AlnoLix.Tree.AleaPreferredRoleHistories" />
	public class AleaPreferredRoleHistory: HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDRole;

		/// <summary>
		/// Fields start empty; they are filled by RefreshMember from a row with the ID,
		/// IDProjectOrModel, IDAuthorizationObject and IDRole columns.
		/// </summary>
		internal AleaPreferredRoleHistory(DataObjectBase Parent) : base (Parent){}

		internal override void RefreshMember(System.Data.DataRow dr)
		{	
			
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
					
		}

		/// <summary>
		/// Gets the = of member ID.</summary>
		public System.Guid ID
		{
			get
			{
				// The first property read loads the values on demand, and later reads use the
				// loaded fields.
				if (!Loaded)
				{
					GetMembers();
				}

				return m_ID;
			}
		}	
		/// <summary>
		/// Gets the = of member IDProjectOrModel.</summary>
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
		/// <summary>
		/// Gets the = of member IDAuthorizationObject.</summary>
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
		/// <summary>
		/// Gets the = of member IDRole.</summary>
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
	}
}
