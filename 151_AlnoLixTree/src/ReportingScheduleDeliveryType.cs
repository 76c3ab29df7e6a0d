using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{

	//--------------------------------------------------
	//---- Begin Public Class:
	//----    ReportingScheduleDeliveryType
	//--------------------------------------------------

	public class ReportingScheduleDeliveryType : DataObjectBase
	{

		//--------------------------------------------------
		//---- Section for constant definition to be used
		//---- in Public Class ReportingScheduleDeliveryType
		//--------------------------------------------------

		#region " ReportingScheduleDeliveryType - Section for Constant Deklarations "

		internal const string CLASSNAME = "ReportingScheduleDeliveryType";
		internal const string OBJECT_TYPE = "ReportingScheduleDeliveryType";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		#endregion 'Optional Property Names Constants 


		// a static function for quick reference to the memeber name in a query
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_Enum { get { return MEMBER_ENUM; } }

		/// <summary>
		/// The order of this list must agree with the Property_* names and with the columns read in
		/// RefreshMember and written in UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection dataMembers = new StringCollection();
			dataMembers.Add(MEMBER_ID);
			dataMembers.Add(MEMBER_NAME);
			dataMembers.Add(MEMBER_DESCRIPTION);
			dataMembers.Add(MEMBER_ENUM);

			return dataMembers;
		}

		#region " ReportingScheduleDeliveryType - Private Section for Member Variable Declaration "

		private Guid m_ID = Guid.Empty;
		private string m_Name = string.Empty;
		private string m_Description;
		private int m_Enum;
		#endregion 'Private Section for Member Variable Declaration '
		//-------------------------------------------------------
		//---- The constructor of the class
		//-------------------------------------------------------
		protected internal ReportingScheduleDeliveryType(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		//--------------------------------------------------------
		//---- Special Class Methods
		//--------------------------------------------------------

		#region " ReportingScheduleDeliveryType - Public Special Methods used by the Framework"

		///<summary>Returns the ID of the object.</summary>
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
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		///<summary>Returns the name of the object.</summary>
		public override string IdentificationName()
		{
			//Called for lazy loading
			OnAccess();
			return m_Name;
		}

		///<summary>Returns the object type name.</summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		///<summary>Returns the object type name.</summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Fetches additional collections if any
		/// </summary>
		protected override void RefreshCollections()
		{
			// An unsaved object has an empty ID, so there is nothing to fetch for it, and this
			// type has no child collections anyway.
			if (this.ID == Guid.Empty)
				return;
		}

		/// <summary>
		/// This function is used to check that the name is unique
		/// </summary>
		//Used by Root.Save
		protected override bool MakeNameUnique()
		{
			// Returning false leaves the name as set, so two delivery types may share a name.
			return false;
		}

		/// <summary>
		/// This routine clear this object and sets default value
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;

		}
		#endregion 'Public Special Methods used by the Framework'
		#region " ReportingScheduleDeliveryType - Private & Protected Special Methods used by the Framework"

		//Return the getMemberFlags used with lazy loading
		internal override bool SupportLazyLoading()
		{
			// Lazy loading is off, so RefreshMember must fill every field from the row in one
			// pass.
			return false;
		}

		//Called from object collection
		internal override void RefreshMember(DataRow dr)
		{
			//Called with a new children
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// Name is cast directly, so a DBNull in the Name column throws InvalidCastException,
			// unlike Description.
			m_Name = (string)dr[MEMBER_NAME];
			// A DBNull description is kept as null rather than an empty string, and Clear uses the
			// same null.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			// Convert.ToInt32 accepts any numeric column type, for example a stored 2 as byte,
			// short or decimal becomes 2.
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		#region " Data Access done from ReportingScheduleDeliveryType by DataObject Methods"

		//Called from base class before calling Insert or Upadate
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the slot of its column name; if a column is absent from dt,
			// IndexOf returns -1 and the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// A null description is written as null, not DBNull, and the base class decides how
			// that reaches the database.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

		protected override void UpdateMemberFinished()
		{
		}

		#endregion 'Database access done from ReportingScheduleDeliveryType by DataObject Methods'

		#region " Database access done from ReportingScheduleDeliveryType by hard coded SQLs"

		//Called from base class for lazy loading
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			//Called when accessing a non loaded property. Ignore if IsValid = false
			if (!IsValid)
				return;

		}
		#endregion 'Database access done from ReportingScheduleDeliveryType by hart coded SQLs'
		#region " ReportingScheduleDeliveryType - Free Loaded Lazy Properties"


		//For lazy loaded strings, call FreeField()
		//For Dictionaries, use Clear()
		//For Dataset, use .Dispose()
		//For DataObjects, use Unload()

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion 'Free loaded lazy properties'
		//An object does not have to implement this method if there is no child collections as DataMembers
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only valid objects that are new or checked out are written; everything else reports
			// success without touching the database.
			if (IsValid && (IsCheckedout || IsNew))
			{
				//Only update checked out business objects
				//Call Update() in base class

				if (!Update(throwException))
					return false;
			}
			return true;
		}
		#endregion 'ReportingScheduleDeliveryType- Private & Protected Special Methods used by the Framework'
		//--------------------------------------------------------
		//---- Property Section to Expose Member Variable
		//--------------------------------------------------------

		#region " ReportingScheduleDeliveryType - Public Property Section for Exposing Member Variable "

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// The cast assumes the parent collection is always a ReportingScheduleDeliveryTypes; any
		/// other parent type throws InvalidCastException.
		/// </summary>
		new public ReportingScheduleDeliveryTypes Parent
		{
			get
			{
				OnAccess();
				return (ReportingScheduleDeliveryTypes)m_Parent;
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}

			set
			{
				// With this root setting the stored values are loaded before the change, so a
				// later refresh cannot overwrite the new value.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				// CanChange(true) guards the change; when it refuses, the value is dropped
				// silently and nothing is marked changed.
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public int Enum
		{
			get
			{
				OnAccess();
				return m_Enum;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}

		// this is used to get the enum id from the metda attribute EnumMetaIdentificationAttribute
		public static Guid GetEnumID(EReportingScheduleDeliveryType enumKey)
		{
			Guid retValue = Guid.Empty;
			Type type = enumKey.GetType();
			// The field is looked up by the enum member name, so a value that matches no single
			// member (for example a combined flag) finds no field and yields Guid.Empty.
			System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (fieldInfo != null)
			{
				Object[] attributes = fieldInfo.GetCustomAttributes(false);
				for (int i = 0; i < attributes.Length; i++)
				{
					// An exact type match is used, so a subclass of
					// EnumMetaIdentificationAttribute is ignored; only the first match counts.
					if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						// The attribute's ID string must parse as a Guid, otherwise the Guid
						// constructor throws FormatException.
						retValue = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
						break;
					}
				}
			}
			return retValue;
		}
		#endregion 'ReportingScheduleDeliveryType - Public Property Section for Exposing Member Variable'
	}
	//-------------------------------------------------------
	//---- End of the Public Class.ReportingScheduleDeliveryType
	//-------------------------------------------------------
}
