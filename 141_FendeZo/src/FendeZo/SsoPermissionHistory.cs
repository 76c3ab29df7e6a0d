/*
 * Holds one earlier version of an SSO permission, copied from a data row by RefreshMember. The
 * getters expose the copied values to COM. Each getter first calls GetMembers when Loaded is false
 * and wraps failures in COMTreeException. The Guid fields are returned as strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.ComponentModel;


namespace FendeZo
{
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("6d60eb0a-1612-496f-b6fc-846ee47f4160"), ComVisible(true)]
	[Description("SsoPermissionHistory containing an old version of SsoPermission ")]
	public class SsoPermissionHistory : HistoryBase
	{
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private string m_XMLDefinition;
		private Guid m_IDXMLDefinition;

		// Constructors
		internal SsoPermissionHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			// Name is treated as required: the cast has no DBNull branch, so a DBNull value throws
			// InvalidCastException here.
			m_Name = (string)dr["Name"];
			// Nullable text columns map DBNull to a null field, so the Description and
			// XMLDefinition getters can return null.
			if ((dr["Description"] is DBNull)==false) 
				m_Description = (string)dr["Description"]; 
			else
				m_Description = null;
			if ((dr["XMLDefinition"] is DBNull)==false)
				m_XMLDefinition = (string)dr["XMLDefinition"];
			else
				m_XMLDefinition = null;
			// A DBNull reference becomes Guid.Empty, so the IDXMLDefinition getter returns that
			// Guid's string rather than null.
			if ((dr["IDXMLDefinition"] is DBNull) == false) 
				m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			else m_IDXMLDefinition = Guid.Empty;
		}


		
		public string ID
		{
			[DispId(100), Description("ID of the object")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					return m_ID.ToString();
				}
				catch (Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
		
		public string Name
		{
			[DispId(110), Description("Name of the SSO Permission")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					return m_Name;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		public string Description
		{
			[DispId(120), Description("Description of the SSO permission")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					return m_Description;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		public string XMLDefinition
		{
			[DispId(130), Description("XML document containing the language specific display names and the value range")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					return m_XMLDefinition;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		public string IDXMLDefinition
		{
			[DispId(140), Description("Referenced ID of the XML definition")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					// Unlike the text getters, this never returns null, because the field is a
					// Guid.
					return m_IDXMLDefinition.ToString();
				}
				catch (Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
	}
}
