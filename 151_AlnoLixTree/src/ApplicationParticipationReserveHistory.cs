/*
 * Represents one stored version of a participation reserve record. RefreshMember copies a
 * DataRow's columns into private fields. Each public property returns its field, but while Loaded
 * is false it first calls the base class's GetMembers. Nullable text columns become null strings,
 * and nullable year columns mark their IntValue holders null. The identifier, number, value,
 * amortization, type and closed columns are converted without a DBNull check. Properties builds a
 * separate view of this version from the same root, parent and StampVersion.
 */
#region Using directives

using System;
using System.Data;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
public class ApplicationParticipationReserveHistory : HistoryBase
{
#region "Attributes"
	private Guid m_ID;
	private Guid m_IDPartChange;
	private int m_ReserveNumber;
	private string m_Account;
	private string m_ContraAccount;
	private double m_Value;
	private double m_Amortization;
	private int m_AmortizationType;
	/// <summary>
	/// This holder is created once with the default value; RefreshMember later calls SetNull on it
	/// or assigns its Value, and never replaces the field.
	/// </summary>
	private IntValue m_AmortizationStartYear = new IntValue(IntValue.DefaultValue, false);
	private string m_AmortizationStartPeriod;
	private IntValue m_AmortizationEndYear = new IntValue(IntValue.DefaultValue, false);
	private string m_AmortizationEndPeriod;
	private bool m_Closed;
	private string m_DetailAccount;
	private string m_DetailContraAccount;
	private string m_Segment1;
	private string m_PartnerSegment1;
	private string m_Segment2;
	private string m_PartnerSegment2;
	private string m_Segment3;
	private string m_PartnerSegment3;
	private string m_AmortLevel;
	private string m_ReserveAccount;
#endregion

	internal ApplicationParticipationReserveHistory(DataObjectBase Parent): base(Parent)
	{

	}

	/// <summary>
	/// Each read creates and initialises a new PropertiesHistory, so two reads return distinct
	/// objects.
	/// </summary>
	public PropertiesHistory Properties
	{
get
{
	PropertiesHistory obj = new PropertiesHistory(this.Root());
	obj.Init(this.Parent(), this.StampVersion);
	return obj;
}
	}

	internal override void RefreshMember(DataRow dr)
	{
		this.m_ID = DWConvertion.ToGuid(dr["ID"]);
		this.m_IDPartChange = DWConvertion.ToGuid(dr["IDPartChange"]);
		this.m_ReserveNumber = Convert.ToInt32(dr["ReserveNumber"]);
		// Each text column follows this pattern: DBNull maps to null, and any other value is cast
		// to string, which throws InvalidCastException if the cell is not text.
		if (dr["Account"] is DBNull)
		{
			this.m_Account = null;
		}
		else
		{
			this.m_Account = (string)dr["Account"];
		}
		if (dr["ContraAccount"] is DBNull)
		{
			this.m_ContraAccount = null;
		}
		else
		{
			this.m_ContraAccount = (string)dr["ContraAccount"];
		}
		this.m_Value = Convert.ToDouble(dr["Value"]);
		this.m_Amortization = Convert.ToDouble(dr["Amortization"]);
		this.m_AmortizationType = Convert.ToInt32(dr["AmortizationType"]);
		// A DBNull year calls SetNull on the holder; otherwise, for example, a cell holding 5 sets
		// Value to 5.
		if (dr["AmortizationStartYear"] is DBNull)
		{
			this.m_AmortizationStartYear.SetNull();
		}
		else
		{
			this.m_AmortizationStartYear.Value = Convert.ToInt32(dr["AmortizationStartYear"]);
		}
		if (dr["AmortizationStartPeriod"] is DBNull)
		{
			this.m_AmortizationStartPeriod = null;
		}
		else
		{
			this.m_AmortizationStartPeriod = (string)dr["AmortizationStartPeriod"];
		}
		if (dr["AmortizationEndYear"] is DBNull)
		{
			this.m_AmortizationEndYear.SetNull();
		}
		else
		{
			this.m_AmortizationEndYear.Value = Convert.ToInt32(dr["AmortizationEndYear"]);
		}
		if (dr["AmortizationEndPeriod"] is DBNull)
		{
			this.m_AmortizationEndPeriod = null;
		}
		else
		{
			this.m_AmortizationEndPeriod = (string)dr["AmortizationEndPeriod"];
		}
		// Closed is converted by DWConvertion.ToBoolean rather than Convert, so that helper
		// defines how the raw cell is read.
		this.m_Closed = DWConvertion.ToBoolean(dr["Closed"]);
		if (dr["DetailAccount"] is DBNull)
		{
			this.m_DetailAccount = null;
		}
		else
		{
			this.m_DetailAccount = (string)dr["DetailAccount"];
		}
		if (dr["DetailContraAccount"] is DBNull)
		{
			this.m_DetailContraAccount = null;
		}
		else
		{
			this.m_DetailContraAccount = (string)dr["DetailContraAccount"];
		}
		if (dr["Segment1"] is DBNull)
		{
			this.m_Segment1 = null;
		}
		else
		{
			this.m_Segment1 = (string)dr["Segment1"];
		}
		if (dr["PartnerSegment1"] is DBNull)
		{
			this.m_PartnerSegment1 = null;
		}
		else
		{
			this.m_PartnerSegment1 = (string)dr["PartnerSegment1"];
		}
		if (dr["Segment2"] is DBNull)
		{
			this.m_Segment2 = null;
		}
		else
		{
			this.m_Segment2 = (string)dr["Segment2"];
		}
		if (dr["PartnerSegment2"] is DBNull)
		{
			this.m_PartnerSegment2 = null;
		}
		else
		{
			this.m_PartnerSegment2 = (string)dr["PartnerSegment2"];
		}
		if (dr["Segment3"] is DBNull)
		{
			this.m_Segment3 = null;
		}
		else
		{
			this.m_Segment3 = (string)dr["Segment3"];
		}
		if (dr["PartnerSegment3"] is DBNull)
		{
			this.m_PartnerSegment3 = null;
		}
		else
		{
			this.m_PartnerSegment3 = (string)dr["PartnerSegment3"];
		}
		if (dr["AmortLevel"] is DBNull)
		{
			this.m_AmortLevel = null;
		}
		else
		{
			this.m_AmortLevel = (string)dr["AmortLevel"];
		}
		if (dr["ReserveAccount"] is DBNull)
		{
			this.m_ReserveAccount = null;
		}
		else
		{
			this.m_ReserveAccount = (string)dr["ReserveAccount"];
		}
	}

/// <summary>
/// Every getter uses this lazy pattern, so reading a property may trigger a load through the data
/// layer. Once Loaded is true, the field is returned directly.
/// </summary>
public Guid ID
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_ID;
}
}

public Guid IDPartChange
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_IDPartChange;
}
}

public int ReserveNumber
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_ReserveNumber;
}
}

public string Account
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_Account;
}
}

public string ContraAccount
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_ContraAccount;
}
}

public double Value
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_Value;
}
}

public double Amortization
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_Amortization;
}
}

public int AmortizationType
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_AmortizationType;
}
}

/// <summary>
/// When the column was DBNull, the holder carries the null state set by SetNull, so callers should
/// test that state before using the value.
/// </summary>
public IntValue AmortizationStartYear
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_AmortizationStartYear;
}
}

public string AmortizationStartPeriod
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_AmortizationStartPeriod;
}
}

public IntValue AmortizationEndYear
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_AmortizationEndYear;
}
}

public string AmortizationEndPeriod
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_AmortizationEndPeriod;
}
}

/// <summary>
/// Closed has no null branch in RefreshMember, so after a successful refresh it is always true or
/// false.
/// </summary>
public bool Closed
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_Closed;
}
}

public string DetailAccount
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_DetailAccount;
}
}

public string DetailContraAccount
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_DetailContraAccount;
}
}

public string Segment1
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_Segment1;
}
}

public string PartnerSegment1
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_PartnerSegment1;
}
}

public string Segment2
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_Segment2;
}
}

public string PartnerSegment2
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_PartnerSegment2;
}
}

public string Segment3
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_Segment3;
}
}

public string PartnerSegment3
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_PartnerSegment3;
}
}

public string AmortLevel
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_AmortLevel;
}
}

/// <summary>
/// To add a column, add a field, a mapping in RefreshMember and a getter in this same pattern.
/// </summary>
public string ReserveAccount
{
get
{
	if( ! this.Loaded)
	{
		this.GetMembers();
	}
	return this.m_ReserveAccount;
}
}
}

}
