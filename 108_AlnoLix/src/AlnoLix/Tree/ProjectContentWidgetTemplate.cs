/*
 * Represents one widget-template row that belongs to a project content connection. The MEMBER_
 * column-name constants tie together DataMembers, RefreshMember, UpdateMember and LoadLazy.
 * RefreshMember fills only the plain fields. The two large text members, Properties and
 * XMLConfiguration, are loaded on demand through LoadLazy, and FreeUnchangedLazyProperties drops
 * them again unless a setter changed them. Reference properties turn a stored Guid into an object
 * by trying the root cache first and then querying a fresh collection. Setters follow one order:
 * an optional OnAccess, then the CanChange gate, then the assignment, then SetChanged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ProjectContentWidgetTemplate : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectContentWidgetTemplate";
		internal const string OBJECT_TYPE = "ProjectContentWidgetTemplate";
		internal const bool OBJECTGROUP_SSO = false;

		// Constants for members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTCONTENTCONNECTION = "IDProjectContentConnection";
		internal const string MEMBER_WIDGETTYPE = "WidgetType";
		internal const string MEMBER_IDCAPTIONPROJECTSHAREDSTRING = "IDCaptionProjectSharedString";
		internal const string MEMBER_IDDESCPROJECTSHAREDSTRING = "IDDescProjectSharedString";
		internal const string MEMBER_PROPERTIES = "Properties";
		internal const string MEMBER_XMLCONFIGURATION = "XMLConfiguration";
		internal const string MEMBER_IDXMLCONFIGURATIONDEFINITION = "IDXMLConfigurationDefinition";

		/// <summary>
		/// The Property_ accessors expose the internal column-name constants outside the assembly.
		/// For example, Property_WidgetType returns "WidgetType".
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDProjectContentConnection
		{
			get { return MEMBER_IDPROJECTCONTENTCONNECTION; }
		}

		public static string Property_WidgetType
		{
			get { return MEMBER_WIDGETTYPE; }
		}

		public static string Property_IDCaptionProjectSharedString
		{
			get { return MEMBER_IDCAPTIONPROJECTSHAREDSTRING; }
		}

		public static string Property_IDDescProjectSharedString
		{
			get { return MEMBER_IDDESCPROJECTSHAREDSTRING; }
		}

		public static string Property_Properties
		{
			get { return MEMBER_PROPERTIES; }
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
		/// Builds a new StringCollection on each call with all eight column names, the lazily
		/// loaded text columns included. A caller can therefore change the returned list without
		/// affecting later calls.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			var sc = new StringCollection();
			sc.AddRange(new string[] {
							MEMBER_ID,
							MEMBER_IDPROJECTCONTENTCONNECTION,
							MEMBER_WIDGETTYPE,
							MEMBER_IDCAPTIONPROJECTSHAREDSTRING,
							MEMBER_IDDESCPROJECTSHAREDSTRING,
							MEMBER_PROPERTIES,
							MEMBER_XMLCONFIGURATION,
							MEMBER_IDXMLCONFIGURATIONDEFINITION
						});
			return sc;
		}

		/// <summary>
		/// Backing field for Oid. It is created on first access and then kept.
		/// </summary>
		private ObjectId _id;
		private Guid m_ID; // MEMBER_ID
		private Guid m_IDProjectContentConnection;
		/// <summary>
		/// Starts as "", and Clear resets it to "".
		/// </summary>
		private string m_WidgetType = ""; // MEMBER_WIDGETTYPE
		private Guid m_IDCaptionProjectSharedString;
		private Guid m_IDDescProjectSharedString;
		private string m_Properties = ""; // MEMBER_PROPERTIES
		/// <summary>
		/// The lazy flag means m_Properties holds a value, either loaded from a row or set by the
		/// setter. The changed flag is set only by the setter and keeps FreeUnchangedLazyProperties
		/// from discarding unsaved text.
		/// </summary>
		private bool m_Lazy_Properties;
		private bool m_Changed_Properties;
		private string m_XMLConfiguration = ""; // MEMBER_XMLCONFIGURATION
		private bool m_Lazy_XMLConfiguration;
		private bool m_Changed_XMLConfiguration;
		private Guid m_IDXMLConfigurationDefinition;

		// Constructor
		protected internal ProjectContentWidgetTemplate(DataCollectionBase<ProjectContentWidgetTemplate> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns m_ID directly, without OnAccess.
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

		/// <remarks>this manages whether there are Foreign Keys that
		/// do not have to be there always. For example a scenario has either need of a dashboard or a server Farm. 
		/// Where there is a need of type of multiple ParentType</remarks>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Widget templates carry no name column, so the name used for identification is empty, and
		/// MakeNameUnique has nothing to adjust.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return CLASSNAME;
		}

		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;
			;
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// After base.Clear, resets only the plain members to their initial values. m_ID and the
		/// lazy and changed flags are left unchanged.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectContentConnection = Guid.Empty;
			m_WidgetType = "";
			m_IDCaptionProjectSharedString = Guid.Empty;
			m_IDDescProjectSharedString = Guid.Empty;
			m_Properties = "";
			m_XMLConfiguration = "";
			m_IDXMLConfigurationDefinition = Guid.Empty;
		}

		/// <summary>
		/// Returning true lets Properties and XMLConfiguration be loaded through LoadLazy instead
		/// of RefreshMember.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Reads only the non-lazy columns. ID, the connection ID and WidgetType are read without
		/// DBNull checks, so those columns must hold values. Each of the three optional foreign
		/// keys maps DBNull to Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectContentConnection = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENTCONNECTION].ToString());
			m_WidgetType = (string)dr[MEMBER_WIDGETTYPE];
			if (!(dr[MEMBER_IDCAPTIONPROJECTSHAREDSTRING] is DBNull))
			{
				m_IDCaptionProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDCAPTIONPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDCaptionProjectSharedString = Guid.Empty;
			}
			if (!(dr[MEMBER_IDDESCPROJECTSHAREDSTRING] is DBNull))
			{
				m_IDDescProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDDESCPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDDescProjectSharedString = Guid.Empty;
			}
			if (!(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION] is DBNull))
			{
				m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION].ToString());
			}
			else
			{
				m_IDXMLConfigurationDefinition = Guid.Empty;
			}

		}

		/// <summary>
		/// Each value is placed at the index its column has in dt, so the table's column order does
		/// not matter. Lazy text is loaded first when LazyLoaded reports false. Without that step,
		/// the "" or null held in memory would be written over the stored text.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded())
				LoadLazyProperties(true);
			;
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENTCONNECTION)] = m_IDProjectContentConnection;
			arr[dt.Columns.IndexOf(MEMBER_WIDGETTYPE)] = m_WidgetType;
			// Guid.Empty is written as DBNull, the reverse of RefreshMember's mapping, so an unset
			// optional reference stays null in the table.
			if (m_IDCaptionProjectSharedString == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDCAPTIONPROJECTSHAREDSTRING)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDCAPTIONPROJECTSHAREDSTRING)] = m_IDCaptionProjectSharedString;
			}
			if (m_IDDescProjectSharedString == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = m_IDDescProjectSharedString;
			}
			arr[dt.Columns.IndexOf(MEMBER_PROPERTIES)] = m_Properties;
			arr[dt.Columns.IndexOf(MEMBER_XMLCONFIGURATION)] = m_XMLConfiguration;
			if (m_IDXMLConfigurationDefinition == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = m_IDXMLConfigurationDefinition;
			}

		}

		/// <summary>
		/// Runs after a save. Clearing the changed flags lets FreeUnchangedLazyProperties release
		/// the saved text again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_Properties = false;
			m_Changed_XMLConfiguration = false;
		}

		/// <summary>
		/// Does nothing for an invalid object. Each field loads when it is not yet loaded or when
		/// refresh is true, because (!a || a &amp;&amp; r) reduces to (!a || r). Loading clears the
		/// changed flag, so a refresh replaces a value set through the setter that has not been
		/// saved.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
			;
			if (!m_Lazy_Properties || m_Lazy_Properties && refresh)
			{
				if (!(dr[MEMBER_PROPERTIES] is DBNull))
				{
					m_Properties = (string)dr[MEMBER_PROPERTIES];
				}
				else
				{
					// DBNull becomes null here, while the field initializer and Clear use "".
					// Callers can therefore see either value for "no text".
					m_Properties = null;
				}
				m_Lazy_Properties = true;
				m_Changed_Properties = false;
			}
			if (!m_Lazy_XMLConfiguration || m_Lazy_XMLConfiguration && refresh)
			{
				if (!(dr[MEMBER_XMLCONFIGURATION] is DBNull))
				{
					m_XMLConfiguration = (string)dr[MEMBER_XMLCONFIGURATION];
				}
				else
				{
					m_XMLConfiguration = null;
				}
				m_Lazy_XMLConfiguration = true;
				m_Changed_XMLConfiguration = false;
			}

		}

		/// <summary>
		/// Releases loaded text that no setter has touched and resets the lazy flag, so the next
		/// getter call can load it again. Text changed since the last save is kept.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_Properties && !m_Changed_Properties)
			{
				m_Lazy_Properties = false;
				m_Properties = null;
			}
			if (m_Lazy_XMLConfiguration && !m_Changed_XMLConfiguration)
			{
				m_Lazy_XMLConfiguration = false;
				m_XMLConfiguration = null;
			}

		}

		/// <summary>
		/// Saves this object only when it is valid and either checked out or new. In every other
		/// state it returns true without writing. A false from Update is passed on to the caller.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
					;
				}
			}
			return true;
		}

		/// <summary>
		/// Unlike the other getters, this one does not call OnAccess.
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		//
		// Summary:
		//     Gets the object ID for the current vertex.
		public ObjectId Oid
		{
			// Built once from m_ID and then reused. If Identification(Guid) changes m_ID later,
			// Oid keeps the earlier value.
			get
			{
				if (_id == null)
					_id = new ObjectId(m_ID);
				;
				return _id;
			}
		}

		//
		// Summary:
		//     Gets the workflow history for the current vertex.
		public ProjectContentWidgetTemplateHistories History
		{
			// Each access builds a new history collection through the factory. Callers that read
			// it repeatedly should keep the returned instance.
			get
			{
				ProjectContentWidgetTemplateHistories col = Root().Factory.CreateProjectContentWidgetTemplateHistories(Root(), this);
				return col;
			}
		}

		public Guid IDProjectContentConnection
		{
			get
			{
				OnAccess();
				return m_IDProjectContentConnection;
			}
			set
			{
				// OnAccess runs before the write only when the root allows setters to refresh.
				// When CanChange(true) returns false, the new value is dropped without an error.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true))
					return;
				;
				m_IDProjectContentConnection = value;
				// Once the ID has changed, if it resolves to a connection whose
				// ProjectContentWidgetTemplates collection is not the current Parent, the object
				// moves into that collection so the tree follows the new key. An ID that resolves
				// to nothing leaves Parent as it was. Each read of ProjectContentConnection may
				// query again on a cache miss.
				if (ProjectContentConnection != null && !Parent.Equals(ProjectContentConnection.ProjectContentWidgetTemplates))
				{
					ApplicationContext.Log.Debug(GetType(), 101, "ProjectContentWidgetTemplate {0} is changing Parent to {1}", Identification(), ProjectContentConnection.Identification());
					Parent = ProjectContentConnection.ProjectContentWidgetTemplates;
				}
				SetChanged();
			}
		}

		public ProjectContentConnection ProjectContentConnection
		{
			get
			{
				// Returns null for an empty ID. Otherwise it tries the root cache first. Only on a
				// miss does it initialize a new collection filtered on the upper-cased ID and
				// index it by that ID. Unlike the other reference getters, it does not call
				// OnAccess.
				if (m_IDProjectContentConnection == Guid.Empty)
					return null;
				;
				 var obj = Root().Cache.GetObject(m_IDProjectContentConnection);
				if (obj is ProjectContentConnection)
				{
					return (ProjectContentConnection)obj;
				}

				ProjectContentConnections col;
				col = Root().Factory.CreateProjectContentConnections(null, IsReadOnly);
				col.Init(WC_PREFIX + "ID='" + m_IDProjectContentConnection.ToString().ToUpper() + "'");
				return col[m_IDProjectContentConnection];
			}
		}

		//
		// Summary:
		//     Gets or sets the Widgettype.
		public string WidgetType
		{
			get
			{
				OnAccess();
				return m_WidgetType;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true))
					return;
				;
				m_WidgetType = value;
				SetChanged();
			}
		}

		//
		// Summary:
		//     Gets or sets the Caption.
		public Guid CaptionProjectSharedStringID
		{
			// Raw ID access that skips OnAccess. The internal setter also bypasses CanChange and
			// SetChanged.
			get { return m_IDCaptionProjectSharedString; }
			internal set { m_IDCaptionProjectSharedString = value; }
		}

		public ProjectSharedString CaptionProjectSharedString
		{
			get
			{
				// Resolves the ID in the same order as ProjectContentConnection: empty gives null,
				// then the cache, then a one-ID query.
				OnAccess();
				if (m_IDCaptionProjectSharedString == Guid.Empty)
					return null;
				;
				 var obj = Root().Cache.GetObject(m_IDCaptionProjectSharedString);
				if (obj is ProjectSharedString)
				{
					return (ProjectSharedString)obj;
				}

				ProjectSharedStrings col;
				col = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
				col.Init(WC_PREFIX + "ID='" + m_IDCaptionProjectSharedString.ToString().ToUpper() + "'");
				return col[m_IDCaptionProjectSharedString];
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true))
					return;
				;
				// A shared string from a different Root is not linked. The ID is cleared, just as
				// for null, and the object is still marked as changed.
				if (value != null)
				{
					if (ReferenceEquals(Root(), value.Root()))
					{
						m_IDCaptionProjectSharedString = value.Identification();
					}
					else
					{
						m_IDCaptionProjectSharedString = Guid.Empty;
					}
				}
				else
				{
					m_IDCaptionProjectSharedString = Guid.Empty;
				}
				SetChanged();
			}
		}

		public Guid DescProjectSharedStringID
		{
			get { return m_IDDescProjectSharedString; }
			internal set { m_IDDescProjectSharedString = value; }
		}

		public ProjectSharedString DescProjectSharedString
		{
			get
			{
				// Same resolution as CaptionProjectSharedString, applied to the description ID.
				OnAccess();
				if (m_IDDescProjectSharedString == Guid.Empty)
					return null;
				;
				 var obj = Root().Cache.GetObject(m_IDDescProjectSharedString);
				if (obj is ProjectSharedString)
				{
					return (ProjectSharedString)obj;
				}

				ProjectSharedStrings col;
				col = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
				col.Init(WC_PREFIX + "ID='" + m_IDDescProjectSharedString.ToString().ToUpper() + "'");
				return col[m_IDDescProjectSharedString];
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true))
					return;
				;
				if (value != null)
				{
					if (ReferenceEquals(Root(), value.Root()))
					{
						m_IDDescProjectSharedString = value.Identification();
					}
					else
					{
						m_IDDescProjectSharedString = Guid.Empty;
					}
				}
				else
				{
					m_IDDescProjectSharedString = Guid.Empty;
				}
				SetChanged();
			}
		}

		// Summary:
		//     Gets or sets the Properties.
		public string Properties
		{
			get
			{
				OnAccess();
				// Loads the lazy text only when it is not loaded yet and LazyLoaded reports false.
				// Otherwise it returns the current field, which may be "" or null.
				if (!m_Lazy_Properties && !LazyLoaded())
					LoadLazyProperties(true);
				;
				return m_Properties;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true))
					return;
				;
				// Setting both flags means LoadLazy without refresh will not overwrite the value,
				// and FreeUnchangedLazyProperties will not discard it before the next save.
				m_Properties = value;
				m_Lazy_Properties = true;
				m_Changed_Properties = true;
				SetChanged();
			}
		}

		//
		// Summary:
		//     Gets or sets the Xmlconfiguration.
		public string XMLConfiguration
		{
			get
			{
				OnAccess();
				// Same on-demand loading as Properties, for the XML text.
				if (!m_Lazy_XMLConfiguration && !LazyLoaded())
					LoadLazyProperties(true);
				;
				return m_XMLConfiguration;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true))
					return;
				;
				m_XMLConfiguration = value;
				m_Lazy_XMLConfiguration = true;
				m_Changed_XMLConfiguration = true;
				SetChanged();
			}
		}

		/// <summary>
		/// Raw ID without OnAccess. The internal setter skips CanChange and SetChanged.
		/// </summary>
		public Guid XMLConfigurationDefinitionID
		{
			get { return m_IDXMLConfigurationDefinition; }
			internal set { m_IDXMLConfigurationDefinition = value; }
		}

		//
		// Summary:
		//     Gets or sets the Xmlconfigurationdefinition.
		public XMLType XMLConfigurationDefinition
		{
			get
			{
				// Resolves the ID in the same order as the other references. A definition from a
				// different Root is stored by the setter as Guid.Empty.
				OnAccess();
				if (m_IDXMLConfigurationDefinition == Guid.Empty)
					return null;
				;
				 var obj = Root().Cache.GetObject(m_IDXMLConfigurationDefinition);
				if (obj is XMLType)
				{
					return (XMLType)obj;
				}

				XMLTypes col;
				col = Root().Factory.CreateXMLTypes(null, IsReadOnly);
				col.Init(WC_PREFIX + "ID='" + m_IDXMLConfigurationDefinition.ToString().ToUpper() + "'");
				return col[m_IDXMLConfigurationDefinition];
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true))
					return;
				;
				if (value != null)
				{
					if (ReferenceEquals(Root(), value.Root()))
					{
						m_IDXMLConfigurationDefinition = value.Identification();
					}
					else
					{
						m_IDXMLConfigurationDefinition = Guid.Empty;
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
