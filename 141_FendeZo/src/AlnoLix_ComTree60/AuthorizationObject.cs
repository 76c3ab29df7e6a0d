/*
 * Holds one authorization object record in private fields, copies it from a DataRow and back, and
 * exposes it to COM with change tracking. RefreshMember fills the fields from a row. Setters go
 * through CanChange and SetChanged. UpdateMember writes the fields into a value array placed by
 * the table's column positions. The type reference is kept only as a Guid: AuthorizationObjectType
 * resolves it through a collection from the Root factory, and AuthorizationObjectTypeEnum maps it
 * to an enum field through EnumMetaIdentificationAttribute.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;

using AlnoLix.Tools;
using AlnoLix.ServerLibrary;

namespace AlnoLix_ComTree60
{
	[Guid("209a92c8-f312-4a54-8817-3787e22bba28")]
	[ComVisible(true),Description("Authorization objects e.g. NTUser/NTGroup/ManualUser or Manual Group")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class AuthorizationObject : DataObjectBase
	{
		#region Definition of datatable structure
		/// <summary>
		/// Returned by both ObjectType and ObjectName, so the instance and static lookups give the
		/// same key.
		/// </summary>
		internal const string OBJECT_TYPE = "AuthorizationObject";
		/// <summary>
		/// Returned by IsSsoMember, so this type always reports false.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These column names must exist in the table passed to UpdateMember, since a missing name
		/// gives IndexOf -1 and the array assignment throws.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDAUTHORIZATIONOBJECTTYPE = "IDAuthorizationObjectType";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDENTITY = "Identity";
		internal const string MEMBER_ACTIVE = "Active";
		internal const string MEMBER_ADDEDBYLOGON = "AddedByLogon";
		#endregion
		#region Methods and Properties of AuthorizationObject
		#region attributes
		/// <summary>
		/// Set only by RefreshMember and Identification(Guid); the ID property returns its string
		/// form.
		/// </summary>
		private System.Guid m_ID;
		/// <summary>
		/// Both AuthorizationObjectType and AuthorizationObjectTypeEnum read and write this one
		/// field, so setting either changes the other.
		/// </summary>
		private System.Guid m_IDAuthorizationObjectType;
		private string m_Name = String.Empty;
		/// <summary>
		/// Unlike Name and Identity this starts as null, and RefreshMember sets it to null again
		/// when the row holds DBNull.
		/// </summary>
		private string m_Description;
		private string m_Identity = String.Empty;
		private bool m_Active;
		private bool m_AddedByLogon;
		#endregion
		
		#region constructor
		/// <summary>
		/// Instances are created inside the assembly with their parent collection; the read-only
		/// flag is handed to the base.
		/// </summary>
		protected internal AuthorizationObject(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent,ReadOnly)
		{
		}
		#endregion
		#region read/write members

		/// <summary>AuthorizationObject.ID
		///</summary>
		[Description("read-only ID of the data object"), DispId(50000)]
		public string ID 
		{
			get 
			{
				// Unlike the other getters this skips OnAccess and returns the Guid in its default
				// hyphenated string form.
				return m_ID.ToString(); 
			}
		}
		[ ComVisible(false)]
		public override Guid Identification()
		{
			return m_ID;
		}

		#endregion // read/write
		
		#region read-only members

		/// <summary>AuthorizationObject.Parent
		///</summary>
		[Description("Returns the parent object."), DispId(50001)]
		public AuthorizationObjects Parent
		{
			get
			{
				OnAccess();
				return (AuthorizationObjects) m_Parent;
			}
		}

		#endregion // read-only

		#region additional members
		
		#region histories

		/// <summary> AuthorizationObject.AuthorizationObjectHistories
		///</summary>
		[DispId(50002),Description("return the AuthorizationObjectHistories collection")]
		public AuthorizationObjectHistories  History
		{
			get
			{
				try
				{
					// A new collection is built and initialized with this object on every read, so
					// callers should keep the returned instance rather than read History
					// repeatedly.
					AuthorizationObjectHistories Histories = new AuthorizationObjectHistories( this.Root );
					Histories.Init(this); 
					return Histories;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		#endregion

		/// <summary>
		/// Assigns the key without SetChanged, so setting the ID alone is not recorded as a change.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		#region enum Authorization Object type property (EAuthorizationObjectType)
		/// <summary> Get set the type by using a predefined enumeration. If new type object is not defined as an enum, .Unknown will be return.</summary>
		[Description( "Get set the type by using a predefined enumeration. If new type object is not defined as an enum, .Unknown will be return." ), DispId( 111 )]
		public EAuthorizationObjectType AuthorizationObjectTypeEnum
		{
			get
			{
				// Scans each public static field of the enum and returns the first whose attribute
				// ID equals the stored Guid in upper case, so attribute IDs must be written
				// upper-case to match; a Guid matching no field gives Unknown.
				Type t = typeof (EAuthorizationObjectType);    
				System.Reflection.FieldInfo[] fieldInfo = t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				foreach(System.Reflection.FieldInfo field in fieldInfo)
				{
					Object[] objInfo = field.GetCustomAttributes(false);
					for(int i=0; i<objInfo.Length; i++)
					{
						// Exact type comparison, so a subclass of the attribute is not recognized.
						if (objInfo[i].GetType() == typeof(EnumMetaIdentificationAttribute)) 
							if (this.m_IDAuthorizationObjectType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) objInfo[i]).ID) 
								return (EAuthorizationObjectType) field.GetValue(field);
					}
				}
				return EAuthorizationObjectType.Unknown;
			}
			// The setter checks CanChange like the other setters, and an enum value with no
			// field or no attribute leaves the type unchanged without raising an error.
			set
			{    
				Type t = value.GetType();    
				if (!CanChange(true)) return;
				// The field is looked up by the value's name; an integer cast to the enum that
				// names no member has a numeric name, finds no field and changes nothing.
				System.Reflection.FieldInfo fieldInfo = t.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				if (fieldInfo!=null)  
				{            
					Object[] objInfo  = fieldInfo.GetCustomAttributes(false);
					for(int i=0; i<objInfo.Length; i++)
					{
						if (objInfo[i].GetType() == typeof(EnumMetaIdentificationAttribute)) 
						{
							// new Guid throws FormatException if the attribute ID is not a valid
							// Guid string; this setter has no catch to wrap that.
							m_IDAuthorizationObjectType = new Guid(((EnumMetaIdentificationAttribute) objInfo[i]).ID);
							SetChanged();
						}
					}
				}   
			}
		}
		#endregion
		#region read/write additional members (AuthorizationObjectType)/(LastModifiedBy)

		/// <summary>Referenced type of the authorization object type</summary>
		[Description("Referenced type of the authorization object type"), DispId(110)]
		public AuthorizationObjectType AuthorizationObjectType
		{
			get
			{
				try
				{
					// An unset reference raises EmptyMemberPropertyException, which the catch
					// below wraps in COMTreeException like any other failure.
					if (m_IDAuthorizationObjectType != Guid.Empty)
					{
						// The collection keeps this object's read-only flag and is filtered to the
						// upper-case ID before the item is picked by Guid.
						AuthorizationObjectTypes AuthorizationObjectTypes = this.Root.Factory.CreateAuthorizationObjectTypes(null,this.IsReadOnly);
						AuthorizationObjectTypes.Init(WC_PREFIX +"ID='"+m_IDAuthorizationObjectType.ToString().ToUpper()+"'");
						return AuthorizationObjectTypes.ItemByGuid(m_IDAuthorizationObjectType);					
					}
					else
						throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"AuthorizationObjectType");
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
				
			set
			{
				try
				{
					if (CanChange(true))
					{
						if (value != null)
						{
							// The type must come from the same Root; a mismatch is reported with
							// both CosIDs, and a null value raises an empty-argument exception.
							if (this.Root == value.Root)
								m_IDAuthorizationObjectType = value.Identification();
							else
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID,value.Root.CosID);
						}
						else
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObjectType");
						// Reached only after a successful assignment, since the other two branches
						// throw.
						SetChanged();
					}
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		/// <summary>Unique name of the authentication object</summary>
		[Description("Unique name of the authentication object"), DispId(120)]
		public string Name 
		{
			get 
			{
				OnAccess();
				return m_Name; 
			}
			set 
			{
				// When CanChange(true) is false the new value is dropped without error; the other
				// setters behave the same.
				if (CanChange(true))
				{
					m_Name=value;
					SetChanged();
				}
			}
		}

		/// <summary>Description of authentication object</summary>
		[Description("Description of authentication object"), DispId(130)]
		public string Description 
		{
			get 
			{
				OnAccess();
				return m_Description; 
			}
			set 
			{
				if (CanChange(true))
				{
					m_Description=value;
					SetChanged();
				}
			}
		}

		/// <summary>Unique identifier of the authorization object</summary>
		[Description("Unique identifier of the authorization object"), DispId(140)]
		public string Identity 
		{
			get 
			{
				OnAccess();
				return m_Identity; 
			}
			set 
			{
				if (CanChange(true))
				{
					m_Identity=value;
					SetChanged();
				}
			}
		}

		/// <summary>Defines wether the entry is to be used or not.</summary>
		[Description("Defines wether the entry is to be used or not."), DispId(150)]
		public bool Active 
		{
			get 
			{
				OnAccess();
				return m_Active; 
			}
			set 
			{
				if (CanChange(true))
				{
					m_Active=value;
					SetChanged();
				}
			}
		}

		/// <summary>Set to 1 if the logon process adds the record</summary>
		[Description("Set to 1 if the logon process adds the record"), DispId(160)]
		public bool AddedByLogon
		{
			get 
			{
				OnAccess();
				return m_AddedByLogon; 
			}
			set 
			{
				if (CanChange(true))
				{
					m_AddedByLogon=value;
					SetChanged();
				}
			}
		}

		#endregion
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Returns true for this type.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		[ ComVisible(false)]
		public override string IdentificationName()
		{
			// Reads the same field as Name, with the same OnAccess step first.
			OnAccess();
			return this.m_Name;
		}

		[ ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Static, so the type key is available without an instance.
		/// </summary>
		[ ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#region re-implementation

		/// <summary>Update lazy initialized child collections.
		///	re-implemented </summary>
		protected override void RefreshCollections()
		{
			if (Identification().ToString().Equals(System.Guid.Empty.ToString()))						return;
		}

		protected override bool MakeNameUnique()
		{
			// Answers false for this type; names are stored exactly as set.
			return false;
		}

		/// <summary>Clears a member attributes.
		///	re-implemented </summary>
		protected internal override void Clear()
		{
			// Resets fields to the same defaults the field initializers use: empty strings for
			// Name and Identity, null for Description, false for the flags.
			base.Clear();
			m_IDAuthorizationObjectType = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_Identity = String.Empty;
			m_Active = false;
			m_AddedByLogon = false;
		}

		/// <summary>Helper for load member attributes from a data row only.
		///	re-implemented </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// Guid columns are converted from their string form; Name and Identity are cast
			// directly, so DBNull there throws InvalidCastException, while Description is checked
			// first.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDAuthorizationObjectType = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECTTYPE].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;

			m_Identity = (string)dr[MEMBER_IDENTITY];
			m_Active = DWConvertion.ToBoolean(dr[MEMBER_ACTIVE]);
			m_AddedByLogon = DWConvertion.ToBoolean(dr[MEMBER_ADDEDBYLOGON]);
			
		}

		/// <summary>Helper for updates member attributes to data array
		///	re-implemented </summary>
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			// Makes sure lazy properties are loaded before the fields are copied out.
			if (!LazyLoaded()) LoadLazyProperties(true);

			// Each value goes to its column's position, so arr must be sized to dt's columns; a
			// null Description is written as null, not DBNull.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECTTYPE)] = m_IDAuthorizationObjectType;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDENTITY)] = m_Identity;
			arr[dt.Columns.IndexOf(MEMBER_ACTIVE)] = m_Active;
			arr[dt.Columns.IndexOf(MEMBER_ADDEDBYLOGON)] = m_AddedByLogon;
		}

		/// <summary> Helper to load additional details of a member e.g. lazy loaded properties
		///	re-implemented </summary>
		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			if (IsValid)
			{
			}
		}


		/// <summary>Overriden from base</summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only valid objects that are checked out or new are written; a failed Update returns
			// false here, and other objects report true without writing.
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
					if (!Update(throwException))
						return false;
			}

			return true;
		}
		#endregion // implementation
		#endregion // additional
		#endregion // Methods and properties of AuthorizationObject
	}
}
