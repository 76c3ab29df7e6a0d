/*
 * Keeps one property definition record: an ID, a name, an optional description and two foreign
 * IDs, one for a definition set and one for a data type. RefreshMember copies a data row into the
 * private fields, and UpdateMember writes them back into a value array ordered like the table's
 * columns, using the MEMBER_ constants as column names. Getters call OnAccess before reading.
 * Setters may call OnAccess, change a field only when CanChange(true) allows it, and then call
 * SetChanged. The related set and data type objects are looked up in the root cache first, then
 * loaded through a collection filtered by ID.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Resources;

using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	#region Class SsoPropertyDefinition

	/// <summary>
	/// SsoPropertyDefinition Class
	/// </summary>
	public class SsoPropertyDefinition:DataObjectBase
	{
		#region MembersDefinition

		/// <summary>
		/// CLASSNAME and OBJECT_TYPE hold the same text; ObjectType and ObjectName both return
		/// OBJECT_TYPE.
		/// </summary>
		internal const string CLASSNAME = "SsoPropertyDefinition";
		internal const string OBJECT_TYPE = "SsoPropertyDefinition";
		internal const bool OBJECTGROUP_SSO = true;

		/// <summary>
		/// These names are the data row column names read in RefreshMember and written in
		/// UpdateMember, and they are published through the static Property_ getters and
		/// DataMembers.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDSSOPROPERTYDEFINITIONSET = "IDSsoPropertyDefinitionSet";
		internal const string MEMBER_IDSSOPROPERTYDATATYPE = "IDSsoPropertyDataType";

		#endregion MembersDefinition
		
		#region Data

		private Guid m_ID;
		private string m_Description;
		private Guid m_IDSsoPropertyDefinitionSet;
		private Guid m_IDSsoPropertyDataType;

		#endregion Data
	
		#region Construction and Destruction

		#region static constructor

		/// <summary>
		/// Static getters, so callers can name a column without holding an instance.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}

		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}

		public static string Property_IDSsoPropertyDefinitionSet
		{
			get
			{
				return MEMBER_IDSSOPROPERTYDEFINITIONSET;
			}
		}

		public static string Property_IDSsoPropertyDataType
		{
			get
			{
				return MEMBER_IDSSOPROPERTYDATATYPE;
			}
		}

		/// <summary>
		/// A new collection is built on each call, so a caller that changes it does not affect
		/// later calls.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection()
			{
				MEMBER_ID,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_IDSSOPROPERTYDEFINITIONSET,
				MEMBER_IDSSOPROPERTYDATATYPE};
		}

		#endregion static constructor
		
		
		#region normal constructor

		/// <summary>
		/// Starts as empty rather than null, and Clear resets it to empty, so Name gives an empty
		/// string before RefreshMember has run.
		/// </summary>
		private string m_Name = string.Empty;
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="Parent"></param>
		/// <param name="ReadOnly"></param>
		protected internal SsoPropertyDefinition(DataCollectionBase Parent, bool ReadOnly):
			base(Parent, ReadOnly)
		{
		}

		#endregion normal constructor
		

		#endregion Construction and Destruction

		#region Identification
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override System.Guid Identification()
		{
			// Reads the field without calling OnAccess, unlike IdentificationName.
			return m_ID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ID"></param>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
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
		#endregion Identification
		
		#region Operation
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// 
		/// </summary>
		protected override void RefreshCollections()
		{
		}
		
		/// <summary>
		/// Update if name is Duplicated
		/// </summary>
		/// <returns></returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// This function clears data of an object
		/// </summary>
		protected internal override void Clear ()
		{
			base.Clear ();
			// Name goes back to empty while Description becomes null, matching how RefreshMember
			// maps a DBNull description to null.
			m_Name = string.Empty;

			m_Description = null;
			m_IDSsoPropertyDefinitionSet = Guid.Empty;
			m_IDSsoPropertyDataType = Guid.Empty;
		}
		
		internal override bool SupportLazyLoading()
		{
			// LoadLazy and FreeUnchangedLazyProperties below have empty bodies, which is
			// consistent with this answer.
			return false;
		}

		#endregion Operation

		#region Overrides

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// The Guid columns are converted through their string form. Name is cast directly, so
			// its column must not be DBNull. Description is checked for DBNull first and becomes
			// null in that case.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString ());
			m_Name = (string)dr[MEMBER_NAME]; 
			if(dr[MEMBER_DESCRIPTION] is DBNull)
			{
				m_Description = null;
			}
			else
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION]; 
			}
			m_IDSsoPropertyDefinitionSet = DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITIONSET].ToString ());
			m_IDSsoPropertyDataType = DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDATATYPE].ToString ());
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="arr"></param>
		protected override void UpdateMember(System.Data.DataTable dt, ref object [] arr)
		{
			// Each value goes to its column's index in dt, so arr must have one slot for each
			// column. A column missing from dt gives IndexOf -1, and the assignment then throws
			// IndexOutOfRangeException. A null description is written as null, not as
			// DBNull.Value.
			arr [dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr [dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr [dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr [dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITIONSET)] = m_IDSsoPropertyDefinitionSet;
			arr [dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDATATYPE)] = m_IDSsoPropertyDataType;
		}
		
		/// <summary>
		/// 
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="refresh"></param>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if(IsValid)
			{
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="recursive"></param>
		protected override void FreeUnchangedLazyProperties (bool recursive)
		{
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="recursive"></param>
		/// <param name="throwException"></param>
		/// <returns></returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only a valid object that is checked out or new is saved. In every other case nothing
			// is written and the result is true. A false from Update is passed back, and no child
			// collections are touched.
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!Update(throwException))
						return false;
				}
			}
			return true;
		}

		#endregion Overrides
		
		#region Properties

	
		#region ID
		/// <summary>
		/// 
		/// </summary>
		public Guid ID
		{
			get
			{
				// Reads the field directly without OnAccess, as Identification does.
				return m_ID;
			}
		}
		#endregion ID
		#region Parent
		/// <summary>
		/// 
		/// </summary>
		public SsoPropertyDefinitions Parent
		{
			get
			{
				OnAccess();
				// The stored parent is cast to SsoPropertyDefinitions, and a parent of another
				// collection type makes the cast throw.
				return (SsoPropertyDefinitions) m_Parent;
			}
		}
		#endregion Parent
		#region History
		/// <summary>
		/// 
		/// </summary>
		public SsoPropertyDefinitionHistories History
		{
			get
			{
				// Calls the factory on every read; this object keeps no reference to the result.
				SsoPropertyDefinitionHistories o1 = 
					this.Root().Factory.CreateSsoPropertyDefinitionHistories (this.Root (), this);
				return o1;
			}
		}
		#endregion History
		#region Name
		/// <summary>
		/// 
		/// </summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// The same pattern is used by every setter. OnAccess runs only when the root
				// allows setters to refresh members. CanChange(true) decides whether the write
				// happens, and only a permitted write calls SetChanged.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		#endregion Name
		#region Description
		/// <summary>
		/// 
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		#endregion Description
		#region IDSsoPropertyDefinitionSet
		/// <summary>
		/// 
		/// </summary>
		public Guid IDSsoPropertyDefinitionSet
		{
			get
			{
				OnAccess();
				return m_IDSsoPropertyDefinitionSet;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_IDSsoPropertyDefinitionSet = value;
					SetChanged();
				}
			}
		}
		#endregion IDSsoPropertyDefinitionSet
		#region SsoPropertyDefinitionSet
		/// <summary>
		/// 
		/// </summary>
		public SsoPropertyDefinitionSet SsoPropertyDefinitionSet
		{
			get
			{
				OnAccess();
				// An empty ID gives null here, whereas SsoPropertyDataType throws for an empty ID.
				if(m_IDSsoPropertyDefinitionSet != Guid.Empty)
				{
					ITreeBase iTree;
					iTree = this.Root().Cache.GetObject (m_IDSsoPropertyDefinitionSet);
					if(iTree is SsoPropertyDefinitionSet)
						return (SsoPropertyDefinitionSet)iTree;
					else 
					{
						SsoPropertyDefinitionSets tmpSsoPropertyDefinitionSets;
					
						// On a cache miss, a new collection with no parent and this object's
						// read-only flag is initialised with a filter on the upper-case ID text,
						// then indexed by the Guid. If no row matches, the result depends on that
						// indexer.
						tmpSsoPropertyDefinitionSets = this.Root().Factory.CreateSsoPropertyDefinitionSets (null, IsReadOnly);
						tmpSsoPropertyDefinitionSets.Init (WC_PREFIX + "ID='" + m_IDSsoPropertyDefinitionSet.ToString().ToUpper () + "'");
						return tmpSsoPropertyDefinitionSets[m_IDSsoPropertyDefinitionSet];
					}
				}
				return null;		
			}
		}
		#endregion SsoPropertyDefinitionSet
		#region SsoPropertyDataTypeEnum
		/// <summary>
		/// 
		/// </summary>
		public ESsoPropertyDataType SsoPropertyDataTypeEnum
		{
			get
			{
				OnAccess();

				// Scans every public static field of the enum for an attribute whose type is
				// exactly EnumMetaIdentificationAttribute and whose ID equals the stored Guid's
				// upper-case text. The string comparison is case-sensitive, so an attribute ID
				// written in lower case never matches. The first match wins, and Unknown is
				// returned when nothing matches, including for Guid.Empty unless an attribute
				// carries that text.
				Type tt = typeof(ESsoPropertyDataType);
				System.Reflection.FieldInfo [] ff = tt.GetFields(
					System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				foreach(System.Reflection.FieldInfo fi in ff)
				{
					object[] o = fi.GetCustomAttributes (false);
					for(int i=0;i<o.Length;i++)
					{
						if(o[i].GetType () == typeof (EnumMetaIdentificationAttribute) &&
							m_IDSsoPropertyDataType.ToString ().ToUpper () ==
							((EnumMetaIdentificationAttribute)o[i]).ID)
						{
							// GetValue ignores its argument for a static field, so this returns
							// the enum member itself.
							return (ESsoPropertyDataType)fi.GetValue (fi);
						}
					}
				}
				return ESsoPropertyDataType.Unknown;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				// The enum value is mapped to its attribute's ID. A value outside the declared
				// members has no named field, so fi is null and the stored ID stays unchanged. So
				// does a member without the attribute. Like the other setters, it goes through CanChange.
				Type tt = value.GetType ();
				System.Reflection.FieldInfo fi = tt.GetField (value.ToString(), 
					System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

				if(fi != null && CanChange(true))
				{
					object[] o = fi.GetCustomAttributes (false);
					for(int i=0;i<o.Length;i++)
					{
						if(o[i].GetType () == typeof (EnumMetaIdentificationAttribute))
						{
							// new Guid parses the attribute's ID text and throws FormatException
							// if it is not a valid Guid. If several such attributes are present,
							// the last one wins, and SetChanged runs once per match.
							m_IDSsoPropertyDataType = new Guid (((EnumMetaIdentificationAttribute)o[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}
		#endregion SsoPropertyDataTypeEnum
		#region SsoPropertyDataTypeID
		/// <summary>
		/// 
		/// </summary>
		public Guid SsoPropertyDataTypeID
		{
			get
			{
				// Unlike the other accessors, this getter skips OnAccess, and the internal setter
				// skips CanChange and SetChanged, so a write through it is not recorded as a
				// change.
				return m_IDSsoPropertyDataType;
			}
			internal set
			{
				m_IDSsoPropertyDataType = value;
			}
		}
		#endregion SsoPropertyDataTypeID
		#region SsoPropertyDataType
		/// <summary>
		/// 
		/// </summary>
		public SsoPropertyDataType SsoPropertyDataType
		{
			get
			{
				OnAccess();
				if(m_IDSsoPropertyDataType != Guid.Empty)
				{
					ITreeBase iTree;
					// Same lookup order as SsoPropertyDefinitionSet: the cache first, then a
					// collection filtered by the upper-case ID.
					if((iTree = this.Root().Cache.GetObject (m_IDSsoPropertyDataType)) is SsoPropertyDataType)
						return (SsoPropertyDataType)iTree;
					else 
					{
						SsoPropertyDataTypes tmpSsoPropertyDataTypes;
					
						tmpSsoPropertyDataTypes = this.Root().Factory.CreateSsoPropertyDataTypes (null, IsReadOnly);
						tmpSsoPropertyDataTypes.Init (WC_PREFIX + "ID='" + m_IDSsoPropertyDataType.ToString().ToUpper () + "'");
						return tmpSsoPropertyDataTypes[m_IDSsoPropertyDataType];
					}
				}
				
				// Reached only when the stored ID is Guid.Empty.
				throw new EmptyMemberPropertyException (this.ObjectType (),
					Identification(), "SsoPropertyDataType");
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					// A null value or a value from another root throws before the field changes,
					// so SetChanged is skipped in both cases. The roots are compared with ==.
					if(value != null)
					{
						if(this.Root() == value.Root ())
							m_IDSsoPropertyDataType = value.Identification ();
						else
							throw new InconsistentMemberPropertyException (
								InconsistentMemberPropertyException.Property.Root,
								this.ObjectType (), this.Root().CosID, value.Root ().CosID); 
					}
					else
						throw new DWCoreEmptyArgumentException ("SsoPropertyDataType");
					SetChanged();
				}
			}
		}
		#endregion SsoPropertyDataType
		
		#endregion Properties
	}

	#endregion Class SsoPropertyDefinition
}
