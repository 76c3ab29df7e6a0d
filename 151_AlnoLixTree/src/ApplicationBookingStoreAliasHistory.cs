/*
 * Holds one history record with three Guid fields that RefreshMember reads from a DataRow. Each
 * public getter first calls GetMembers while Loaded is false, and only then returns its field.
 */
using System;
using System.Data;
using System.Xml.Serialization;




namespace AlnoLix.Tree
{
	//clase de transferencia de datos ApplicationBookingStoreAliasHistory
	public class ApplicationBookingStoreAliasHistory: HistoryBase
	{
		#region propiedades Basicas
		private System.Guid m_ID;
		private System.Guid m_IDApplicationBookingStore;
		private System.Guid m_IDProjectAlias;
		#endregion
			
		#region Constructores
		internal ApplicationBookingStoreAliasHistory(DataObjectBase Parent):base(Parent)
		{
		}
		#endregion
	
		#region Inicializador
		internal override void RefreshMember(DataRow dr)
		{
			// Each column goes through DWConvertion.ToGuid; indexing the DataRow throws if the row
			// lacks one of these column names.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDApplicationBookingStore = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
			m_IDProjectAlias = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectAlias"]);
		}
		#endregion

		#region Propiedades
		public System.Guid ID
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}
		
		public System.Guid IDApplicationBookingStore
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDApplicationBookingStore;
			}
		}
		
		public System.Guid IDProjectAlias
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDProjectAlias;
			}
		}
		#endregion
	
	}
}
