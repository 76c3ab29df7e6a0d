/*
 * Defines a history collection and its entry type for application participation records. The
 * collection creates each entry through the root's factory. Each entry copies ID, IDBookingStore
 * and Company from a DataRow in RefreshMember, and every public getter first calls GetMembers
 * whenever Loaded is false, so values are read lazily.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using ZalneZa.Common.Log;
using ZalneZa.Common.Application;
using System.Windows.Forms;
using System.Reflection;
namespace AlnoLix.Tree
{     public class ApplicationParticipationHistories : HistoryCollectionBase<ApplicationParticipationHistory>
    {
        protected override ApplicationParticipationHistory CreateHistory()
        {
            // Entries are built by the factory of the collection's Root and bound to the
            // collection's Parent, rather than created with new.
            return this.Root.Factory.CreateApplicationParticipationHistory(this.Root, this.Parent);
        }
    }
    public class ApplicationParticipationHistory : HistoryBase
    {
        internal ApplicationParticipationHistory(DataObjectBase Parent)
            : base(Parent)
        {}
        
        #region Factory methods


        // reference to children collection members
        #region Child collections
        public PropertiesHistory Properties
        {
            get
            {
                // A new PropertiesHistory is built on every read and initialised with this entry's
                // Parent() and StampVersion, so two reads give two separate collections.
                PropertiesHistory histories = new PropertiesHistory(this.Root());

                histories.Init(this.Parent(), this.StampVersion);
                return histories;
            }
        }
        #endregion
        #endregion

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // members
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDBookingStore = DWConvertion.ToGuid(dr["IDBookingStore"]);
            // Company is cast without a DBNull check, so a null column makes this cast throw
            // InvalidCastException.
            m_Company = (string)dr["Company"];
        }
        private Guid m_ID;
        private Guid m_IDBookingStore;
        private string m_Company;
        

        #region Publicly accessible members

        #region Members 

        
		public Guid ID
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_ID;
			}
		}
        
		public Guid IDBookingStore
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_IDBookingStore;
			}
		}
        
		public string Company
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_Company;
			}
		}
        #endregion
        #endregion
    }
}
