/*
 * Holds one XML type record as a COM-visible data object: a name with a version, a description, an
 * XSD and a default XML document. RefreshMember fills only the eager fields from a row. XSD and
 * DefaultXML are lazy: LoadLazy reads them, each has its own flag, and their getters fetch them
 * through the base class only when needed. Setters require CanChange(true) and call SetChanged,
 * and UpdateMember copies all six values, lazy ones included, into the table's value array. The
 * type has no child collections, so saving with children saves only the record itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerConnect;
using AlnoLix.ServerAPI;

namespace FendeZo
{
	/// <summary> Type of xml with xsd to check </summary>
	[
	    ComVisible(true),            
	    ClassInterface(ClassInterfaceType.AutoDual),
	    Description("Type of xml with xsd to check"),
	    Guid("ab1767bd-d077-4d48-a27f-7ef5b0b51920")
    ]
	public class XMLType : DataObjectBase
	{
		
		internal const string OBJECT_TYPE = "XMLType";
		/// <summary>
		/// Makes IsSsoMember return false for this type.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_VERSION = "Version";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_XSD = "XSD";
		internal const string MEMBER_DEFAULTXML = "DefaultXML";
		
		
		#region Field definitions
		private System.Guid m_ID = System.Guid.Empty;
		private string m_Name = String.Empty;
		private string m_Version = String.Empty;
		private string m_Description = null;
		#endregion
	
		#region Lazyload variable defintions

        /// <summary>
        /// Each lazy field has a flag that becomes true once its value is read from a row or
        /// assigned by a setter.
        /// </summary>
        private string m_XSD = String.Empty;        
        private bool m_Lazy_XSD = false;
	
	    private string m_DefaultXML = null;        
        private bool m_Lazy_DefaultXML = false;
		#endregion
		
		#region Constructor & overrides
		protected internal XMLType( DataCollectionBase Parent, bool ReadOnly ) : base(Parent, ReadOnly){}

		[ComVisible(false)]
		public override System.Guid Identification()
		{
			return m_ID;
		}
		
		internal override void Identification(System.Guid ID)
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
		
		[ComVisible(false)]
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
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
			// With no child collections there is nothing to refresh, so the method has no effect
			// for any ID.
			if (ID == System.Guid.Empty.ToString())
				return;
		

		}

		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// The lazy flags are reset here, so XSD and DefaultXML are loaded again on the next read.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Name = String.Empty;
			m_Version = String.Empty;
			m_Description = null;

            m_XSD = String.Empty;
			m_DefaultXML = null;
			m_Lazy_XSD = false;
			m_Lazy_DefaultXML = false;

		}
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			// Name and Version are cast directly and so must be non-null strings in the row; XSD
			// and DefaultXML are not read here but in LoadLazy.
			m_Version = (string)dr[MEMBER_VERSION];
			
			if ( !(dr[MEMBER_DESCRIPTION] is System.DBNull)) 
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loads the lazy columns first when the base class reports them unloaded, so XSD and
			// DefaultXML are in memory before they are copied to the array.
			if (!LazyLoaded()) 
				LoadLazyProperties(true);
			
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_VERSION)] = m_Version;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// As with the other columns, dt must contain XSD and DefaultXML, or IndexOf yields -1
			// and the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_XSD)] = m_XSD;
			arr[dt.Columns.IndexOf(MEMBER_DEFAULTXML)] = m_DefaultXML;
		}
		
		protected override void LoadLazy( DataRow dr, bool refresh )
		{
			if( !IsValid )
				return;
				
			// The condition reduces to: not loaded yet, or refresh requested. With m_Lazy_XSD
			// false the column is read. With it true, the column is read again only when refresh
			// is true, and whatever m_XSD held is replaced.
			if( !m_Lazy_XSD || (m_Lazy_XSD && (refresh != false)) )
			{
				// A DBNull column gives null, unlike the empty string that m_XSD starts with and
				// returns to after Clear.
				if ( !(dr[MEMBER_XSD] is System.DBNull)) 
					m_XSD = (string)dr[MEMBER_XSD];
				else
					m_XSD = null;

				m_Lazy_XSD = true;
			}
	
			// Same rule as for XSD but with its own flag, so each lazy column is loaded
			// independently.
			if( !m_Lazy_DefaultXML || (m_Lazy_DefaultXML && (refresh != false)) )
			{
				if ( !(dr[MEMBER_DEFAULTXML] is System.DBNull)) 
					m_DefaultXML = (string)dr[MEMBER_DEFAULTXML];
				else
					m_DefaultXML = null;

				m_Lazy_DefaultXML = true;
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			// Only the record itself is saved, when it is valid and new or checked out; a failed
			// Update returns false, and every other path returns true.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
					if (!Update(throwException))
						return false;
						
			}				
			return true;
		}
		#endregion
		#region public members
		/// <summary> read-only ID of the data object </summary>
		[
		    DispId(50000),
		    Description("read-only ID of the data object"),
		]
		public string ID
		{
            get { return m_ID.ToString(); }
		}
		
		/// <summary> Returns the parent object.</summary>
		[
		    DispId(50001),
		    Description("Returns the parent object."),
		]
		public XMLTypes Parent
		{
			get { OnAccess();return (XMLTypes) m_Parent;}
		}
		
		/// <summary> return the XMLTypeHistories collection </summary>
		[
		    DispId(50002),
		    Description("return the XMLTypeHistories collection")
		]
		public XMLTypeHistories History
		{
			get
			{
				try
				{
					// Builds and initialises a new history collection on every read; errors are
					// rethrown as COMTreeException.
					XMLTypeHistories depCol = new XMLTypeHistories(this.Root);
					depCol.Init(this);
					return depCol;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		/// <summary> name of the XML type, unique together with version</summary>
		[
		    DispId(110),
		    Description("name of the XML type, unique together with version"),
		]
		public string Name
		{
		    get {OnAccess(); return m_Name;}
		    set {if (CanChange(true)){ m_Name = value; SetChanged();}}
		}
	
		/// <summary> version information </summary>
		[
		    DispId(120),
		    Description("version information "),
		]
		public string Version
		{
		    get {OnAccess(); return m_Version;}
		    set {if (CanChange(true)){ m_Version = value; SetChanged();}}
		}
	
		/// <summary> Description of the XML type</summary>
		[
		    DispId(130),
		    Description("Description of the XML type"),
		]
		public string Description
		{
		    get {OnAccess(); return m_Description;}
		    set {if (CanChange(true)){ m_Description = value; SetChanged();}}
		}
	
		/// <summary> The XSD definition to check the XML structure</summary>
		[
		    DispId(140),
		    Description("The XSD definition to check the XML structure"),
		]
		public string XSD
		{
		    get
		    {
				try
				{
					OnAccess();
					// Loading happens only if this field was never loaded or assigned and the base
					// class reports the lazy properties as unloaded; once m_Lazy_XSD is true, the
					// cached value is returned.
					if( !m_Lazy_XSD && !LazyLoaded() )
			            LoadLazyProperties(true);
					
		            return m_XSD;
				}
				catch(Exception e)
				{
					throw new COMTreeException(e);
				}
		    }

		    set 
		    {
                if ( CanChange( true )) 
                {
                    m_XSD = value; 
		            // Setting the flag keeps the getter from loading the stored column over the
		            // newly assigned value.
		            m_Lazy_XSD = true;
                    SetChanged(); 
                }
		    }
		}
		
		/// <summary> Default Xml value</summary>
		[
		    DispId(150),
		    Description("Default Xml value"),
		]
		public string DefaultXML
		{
		    get
		    {
				try
				{
					OnAccess();
					// Same check as for XSD, using the DefaultXML flag.
					if( !m_Lazy_DefaultXML && !LazyLoaded() )
			            LoadLazyProperties(true);
					
		            return m_DefaultXML;
				}
				catch(Exception e)
				{
					throw new COMTreeException(e);
				}
		    }

		    set 
		    {
                if ( CanChange( true )) 
                {
                    m_DefaultXML = value; 
		            m_Lazy_DefaultXML = true;
                    SetChanged(); 
                }
		    }
		}

		#endregion
		
	}
}
