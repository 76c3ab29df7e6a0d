/*
 * Maps a dashboard theme row onto a DataObjectBase subclass. The row holds its own ID, the owning
 * catalog, an optional parent theme, a name, two shared-string keys, an XML configuration text and
 * an optional key of the type defining that XML. RefreshMember fills every column except
 * XMLConfiguration, which LoadLazy loads on demand. The m_Lazy_ and m_Changed_ flags track it, and
 * FreeUnchangedLazyProperties drops it again while it is unchanged. UpdateMember forces the lazy
 * column to load before writing and turns Guid.Empty back into DBNull for the nullable keys.
 * Reference properties resolve a key through the root cache, falling back to a one-row query by
 * ID.
 */
using System;
using System.Collections.Specialized;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	/// <summary>
	///  Definition class for DashboardTheme business object.
	/// </summary>
	public class DashboardTheme : DataObjectBase
	{
		/// <summary>
		/// Public static names of the eight data columns, for callers that cannot see the internal
		/// MEMBER_ constants.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDDashboardCatalog
		{
			get { return MEMBER_IDDASHBOARDCATALOG; }
		}

		public static string Property_IDDashboardParentTheme
		{
			get { return MEMBER_IDDASHBOARDPARENTTHEME; }
		}

		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		public static string Property_IDNameProjectSharedString
		{
			get { return MEMBER_IDNAMEPROJECTSHAREDSTRING; }
		}

		public static string Property_IDDescProjectSharedString
		{
			get { return MEMBER_IDDESCPROJECTSHAREDSTRING; }
		}

		public static string Property_XMLConfiguration
		{
			get { return MEMBER_XMLCONFIGURATION; }
		}

		public static string Property_IDXMLConfigurationDefinition
		{
			get { return MEMBER_IDXMLCONFIGURATIONDEFINITION; }
		}

		/// <summary>
		/// These constants hide the base class members of the same name. The MEMBER_ values are the
		/// column names used both for DataRow reads and for array indices in UpdateMember.
		/// </summary>
		internal new const string CLASSNAME = "DashboardTheme";
		internal new const string OBJECT_TYPE = "DashboardTheme";
		internal new const bool OBJECTGROUP_SSO = false;
		internal new const string MEMBER_ID = "ID";
		internal new const string MEMBER_IDDASHBOARDCATALOG = "IDDashboardCatalog";
		internal new const string MEMBER_IDDASHBOARDPARENTTHEME = "IDDashboardParentTheme";
		internal new const string MEMBER_NAME = "Name";
		internal new const string MEMBER_IDNAMEPROJECTSHAREDSTRING = "IDNameProjectSharedString";
		internal new const string MEMBER_IDDESCPROJECTSHAREDSTRING = "IDDescProjectSharedString";
		internal new const string MEMBER_XMLCONFIGURATION = "XMLConfiguration";
		internal new const string MEMBER_IDXMLCONFIGURATIONDEFINITION = "IDXMLConfigurationDefinition";

		/// <summary>
		/// Holds the ObjectId wrapper that Oid builds from m_ID on its first read.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;
		private System.Guid m_ID;
		private Guid m_IDDashboardCatalog;
		private Guid m_IDDashboardParentTheme;
		/// <summary>
		/// Name and XMLConfiguration start as empty strings, the same defaults Clear restores.
		/// </summary>
		private string m_Name = "";
		private Guid m_IDNameProjectSharedString;
		private Guid m_IDDescProjectSharedString;
		/// <summary>
		/// True once m_XMLConfiguration holds a value, whether read by LoadLazy or set by a caller.
		/// False means it was never loaded or was freed, and the next XMLConfiguration read may
		/// load it.
		/// </summary>
		private bool m_Lazy_XMLConfiguration;
		/// <summary>
		/// True while a caller-set XMLConfiguration has not been saved yet. While it is true,
		/// FreeUnchangedLazyProperties keeps the value in memory.
		/// </summary>
		private bool m_Changed_XMLConfiguration;
		private string m_XMLConfiguration = "";
		private Guid m_IDXMLConfigurationDefinition;

		internal override StringCollection DataMembers()
		{

			// A new list on every call. It includes XMLConfiguration even though RefreshMember
			// does not read it; that column goes through LoadLazy instead.
			StringCollection dataMembers = new StringCollection();
			dataMembers.Add(DashboardTheme.MEMBER_ID);
			dataMembers.Add(DashboardTheme.MEMBER_IDDASHBOARDCATALOG);
			dataMembers.Add(DashboardTheme.MEMBER_IDDASHBOARDPARENTTHEME);
			dataMembers.Add(DashboardTheme.MEMBER_NAME);
			dataMembers.Add(DashboardTheme.MEMBER_IDNAMEPROJECTSHAREDSTRING);
			dataMembers.Add(DashboardTheme.MEMBER_IDDESCPROJECTSHAREDSTRING);
			dataMembers.Add(DashboardTheme.MEMBER_XMLCONFIGURATION);
			dataMembers.Add(DashboardTheme.MEMBER_IDXMLCONFIGURATIONDEFINITION);
            return dataMembers;
		}

		protected internal DashboardTheme(DataCollectionBase<DashboardTheme> Parent,
			bool ReadOnly) : base(Parent, ReadOnly)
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
			return DashboardTheme.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Calls OnAccess before returning m_Name, in the same way as the Name getter.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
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

		protected override void RefreshCollections()
		{
			if (this.ID != Guid.Empty)
			{

			}
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}

		protected internal override void Clear()
		{
			// Runs the base reset, then clears the foreign keys to Guid.Empty and Name and
			// XMLConfiguration to empty strings. m_ID and the two XMLConfiguration flags are not
			// changed here.
			base.Clear();
			//  When clear is called the object needs to be reset
			//  Set all the foreign member keys to empty
			//  Clear all non lazy properties
			//  Set member for DashboardCatalog to be empty guid
			m_IDDashboardCatalog = Guid.Empty;

			//  Set member for DashboardParentTheme to be empty guid
			m_IDDashboardParentTheme = Guid.Empty;

			//  Set member for Name to a default value
			m_Name = "";

			//  Set member for NameProjectSharedString to be empty guid
			m_IDNameProjectSharedString = Guid.Empty;

			//  Set member for DescProjectSharedString to be empty guid
			m_IDDescProjectSharedString = Guid.Empty;


			//  Set member XMLConfiguration to a default value
			m_XMLConfiguration = "";

			//  Set member for XMLConfigurationDefinition to be empty guid
			m_IDXMLConfigurationDefinition = Guid.Empty;


		}

		/// <summary>
		/// Returns true, which pairs with LoadLazy below, the place where XMLConfiguration is read.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			((DashboardTheme)this).m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// IDDashboardCatalog and IDNameProjectSharedString are parsed without a DBNull check.
			// The parent-theme, description-string and XML-definition keys map DBNull to
			// Guid.Empty, and Name is cast straight to string.
			m_IDDashboardCatalog = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDCATALOG].ToString());

			if (!(dr[MEMBER_IDDASHBOARDPARENTTHEME] is System.DBNull))
			{
				m_IDDashboardParentTheme = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDPARENTTHEME].ToString());
			}
			else
			{
				//Value is NULL in DB load as empty
				m_IDDashboardParentTheme = Guid.Empty;
			}

			m_Name = (string)dr[MEMBER_NAME];

			m_IDNameProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDNAMEPROJECTSHAREDSTRING].ToString());

			if (!(dr[MEMBER_IDDESCPROJECTSHAREDSTRING] is System.DBNull))
			{
				m_IDDescProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDDESCPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				//Value is NULL in DB load as empty
				m_IDDescProjectSharedString = Guid.Empty;
			}

			if (!(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION] is System.DBNull))
			{
				m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION].ToString());
			}
			else
			{
				//Value is NULL in DB load as empty
				m_IDXMLConfigurationDefinition = Guid.Empty;
			}

		}

		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// When LazyLoaded() reports false, the lazy column is loaded first. That way the array
			// gets a value read from the row instead of the field's empty default or the null left
			// by FreeUnchangedLazyProperties.
			if (!LazyLoaded())
			{
				LoadLazyProperties(true);
			}

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDCATALOG)] = m_IDDashboardCatalog;
			// For the three nullable keys, Guid.Empty is written as DBNull, the reverse of
			// RefreshMember. IDDashboardCatalog and IDNameProjectSharedString are always written
			// as Guid values, even when empty.
			if (m_IDDashboardParentTheme == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDPARENTTHEME)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDPARENTTHEME)] = m_IDDashboardParentTheme;
			}
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_IDNAMEPROJECTSHAREDSTRING)] = m_IDNameProjectSharedString;
			if (m_IDDescProjectSharedString == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = m_IDDescProjectSharedString;
			}
			arr[dt.Columns.IndexOf(MEMBER_XMLCONFIGURATION)] = m_XMLConfiguration;
			if (m_IDXMLConfigurationDefinition == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = m_IDXMLConfigurationDefinition;
			}
		}

		protected override void UpdateMemberFinished()
		{
			// Once saved, the value counts as unchanged, so a later FreeUnchangedLazyProperties
			// call may drop it and the next read reloads it.
			m_Changed_XMLConfiguration = false;
		}
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if ((this.IsValid))
			{
				// Reads the column when it is not yet loaded, or when refresh is true. For
				// example, with m_Lazy_XMLConfiguration true and refresh false, the test is false
				// || (true && false), so the read is skipped and a caller-set value survives.
				if (!(this.m_Lazy_XMLConfiguration) || ((this.m_Lazy_XMLConfiguration) && !(refresh == false)))
				{
					if (!(dr[MEMBER_XMLCONFIGURATION] is System.DBNull))
					{
						this.m_XMLConfiguration = (string)dr[MEMBER_XMLCONFIGURATION];
					}
					else
					{
						//Value is NULL in DB load as null
						this.m_XMLConfiguration = null;
					}

					// The value now matches the row, so it is marked loaded and unchanged.
					this.m_Lazy_XMLConfiguration = true;
					m_Changed_XMLConfiguration = false;
				}
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

			if ((m_Lazy_XMLConfiguration) && !(m_Changed_XMLConfiguration))
			{
				//	Lazy_loaded is true and value is not changed since setting and not saved
				//	To save memory and to be able to refresh the property from DB we unload it and set lazy_loaded to false
				//	The property will be reloaded again if accessed using OnAccess
				m_Lazy_XMLConfiguration = false;
				m_XMLConfiguration = null;

			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Saves only when the object is valid and is checked out or new. It returns false only
			// when Update fails; otherwise, including for an invalid object, it returns true.
			if ((this.IsValid))
			{
				if (this.IsCheckedout || this.IsNew)
				{

					if (!(this.Update(throwException)))
					{
						return false;
					}
				}


			}
			return true;
		}

		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// ID as ObjectID type
		/// </summary>
		public ZalneZa.Common.ObjectId Oid
		{
			get
			{
				// The wrapper is created once and then reused on later reads.
				if (_id == null)
				{
					_id = new ZalneZa.Common.ObjectId(this.m_ID);
				}
				return _id;
			}
		}

		public DashboardThemeHistories History
		{
			get
			{
				// The root's factory builds a new history collection on every read, with this
				// theme as parent.
				DashboardThemeHistories history = this.Root().Factory.CreateDashboardThemeHistories(this.Root(), this);
				return history;
			}
		}

		public Guid IDDashboardCatalog
		{
			get
			{
				OnAccess();
				return this.m_IDDashboardCatalog;
			}
			// Stores the new catalog key, then reads DashboardCatalog, which may come from the
			// cache or from a one-row query. An empty key makes DashboardCatalog null, so Parent
			// is left as it is.
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					//Setting the value
					this.m_IDDashboardCatalog = value;
					//Resetting the Collection, if the parent Id does not mach the collection need to be reinitalized.
					if (this.DashboardCatalog != null)
					{
						// On a mismatch, Parent is reassigned to the new catalog's
						// DashboardThemes, so the theme sits in the collection of the catalog its
						// key now names. The move is logged with both IDs.
						if (!this.Parent.Equals(this.DashboardCatalog.DashboardThemes))
						{
							ApplicationContext.Log.Debug(GetType(), 101, "DashboardTheme {0} is changing Parent to {1}", Identification(), this.DashboardCatalog.Identification());
							Parent = this.DashboardCatalog.DashboardThemes;
						}
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Resolves the catalog key through the root cache, or else through a one-row query on ID,
		/// and returns null for Guid.Empty. Unlike the other reference getters here, it does not
		/// call OnAccess.
		/// </summary>
		public DashboardCatalog DashboardCatalog
		{
			get
			{

				if (this.m_IDDashboardCatalog != Guid.Empty)
				{
					ITreeBase obj = (this.Root().Cache.GetObject(this.m_IDDashboardCatalog));
					if (obj is DashboardCatalog) return (DashboardCatalog)obj;
					global::AlnoLix.Tree.DashboardCatalogs parentCollection = this.Root().Factory.CreateDashboardCatalogs(null, this.IsReadOnly);
					parentCollection.Init(DataObjectBase.WC_PREFIX + DataObjectBase.MEMBER_ID + "='" + m_IDDashboardCatalog.ToString().ToUpper() + "'");
					return parentCollection[this.m_IDDashboardCatalog];
				}
				return null;
			}
		}

		/// <summary>
		/// Raw key access that does not call OnAccess. The internal setter skips CanChange and
		/// SetChanged.
		/// </summary>
		public Guid DashboardParentThemeID
		{
			get
			{
				return this.m_IDDashboardParentTheme;
			}
			internal set
			{
				this.m_IDDashboardParentTheme = value;
			}
		}

		public DashboardTheme DashboardParentTheme
		{
			get
			{
				// Resolves like DashboardCatalog, but calls OnAccess first and returns null when
				// no parent theme is set.
				OnAccess();
				if (this.m_IDDashboardParentTheme != Guid.Empty)
				{
					ITreeBase obj = (this.Root().Cache.GetObject(this.m_IDDashboardParentTheme));
					if (obj is DashboardTheme) return (DashboardTheme)obj;
					global::AlnoLix.Tree.DashboardThemes parentCollection = this.Root().Factory.CreateDashboardThemes(null, this.IsReadOnly);
					parentCollection.Init(DataObjectBase.WC_PREFIX + DataObjectBase.MEMBER_ID + "='" + m_IDDashboardParentTheme.ToString().ToUpper() + "'");
					return parentCollection[this.m_IDDashboardParentTheme];
				}
				return null;
			}
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				// Null, or a theme from another root, clears the key to Guid.Empty instead of
				// throwing, so the parent theme stays optional. SetChanged runs in every case that
				// passes CanChange.
				if (CanChange(true))
				{
					if (value != null)
					{
						if ((this.Root() == value.Root()))
						{
							m_IDDashboardParentTheme = value.Identification();
						}
						else
						{
							this.m_IDDashboardParentTheme = Guid.Empty;
						}
					}
					else
					{
						m_IDDashboardParentTheme = Guid.Empty;
					}

					SetChanged();
				}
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
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				// The value is stored and marked changed only when CanChange(true) returns true.
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Raw key access that does not call OnAccess. The internal setter skips CanChange and
		/// SetChanged.
		/// </summary>
		public Guid NameProjectSharedStringID
		{
			get
			{
				return this.m_IDNameProjectSharedString;
			}
			internal set
			{
				this.m_IDNameProjectSharedString = value;
			}
		}

		public ProjectSharedString NameProjectSharedString
		{
			get
			{
				OnAccess();
				// The name string is required. An empty key throws EmptyMemberPropertyException
				// instead of returning null.
				if (this.m_IDNameProjectSharedString != Guid.Empty)
				{
					ITreeBase obj = (this.Root().Cache.GetObject(this.m_IDNameProjectSharedString));
					if (obj is ProjectSharedString) return (ProjectSharedString)obj;
					global::AlnoLix.Tree.ProjectSharedStrings parentCollection = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
					parentCollection.Init(DataObjectBase.WC_PREFIX + DataObjectBase.MEMBER_ID + "='" + m_IDNameProjectSharedString.ToString().ToUpper() + "'");
					return parentCollection[this.m_IDNameProjectSharedString];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "NameProjectSharedString");
			}
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				// Null throws DWCoreEmptyArgumentException and a foreign-root value throws
				// InconsistentMemberPropertyException. Either throw leaves the old key and skips
				// SetChanged.
				if (CanChange(true))
				{
					if (value != null)
					{
						if ((this.Root() == value.Root()))
						{
							m_IDNameProjectSharedString = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("NameProjectSharedString");
					}

					SetChanged();
				}
			}
		}

		public Guid DescProjectSharedStringID
		{
			get
			{
				return this.m_IDDescProjectSharedString;
			}
			internal set
			{
				this.m_IDDescProjectSharedString = value;
			}
		}

		public ProjectSharedString DescProjectSharedString
		{
			get
			{
				OnAccess();
				// Optional, unlike NameProjectSharedString: an empty key returns null.
				if (this.m_IDDescProjectSharedString != Guid.Empty)
				{
					ITreeBase obj = (this.Root().Cache.GetObject(this.m_IDDescProjectSharedString));
					if (obj is ProjectSharedString) return (ProjectSharedString)obj;
					global::AlnoLix.Tree.ProjectSharedStrings parentCollection = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
					parentCollection.Init(DataObjectBase.WC_PREFIX + DataObjectBase.MEMBER_ID + "='" + m_IDDescProjectSharedString.ToString().ToUpper() + "'");
					return parentCollection[this.m_IDDescProjectSharedString];
				}
				return null;
			}
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				// Null or a foreign-root value clears the key to Guid.Empty, which UpdateMember
				// then writes as DBNull.
				if (CanChange(true))
				{
					if (value != null)
					{
						if ((this.Root() == value.Root()))
						{
							m_IDDescProjectSharedString = value.Identification();
						}
						else
						{
							this.m_IDDescProjectSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDDescProjectSharedString = Guid.Empty;
					}

					SetChanged();
				}
			}
		}

		public string XMLConfiguration
		{
			get
			{
				OnAccess();
	            // The lazy column is loaded only when neither its own flag nor LazyLoaded() shows
	            // it as loaded. After FreeUnchangedLazyProperties has cleared the flag, this path
	            // reads it again.
	            if (!m_Lazy_XMLConfiguration && !LazyLoaded())
	            {
					LoadLazyProperties(true);
	            }
				return this.m_XMLConfiguration;
			}
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				// Setting both flags marks the value as loaded and changed. LoadLazy without
				// refresh and FreeUnchangedLazyProperties then leave it alone until
				// UpdateMemberFinished clears the changed flag.
				if (CanChange(true))
				{
					m_XMLConfiguration = value;
					m_Lazy_XMLConfiguration = true;
					m_Changed_XMLConfiguration = true;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Raw key access that does not call OnAccess. The internal setter skips CanChange and
		/// SetChanged.
		/// </summary>
		public Guid XMLConfigurationDefinitionID
		{
			get
			{
				return this.m_IDXMLConfigurationDefinition;
			}
			internal set
			{
				this.m_IDXMLConfigurationDefinition = value;
			}
		}

		public XMLType XMLConfigurationDefinition
		{
			get
			{
				OnAccess();
				// Optional XML type key, resolved through the cache and then by query, and null
				// when empty.
				if (this.m_IDXMLConfigurationDefinition != Guid.Empty)
				{
					ITreeBase obj = (this.Root().Cache.GetObject(this.m_IDXMLConfigurationDefinition));
					if (obj is XMLType) return (XMLType)obj;
					global::AlnoLix.Tree.XMLTypes parentCollection = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
					parentCollection.Init(DataObjectBase.WC_PREFIX + DataObjectBase.MEMBER_ID + "='" + m_IDXMLConfigurationDefinition.ToString().ToUpper() + "'");
					return parentCollection[this.m_IDXMLConfigurationDefinition];
				}
				return null;
			}
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				// Null or a foreign-root XMLType clears the key to Guid.Empty instead of throwing.
				if (CanChange(true))
				{
					if (value != null)
					{
						if ((this.Root() == value.Root()))
						{
							m_IDXMLConfigurationDefinition = value.Identification();
						}
						else
						{
							this.m_IDXMLConfigurationDefinition = Guid.Empty;
						}
					}
					else
					{
						m_IDXMLConfigurationDefinition = Guid.Empty;
					}

					SetChanged();
				}
			}
		}
	}
}
