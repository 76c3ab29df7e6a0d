/*
 * Holds one history snapshot of an accounting booking line, filled from a database row and read
 * through lazy-loading properties. RefreshMember copies each column of a DataRow into a private
 * field. Text columns become null on DBNull, and the tax, type, index, translated-value and
 * currency-rate columns are set to their null state with SetNull. Every public getter first calls
 * the inherited GetMembers while Loaded is false and then returns its backing field. Properties
 * builds a PropertiesHistory tied to the same parent and StampVersion as this snapshot.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationBookingAccountingHistory : HistoryBase
	{
		private Guid								m_ID;
		private Guid								m_IDApplicationBookingData;
		private Int32								m_RecordNumber;
		private String								m_Company;
		private String								m_InterCompany;
		private String								m_Account;
		private Double								m_Debit;
		private Double								m_Credit;
		private	Guid								m_IDApplicationAccountProperty;
		private Boolean								m_Inner;
		private String								m_Schedule;
		private String								m_Detail;
		private String								m_Segment1;
		private String								m_PartnerSegment1;
		private String								m_Segment2;
		private String								m_PartnerSegment2;
		private String								m_Segment3;
		private String								m_PartnerSegment3;
		private String								m_Description;
		private DoubleValue							m_TaxIndex = new DoubleValue(DoubleValue.DefaultValue, false);
		private DoubleValue							m_TaxRate = new DoubleValue(DoubleValue.DefaultValue, false);
		private String								m_Assignment;
		private IntValue							m_RecType = new IntValue(IntValue.DefaultValue, false);
		private IntValue							m_SystemIndex = new IntValue(IntValue.DefaultValue, false);
		private DoubleValue							m_TranslatedValue = new DoubleValue(DoubleValue.DefaultValue, false);
		private DoubleValue							m_CurrencyRate = new DoubleValue(DoubleValue.DefaultValue, false);
		private String								m_CurrencyCode;
		private String								m_Detail1;

		/// <summary>
		/// The constructor only hands Parent to HistoryBase, so every field keeps its default until
		/// RefreshMember runs.
		/// </summary>
		internal ApplicationBookingAccountingHistory(DataObjectBase Parent) : base(Parent)
		{
		}

        /// <summary>
        /// Each read builds and initialises a new PropertiesHistory from Root(), Parent() and this
        /// snapshot's StampVersion, so two reads return two separate objects.
        /// </summary>
        public PropertiesHistory Properties
        {
            get
            {

                PropertiesHistory Obj = new PropertiesHistory(Root());
                Obj.Init(Parent(), StampVersion);
                return Obj;
                
            }
        }


		/// <summary>
		/// Reads columns by name, so the DataRow must contain every column used below, or the
		/// indexer throws even when the value would be null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{

			// ID, IDApplicationBookingData, RecordNumber, Account, Debit, Credit,
			// IDApplicationAccountProperty and Inner are read without a DBNull check. For the
			// Convert and cast calls, a DBNull in one of these columns raises
			// InvalidCastException.
			m_ID =  DWConvertion.ToGuid(dr["ID"]);
			m_IDApplicationBookingData =  DWConvertion.ToGuid(dr["IDApplicationBookingData"]);
			// Convert.ToInt32 accepts any numeric column type. For example, an Int64 value of 5
			// becomes 5, while a value outside the Int32 range raises OverflowException.
			m_RecordNumber = System.Convert.ToInt32(dr["RecordNumber"]);
			if(!(dr["Company"] is System.DBNull))
			{
				m_Company =  (String)dr["Company"];
			}
			else
			{
				m_Company = null;
			}

			if(!(dr["InterCompany"] is System.DBNull))
			{
				m_InterCompany =  (String)dr["InterCompany"];
			}
			else
			{
				m_InterCompany = null;
			}

			// A direct cast, unlike the optional text columns below, so Account must hold a string
			// and must not be DBNull.
			m_Account =  (String)dr["Account"];
			// Debit and Credit are stored as two separate doubles. For example, a decimal 12.50 in
			// the Debit column becomes 12.5.
			m_Debit = System.Convert.ToDouble(dr["Debit"]);
			m_Credit = System.Convert.ToDouble(dr["Credit"]);
			m_IDApplicationAccountProperty =  DWConvertion.ToGuid(dr["IDApplicationAccountProperty"]);
			m_Inner =  DWConvertion.ToBoolean(dr["Inner"]);
			if(!(dr["Schedule"] is System.DBNull))
			{
				m_Schedule =  (String)dr["Schedule"];
			}
			else
			{
				m_Schedule = null;
			}

			if(!(dr["Detail"] is System.DBNull))
			{
				m_Detail =  (String)dr["Detail"];
			}
			else
			{
				m_Detail = null;
			}

			if(!(dr["Segment1"] is System.DBNull))
			{
				m_Segment1 =  (String)dr["Segment1"];
			}
			else
			{
				m_Segment1 = null;
			}

			if(!(dr["PartnerSegment1"] is System.DBNull))
			{
				m_PartnerSegment1 =  (String)dr["PartnerSegment1"];
			}
			else
			{
				m_PartnerSegment1 = null;
			}

			if(!(dr["Segment2"] is System.DBNull))
			{
				m_Segment2 =  (String)dr["Segment2"];
			}
			else
			{
				m_Segment2 = null;
			}

			if(!(dr["PartnerSegment2"] is System.DBNull))
			{
				m_PartnerSegment2 =  (String)dr["PartnerSegment2"];
			}
			else
			{
				m_PartnerSegment2 = null;
			}

			if(!(dr["Segment3"] is System.DBNull))
			{
				m_Segment3 =  (String)dr["Segment3"];
			}
			else
			{
				m_Segment3 = null;
			}

			if(!(dr["PartnerSegment3"] is System.DBNull))
			{
				m_PartnerSegment3 =  (String)dr["PartnerSegment3"];
			}
			else
			{
				m_PartnerSegment3 = null;
			}

			if(!(dr["Description"] is System.DBNull))
			{
				m_Description =  (String)dr["Description"];
			}
			else
			{
				m_Description = null;
			}

			// Optional numeric columns use SetNull instead of 0, which keeps a missing tax index
			// distinct from a stored zero. For example, a TaxRate of 19 is stored as 19.0, and a
			// DBNull TaxRate is stored as a null holder.
			if(!(dr["TaxIndex"] is System.DBNull))
			{
				m_TaxIndex.Value = System.Convert.ToDouble(dr["TaxIndex"]);
			}
			else
			{
				m_TaxIndex.SetNull();
			}

			if(!(dr["TaxRate"] is System.DBNull))
			{
				m_TaxRate.Value = System.Convert.ToDouble(dr["TaxRate"]);
			}
			else
			{
				m_TaxRate.SetNull();
			}

			if(!(dr["Assignment"] is System.DBNull))
			{
				m_Assignment =  (String)dr["Assignment"];
			}
			else
			{
				m_Assignment = null;
			}

			// RecType and SystemIndex go through Convert.ToInt32, so the same Int32 range rule as
			// RecordNumber applies when a value is present.
			if(!(dr["RecType"] is System.DBNull))
			{
				m_RecType.Value = System.Convert.ToInt32(dr["RecType"]);
			}
			else
			{
				m_RecType.SetNull();
			}

			if(!(dr["SystemIndex"] is System.DBNull))
			{
				m_SystemIndex.Value = System.Convert.ToInt32(dr["SystemIndex"]);
			}
			else
			{
				m_SystemIndex.SetNull();
			}

			// TranslatedValue and CurrencyRate are kept as separate values; nothing here derives
			// one from the other.
			if(!(dr["TranslatedValue"] is System.DBNull))
			{
				m_TranslatedValue.Value = System.Convert.ToDouble(dr["TranslatedValue"]);
			}
			else
			{
				m_TranslatedValue.SetNull();
			}

			if(!(dr["CurrencyRate"] is System.DBNull))
			{
				m_CurrencyRate.Value = System.Convert.ToDouble(dr["CurrencyRate"]);
			}
			else
			{
				m_CurrencyRate.SetNull();
			}

			if(!(dr["CurrencyCode"] is System.DBNull))
			{
				m_CurrencyCode =  (String)dr["CurrencyCode"];
			}
			else
			{
				m_CurrencyCode = null;
			}

			if(!(dr["Detail1"] is System.DBNull))
			{
				m_Detail1 =  (String)dr["Detail1"];
			}
			else
			{
				m_Detail1 = null;
			}

		}

		/// <summary>
		/// Every getter follows the same pattern: if Loaded is false it calls GetMembers before
		/// returning the field, so the first read of any property can trigger a load.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		public System.Guid IDApplicationBookingData
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDApplicationBookingData;
			}
		}

		public Int32 RecordNumber
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_RecordNumber;
			}
		}

		public String Company
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Company;
			}
		}

		public String InterCompany
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_InterCompany;
			}
		}

		public String Account
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Account;
			}
		}

		public Double Debit
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Debit;
			}
		}

		public Double Credit
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Credit;
			}
		}

		public System.Guid IDApplicationAccountProperty
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDApplicationAccountProperty;
			}
		}

		public Boolean Inner
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Inner;
			}
		}

		public String Schedule
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Schedule;
			}
		}

		public String Detail
		{
			get
			{
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
				{
					GetMembers();
				}
				return m_PartnerSegment3;
			}
		}

		public String Description
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Description;
			}
		}

		/// <summary>
		/// Returns the holder itself, so callers must check its null state rather than compare its
		/// Value against zero.
		/// </summary>
		public DoubleValue TaxIndex
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_TaxIndex;
			}
		}

		public DoubleValue TaxRate
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_TaxRate;
			}
		}

		public String Assignment
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Assignment;
			}
		}

		/// <summary>
		/// Returns the IntValue holder, which is null-able through SetNull when the RecType column
		/// was DBNull.
		/// </summary>
		public IntValue RecType
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_RecType;
			}
		}

		public IntValue SystemIndex
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_SystemIndex;
			}
		}

		public DoubleValue TranslatedValue
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_TranslatedValue;
			}
		}

		public DoubleValue CurrencyRate
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_CurrencyRate;
			}
		}

		public String CurrencyCode
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_CurrencyCode;
			}
		}

		/// <summary>
		/// Detail1 is the last column copied by RefreshMember, and it follows the same null-to-null
		/// rule as the other text columns.
		/// </summary>
		public String Detail1
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Detail1;
			}
		}

	}
}
