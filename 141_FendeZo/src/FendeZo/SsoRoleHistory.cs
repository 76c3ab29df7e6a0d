using System;
using AlnoLix.Tools;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerLibrary;

namespace FendeZo
{
    /// <summary>
    /// COM object representing a SsoRole history item. Its members provide access to the
    /// properties representing that object's data state at some point in time.
    /// </summary>

	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual),
	Guid("272d2bef-948e-421d-bf3f-d829acc111ec"), Description("SsoRoleHistory containing an old version of SsoRole ")]
	public class SsoRoleHistory : HistoryBase
	{
		private Guid m_ID;

		private string m_Name;

		private string m_Description;


		internal SsoRoleHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}

		/// <summary>
		/// Copies one history row into the fields. Name is cast straight to string, so a DBNull
		/// Name throws InvalidCastException. Description maps DBNull to null, so a missing
		/// description reads back as null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
			{
                m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
		}



		/// <summary>
        /// ID of the role
		/// </summary>
		
		[DispId(100), Description("ID of the role")]
		public string ID
		{
			get
			{
				try
				{
					// The fields hold data only after loading. Each getter loads first, so any
					// member can be read first.
					if (!(this.Loaded))
						GetMembers();
					// Guid.ToString gives the lowercase hyphenated form, for example
					// "272d2bef-948e-421d-bf3f-d829acc111ec".
					return m_ID.ToString();
				}
				catch (System.Exception exc)
				{
					// Any failure, including one during loading, reaches COM callers wrapped in
					// COMTreeException.
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Name of the SSO role
		/// </summary>
		
		[DispId(110), Description("Name of the SSO role")]
		public string Name
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_Name;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Description of the SSO role
		/// </summary>
		
		[DispId(120), Description("Description of the SSO role")]
		public string Description
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_Description;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}


	}
}
