/*
 * Holds a read-only snapshot of one sub-system record, filled from a DataRow through
 * RefreshMember. Each public getter first calls GetMembers from HistoryBase when Loaded is false
 * and then returns its field, so reads never touch the row directly. Nullable columns become
 * Guid.Empty or null instead of DBNull.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History-Klasse zur Klasse VisualFrameworkSubSystem
	/// </summary>
	public  class VisualFrameworkSubSystemHistory : HistoryBase
	{
		private Guid                m_ID;
		private Guid                m_IDVisualFramework;
		/// <summary>
		/// Guid.Empty when the IDParentSubSystem column is DBNull, so callers test for Guid.Empty
		/// rather than null.
		/// </summary>
		private Guid                m_IDParentSubSystem;
		private string              m_AssemblyName;
		/// <summary>
		/// Null when the Description column is DBNull.
		/// </summary>
		private string              m_Description;
		private int                 m_Identifier;
		private string              m_Name;

		/// <summary>
		/// Konstruktor
		/// Initialisiert Members mit DataObjectBase-Properties
		/// </summary>
		internal VisualFrameworkSubSystemHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Only IDParentSubSystem and Description are checked for DBNull. The string casts on
		/// AssemblyName and Name throw InvalidCastException on DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)  
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			if (!(dr["IDParentSubSystem"] is System.DBNull)) 
			{
				m_IDParentSubSystem = DWConvertion.ToGuid(dr["IDParentSubSystem"]);
			}
			else
			{
				m_IDParentSubSystem = Guid.Empty;
			}
			m_AssemblyName = (string)dr["AssemblyName"];
			if (!(dr["Description"] is System.DBNull)) 
			{
				m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			// Convert.ToInt32 accepts any numeric column type, so a long 7 gives 7. A value
			// outside the int range throws OverflowException, and DBNull throws
			// InvalidCastException.
			m_Identifier = Convert.ToInt32(dr["Identifier"]);
			m_Name = (string)dr["Name"];
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public System.Guid ID
		{
			// Every getter in this class repeats this step: it calls GetMembers if Loaded is
			// false, then returns the field.
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public System.Guid IDVisualFramework
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDVisualFramework; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public System.Guid IDParentSubSystem
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDParentSubSystem; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public string AssemblyName
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_AssemblyName; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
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
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public int Identifier
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Identifier; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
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
	}
}
