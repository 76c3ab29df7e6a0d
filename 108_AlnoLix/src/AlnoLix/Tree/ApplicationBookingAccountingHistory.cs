/*
 * Holds a read-only snapshot of one ApplicationBookingAccounting record inside the history tree.
 * RefreshMember copies each column of a DataRow into a private field: for nullable columns, DBNull
 * becomes a null string or a SetNull call on the DoubleValue/IntValue wrapper. Each public getter
 * first calls GetMembers when Loaded is false and then returns its field. There are no setters, so
 * within this class the fields change only through RefreshMember. Properties hands out a new
 * PropertiesHistory tied to the same parent and StampVersion.
 */
using System;
using ZalneZa.Common.Application;
using ZalneZa.Common.Authentication;
using AlnoLix.Tree;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Search;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	/// <summary>
	/// History class for table ApplicationBookingAccounting.
	/// </summary>
	
	
	public class ApplicationBookingAccountingHistory:HistoryBase
	{
		#region Constructor
		
		/// <summary>
		/// Internal, so only code in this assembly can create history entries; the parent object
		/// goes unchanged to HistoryBase.
		/// </summary>
		internal ApplicationBookingAccountingHistory(DataObjectBase Parent)
			:base(Parent)
		{
		}		
		#endregion

		#region Properties

		public PropertiesHistory Properties
		{
			get
			{
				// A new PropertiesHistory is built on every read and never cached, so callers that
				// read Properties twice get two separate objects.
				PropertiesHistory _properties = new PropertiesHistory(Root());
				// Init receives this history's parent and StampVersion, so the property history
				// lines up with the same version stamp as this record.
				_properties.Init(this.Parent(), StampVersion);
				return _properties;
			}
		}
		#endregion

		#region Initialization

/// <summary>
/// Fills every field from one DataRow; a missing column makes the DataRow indexer throw
/// ArgumentException before any later field is set, leaving earlier fields already overwritten.
/// </summary>
internal override void RefreshMember(System.Data.DataRow dr)
{

m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
m_IDApplicationBookingData = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDApplicationBookingData"]);
m_RecordNumber = Convert.ToInt32(dr["RecordNumber"]);

			// The DBNull test must come first because a direct (string) cast of DBNull.Value
			// throws; a NULL column becomes a null string instead.
			if (!(dr["Company"] is System.DBNull)) 
			{
			m_Company = (string)dr["Company"];
			}
			else 
			{
			m_Company = null;
			}

			if (!(dr["InterCompany"] is System.DBNull)) 
			{
			m_InterCompany = (string)dr["InterCompany"];
			}
			else 
			{
			m_InterCompany = null;
			}
// Account is cast without a DBNull test, unlike the optional text columns around it.
m_Account = (string)dr["Account"];
m_Debit = Convert.ToDouble(dr["Debit"]);
m_Credit = Convert.ToDouble(dr["Credit"]);
m_IDApplicationAccountProperty = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDApplicationAccountProperty"]);
m_Inner = AlnoLix.Tools.DWConvertion.ToBoolean(dr["Inner"]);

			if (!(dr["Schedule"] is System.DBNull)) 
			{
			m_Schedule = (string)dr["Schedule"];
			}
			else 
			{
			m_Schedule = null;
			}

			if (!(dr["Detail"] is System.DBNull)) 
			{
			m_Detail = (string)dr["Detail"];
			}
			else 
			{
			m_Detail = null;
			}

			if (!(dr["Segment1"] is System.DBNull)) 
			{
			m_Segment1 = (string)dr["Segment1"];
			}
			else 
			{
			m_Segment1 = null;
			}

			if (!(dr["PartnerSegment1"] is System.DBNull)) 
			{
			m_PartnerSegment1 = (string)dr["PartnerSegment1"];
			}
			else 
			{
			m_PartnerSegment1 = null;
			}

			if (!(dr["Segment2"] is System.DBNull)) 
			{
			m_Segment2 = (string)dr["Segment2"];
			}
			else 
			{
			m_Segment2 = null;
			}

			if (!(dr["PartnerSegment2"] is System.DBNull)) 
			{
			m_PartnerSegment2 = (string)dr["PartnerSegment2"];
			}
			else 
			{
			m_PartnerSegment2 = null;
			}

			if (!(dr["Segment3"] is System.DBNull)) 
			{
			m_Segment3 = (string)dr["Segment3"];
			}
			else 
			{
			m_Segment3 = null;
			}

			if (!(dr["PartnerSegment3"] is System.DBNull)) 
			{
			m_PartnerSegment3 = (string)dr["PartnerSegment3"];
			}
			else 
			{
			m_PartnerSegment3 = null;
			}

			if (!(dr["Description"] is System.DBNull)) 
			{
			m_Description = (string)dr["Description"];
			}
			else 
			{
			m_Description = null;
			}

			if (!(dr["TaxIndex"] is System.DBNull)) 
			{
			m_TaxIndex.Value = Convert.ToDouble(dr["TaxIndex"]);
			}
			else 
			{
			m_TaxIndex.SetNull();
			}

			if (!(dr["TaxRate"] is System.DBNull)) 
			{
			m_TaxRate.Value = Convert.ToDouble(dr["TaxRate"]);
			}
			else 
			{
			m_TaxRate.SetNull();
			}

			if (!(dr["Assignment"] is System.DBNull)) 
			{
			m_Assignment = (string)dr["Assignment"];
			}
			else 
			{
			m_Assignment = null;
			}

			if (!(dr["RecType"] is System.DBNull)) 
			{
			// Convert.ToInt32 also accepts numeric text, so a stored "3" gives 3; non-numeric text
			// throws FormatException.
			m_RecType.Value = Convert.ToInt32(dr["RecType"]);
			}
			else 
			{
			m_RecType.SetNull();
			}

			if (!(dr["SystemIndex"] is System.DBNull)) 
			{
			m_SystemIndex.Value = Convert.ToInt32(dr["SystemIndex"]);
			}
			else 
			{
			m_SystemIndex.SetNull();
			}

			if (!(dr["TranslatedValue"] is System.DBNull)) 
			{
			m_TranslatedValue.Value = Convert.ToDouble(dr["TranslatedValue"]);
			}
			else 
			{
			m_TranslatedValue.SetNull();
			}

			if (!(dr["CurrencyRate"] is System.DBNull)) 
			{
			m_CurrencyRate.Value = Convert.ToDouble(dr["CurrencyRate"]);
			}
			else 
			{
			m_CurrencyRate.SetNull();
			}

			if (!(dr["CurrencyCode"] is System.DBNull)) 
			{
			m_CurrencyCode = (string)dr["CurrencyCode"];
			}
			else 
			{
			m_CurrencyCode = null;
			}

			// Detail1 is read last; like the other optional text columns it maps DBNull to null.
			if (!(dr["Detail1"] is System.DBNull)) 
			{
			m_Detail1 = (string)dr["Detail1"];
			}
			else 
			{
			m_Detail1 = null;
			}
		}
		#endregion		

		#region Fields

		private System.Guid m_ID;		

		private System.Guid m_IDApplicationBookingData;		

		private int m_RecordNumber;		

		private string m_Company;		

		private string m_InterCompany;		

		private string m_Account;		

		private double m_Debit;		

		private double m_Credit;		

		private System.Guid m_IDApplicationAccountProperty;		

		private bool m_Inner;		

		private string m_Schedule;		

		private string m_Detail;		

		private string m_Segment1;		

		private string m_PartnerSegment1;		

		private string m_Segment2;		

		private string m_PartnerSegment2;		

		private string m_Segment3;		

		private string m_PartnerSegment3;		

		private string m_Description;

		/// <summary>
		/// Wrapper fields are created up front with DefaultValue, so they are never null even
		/// before RefreshMember runs.
		/// </summary>
		private DoubleValue m_TaxIndex = new DoubleValue(DoubleValue.DefaultValue, false);

		private DoubleValue m_TaxRate = new DoubleValue(DoubleValue.DefaultValue, false);

		private string m_Assignment;

		private IntValue m_RecType = new IntValue(IntValue.DefaultValue, false);

		private IntValue m_SystemIndex = new IntValue(IntValue.DefaultValue, false);

		private DoubleValue m_TranslatedValue = new DoubleValue(DoubleValue.DefaultValue, false);

		private DoubleValue m_CurrencyRate = new DoubleValue(DoubleValue.DefaultValue, false);

		private string m_CurrencyCode;

		private string m_Detail1;
		#endregion	

		#region Public Properties

		/// <summary>
		/// Every getter loads lazily: the first read while Loaded is false triggers GetMembers, and
		/// later reads return the stored field directly.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				if (!Loaded)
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
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_IDApplicationBookingData;
			}
		}		

		public int RecordNumber
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_RecordNumber;
			}
		}		

		public string Company
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Company;
			}
		}		

		public string InterCompany
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_InterCompany;
			}
		}		

		public string Account
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Account;
			}
		}		

		/// <summary>
		/// Debit and Credit are plain doubles with no null state, filled straight from their
		/// columns.
		/// </summary>
		public double Debit
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Debit;
			}
		}		

		public double Credit
		{
			get
			{
				if (!Loaded)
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
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_IDApplicationAccountProperty;
			}
		}		

		public bool Inner
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Inner;
			}
		}		

		public string Schedule
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Schedule;
			}
		}		

		public string Detail
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Detail;
			}
		}		

		public string Segment1
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Segment1;
			}
		}		

		public string PartnerSegment1
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_PartnerSegment1;
			}
		}		

		public string Segment2
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Segment2;
			}
		}		

		public string PartnerSegment2
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_PartnerSegment2;
			}
		}		

		public string Segment3
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Segment3;
			}
		}		

		public string PartnerSegment3
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_PartnerSegment3;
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

		/// <summary>
		/// Returns the DoubleValue wrapper rather than a double, so a NULL TaxIndex column is seen
		/// through the wrapper's null state set by SetNull.
		/// </summary>
		public DoubleValue TaxIndex
		{
			get
			{
				if (!Loaded)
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
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_TaxRate;
			}
		}

		public string Assignment
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Assignment;
			}
		}

		/// <summary>
		/// RecType and SystemIndex are IntValue wrappers for the same reason: NULL columns map to
		/// SetNull instead of a number.
		/// </summary>
		public IntValue RecType
		{
			get
			{
				if (!Loaded)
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
				if (!Loaded)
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
				if (!Loaded)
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
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_CurrencyRate;
			}
		}

		public string CurrencyCode
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_CurrencyCode;
			}
		}

		public string Detail1
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				
				return m_Detail1;
			}
		}
		#endregion		
	}		
}
