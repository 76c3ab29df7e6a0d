/*
 * Holds one user setting record as a leaf of the tree, mapping the ID, IDProjectOrModel,
 * IDAuthorizationObject, IDSetting and Value columns of a data row to private fields and back.
 * RefreshMember fills the fields from a DataRow, and UpdateMember writes them into a row array by
 * column index. Several property getters call OnAccess before reading, and the public setters
 * assign only after CanChange(true) and then call SetChanged. The related Alea,
 * AuthorizationObject and Setting objects are looked up in the root cache first, and otherwise
 * loaded through a factory-created collection filtered on the stored ID.
 */
using System;
using System.Collections.Specialized;
using AlnoLix.Tools;
using System.Data;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a node of  type AleaUserSetting in the tree.
	/// </summary>
	/// <remarks>
	/// This object is normally created by its containing collection class  
	/// <see cref="AlnoLix.Tree.AleaUserSettings">AleaUserSettings</see>, 
	/// and is usually associated with a <see cref="AlnoLix.Tree.ITreeRoot">server communication object</see>.
	/// The object is a leaf in the tree.
	/// </remarks>
	public class AleaUserSetting : AlnoLix.Tree.DataObjectBase
	{		
		/// <summary>
		/// Name the member properties of the class.
		/// </summary>
		internal const string CLASSNAME = "AleaUserSetting";
		/// <summary>
		/// Both ObjectType and the static ObjectName return this value, so the type can be named
		/// without an instance.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These constants are the column names read by RefreshMember, written by UpdateMember and
		/// listed by DataMembers, so renaming one changes which column is used.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		
		/// <summary>
		/// Clear resets the other four fields after base.Clear but does not assign m_ID itself.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDSetting;
		private string m_Value;
		
		
		/// <summary>
		/// The static accessors expose the internal column-name constants to callers outside the
		/// assembly.
		/// </summary>
		public static string Property_ID { get {return MEMBER_ID;}}
		public static string Property_IDProjectOrModel { get {return MEMBER_IDPROJECTORMODEL;}}
		public static string Property_IDAuthorizationObject { get {return MEMBER_IDAUTHORIZATIONOBJECT;}}
		public static string Property_IDSetting { get {return MEMBER_IDSETTING;}}
		public static string Property_Value { get {return MEMBER_VALUE;}}		
		
		
		/// <summary>
		/// Builds a new collection on every call, in the same order as the fields are declared.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection aStringCollection = new StringCollection();
			aStringCollection.Add(MEMBER_ID);
			aStringCollection.Add(MEMBER_IDPROJECTORMODEL);
			aStringCollection.Add(MEMBER_IDAUTHORIZATIONOBJECT);
			aStringCollection.Add(MEMBER_IDSETTING);
			aStringCollection.Add(MEMBER_VALUE);
			return aStringCollection;
		}
		
		protected internal AleaUserSetting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{}
					
		
		/// <summary>
		/// Returns a Global Unique Identification (GUI) for the object.
		/// The Identification is Unique in the tree.
		/// </summary>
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
			return (true);
		}
		/// <summary>
		/// Returns the Name of the object.
		/// </summary>
		/// <remarks>
		/// Not all object types has a name. If the object don't have a name, an empty string will be returned.
		/// </remarks> 
		public override string IdentificationName()
		{
			return string.Empty;
		}		
		/// <summary>
		/// Returns the object type of this class.
		/// </summary>
		public override string ObjectType()
		{
            return OBJECT_TYPE;
		}
        /// <summary>
        /// Returns the object type of this class.
        /// </summary>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
		
		protected override void RefreshCollections()
		{
		}		
		
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Empty Guids and a null Value are the same values RefreshMember produces for DBNull
		/// columns.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectOrModel = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDSetting = System.Guid.Empty;
			m_Value = null;
		}
	
		/// <summary>
		/// Together with the empty LoadLazy and FreeUnchangedLazyProperties, all five columns are
		/// loaded at once by RefreshMember.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDProjectOrModel and IDSetting are converted without a DBNull test; only the
			// authorization and value columns get one.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			if(!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull)) 
			{
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			}
			else
			{
				m_IDAuthorizationObject = System.Guid.Empty;
			}
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if(!(dr[MEMBER_VALUE] is DBNull)) 
			{
				// The direct cast needs the column to hold a string, or an InvalidCastException is
				// thrown.
				m_Value = (string) dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
		}
		/// <summary>
		/// Each slot is found with dt.Columns.IndexOf, so the table must contain all five columns;
		/// a missing name gives -1 and indexing arr with it throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			// An empty authorization ID is stored as DBNull, mirroring RefreshMember, so a null
			// column reads back as Guid.Empty and is written back as DBNull.
			if(m_IDAuthorizationObject == System.Guid.Empty) 
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}
		protected override void UpdateMemberFinished()
		{
		}				
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool valid = IsValid;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive) 
		{	
		}			
		
		/// <summary>
		/// There are no child collections to walk, so this returns false only when Update fails; an
		/// invalid object, or one neither checked out nor new, counts as success without updating.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!Update(throwException)) return false;
				}
						
				
			}	
			return true;
		}

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Returns the collection webservice proxy that are responsible for the <see cref="AlnoLix.Tree.AleaUserSetting">AleaUserSetting</see> object.
		/// </summary>
		public AleaUserSettings Parent 
		{
			get 
			{
                // The parent is cast to AleaUserSettings, so a parent of another collection type
                // throws InvalidCastException here.
                OnAccess(); 
            	return (AleaUserSettings)m_Parent ;
			}
		}
		/// <summary>
		/// Returns the collection of histories, that are responsible for the <see cref="AlnoLix.Tree.AleaUserSetting">AleaUserSetting</see> object.
		/// </summary>
		public AleaUserSettingHistories History 
		{
			// *** Call default factory method,for creating an orphaned collection
			get {return Root().Factory.CreateAleaUserSettingHistories(Root(), this);}
		}				
		
		public Guid IDProjectOrModel
		{
			// *** Return member variable value ***
			get 
			{
				OnAccess();
				return m_IDProjectOrModel ;
			}
			// *** Set member variable value ***
			set 
			{
				// When CanChange(true) returns false the new value is dropped without an exception
				// and SetChanged is not called.
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}	
				if(CanChange(true))
				{
					m_IDProjectOrModel = value ;
					SetChanged();
				}
			}
		}
		public Alea ProjectOrModel
		{
			get
			{
				if(m_IDProjectOrModel  != Guid.Empty)
				{
					// A cached object of another type is ignored and the object is loaded as if it
					// were not cached.
					ITreeBase aObj = Root().Cache.GetObject(m_IDProjectOrModel);
				
					if(aObj is Alea) return (Alea)aObj;
					Aleas aObjs;
					aObjs = Root().Factory.CreateAleas(null, IsReadOnly);					
					// For an ID such as 1b2c...-..., the filter is WC_PREFIX followed by
					// ID='1B2C...-...', using the upper-case form of the Guid.
					aObjs.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return aObjs[m_IDProjectOrModel];
				
				}
				else
					return null;
			}
		}
		/// <summary>
		/// The internal setters of AuthorizationObjectID and SettingID write the field directly,
		/// bypassing OnAccess, CanChange and SetChanged.
		/// </summary>
		public Guid AuthorizationObjectID 
		{
			get
			{
				return m_IDAuthorizationObject ;
			}
			internal set 
			{
				m_IDAuthorizationObject = value ;
			}
		}
		
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				OnAccess();
				// An empty authorization ID yields null, whereas Setting throws for an empty ID.
				if(m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase aObj = Root().Cache.GetObject(m_IDAuthorizationObject);
				
					if(aObj is AuthorizationObject) return (AuthorizationObject)aObj;
					AuthorizationObjects aObjs;
					aObjs = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);					
					aObjs.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return aObjs[m_IDAuthorizationObject];
				
				}
				else
					return null;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}	
				if(CanChange(true))
				{
					if(value != null)
					{
						// An object from another root is not rejected here: the ID is cleared to
						// Guid.Empty and SetChanged is still called.
						if(Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							m_IDAuthorizationObject = Guid.Empty;
						}
					}
					else
					{
						m_IDAuthorizationObject = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		public Guid SettingID 
		{
			get
			{
				return m_IDSetting ;
			}
			internal set 
			{
				m_IDSetting = value ;
			}
		}
		
		public Setting Setting
		{
			get
			{
				OnAccess();
				// The setting reference is required; an empty ID throws
				// EmptyMemberPropertyException instead of returning null.
				if(m_IDSetting != Guid.Empty)
				{
					ITreeBase aObj = Root().Cache.GetObject(m_IDSetting);
				
					if(aObj is Setting) return (Setting)aObj;
					Settings aObjs;
					aObjs = Root().Factory.CreateSettings(null, IsReadOnly);					
					aObjs.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
					return aObjs[m_IDSetting];
				
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}	
				if(CanChange(true))
				{
					// A null value or one from another root throws before the field or the changed
					// state is touched.
					if(value != null)
					{
						if(Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Null is a valid Value; RefreshMember maps a DBNull column to null.
		/// </summary>
		public string Value
		{
			// *** Return member variable value ***
			get 
			{
				OnAccess();
				return m_Value ;
			}
			// *** Set member variable value ***
			set 
			{
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}	
				if(CanChange(true))
				{
					m_Value = value ;
					SetChanged();
				}
			}
		}
	}
}
