#region Using Directives

using System;
using System.Data;

using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using ZalneZa.Security;
using ZalneZa.Security.DataService;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Configuration;
using AlnoLix.ServerAPI.Database;


#endregion

namespace AlnoLix.Tree
{
	#region Class: ModelStoredProcedureParameterHistory

	/// <summary>
	/// History class for object ModelStoredProcedureParameters
	/// </summary>
	public class ModelStoredProcedureParameterHistory : HistoryBase {
		#region Protected class members

		/// <summary>
		/// Fields stay at their defaults until RefreshMember runs; the properties load them first.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDDataType;
		private Guid m_IDModelStoredProcedure;
		private string m_Name;
		private string m_Description;
		private int m_Ordinal;
		private int m_Direction;
		private string m_DefaultValue;
		#endregion
		#region Constructor

		internal ModelStoredProcedureParameterHistory(DataObjectBase Parent) : base(Parent) {
		}
		#endregion

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The DataRow to refresh from.</param>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDDataType = DWConvertion.ToGuid(dr["IDDataType"]);
			m_IDModelStoredProcedure = DWConvertion.ToGuid(dr["IDModelStoredProcedure"]);
			// Name is cast directly, so a DBNull Name throws InvalidCastException.
			m_Name = (string)(dr["Name"]);
			if (!(dr["Description"] is System.DBNull)) {
				m_Description = (string)(dr["Description"]);
			}
			else {
				m_Description = null;
			}
			// Ordinal and Direction are converted with Convert.ToInt32, so DBNull there throws
			// InvalidCastException.
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_Direction = Convert.ToInt32(dr["Direction"]);
			// Like Description, a DBNull DefaultValue in the row is stored as null.
			if (!(dr["DefaultValue"] is System.DBNull)) {
				m_DefaultValue = (string)(dr["DefaultValue"]);
			}
			else {
				m_DefaultValue = null;
			}
		}
		#region Properties

		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.ID" />returns the Oid.
		/// </summary>
		public Guid ID {
		  get {

			// Lazy load: the first read of any property pulls all members through GetMembers.
			if (!Loaded) {
			  this.GetMembers();
			}
			return m_ID;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.IDDataType" />returns the Oid.
		/// </summary>
		public Guid IDDataType {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IDDataType;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.IDModelStoredProcedure" />returns the Oid.
		/// </summary>
		public Guid IDModelStoredProcedure {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IDModelStoredProcedure;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.Name" />returns the Name.
		/// </summary>
		public string Name {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_Name;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.Description" />returns the Description.
		/// </summary>
		public string Description {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_Description;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.Ordinal" />returns the Ordinal.
		/// </summary>
		public int Ordinal {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_Ordinal;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.Direction" />returns the Direction.
		/// </summary>
		public int Direction {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_Direction;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelStoredProcedureParameterHistory.DefaultValue" />returns the DefaultValue.
		/// </summary>
		public string DefaultValue {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_DefaultValue;
		  }
		}


	#endregion
	}
	#endregion
}
