namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Data;
	using AlnoLix.Tree;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;

	/// <summary>
	/// Represents a history for the object ModelAttribute
	/// </summary>
	public class  ModelAttributeHistory : HistoryBase
	{
		//Member variables - as specified in the UML model
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private string m_DefaultValue;
		private bool m_OnlyOffline;
		private bool m_IsNumeric;
		//These are object that use a data type that does not support null value
		private IntValue m_Length = new IntValue(IntValue.DefaultValue, false);

		//Constructor
		internal ModelAttributeHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Name has no DBNull check, so a null Name in the history row makes this cast throw.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (string) dr["Name"];
			if (dr["Description"] is DBNull)
				m_Description = null;
			else
				m_Description = (string) dr["Description"];
			if (dr["DefaultValue"] is DBNull)
				m_DefaultValue = null;
			else
				m_DefaultValue = (string) dr["DefaultValue"];
			m_OnlyOffline = DWConvertion.ToBoolean(dr["OnlyOffline"]);
			m_IsNumeric = DWConvertion.ToBoolean(dr["IsNumeric"]);
			// A null Length is kept as a null IntValue, not as zero.
			if (dr["Length"] is DBNull)
				m_Length.SetNull();
			else
				m_Length.Value = Convert.ToInt32(dr["Length"]);
		}

        #region Properties
		/// <summary>
		/// Read only Property: Access to the source data for the property ID during the time when this history object was created
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public Guid ID
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_ID;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property IDModel during the time when this history object was created
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public Guid IDModel
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_IDModel;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property Name during the time when this history object was created
		/// The name of this property in the uderlying data table
		/// This attribute determines the name of the attribute.
		/// </summary>
		public string Name
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_Name;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property Description during the time when this history object was created
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public string Description
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_Description;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property DefaultValue during the time when this history object was created
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public string DefaultValue
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_DefaultValue;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property OnlyOffline during the time when this history object was created
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		public bool OnlyOffline
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_OnlyOffline;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property IsNumeric during the time when this history object was created
		/// The name of this property in the uderlying data table
		/// Determines if the attribute is a number
		/// </summary>
		public bool IsNumeric
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_IsNumeric;
			}
		}

		/// <summary>
		/// Read only Property: Access to the source data for the property Length during the time when this history object was created
		/// The name of this property in the uderlying data table
		/// Length of the attribute.
		/// </summary>
		public IntValue Length
		{
			get
			{
				if (! Loaded)
					GetMembers();
				return m_Length;
			}
		}
		#endregion
	}
}
