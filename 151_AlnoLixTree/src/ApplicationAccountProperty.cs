/*
 * Maps one account-property row (ID, Name, Description and an integer Enum) onto a tree object
 * built on DataObjectBase. RefreshMember fills the private fields from a DataRow, and UpdateMember
 * writes them back into a row array by column name. The public setters change a field only when
 * CanChange allows it, then flag the object with SetChanged so UpdateWithChildCollections can
 * persist it later. There is no lazy loading and there are no child collections. GetEnumID turns
 * an EApplicationAccountProperty value into the Guid stored on its enum field's
 * EnumMetaIdentificationAttribute.
 */
using System;
using System.Collections.Specialized;
namespace AlnoLix.Tree {
using AlnoLix.Tools;

public class ApplicationAccountProperty: DataObjectBase
{
	internal const string CLASSNAME = "ApplicationAccountProperty";
	internal const string OBJECT_TYPE = "ApplicationAccountProperty";
	internal const bool OBJECTGROUP_SSO = false;

	internal const string MEMBER_ID = "ID";
	internal const string MEMBER_NAME = "Name";
	internal const string MEMBER_DESCRIPTION = "Description";
	internal const string MEMBER_ENUM = "Enum";

	public static string Property_ID { get { return MEMBER_ID; } }
	public static string Property_Name { get { return MEMBER_NAME; } }
	public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
	public static string Property_Enum { get { return MEMBER_ENUM; } }

	/// <summary>
	/// Lists the four column names this object reads and writes, building a new collection on every
	/// call.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_ENUM
			};
	}

	//Private member variables
	private Guid m_ID;
	private string m_Name = string.Empty;
	private string m_Description;
	private int m_Enum;
	//Constructor is protected because we want to force the client
	//programmer to use the factory method
	protected internal ApplicationAccountProperty(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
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

	public override string IdentificationName()
	{
		this.OnAccess();
		return m_Name;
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
	/// Resets the data fields after base.Clear but leaves m_ID untouched, so the object keeps its
	/// identity.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();
		this.m_Name = string.Empty;
		this.m_Description = null;
		this.m_Enum = 0;
	}

	internal override bool SupportLazyLoading()
	{
		return false;
	}

	internal override void RefreshMember(System.Data.DataRow dr)
	{
		// Each column is read by its MEMBER_ name. Name is cast straight to string, while
		// Description alone maps DBNull to null.
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		m_Name = (string)dr[MEMBER_NAME];
		if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
		{
			m_Description = (string)dr[MEMBER_DESCRIPTION];
		}
		else
		{
			m_Description = null;
		}
		// Convert.ToInt32 accepts any numeric column type, so Enum need not be stored as a 32-bit
		// int.
		m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
	}

	protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
	{
		// IndexOf returns -1 for a column that is not in dt, so all four columns must exist for
		// these writes to land in arr.
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
		arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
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

	internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		if (this.IsValid)
		{
			// Only a valid object that is checked out or new is written; every other state counts
			// as success and returns true.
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
	public ApplicationAccountPropertys Parent { get { this.OnAccess(); return (ApplicationAccountPropertys)this.m_Parent; } }

	//Data operations
	public Guid ID { get { return this.m_ID; } }

	public string Name
	{
		get
		{
			this.OnAccess();
			return (this.m_Name);
		}
		set
		{
			// OnAccess runs before the write only when the root allows it, and the value is stored
			// and SetChanged called only if CanChange(true) returns true.
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Name = value;
				this.SetChanged();
			}
		}
	}

	public string Description
	{
		get
		{
			this.OnAccess();
			return (this.m_Description);
		}
		set
		{
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Description = value;
				this.SetChanged();
			}
		}
	}

	public int Enum
	{
		get
		{
			this.OnAccess();
			return (this.m_Enum);
		}
		set
		{
			if (this.Root().AllowSetterToRefreshMember)
			{
				this.OnAccess();
			}
			if (this.CanChange(true))
			{
				this.m_Enum = value;
				this.SetChanged();
			}
		}
	}

	public static Guid GetEnumID(EApplicationAccountProperty enumKey)
	{
		Guid result = Guid.Empty;
		Type t = enumKey.GetType();
		// Looks up the public static field named after the enum value. A value with no named
		// member gives digits from ToString, so no field is found and Guid.Empty is returned.
		System.Reflection.FieldInfo fi = t.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
		if (fi != null)
		{
			Object[] attrs = fi.GetCustomAttributes(false);
			for (int i = 0; i < attrs.Length; i++)
			{
				// The type is compared exactly, so only the first attribute whose type is
				// EnumMetaIdentificationAttribute itself counts and subclasses are passed over.
				if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
				{
					result = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
					break;
				}
			}
		}

		return result;
	}
}
}
