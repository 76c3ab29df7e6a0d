/*
 * Exposes one history row's ID, IDBookingStore and Company as read-only properties whose getters
 * first call GetMembers while Loaded is false, so RefreshMember's row values are expected to be in
 * the fields before they are returned.
 */
using System;
using System.Data;

using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	public class ApplicationParticipationHistory : HistoryBase
	{

		private System.Guid m_ID;
		private System.Guid m_IDBookingStore;
		private string m_Company;

		#region Constructor

		internal ApplicationParticipationHistory(DataObjectBase Parent): base(Parent)
		{
		}

		#endregion

		#region Properties

		public PropertiesHistory   Properties
		{
			get 
			{ 
				// A new PropertiesHistory is built on each access, tied to the parent object and
				// this entry's StampVersion.
				PropertiesHistory Lst=new PropertiesHistory(this.Root());
				Lst.Init(this.Parent(),StampVersion) ;
				return Lst; 
			}
		}

		#endregion

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDBookingStore = DWConvertion.ToGuid(dr["IDBookingStore"]);
			// A DBNull Company value makes this cast throw.
			m_Company = (string)dr["Company"];
		}
        	
        public System.Guid ID
		{
			get
			{				
				if (!this.Loaded )
				{
					GetMembers();
				}
				return m_ID;			
			}
		}
		
        public System.Guid IDBookingStore
		{
			get
			{				
				if (!this.Loaded )
				{
					GetMembers();
				}
				return m_IDBookingStore;			
			}
		}
		
        public string Company
		{
			get
			{				
				if (!this.Loaded )
				{
					GetMembers();
				}
				return m_Company;			
			}
		}
		

	} // public class ApplicationParticipationHistory
}
