/*
 * Exposes to COM a read-only snapshot of an earlier state of a role (ID, name and description),
 * filled from a data row by RefreshMember; every property getter first calls GetMembers when
 * Loaded is false and rethrows any failure wrapped in a COMTreeException.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.ComponentModel;

using AlnoLix.Tools;
namespace FendeZo
{
	/// <summary>
	/// RepositoryRoleHistory containing an old version of RepositoryRole 
	/// </summary>
	[Guid("ad19c13f-835f-44db-8f8a-a8bb61497d7b"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
	[Description("RepositoryRoleHistory containing an old version of RepositoryRole ")]
	public class RepositoryRoleHistory: HistoryBase
	{
		
		#region private fields
		
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		#endregion
		#region common interface
		#region internal methods

		internal RepositoryRoleHistory(Root root, DataObjectBase Parent): base(root, Parent){}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Name = (string)dr["Name"];
			// Only Description is checked for DBNull, so a missing description becomes a null
			// string; Name is cast directly and a DBNull there would make the cast throw.
			if (!(dr["Description"] is DBNull))
			{
				m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
		}
		#endregion
		#endregion
		
		#region public Properties
		/// <summary>
		/// ID of the object
		/// </summary>
		[ComVisible(true), Description("ID of the object"), DispId(120)]
		public  string ID
		{
 			get
 			{
				try
				{
					// The load check comes first so the field is not read before GetMembers has
					// run.
					if (!Loaded) GetMembers();
					// Guid.ToString() gives the hyphenated lowercase form.
					return m_ID.ToString();
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
		/// <summary>
		/// unique name of the role
		/// </summary>
		[ComVisible(true), Description("unique name of the role"), DispId(100)]
		public  string Name
		{
 			get
 			{
				try
				{
					if (!Loaded) GetMembers();
					return m_Name;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
		/// <summary>
		/// Description of the role
		/// </summary>
		[ComVisible(true), Description("Description of the role"), DispId(110)]
		public  string Description
		{
 			get
 			{
				try
				{
					if (!Loaded) GetMembers();
					return m_Description;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
		#endregion
	}

}
