/*
 * Holds one history record of a model table: its ids, name, description and classification. Each
 * property getter calls the inherited GetMembers while Loaded is false and then returns the cached
 * field.
 */
using System;
using System.Security.Permissions;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI;
using System.Runtime.InteropServices;

namespace AlnoLix.Tree
{
	[ComVisible(false)]
	public class ModelTableHistory : HistoryBase
	{
		private Guid m_ID;		
		private Guid m_IDModel;		
		private Guid m_IDDatabaseProvider;		
		private string m_Name;		
		private string m_Description;		
		private string m_Classification;		

		internal ModelTableHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Copies the row's columns into the fields; the ID columns go through DWConvertion.ToGuid.
		/// Name is cast directly, so the row must hold a string there, because casting DBNull to
		/// string throws InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{			
			m_ID = DWConvertion.ToGuid(dr["ID"]);

			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);

			m_IDDatabaseProvider = DWConvertion.ToGuid(dr["IDDatabaseProvider"]);

			m_Name = (string)dr["Name"];

			// A DBNull Description becomes null, so callers never see DBNull; Classification is
			// handled the same way.
			if (!(dr["Description"] is System.DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;

			if (!(dr["Classification"] is System.DBNull))
				m_Classification = (string)dr["Classification"];
			else
				m_Classification = null;

		}

		#region Property

		public Guid ID
		{
			get 
			{
				// The same lazy-load check guards every getter below.
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID; 
			}
		}

				
		public Guid IDModel
		{
			get 
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDModel; 
			}
		}

				
		public Guid IDDatabaseProvider
		{
			get 
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDDatabaseProvider; 
			}
		}

				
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

				
		public string Description
		{
			get 
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Description; 
			}
		}

				
		public string Classification
		{
			get 
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Classification; 
			}
		}

		#endregion
		
	}
}
