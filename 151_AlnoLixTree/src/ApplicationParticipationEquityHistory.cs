/*
 * Holds one historic snapshot of an equity record. RefreshMember copies a data row's columns into
 * private fields, and each public property calls the inherited GetMembers while Loaded is false
 * before returning its field. Properties builds a PropertiesHistory for the same parent and stamp
 * version.
 */
using System;
namespace AlnoLix.Tree
{
    public class ApplicationParticipationEquityHistory : HistoryBase
    {
        /// <summary>
        /// Each field mirrors the data-row column of the same name and is assigned only in
        /// RefreshMember.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDPartChange;
        private Int32 m_EquityNumber;
        private String m_Account;
        private Double m_Value;
        private String m_Detail;
        private String m_Segment1;
        private String m_PartnerSegment1;
        private String m_Segment2;
        private String m_PartnerSegment2;
        private String m_Segment3;
        private String m_PartnerSegment3;
        private String m_AmortLevel;
       
        /// <summary>
        /// The parent is handed to HistoryBase; no fields are set here.
        /// </summary>
        internal ApplicationParticipationEquityHistory(DataObjectBase Parent) : 
                base(Parent)
        {
        }
        
        /// <summary>
        /// A new PropertiesHistory is built and initialised on every read, tied to this entry's
        /// parent and StampVersion, so two reads give two separate objects.
        /// </summary>
        public PropertiesHistory Properties
        {
            get
            {
                PropertiesHistory history = new PropertiesHistory(this.Root());
                history.Init(this.Parent(), this.StampVersion);
                return history;
            }
        }
        
        /// <summary>
        /// Expects every listed column to exist in the row. ID, IDPartChange, EquityNumber, Account
        /// and Value are converted without a DBNull check, so those columns must hold values, and
        /// the direct cast of Account needs a string.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Guid columns go through DWConvertion.ToGuid with the raw cell value, not its string
            // form.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDPartChange = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPartChange"]);
            // Convert.ToInt32 accepts other numeric types and numeric strings, and throws
            // InvalidCastException on DBNull.
            m_EquityNumber = System.Convert.ToInt32(dr["EquityNumber"]);
            m_Account = ((String)(dr["Account"]));
            m_Value = System.Convert.ToDouble(dr["Value"]);
            // The remaining text columns map DBNull to null, so an absent Detail or segment reads
            // back as null rather than as the DBNull object.
            if ((dr["Detail"] is System.DBNull))
            {
                m_Detail = null;
            }
            else
            {
                m_Detail = ((String)(dr["Detail"]));
            }
            if ((dr["Segment1"] is System.DBNull))
            {
                m_Segment1 = null;
            }
            else
            {
                m_Segment1 = ((String)(dr["Segment1"]));
            }
            if ((dr["PartnerSegment1"] is System.DBNull))
            {
                m_PartnerSegment1 = null;
            }
            else
            {
                m_PartnerSegment1 = ((String)(dr["PartnerSegment1"]));
            }
            if ((dr["Segment2"] is System.DBNull))
            {
                m_Segment2 = null;
            }
            else
            {
                m_Segment2 = ((String)(dr["Segment2"]));
            }
            if ((dr["PartnerSegment2"] is System.DBNull))
            {
                m_PartnerSegment2 = null;
            }
            else
            {
                m_PartnerSegment2 = ((String)(dr["PartnerSegment2"]));
            }
            if ((dr["Segment3"] is System.DBNull))
            {
                m_Segment3 = null;
            }
            else
            {
                m_Segment3 = ((String)(dr["Segment3"]));
            }
            if ((dr["PartnerSegment3"] is System.DBNull))
            {
                m_PartnerSegment3 = null;
            }
            else
            {
                m_PartnerSegment3 = ((String)(dr["PartnerSegment3"]));
            }
            if ((dr["AmortLevel"] is System.DBNull))
            {
                m_AmortLevel = null;
            }
            else
            {
                m_AmortLevel = ((String)(dr["AmortLevel"]));
            }
        }
        
        public Guid ID
        {
            // Loads on first access: while Loaded is false the inherited GetMembers is called
            // before the field is returned. The other properties follow the same pattern.
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_ID;
            }
        }        
        public Guid IDPartChange
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_IDPartChange;
            }
        }
        
        public Int32 EquityNumber
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_EquityNumber;
            }
        }
        
        public String Account
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_Account;
            }
        }
        
        public Double Value
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_Value;
            }
        }
        
        public String Detail
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_Detail;
            }
        }
        
        public String Segment1
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_Segment1;
            }
        }
        
        public String PartnerSegment1
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_PartnerSegment1;
            }
        }
        
        public String Segment2
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_Segment2;
            }
        }
        
        public String PartnerSegment2
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_PartnerSegment2;
            }
        }
        
        public String Segment3
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_Segment3;
            }
        }
        
        public String PartnerSegment3
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_PartnerSegment3;
            }
        }
        
        /// <summary>
        /// No property has a setter, so the snapshot cannot be changed from outside this class.
        /// </summary>
        public String AmortLevel
        {
            get
            {
                if ((Loaded == false))
                {
                    GetMembers();
                }
                return m_AmortLevel;
            }
        }
    }
}
