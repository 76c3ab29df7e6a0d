/*
 * Holds one stored value for a property definition, kept as a string, as XML text or as a byte
 * array, with the definition referenced by guid, and exposed to COM. RefreshMember reads only the
 * ID, definition and string columns from a row. The XML and binary columns are read separately by
 * LoadLazy, and a flag per field records whether that field has been filled. The XmlValue and
 * BinaryValue getters call LoadLazyProperties when both that flag and LazyLoaded() report it
 * unloaded, and UpdateMember does the same before writing all five columns back. Setters store a
 * value only when CanChange allows it, then call SetChanged.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using System.Xml;

namespace FendeZo
{
	/// <summary>
	/// MANUAL CODE: SsoGlobalPropertyValue
	/// </summary>
	[Description("A single global property value ")]
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("3a50198d-8ccd-44a5-9365-bfd08ef11841")]
	public class SsoGlobalPropertyValue : DataObjectBase
	{
		internal const string OBJECT_TYPE = "SsoGlobalPropertyValue";
		internal const bool OBJECTGROUP_SSO = true;
		/// <summary>
		/// Column names used both to read rows in RefreshMember and LoadLazy and to find array
		/// positions in UpdateMember, so renaming one affects reading and writing alike.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
		internal const string MEMBER_STRINGVALUE = "StringValue";
		internal const string MEMBER_XMLVALUE = "XmlValue";
		internal const string MEMBER_BINARYVALUE = "BinaryValue";

		private Guid m_ID = Guid.Empty;
		private Guid m_IDSsoPropertyDefinition=Guid.Empty;
		private string m_StringValue=null;
		private string m_XmlValue=null;
		/// <summary>
		/// True once m_XmlValue holds a loaded or assigned value; while it is set, LoadLazy skips
		/// the column unless refresh is true.
		/// </summary>
		private bool m_Lazy_XmlValue=false;
		private bool m_Lazy_BinaryValue=false;
		private byte[] m_BinaryValue=null;
        
		protected internal SsoGlobalPropertyValue(DataCollectionBase Parent, bool ReadOnly) : 
			base(Parent, ReadOnly)
		{

		}

		#region Interface methods

		[ComVisible(false)]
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
			return SsoGlobalPropertyValue.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		[ComVisible(false)]
		public override string IdentificationName()
		{
			return "";
		}

		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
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
		/// Resets every value to its default and clears both lazy flags, so the getters no longer
		/// treat XML or binary as already loaded.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDSsoPropertyDefinition=Guid.Empty;
			m_StringValue=null;
			m_XmlValue=null;
			m_Lazy_XmlValue=false;
			m_BinaryValue=null;
			m_Lazy_BinaryValue=false;
		}

		/// <summary>
		/// Reads only the eagerly loaded columns; a DBNull StringValue becomes null, and both guid
		/// columns pass through ToString before conversion.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID=DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDSsoPropertyDefinition=DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
			if(!(dr[MEMBER_STRINGVALUE] is System.DBNull))
				m_StringValue=(string)dr[MEMBER_STRINGVALUE];
			else
				m_StringValue=null;            
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loads the lazy columns first, so the row written back carries their stored values
			// instead of the null field defaults.
			if (!LazyLoaded())
				LoadLazyProperties(true);
			
			// Each value goes to its column's index in dt, so arr must already be sized to dt's
			// column count, and a missing column gives index -1 and an exception.
			arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)]=m_IDSsoPropertyDefinition;
			arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)]=m_StringValue;
			arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)]=m_XmlValue;
			arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)]=m_BinaryValue;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// When the object is not valid nothing is read and both flags stay as they were.
			if(IsValid)
			{
				// The condition reduces to "not yet read, or refresh requested"; with the flag set
				// and refresh false, an XmlValue assigned through the setter is kept.
				if(!m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh==true))
				{
					if(!(dr[MEMBER_XMLVALUE] is System.DBNull))
						m_XmlValue=(string)dr[MEMBER_XMLVALUE];
					else
						m_XmlValue=null;
					m_Lazy_XmlValue=true;
				}

				if(!m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh==true))
				{
					if(!(dr[MEMBER_BINARYVALUE] is System.DBNull))
						m_BinaryValue=(byte[])dr[MEMBER_BINARYVALUE];
					else
						m_BinaryValue=null;
					m_Lazy_BinaryValue=true;
				}
			}

		}

		/// <summary>
		/// Saves only this object, and only when it is valid and either checked out or new; returns
		/// false only if Update reports failure, otherwise true, including when nothing was saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid) 
			{
				if (IsCheckedout || IsNew)
				{
					if(!Update(throwException)) return false;
				}
			}
			return true;
		}
		#endregion

		#region MANUAL CODE interface TO OVERRIDE
        
		[Description("read-only ID of the data object"), DispId(50000)]
		public string ID
		{
			get
			{
				return m_ID.ToString();
			}
		}

		[Description("Returns the parent object."), DispId(50001)]
		public SsoGlobalPropertyValues Parent
		{
			get
			{
				this.OnAccess();
				//parent class is set
				return (SsoGlobalPropertyValues)m_Parent;
			}
		}

		#endregion

		[DispId(50002), Description("return the SsoGlobalPropertyValueHistories collection")]
		public SsoGlobalPropertyValueHistories History
		{
			get
			{
				try
				{
					// A new history collection is built and scoped to this value on every access.
					SsoGlobalPropertyValueHistories histories = new SsoGlobalPropertyValueHistories(this.Root);
					histories.Init(this);
					return histories;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
		[Description("Referenced ID of the user property definition"), DispId(110)]
		public SsoPropertyDefinition SsoPropertyDefinition
		{
			get
			{
				try
				{
					//get Reference
					if (this.m_IDSsoPropertyDefinition!=Guid.Empty)
					{
						SsoPropertyDefinitions sites = this.Root.Factory.CreateSsoPropertyDefinitions(null, this.IsReadOnly);
						// Filters the query to the single definition row by its upper-case guid,
						// then picks that item from the loaded collection.
						sites.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
						return sites.ItemByGuid(m_IDSsoPropertyDefinition);
					}
					else
					{
						// An empty reference raises an exception, which the catch below wraps like
						// every other error.
						throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
					}
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
			set
			{
				try
				{
					if(this.CanChange(true))
					{
						if (value != null)
						{
							// The definition must share this object's Root; otherwise the
							// exception carries both CosID values.
							if (Root == value.Root)
							{
								m_IDSsoPropertyDefinition=value.Identification();
							}
							else
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root.CosID, value.Root.CosID);
						}
						else
							throw new DWCoreEmptyArgumentException("SsoPropertyDefinition");
						// Reached only after the guid was stored, since both other branches throw.
						SetChanged();
					}
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
		[Description("String value if property definition is set to string data type, can be null"), DispId(120)]
		public string StringValue
		{
			get
			{
				//access handling
				this.OnAccess();
				
				return m_StringValue;
			}
			set
			{
				// Unlike the XML and binary setters, this one has no try/catch, so an exception
				// from CanChange passes through unwrapped.
				if(this.CanChange(true))
				{
					m_StringValue=value;
					SetChanged();
				}
			}
		}
		[Description("Xml if property definition is set to be of xml data type, can be null"), DispId(130)]
		public string XmlValue
		{
			get
			{
				try
				{
					//access handling
					this.OnAccess();
					// Loads only when neither this field's flag nor LazyLoaded() reports the lazy
					// columns as loaded.
					if(!m_Lazy_XmlValue && !LazyLoaded())
						LoadLazyProperties(true);
					return m_XmlValue;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
			set
			{
				if(this.CanChange(true))
				{
					m_XmlValue=value;
					// Marking the field as loaded keeps a later LoadLazy without refresh from
					// replacing the assigned value.
					m_Lazy_XmlValue=true;
					SetChanged();
				}
			}
		}

		[Description("Binary value, if property definition set to data type binary, can be null"), DispId(140)]
		public byte[] BinaryValue
		{
			get
			{
				try
				{
					//access handling
					this.OnAccess();
					if(!m_Lazy_BinaryValue && !LazyLoaded())
						LoadLazyProperties(true);
					return m_BinaryValue;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
			set
			{
				if(this.CanChange(true))
				{
					m_BinaryValue=value;
					m_Lazy_BinaryValue=true;
					SetChanged();
				}
			}
		}
	}
}
