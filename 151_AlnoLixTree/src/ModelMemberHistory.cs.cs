using System;
using System.Data;
using AlnoLix.Tools;

namespace  AlnoLix.Tree
{

	// -----------------------------------------------------------------
	/// <summary>
	///	The <c>ModelMemberHistory</c> class is used to represent historical
	///  <c>ModelMember</c> objects.
	///  All Members are read-only and can not be changed.
	/// </summary>
	// -----------------------------------------------------------------
	public class ModelMemberHistory : HistoryBase
	{

		private Guid m_ID;
		private Guid m_IDModelDimension;
		private string m_Name;
		private string m_Description;
		private int m_Ordinal;
		private string m_Type;

		/// <summary>
		/// Constructor for ModelMemberHistory
		/// </summary>
		internal ModelMemberHistory(DataObjectBase Parent) : base (Parent) {}

		/// <summary>
		/// Method to populate the members 
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// All fields are filled in one pass from a history row; the row must have these
			// columns or the indexer throws.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);
			// Name and Type are cast directly, so a DBNull in either throws InvalidCastException;
			// only Description may be null.
			m_Name = (string) dr["Name"];
			if (!(dr["Description"] is DBNull))
				m_Description = (string) dr["Description"];
			else
				m_Description = null;
			// Convert.ToInt32 accepts any numeric column type, but a DBNull Ordinal throws.
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_Type = (string) dr["Type"];
		}

		/// <summary>
		/// Readonly property - Member of <c>ModelMember</c>
		/// </summary>
		public Guid ID
		{
			get
			{
				// Every getter loads the record on first access, so reading any property can go to
				// the server.
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Readonly property - Member of <c>ModelMember</c>
		/// </summary>
		public Guid IDModelDimension
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDModelDimension;
			}
		}
		/// <summary>
		/// Readonly property - Member of <c>ModelMember</c>
		/// </summary>
		public string Name
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Name;
			}
		}
		/// <summary>
		/// Readonly property - Member of <c>ModelMember</c>
		/// </summary>
		public string Description
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Description;
			}
		}
		/// <summary>
		/// Readonly property - Member of <c>ModelMember</c>
		/// </summary>
		public int Ordinal
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Ordinal;
			}
		}
		/// <summary>
		/// Readonly property - Member of <c>ModelMember</c>
		/// </summary>
		public string Type
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Type;
			}
		}
	}
}
