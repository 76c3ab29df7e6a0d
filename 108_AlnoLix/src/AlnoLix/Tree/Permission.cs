using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using AlnoLix.Tools;
using System.Reflection;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Object that represents a persistant Permission
	/// </summary>
	public class Permission : DataObjectBase
	{
		#region Constants

		internal const string CLASSNAME = "Permission";
		internal const string OBJECT_TYPE = "Permission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_TYPE = "Type";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_XMLDEFINITION = "XMLDefinition";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";

		#endregion Constants

        /// <summary>
        /// Built on the first read of Oid and kept after that, so it reflects m_ID as it was at
        /// that moment.
        /// </summary>
        private ZalneZa.Common.ObjectId _id = null;

		#region Member Fields

		private Properties m_Properties = null;
		private System.Guid m_ID;			    //PK
		private System.Guid m_Type;
		private string m_Name = "";			
		private string m_Description = null;	    
		private string m_XMLDefinition = null;
		/// <summary>
		/// True once m_XMLDefinition holds the column value or a value that was set. False means it
		/// has not been loaded or has been freed.
		/// </summary>
		private bool m_Lazy_XMLDefinition = false;
		/// <summary>
		/// Marks a value that was set but not yet saved, so FreeUnchangedLazyProperties keeps it
		/// instead of discarding it.
		/// </summary>
		private bool m_Changed_XMLDefinition = false;
		private System.Guid m_IDXMLDefinition = System.Guid.Empty;

		#endregion Member Fields

		public string NameByCulture(string culture)
		{
			// Falls back to the Name column when the XML definition has no entry for the culture.
			// Reading XMLDefinition triggers the lazy load of that column.
			return PermissionXML.Name(XMLDefinition, culture) ?? Name;
		}

		/// <summary>
		/// Falls back to the Description column when the XML definition has no localized text for
		/// the culture.
		/// </summary>
		public string DescriptionByCulture(string culture)
		{
			return PermissionXML.Description(XMLDefinition, culture) ?? Description;
		}

		#region Enumeration of all Member Fields

		/// <summary>
		/// Property name for ID
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }

		/// <summary>
		/// Property name for Type
		/// </summary>
		public static string Property_Type { get { return MEMBER_TYPE; } } 

		/// <summary>
		/// Property name for Name
		/// </summary>
		public static string Property_Name { get { return MEMBER_NAME; } } 

		/// <summary>
		/// Property name for Description
		/// </summary>
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

		/// <summary>
        /// Property name for XMLDefinition
        /// </summary>
        public static string Property_XMLDefinition { get { return MEMBER_XMLDEFINITION; } } 

		/// <summary>
		/// Property name for IDXMLDefinition
		/// </summary>
		public static string Property_IDXMLDefinition { get { return MEMBER_IDXMLDEFINITION; } } 

		#endregion Enumeration of all Member Fields

		#region Support of Interface IDataObjectBase

		/// <summary>
		/// Returns all members of Permission
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// The member list omits no column that UpdateMember writes. Adding a column means
			// updating this list, RefreshMember and UpdateMember together.
			return new StringCollection { 
				MEMBER_ID,
				MEMBER_TYPE,
				MEMBER_NAME,
                MEMBER_DESCRIPTION,
				MEMBER_XMLDEFINITION,
                MEMBER_IDXMLDEFINITION
				};
		}

		#endregion Support of Interface IDataObjectBase

		/// <summary>
		/// Creates a Permission within the given collection
		/// </summary>
		protected internal Permission(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{}

		#region Support for applications

		public override System.Guid Identification() { return m_ID; }
		internal override void Identification(System.Guid ID){ m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
		internal override bool MultipleParentType() { return true; }
		 
		public override string IdentificationName() 
		{ 
			OnAccess();
			return m_Name;
		}
		 

		public override string ObjectType() { return OBJECT_TYPE; }
		 
		public static string ObjectName() { return OBJECT_TYPE; }
		 


		/// <summary>
		/// For internal use only
		/// </summary>
		protected override void UpdateProperties()
		{
			if (m_Properties!=null) m_Properties.Update();
		}

		/// <summary>
		/// For internal use only
		/// </summary>
		protected override void RefreshCollections()
		{
			if(ID == System.Guid.Empty) return;
			}

		/// <summary>
		/// do not use this - it is not intended to be overwritten anyway
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// each object of this type must make sure that once c
			// created, its name or another type definition member (parent)
			// never is altered in a way so that is not unique anymore

			// use the setter of IdentificationName or set any other 
			// unique type defining member in such cases

			// return true after obejct has been altered into unique
			return false;
		}

		/// <summary>
		/// Resets every field except m_ID, so a later XMLDefinition read loads it again.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Type = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_XMLDefinition =  null;
			this.m_Lazy_XMLDefinition = false;
			m_IDXMLDefinition = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// XMLDefinition is skipped here because it is loaded lazily through LoadLazy. Name is cast
		/// directly, so a DBNull name throws InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_Type = DWConvertion.ToGuid(dr[MEMBER_TYPE].ToString());
			this.m_Name = (string)dr[MEMBER_NAME];
			if (dr[MEMBER_DESCRIPTION] is DBNull)
				this.m_Description = null;
			else 
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			if (dr[MEMBER_IDXMLDEFINITION] is DBNull)
				this.m_IDXMLDefinition = System.Guid.Empty;
			else
                this.m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loads the lazy column first. Otherwise an unloaded XMLDefinition would be written as
			// null and overwrite the stored value.
			if (! LazyLoaded()) LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_TYPE)] = this.m_Type;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_XMLDEFINITION)] = this.m_XMLDefinition;

			// Guid.Empty means no XML type, so it is stored as DBNull rather than as a zero GUID.
			if (m_IDXMLDefinition == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = this.m_IDXMLDefinition;
		}

		/// <summary>
		/// Runs after a successful save, so the definition counts as unchanged and may be freed
		/// again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			this.m_Changed_XMLDefinition = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// Loads when nothing is loaded yet, or reloads when refresh is true. A reload
				// discards an unsaved value that was set.
				if (!this.m_Lazy_XMLDefinition || (this.m_Lazy_XMLDefinition && refresh != false))
				{
                    if (dr[MEMBER_XMLDEFINITION] is DBNull)
                        this.m_XMLDefinition = null;
                    else
                        this.m_XMLDefinition = (string)dr[MEMBER_XMLDEFINITION];

					this.m_Lazy_XMLDefinition = true;
					this.m_Changed_XMLDefinition = false;
				}
			}
		}

		/// <summary>
		/// Frees only a value that was loaded and not changed, to save memory. Changed values stay
		/// until they are saved.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (this.m_Lazy_XMLDefinition && !this.m_Changed_XMLDefinition) 
			{
				this.m_Lazy_XMLDefinition = false;
				this.m_XMLDefinition = null;
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!Update(throwException)) return false;
			}
			return true;
		}
        #endregion Support for applications

        #region Members

        public System.Guid ID { get { return m_ID; } }
        /// <summary>
        /// Returns the unique ID of the current object
        /// </summary>
        public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); } }

		/// <summary>
		/// Returns all historical versions of the current object
		/// </summary>
		public PermissionHistories History 
		{ 
			get 
			{ 
				PermissionHistories c = Root().Factory.CreatePermissionHistories (Root(), this);
				return c;
			} 
		}
		/// <summary>
		/// Returns a collection of other Properties belonging to Permission
		/// </summary>
		public Properties Properties
		{
			get { 
				if(m_Properties==null)
				{
					m_Properties = new Properties(Root());
					m_Properties.Init(this);
				}   
				return m_Properties;
			} 
		}

		/// <summary>
		/// Gets the enumeration with permission types
		/// </summary>
		public EPermissionType TypeEnum 
		{ 
			get 
			{
				OnAccess();

				// Use Reflection for checking enum values
				Type t = typeof(EPermissionType);
				// Looks for the enum member whose EnumMetaIdentificationAttribute ID equals the
				// stored type GUID.
				FieldInfo[] fields = t.GetFields(BindingFlags.Public|BindingFlags.Static);

				foreach(FieldInfo @field in fields)
				{
					// get the metadata
					Object[] attributes = @field.GetCustomAttributes(false);
					for(int i=0;i<attributes.Length;i++)
						if(attributes[i].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute))
							if (m_Type.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
							{
								return (EPermissionType)@field.GetValue(@field);
							}
				}

				// Returned when no member matches, including when m_Type is Guid.Empty.
				return EPermissionType.Unknown;
			}
			set
			{
			    var root = Root();
                // When the root allows it, loads current row values before the change, so they do
                // not overwrite the new value later.
                if (root.AllowSetterToRefreshMember)
				    OnAccess();

				// Use Reflection for checking enum values
				Type t = value.GetType();
				FieldInfo @field = t.GetField (value.ToString(),BindingFlags.Public|BindingFlags.Static);
				// A value with no named field, such as a cast integer, leaves m_Type unchanged and
				// does not mark the object as changed.
				if (CanChange(true) && @field != null)
				{
					// get the metadata

					Object[] attributes = @field.GetCustomAttributes(false);
					for(int i=0;i<attributes.Length;i++)
						if(attributes[i].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute))
						{
							this.m_Type = new System.Guid (((EnumMetaIdentificationAttribute)attributes[i]).ID);
							SetChanged();
						}
				}
			}
		}

		/// <summary>
		/// Reference to Type
		/// </summary>
		public System.Guid TypeID 
		{ 
			get 
			{ 
				return this.m_Type;; 
			} 
			internal set
			{
				this.m_Type = value;
			}
		}

		/// <summary>
		/// Getter/Setter for referenced object
		/// </summary>
		public PermissionType Type 
		{ 
			get 
			{
				OnAccess();

				if (this.m_Type!= System.Guid.Empty)
				{
					ITreeBase child = Root().Cache.GetObject(this.m_Type); 
					if (child is PermissionType) return (PermissionType)child; 
		
					PermissionTypes coll = Root().Factory.CreatePermissionTypes(null, this.IsReadOnly);
					// Falls back to a one-row query when the object is not in the cache. The GUID
					// is upper-cased to match the ID filter text.
					coll.Init(WC_PREFIX + "ID='" + this.m_Type.ToString().ToUpper() + "'");
                    return coll[this.m_Type];
				}
				
				// A missing type is treated as an error, unlike IDXMLDefinition, which returns
				// null.
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), MEMBER_TYPE);
			}
			set 
			{
			    var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
					    if (root == value.Root())
						{
							this.m_Type = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), root.CosID, value.Root().CosID);
						}
					} 
					else throw new DWCoreEmptyArgumentException(MEMBER_TYPE);
					SetChanged();
				}
			} 
		}

		/// <summary>
		/// Getter/Setter for Name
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
			    var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					this.m_Name = value; 
					SetChanged();
				}
			} 
		}

		/// <summary>
		/// Getter/setter for Description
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
			    var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					m_Description = value; 
					SetChanged();
				}
			} 
		}
        
		/// <summary>
		/// Getter/Setter for XMLDefinition
		/// </summary>
		public string XMLDefinition 
		{ 
			get 
			{
				OnAccess();
				// Loads on the first read only. After a set, m_Lazy_XMLDefinition is true, so the
				// value that was set is returned without a reload.
				if (!this.m_Lazy_XMLDefinition && !LazyLoaded())
				{ 
					LoadLazyProperties(true);
				}
				return m_XMLDefinition; 
			} 
			set 
			{ 
			    var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					this.m_XMLDefinition = value; 
					this.m_Lazy_XMLDefinition = true;
					this.m_Changed_XMLDefinition = true;
					SetChanged();
				}
			} 
		}

		/// <summary>
		/// Reference to IDXMLDefinition
		/// </summary>
		public System.Guid IDXMLDefinitionID 
		{ 
			get {return this.m_IDXMLDefinition; } 
			internal set {this.m_IDXMLDefinition = value;} 
		}

		/// <summary>
		/// Getter/Setter for referenced object
		/// </summary>
		public XMLType IDXMLDefinition 
		{ 
			get 
			{
				OnAccess();
				if (this.m_IDXMLDefinition!= System.Guid.Empty)
				{
					ITreeBase child = Root().Cache.GetObject(this.m_IDXMLDefinition); 
					if (child is XMLType) return (XMLType)child; 
		
					XMLTypes coll = Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + this.m_IDXMLDefinition.ToString().ToUpper() + "'");
					return coll[this.m_IDXMLDefinition];
				}
				else
				{
					return null;
				}
			}
			set 
			{ 
			    var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
					    if (root == value.Root())
						{
							this.m_IDXMLDefinition = value.Identification();
						}
						else
						{
							// An XMLType from a different root silently clears the reference
							// instead of throwing, unlike the Type setter.
							this.m_IDXMLDefinition = System.Guid.Empty;
						}
					}
					else
					{
						this.m_IDXMLDefinition = System.Guid.Empty;
					}

					SetChanged();
				}
			}
		}

		#endregion Members
	}
}
