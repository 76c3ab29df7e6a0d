/*
 * Maps one booking-lock row onto a DataObjectBase tree object: its own ID, the Guid of a booking
 * store, a Year, and the Period, Scenario, Company and Consolidation strings. RefreshMember copies
 * a DataRow into the private fields, and UpdateMember copies them back into a row array by column
 * name. The setters route changes through CanChange and SetChanged, so UpdateWithChildCollections
 * can persist checked-out or new objects. The ApplicationBookingStore property resolves the stored
 * Guid to an object, first from the root cache and otherwise by loading a store collection
 * filtered on that ID. History builds a history collection with this lock as parent.
 */
using System;
using System.Collections.Specialized;
namespace AlnoLix.Tree {
using AlnoLix.Tools;

public class ApplicationBookingLock: DataObjectBase
{
	internal const string CLASSNAME = "ApplicationBookingLock";
	internal const string OBJECT_TYPE = "ApplicationBookingLock";
	internal const bool OBJECTGROUP_SSO = false;

	internal const string MEMBER_ID = "ID";
	internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
	internal const string MEMBER_YEAR = "Year";
	internal const string MEMBER_PERIOD = "Period";
	internal const string MEMBER_SCENARIO = "Scenario";
	internal const string MEMBER_COMPANY = "Company";
	internal const string MEMBER_CONSOLIDATION = "Consolidation";

	public static string Property_ID { get { return MEMBER_ID; } }
	public static string Property_IDApplicationBookingStore { get { return MEMBER_IDAPPLICATIONBOOKINGSTORE; } }
	public static string Property_Year { get { return MEMBER_YEAR; } }
	public static string Property_Period { get { return MEMBER_PERIOD; } }
	public static string Property_Scenario { get { return MEMBER_SCENARIO; } }
	public static string Property_Company { get { return MEMBER_COMPANY; } }
	public static string Property_Consolidation { get { return MEMBER_CONSOLIDATION; } }

	/// <summary>
	/// Seven column names, matching the fields that RefreshMember and UpdateMember touch.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDAPPLICATIONBOOKINGSTORE,
				MEMBER_YEAR,
				MEMBER_PERIOD,
				MEMBER_SCENARIO,
				MEMBER_COMPANY,
				MEMBER_CONSOLIDATION
			};
	}

	//Private member variables
	private Guid m_ID;
	private Guid m_IDApplicationBookingStore;
	private int m_Year;
	string m_Period = string.Empty;
	string m_Scenario = string.Empty;
	string m_Company = string.Empty;
	string m_Consolidation = string.Empty;
	//Constructor is protected because we want to force the client
	//programmer to use the factory method
	protected internal ApplicationBookingLock(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
	{
	}

	public override Guid Identification()
	{
		return m_ID;
	}



	internal override void Identification(Guid ID)
	{
		m_ID = ID;
	}

	internal override string IdentificationColumn()
	{
		return MEMBER_ID;
	}

	internal override bool IsSsoMember()
	{
		return OBJECTGROUP_SSO;
	}

	internal override bool MultipleParentType()
	{
		return true;
	}

	/// <summary>
	/// A lock has no name, so this returns an empty string without calling OnAccess.
	/// </summary>
	public override string IdentificationName()
	{
		return string.Empty;
	}

	public override string ObjectType()
	{
		return OBJECT_TYPE;
	}

	public static string ObjectName()
	{
		return OBJECT_TYPE;
	}

	/// <summary>
	/// This method refresh collections
	/// </summary>
	protected override void RefreshCollections()
	{
		if (this.ID == Guid.Empty)
		{
			// New blank object, no collections to set up.
			return;
		}
	}

	protected override bool MakeNameUnique()
	{
		return false;
	}

	/// <summary>
	/// Resets every data field except m_ID, so Clear keeps the object's identity; the strings go
	/// back to empty rather than null.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();
		this.m_IDApplicationBookingStore = Guid.Empty;
		m_Year = 0;
		m_Period = string.Empty;
		m_Scenario = string.Empty;
		m_Company = string.Empty;
		m_Consolidation = string.Empty;
	}

	internal override bool SupportLazyLoading()
	{
		return false;
	}

	internal override void RefreshMember(System.Data.DataRow dr)
	{
		// Both Guids are parsed from their text through DWConvertion.ToGuid, and the four strings
		// are cast directly with no DBNull check.
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
		m_Year = Convert.ToInt32(dr[MEMBER_YEAR]);
		m_Period = (string)dr[MEMBER_PERIOD];
		m_Scenario = (string)dr[MEMBER_SCENARIO];
		m_Company = (string)dr[MEMBER_COMPANY];
		m_Consolidation = (string)dr[MEMBER_CONSOLIDATION];
	}

	/// <summary>
	/// Each value goes into the slot of arr at its column's index in dt, so arr must follow
	/// dt.Columns. Every column must also exist, since IndexOf gives -1 for a missing one.
	/// </summary>
	protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
	{
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
		arr[dt.Columns.IndexOf(MEMBER_YEAR)] = m_Year;
		arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = m_Period;
		arr[dt.Columns.IndexOf(MEMBER_SCENARIO)] = m_Scenario;
		arr[dt.Columns.IndexOf(MEMBER_COMPANY)] = m_Company;
		arr[dt.Columns.IndexOf(MEMBER_CONSOLIDATION)] = m_Consolidation;
	}

	protected override void UpdateMemberFinished()
	{
	}

	protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
	{
		if (IsValid == false)
			return;
	}

	protected override void FreeUnchangedLazyProperties(bool recursive)
	{
		//none lazy load fields
	}

	/// <summary>
	/// Writes only a valid object that is checked out or new. A failed Update returns false, and
	/// any other path returns true.
	/// </summary>
	internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		if (this.IsValid)
		{
			if (this.IsCheckedout || this.IsNew)
			{
				if (!this.Update(throwException))
				{
					return false;
				}
			}
		}
		return true;
	}


	//Parent Object
	public ApplicationBookingLocks Parent { get { this.OnAccess(); return (ApplicationBookingLocks)this.m_Parent; } }

	//Types Referenced
	//IDApplicationBookingStore references ApplicationBookingStore.ID


	//Data operations
	public Guid ID { get { return this.m_ID; } }

	/// <summary>
	/// A new collection is created through the root factory on every read; nothing is cached here.
	/// </summary>
	public ApplicationBookingLockHistories History { get { ApplicationBookingLockHistories r = this.Root().Factory.CreateApplicationBookingLockHistories(this.Root(), this); return (r); } }


	public Guid IDApplicationBookingStore
	{
		get
		{
			this.OnAccess();
			return (this.m_IDApplicationBookingStore);
		}
		set
		{
			// OnAccess runs before the write only when the root's AllowSetterToRefreshMember is
			// set. The field changes and SetChanged fires only when CanChange(true) is true, and
			// the setters below work the same way.
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_IDApplicationBookingStore = value;
				this.SetChanged();
			}
		}
	}

	public ApplicationBookingStore ApplicationBookingStore { get
	{
		// An empty Guid means no store is linked, and the property returns null.
		if (this.m_IDApplicationBookingStore != Guid.Empty)
		{ 
			// The root cache is tried first, and a hit of the right type is returned without
			// building a collection.
			ITreeBase o = Root().Cache.GetObject(m_IDApplicationBookingStore);
			if (o is ApplicationBookingStore)
					return (ApplicationBookingStore)o;
			// On a miss, a parentless store collection is created with this lock's read-only flag.
			// It is initialised with a filter of the form ID='GUID', with the Guid upper-cased,
			// and then indexed by that Guid.
			ApplicationBookingStores b = Root().Factory.CreateApplicationBookingStores(null, this.IsReadOnly);
			b.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'" );
			return (b[m_IDApplicationBookingStore]);
		}
		return null;
	} }


	public int Year
	{
		get
		{
			this.OnAccess();
			return (this.m_Year);
		}
		set
		{
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Year = value;
				this.SetChanged();
			}
		}
	}

	public string Period
	{
		get
		{
            this.OnAccess();
            return (this.m_Period);
		}
		set
		{
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Period = value;
				this.SetChanged();
			}
		}
	}

	public string Scenario
	{
		get
		{
			this.OnAccess();
			return (this.m_Scenario);
		}
		set
		{
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Scenario = value;
				this.SetChanged();
			}
		}
	}

	public string Company
	{
		get
		{
			this.OnAccess();
			return (this.m_Company);
		}
		set
		{
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Company = value;
				this.SetChanged();
			}
		}
	}

	public string Consolidation
	{
		get
		{
			this.OnAccess();
			return (this.m_Consolidation);
		}
		set
		{
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Consolidation = value;
				this.SetChanged();
			}
		}
	}

}
}
