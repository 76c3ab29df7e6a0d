using System;
using System.Data;
using System.Collections.Specialized;
using System.IO;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
	/// </summary>
	public class SsoCustomUserPropertyValue: DataObjectBase
	{
		/// <summary>
		/// Type name, object type and the six column names below are the single source for
		/// DataMembers, RefreshMember, UpdateMember and LoadLazy.
		/// </summary>
		internal const string CLASSNAME="SsoCustomUserPropertyValue";
		internal  const string OBJECT_TYPE="SsoPropertyValue";
		internal const bool OBJECTGROUP_SSO=true;
		internal  const string MEMBER_ID="ID";
		internal  const string MEMBER_IDSSOPROPERTYDEFINITION="IDSsoPropertyDefinition";
		internal  const string MEMBER_IDCOMBAUTHOBJ="IDCombAuthObj";
		internal  const string MEMBER_STRINGVALUE="StringValue";
		internal  const string MEMBER_XMLVALUE="XmlValue";
		internal  const string MEMBER_BINARYVALUE="BinaryValue";
		
		
		
		// Member variables
		//-----------------
		
		private System.Guid m_ID;
		private System.Guid m_IDSsoPropertyDefinition;
		private System.Guid m_IDCombAuthObj;
		private string m_StringValue;
		/// <summary>
		/// Each value field has two flags. Lazy means the value is held in memory; Changed means it
		/// was set locally and not yet written. Only a value that is held but not changed may be
		/// dropped.
		/// </summary>
		private bool m_Lazy_StringValue;
		private bool m_Changed_StringValue;
		private string m_XmlValue;
		private bool m_Lazy_XmlValue;
		private bool m_Changed_XmlValue;
		private byte[] m_BinaryValue;
		private bool m_Lazy_BinaryValue;
		private bool m_Changed_BinaryValue;
		
		// Properties
		//-----------
		

		public static string Property_ID
		{
			get{
				return MEMBER_ID;
			}
		}	
		
		

		public static string Property_IDSsoPropertyDefinition
		{
			get{
				return MEMBER_IDSSOPROPERTYDEFINITION;
			}
		}	
		

		public static string Property_IDCombAuthObj
		{
			get{
				return MEMBER_IDCOMBAUTHOBJ;
			}
		}	
		
		

		public static string Property_StringValue
		{
			get{
				return MEMBER_STRINGVALUE;
			}
		}	
		
		

		public static string Property_XmlValue
		{
			get{
				return MEMBER_XMLVALUE;
			}
		}	
		
		

		public static string Property_BinaryValue
		{
			get{
				return MEMBER_BINARYVALUE;
			}
		}	
		
		
		//Implementations of Template Methods
		//-----------------------------------
		
		internal override StringCollection DataMembers()
		{
					StringCollection sc=new StringCollection();
					sc.Add(MEMBER_ID);
					sc.Add(MEMBER_IDSSOPROPERTYDEFINITION);
					sc.Add(MEMBER_IDCOMBAUTHOBJ);
					sc.Add(MEMBER_STRINGVALUE);
					sc.Add(MEMBER_XMLVALUE);
					sc.Add(MEMBER_BINARYVALUE);
					return sc;
		}
		
		
		internal protected SsoCustomUserPropertyValue(DataCollectionBase Parent,bool ReadOnly):base(Parent,ReadOnly)
		{
			
		}
		
		//Public interface methods
		//------------------------
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		
		internal override void Identification(Guid ID)
		{
			m_ID=ID;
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
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;	
		}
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
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		protected internal override void Clear()
		{
			// m_ID and the Changed flags are kept; the Lazy flags are reset, so a field is read
			// again on its next access.
			base.Clear ();
			
			m_IDSsoPropertyDefinition=System.Guid.Empty;
			m_IDCombAuthObj=System.Guid.Empty;
		
			m_StringValue=null;
			m_Lazy_StringValue=false;
		
			m_XmlValue=null;
			m_Lazy_XmlValue=false;
		
			m_BinaryValue=null;
			m_Lazy_BinaryValue=false;
		
		}
		
		internal override bool SupportLazyLoading()
		{
			return true;
		}
		
		/// <summary>
		/// Only the three key columns are read here. The value columns arrive through LoadLazy.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
			m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
		}
		
		protected override void UpdateMember(DataTable dt,ref object[] arr)
		{
			// Values not yet loaded are null in memory. Loading them first keeps the write from
			// storing null over the saved values.
			if(!LazyLoaded()) 
				LoadLazyProperties(true);
			
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
			arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
			arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
		}
		
		
		/// <summary>
		/// Runs after a successful write, so the values count as unchanged and
		/// FreeUnchangedLazyProperties may drop them again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_StringValue = false;
			m_Changed_XmlValue = false;
			m_Changed_BinaryValue = false;
		}
		
		
		
		protected override void LoadLazy(System.Data.DataRow dr,bool refresh)
		{
			if(IsValid)
			{
				// True when the value is not loaded yet, or when a refresh is asked for. A refresh
				// replaces a pending local edit and clears its Changed flag.
				if(m_Lazy_StringValue==false || (m_Lazy_StringValue && refresh!=false))
				{
					// A DBNull column becomes null.
					if(!(dr[MEMBER_STRINGVALUE] is DBNull))
						m_StringValue=((string)dr[MEMBER_STRINGVALUE]);
					else 
						m_StringValue=null;
					m_Lazy_StringValue=true;
					m_Changed_StringValue=false;
				}
				
				if(m_Lazy_XmlValue==false || (m_Lazy_XmlValue && refresh!=false))
				{
					if(!(dr[MEMBER_XMLVALUE] is DBNull))
						m_XmlValue=((string)dr[MEMBER_XMLVALUE]);
					else 
						m_XmlValue=null;
					m_Lazy_XmlValue=true;
					m_Changed_XmlValue=false;
				}
				
				if(m_Lazy_BinaryValue==false || (m_Lazy_BinaryValue && refresh!=false))
				{
					if(!(dr[MEMBER_BINARYVALUE] is DBNull))
						m_BinaryValue=((byte[])dr[MEMBER_BINARYVALUE]);
					else 
						m_BinaryValue=null;
					m_Lazy_BinaryValue=true;
					m_Changed_BinaryValue=false;
				}
				
			}
		}
		
		/// <summary>
		/// Pending edits are kept, so a later UpdateMember still writes them.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if(m_Lazy_StringValue==true && m_Changed_StringValue==false)
			{
				m_Lazy_StringValue=false;
				m_StringValue= null;
			} 
			if(m_Lazy_XmlValue==true && m_Changed_XmlValue==false)
			{
				m_Lazy_XmlValue=false;
				m_XmlValue= null;
			} 
			if(m_Lazy_BinaryValue==true && m_Changed_BinaryValue==false)
			{
				m_Lazy_BinaryValue=false;
				m_BinaryValue= null;
			}
		}
		

 		/// <summary>
 		/// Only new or checked-out objects are written. This type has no child collections, so
 		/// nothing else is updated.
 		/// </summary>
 		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(Update(throwException)==false) return false;
				}
			}
            return true;
        }
		//Properties
		// ----------
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public Guid ID 
		{ 
			
			get 
			{ 
					return m_ID; 
			
			} 
			
			
			
		}
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SsoCustomUserPropertyValues Parent
		{
			get{
				OnAccess();
				return (SsoCustomUserPropertyValues)m_Parent;	
				
			}
		}
		
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SsoCustomUserPropertyValueHistories History
		{
			get{
				// A new history collection is built on every access; it is not cached.
				SsoCustomUserPropertyValueHistories coll = Root().Factory.CreateSsoCustomUserPropertyValueHistories(Root(),this);
				return coll;
			}
		}
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public Guid SsoPropertyDefinitionID
		{
			get{
				return m_IDSsoPropertyDefinition;	
				
			}
			
			
			 internal set {
				
				m_IDSsoPropertyDefinition = value;
				
			} 
			
			
		}
		
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SsoPropertyDefinition SsoPropertyDefinition
		{
			get{
				OnAccess();
				// Looks in the root cache first. On a miss it loads a one-row collection filtered
				// by the upper-case ID.
				if(m_IDSsoPropertyDefinition!=Guid.Empty)
				{
					ITreeBase obj  = Root().Cache.GetObject(m_IDSsoPropertyDefinition);
	  		
					if(obj is SsoPropertyDefinition)
		  				return (SsoPropertyDefinition)obj;
	  		
					SsoPropertyDefinitions  coll = Root().Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
	  				coll.Init(DataObjectBase.WC_PREFIX + "ID='"+ m_IDSsoPropertyDefinition.ToString().ToUpper()+ "'");
		  			
					return coll[m_IDSsoPropertyDefinition];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"SsoPropertyDefinition");
			}
			set{
				// Without this flag the setter writes without refreshing the object first.
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					
					if(value!=null)
					{
						// An object from another root is rejected, so the stored ID always refers
						// to this root.
						if(Root()==value.Root())
						{
						
							m_IDSsoPropertyDefinition =  value.Identification(); 
							
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(),Root().CosID,value.Root().CosID);
						}
					}
					else
						throw new DWCoreEmptyArgumentException("SsoPropertyDefinition");
					
					
					// Only reached after a valid assignment, because null or a foreign root throws
					// before this point.
					SetChanged();
				}
			}
		}
		
		
		

		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public Guid IDCombAuthObj
		{
			get{
				OnAccess();
				return m_IDCombAuthObj;	
				
			}
			
			
			
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
				m_IDCombAuthObj = value;
				
				
				
				SetChanged();
				}
				
			} 
			
			
		}
		
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SsoCustomUser CombAuthObj
		{
			get{
				// Unlike the other getters, this one does not call OnAccess first. It returns null
				// when no ID is set.
				if(m_IDCombAuthObj!=Guid.Empty)
				{
					ITreeBase obj  = Root().Cache.GetObject(m_IDCombAuthObj);
	  		
					if(obj is SsoCustomUser)
		  				return (SsoCustomUser)obj;
	  		
					SsoCustomUsers  coll = Root().Factory.CreateSsoCustomUsers(null, IsReadOnly);
	  				coll.Init(DataObjectBase.WC_PREFIX + "ID='"+ m_IDCombAuthObj.ToString().ToUpper()+ "'");
		  			
					return coll[m_IDCombAuthObj];
				}
				return null;	
				
			}
		}
		
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public string StringValue
		{
			get{
				OnAccess();
				if(m_Lazy_StringValue==false && LazyLoaded()==false)
					LoadLazyProperties(true);
    			return m_StringValue;	
				
			}
			
			
			
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
				m_StringValue = value;
				// Marking the value as loaded stops the next get from reloading it over the new
				// value. Marking it changed keeps it through FreeUnchangedLazyProperties.
				m_Lazy_StringValue=true;
				m_Changed_StringValue=true;
				
				SetChanged();
				}
				
			} 
			
			
		}
		
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public string XmlValue
		{
			get{
				OnAccess();
				if(m_Lazy_XmlValue==false && LazyLoaded()==false)
					LoadLazyProperties(true);
    			return m_XmlValue;	
				
			}
			
			
			
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
				m_XmlValue = value;
				m_Lazy_XmlValue=true;
				m_Changed_XmlValue=true;
				
				SetChanged();
				}
				
			} 
			
			
		}
		
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public byte[] BinaryValue
		{
			get{
				OnAccess();
				if(m_Lazy_BinaryValue==false && LazyLoaded()==false)
					LoadLazyProperties(true);
    			return m_BinaryValue;	
				
			}
			
			
			
			set {
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
				m_BinaryValue = value;
				m_Lazy_BinaryValue=true;
				m_Changed_BinaryValue=true;
				
				SetChanged();
				}
				
			} 
			
			
		}
		
		

		/// <summary>
        /// Gets database blob for specified access as steam.
        /// </summary>
        /// <param name="access"></param>
        public Stream GetBinaryValueAsBlobStream(AlnoLix.ServerAPI.Database.BlobAccess access)
        {
            // The blob is read from its table and column directly, keyed by this object's ID. It
            // bypasses m_BinaryValue and its lazy flags.
            const string table = "oPropValue";
            const string val = "BVal";
            const string key = "IDPropValue";
            Stream ret = GetBlobStream(table,
                val, key, m_ID, access);
            return ret;
        }
	}		
}
