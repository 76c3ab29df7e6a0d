/*
 * One dashboard widget row with references to a dashboard, shared strings, a content connection
 * and an XML type, plus two child collections. RefreshMember copies a DataRow into fields, and
 * UpdateMember writes them back into an object array for a DataTable; on both paths an empty Guid
 * and DBNull stand for each other in the three optional references. XMLConfiguration is lazy:
 * LoadLazy fills it, the property setter marks it changed, and FreeUnchangedLazyProperties drops
 * it again unless it is unsaved. Reference getters look up the root cache first, then query a new
 * collection with an ID where-clause. The child collections are created on first access and are
 * refreshed, unloaded and saved along with the widget.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using System.ServiceModel;
using System.ServiceModel.Channels;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Widget that resides on a Dashboard.
	/// </summary>
	///
	/// <remarks>
	/// Every DashboardWidget must have an universally unique identifier (ID).
	/// <em>DashboardWidget</em> is a collection of child objects, such as
	/// <see cref="DashboardWidgetLayout" />. In a COS Script fragment, the
	/// MetaData for type DashboardWidget, would look like:
	/// <code>
	/// RESOURCE PROJECT {
	///   COLLECTION DashboardWidget {
	///     PROPERTY ID Identification;
	///     PROPERTY IDDashboard WithTransType DashboardCatalogTransType
	///       REFERENCES Dashboard ( ID ) HANDLER ( "AlnoLix.Tree.Dashboard" );
	///     PROPERTY WidgetType STRING;
	///     PROPERTY IDCaptionProjectSharedString WithTransType ProjectSharedStringTransType
	///       REFERENCES ProjectSharedString ( ID ) HANDLER ( "AlnoLix.Tree.ProjectSharedString" ) CLONE;
	///     PROPERTY IDProjectContentConnection WithTransType ProjectContentConnectionTransType
	///       REFERENCES ProjectContentConnection ( ID ) HANDLER ( "AlnoLix.Tree.ProjectContentConnection" );
	///     PROPERTY XMLConfiguration LAZY WithTransType SyncDWSettingsTransType;
	///     PROPERTY IDXMLConfigurationDefinition WithTransType XMLTypeTransType
	///       REFERENCES XMLType ( ID ) HANDLER ( "AlnoLix.Tree.XMLType" ) CLONE;
	///     PROPERTY IDDescProjectSharedString WithTransType ProjectSharedStringTransType
	///       REFERENCES ProjectSharedString ( ID ) HANDLER ( "AlnoLix.Tree.ProjectSharedString" ) CLONE;
	///
	///     COLLECTION DashboardWidgetLayout {
	///       COMPOSITION IDDashboardWidget;
	///     };
	///
	///     COLLECTION DashboardWidgetNetworkNode {
	///       COMPOSITION IDDashboardWidget;
	///     };
	///   };
	/// };
	/// </code>
	/// </remarks>
	public class DashboardWidget : DataObjectBase
	{

		#region Constants
		internal const string CLASSNAME = "DashboardWidget";
		internal const string OBJECT_TYPE = "DashboardWidget";
		/// <summary>
		/// Value returned by IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names used both to read DataRow values and to find column positions in
        /// UpdateMember; DataMembers lists all eight.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDDASHBOARD = "IDDashboard";
        internal const string MEMBER_WIDGETTYPE = "WidgetType";
        internal const string MEMBER_IDCAPTIONPROJECTSHAREDSTRING = "IDCaptionProjectSharedString";
        internal const string MEMBER_IDPROJECTCONTENTCONNECTION = "IDProjectContentConnection";
        internal const string MEMBER_XMLCONFIGURATION = "XMLConfiguration";
        internal const string MEMBER_IDXMLCONFIGURATIONDEFINITION = "IDXMLConfigurationDefinition";
        internal const string MEMBER_IDDESCPROJECTSHAREDSTRING = "IDDescProjectSharedString";

		#endregion

        /// <summary>
        /// Built on first read of Oid from m_ID; neither Clear nor Identification(Guid) resets it,
        /// so it keeps the ID current at that first read.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
		
		#region Attributes
		private System.Guid m_ID;
        private System.Guid m_IDDashboard;
        private System.Guid m_IDCaptionProjectSharedString;
        private System.Guid m_IDProjectContentConnection;
        private string m_WidgetType = "";
        /// <summary>
        /// Holds text only while m_Lazy_XMLConfiguration is true; it is null after LoadLazy reads
        /// DBNull or after FreeUnchangedLazyProperties releases it.
        /// </summary>
        private string m_XMLConfiguration = "";
        /// <summary>
        /// True once the XML text has been loaded or assigned; false means the getter must load it
        /// first.
        /// </summary>
        private bool m_Lazy_XMLConfiguration = false;
		/// <summary>
		/// True after the setter assigns the text and until UpdateMemberFinished or LoadLazy clears
		/// it; while true, the text is never released.
		/// </summary>
		private bool m_Changed_XMLConfiguration = false;
        private System.Guid m_IDXMLConfigurationDefinition;
        private System.Guid m_IDDescProjectSharedString;
		#endregion
		
		#region Child collections
		private DashboardWidgetLayouts m_DashboardWidgetLayouts;
		private DashboardWidgetNetworkNodes m_DashboardWidgetNetworkNodes;
		#endregion

		#region Properties implementation
		
		#region propertyID

		/// <summary>
		/// Static accessors expose the column names to callers; each returns the matching MEMBER_
		/// constant.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}


		#endregion
		
		#region propertyIDDashboard

		public static string Property_IDDashboard
		{
			get
			{
				return MEMBER_IDDASHBOARD;
			}
		}


		#endregion
		
		#region propertyWidgetType

		public static string Property_WidgetType
		{
			get
			{
				return MEMBER_WIDGETTYPE;
			}
		}


		#endregion
		
		#region propertyIDCaptionProjectSharedString

		public static string Property_IDCaptionProjectSharedString
		{
			get
			{
				return MEMBER_IDCAPTIONPROJECTSHAREDSTRING;
			}
		}


		#endregion
		
		#region propertyIDProjectContentConnection

		public static string Property_IDProjectContentConnection
		{
			get
			{
				return MEMBER_IDPROJECTCONTENTCONNECTION;
			}
		}


		#endregion
		
		#region propertyXMLConfiguration

		public static string Property_XMLConfiguration
		{
			get
			{
				return MEMBER_XMLCONFIGURATION;
			}
		}


		#endregion
		
		#region propertyIDXMLConfigurationDefinition

		public static string Property_IDXMLConfigurationDefinition
		{
			get
			{
				return MEMBER_IDXMLCONFIGURATIONDEFINITION;
			}
		}


		#endregion
		
		#region propertyIDDescProjectSharedString

		public static string Property_IDDescProjectSharedString
		{
			get
			{
				return MEMBER_IDDESCPROJECTSHAREDSTRING;
			}
		}


		#endregion
		

		/// <summary>
		/// A new StringCollection is built on each call, in the same order as the constants.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection{MEMBER_ID, MEMBER_IDDASHBOARD, MEMBER_WIDGETTYPE, MEMBER_IDCAPTIONPROJECTSHAREDSTRING, 
				MEMBER_IDPROJECTCONTENTCONNECTION, MEMBER_XMLCONFIGURATION, MEMBER_IDXMLCONFIGURATIONDEFINITION, MEMBER_IDDESCPROJECTSHAREDSTRING};
		}
		#endregion

		protected internal DashboardWidget(DataCollectionBase<DashboardWidget> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#region Business Methods

		/// <summary>
		/// Returns the field directly, without OnAccess, so it can be used before members are
		/// loaded.
		/// </summary>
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

		/// <summary>
		/// An empty ID means there are no child rows to query, so nothing is done. Only collections
		/// already created are refreshed; those still null are built fresh on their next access.
		/// </summary>
		protected override void RefreshCollections()
		{
			if(ID==System.Guid.Empty)
				return;

			if (m_DashboardWidgetLayouts != null)
				m_DashboardWidgetLayouts.ForceRefresh();
			if (m_DashboardWidgetNetworkNodes != null)
				m_DashboardWidgetNetworkNodes.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every field except m_ID (and the cached Oid), so the widget keeps its identity.
		/// The child collections are set to null so that their properties rebuild them on demand.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDDashboard = System.Guid.Empty;
			m_WidgetType = "";
			m_IDCaptionProjectSharedString = System.Guid.Empty;
			m_IDProjectContentConnection = System.Guid.Empty;
			m_XMLConfiguration = "";
			m_Lazy_XMLConfiguration = false;
			m_Changed_XMLConfiguration = false;
			m_IDXMLConfigurationDefinition = System.Guid.Empty;
			m_IDDescProjectSharedString = System.Guid.Empty;

			m_DashboardWidgetLayouts = null;
			m_DashboardWidgetNetworkNodes = null;
		}

        internal override bool SupportLazyLoading()
        {
            return true;
        }

		/// <summary>
		/// ID, IDDashboard, WidgetType and IDProjectContentConnection are read without a DBNull
		/// check, so a DBNull WidgetType fails the string cast. The three optional references map
		/// DBNull to Guid.Empty. XMLConfiguration is not read here; LoadLazy reads it.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			#region refresh all members
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDDashboard = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARD].ToString());
            m_WidgetType = (string)dr[MEMBER_WIDGETTYPE];
			if (!(dr[MEMBER_IDCAPTIONPROJECTSHAREDSTRING] is System.DBNull))
			{
                m_IDCaptionProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDCAPTIONPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDCaptionProjectSharedString = System.Guid.Empty;
			}
            m_IDProjectContentConnection = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENTCONNECTION].ToString());
			if (!(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION] is System.DBNull))
			{
                m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION].ToString());
			}
			else
			{
				m_IDXMLConfigurationDefinition = System.Guid.Empty;
			}
			if (!(dr[MEMBER_IDDESCPROJECTSHAREDSTRING] is System.DBNull))
			{
                m_IDDescProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDDESCPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDDescProjectSharedString = System.Guid.Empty;
			}
			#endregion refresh all members
		}

		/// <summary>
		/// The lazy properties are loaded first, so the array gets the real XML text rather than a
		/// value left null after unloading. Positions come from IndexOf by column name, so column
		/// order in dt does not matter. Empty optional references become DBNull, the reverse of
		/// RefreshMember: an Empty caption ID is stored as DBNull and reads back as Empty.
		/// IDProjectContentConnection is written as it stands, even when Empty.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!base.LazyLoaded())
				base.LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARD)] = m_IDDashboard;
            arr[dt.Columns.IndexOf(MEMBER_WIDGETTYPE)] = m_WidgetType;
			if (m_IDCaptionProjectSharedString == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDCAPTIONPROJECTSHAREDSTRING)] = System.DBNull.Value;
			else
                arr[dt.Columns.IndexOf(MEMBER_IDCAPTIONPROJECTSHAREDSTRING)] = m_IDCaptionProjectSharedString;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENTCONNECTION)] = m_IDProjectContentConnection;
            arr[dt.Columns.IndexOf(MEMBER_XMLCONFIGURATION)] = m_XMLConfiguration;
			if (m_IDXMLConfigurationDefinition == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = System.DBNull.Value;
			else
                arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = m_IDXMLConfigurationDefinition;
			if (m_IDDescProjectSharedString == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = System.DBNull.Value;
			else
                arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = m_IDDescProjectSharedString;

		}

		/// <summary>
		/// Called after a save; clearing the change flag lets FreeUnchangedLazyProperties release
		/// the text again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_XMLConfiguration = false;
		}

		/// <summary>
		/// Does nothing unless IsValid. The condition reduces to "not yet loaded, or refresh
		/// requested". With refresh true, the column value replaces an unsaved edit and the changed
		/// flag is cleared. For example, after the setter assigns "&lt;a/&gt;", LoadLazy(dr, true)
		/// restores the stored text. DBNull becomes null here, whereas Clear uses "".
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				if (!m_Lazy_XMLConfiguration || (m_Lazy_XMLConfiguration && refresh != false))
				{
					if (!(dr[MEMBER_XMLCONFIGURATION] is System.DBNull))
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
		}
		#endregion

		/// <summary>
		/// Only loaded and unchanged text is dropped; an edited value survives until it is saved.
		/// With recursive set, only child collections that already exist are asked to unload.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XMLConfiguration && !m_Changed_XMLConfiguration)
			{
				m_Lazy_XMLConfiguration = false;
				m_XMLConfiguration = null;
			}

			if (recursive)
			{
				if (m_DashboardWidgetLayouts != null)
					m_DashboardWidgetLayouts.UnloadLazyProperties(true);
				if (m_DashboardWidgetNetworkNodes != null)
					m_DashboardWidgetNetworkNodes.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// An invalid widget returns true without saving anything. The widget itself is saved only
		/// when it is checked out or new, then the layouts, then the network nodes when recursive
		/// is set. The first false result stops the method, so later children are not saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}

				if (recursive && m_DashboardWidgetLayouts != null)
				{
					if (!m_DashboardWidgetLayouts.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_DashboardWidgetNetworkNodes != null)
				{
					if (!m_DashboardWidgetNetworkNodes.UpdateChilds(recursive, throwException))
						return false;
				}

			}
			return true;
		}

		#region Property implementation
		#region propertyID

		/// <summary>
		/// Unlike the other getters, this one does not call OnAccess.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ObjectId Oid
        {
            get { return _id ?? (_id=new ObjectId(m_ID)); }
        }

		/// <summary>
		/// Each read asks the factory for a new history collection for this widget.
		/// </summary>
		public DashboardWidgetHistories History
		{
			get
			{
                DashboardWidgetHistories retVal = this.Root().Factory.CreateDashboardWidgetHistories(this.Root(), this);
				return retVal;
			}
		}


		#endregion

		#region propertyIDDashboard

		/// <summary>
		/// OnAccess is skipped in setters unless the root allows setters to refresh members, and
		/// nothing changes unless CanChange(true) succeeds. The field is assigned before Dashboard
		/// is read, because Dashboard resolves from m_IDDashboard. If the new dashboard exists and
		/// its DashboardWidgets collection is not this widget's Parent, the widget moves there. If
		/// the ID resolves to no dashboard, it stays where it is. SetChanged runs in both cases.
		/// </summary>
		public System.Guid IDDashboard
		{
			get
			{
				OnAccess();
				return m_IDDashboard;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDDashboard = value;
					if ((this.Dashboard != null) && (!this.Parent.Equals(this.Dashboard.DashboardWidgets)))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "DashboardWidget {0} is changing Parent to {1}", this.Identification(), this.Dashboard.Identification());
						this.Parent = this.Dashboard.DashboardWidgets;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Does not call OnAccess. A cached object of the right type is returned first. Otherwise a
		/// parentless Dashboards collection is initialised with a where-clause on the upper-cased
		/// Guid text and indexed by the Guid. An empty ID gives null.
		/// </summary>
		public Dashboard Dashboard
		{
			get
			{
				if (m_IDDashboard != System.Guid.Empty)
				{
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDDashboard);
                    if (retVal is Dashboard)
                        return (Dashboard)retVal;
                    else
                    {
                        Dashboards dashboards = this.Root().Factory.CreateDashboards(null, IsReadOnly);
                        dashboards.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDashboard.ToString().ToUpper() + "'");
                        return dashboards[m_IDDashboard];
                    }
				}
				else
				{
					return null;
				}
			}
		}


		#endregion

		#region propertyWidgetType

		public string WidgetType
		{
			get
			{
				OnAccess();
				return m_WidgetType;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_WidgetType = value;
					SetChanged();
				}
			}
		}


		#endregion

		#region propertyIDCaptionProjectSharedString

		/// <summary>
		/// Raw ID access: the getter skips OnAccess, and the internal setter bypasses CanChange and
		/// SetChanged.
		/// </summary>
		public System.Guid CaptionProjectSharedStringID
		{
			get
			{
				return m_IDCaptionProjectSharedString;
			}
            internal set
            {
                m_IDCaptionProjectSharedString = value;
            }
		}

		/// <summary>
		/// The getter follows the same cache-then-query lookup as Dashboard and returns null for an
		/// empty ID.
		/// </summary>
		public ProjectSharedString CaptionProjectSharedString
		{
			get
			{
				OnAccess();
				if (m_IDCaptionProjectSharedString != System.Guid.Empty)
				{
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDCaptionProjectSharedString);
                    if (retVal is ProjectSharedString)
                        return (ProjectSharedString)retVal;
                    else
                    {
                        ProjectSharedStrings projectSharedStrings = this.Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                        projectSharedStrings.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDCaptionProjectSharedString.ToString().ToUpper() + "'");
                        return projectSharedStrings[m_IDCaptionProjectSharedString];
                    }
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				// A null value or a string from another Root clears the reference to Guid.Empty
				// rather than throwing, and the widget is still marked changed.
				if (CanChange(true))
				{
					
					if (value != null)
					{
                        if ((this.Root() == value.Root()))
						{
                            m_IDCaptionProjectSharedString = value.Identification();
                        }
						else
						{
                            m_IDCaptionProjectSharedString = System.Guid.Empty;
                        }
					}
					else
                    {
                        m_IDCaptionProjectSharedString = System.Guid.Empty;
                    }

					SetChanged();
				}
			}
		}


		#endregion

		#region propertyIDProjectContentConnection

		/// <summary>
		/// Raw ID access without OnAccess; the internal setter skips CanChange and SetChanged.
		/// </summary>
		public System.Guid ProjectContentConnectionID
		{
			get
			{
				return m_IDProjectContentConnection;
			}
            internal set
            {
                m_IDProjectContentConnection = value;
            }
        }

		/// <summary>
		/// This reference is required, unlike the others. The getter throws
		/// EmptyMemberPropertyException for an empty ID, and the setter throws for null or a
		/// connection from another Root, so SetChanged is reached only after a successful
		/// assignment.
		/// </summary>
		public ProjectContentConnection ProjectContentConnection
		{
			get
			{
				OnAccess();
                if (m_IDProjectContentConnection != System.Guid.Empty)
				{
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDProjectContentConnection);
                    if (retVal is ProjectContentConnection)
                        return (ProjectContentConnection)retVal;
                    else
                    {
                        ProjectContentConnections projectContentConnections = this.Root().Factory.CreateProjectContentConnections(null, IsReadOnly);
                        projectContentConnections.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectContentConnection.ToString().ToUpper() + "'");
                        return projectContentConnections[m_IDProjectContentConnection];
                    }
				}
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectContentConnection");
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					
					if (value != null)
					{
                        if ((this.Root() == value.Root()))
						{
                            m_IDProjectContentConnection = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
                                                                          this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectContentConnection");
					}

					SetChanged();
				}
			}
		}


		#endregion

		#region propertyXMLConfiguration

		/// <summary>
		/// The getter loads only when this field is not yet loaded and the object reports its lazy
		/// properties unloaded. The setter marks the text as loaded and changed, so it is kept in
		/// memory and written by UpdateMember.
		/// </summary>
		public string XMLConfiguration
		{
			get
			{
				OnAccess();
				if (!m_Lazy_XMLConfiguration)
                    if (!LazyLoaded())
                        LoadLazyProperties(true);
				return m_XMLConfiguration;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_XMLConfiguration = value;
					m_Lazy_XMLConfiguration = true;
					m_Changed_XMLConfiguration = true;
					SetChanged();
				}
			}
		}


		#endregion

		#region propertyIDXMLConfigurationDefinition

		/// <summary>
		/// Raw ID access without OnAccess; the internal setter skips CanChange and SetChanged.
		/// </summary>
		public System.Guid XMLConfigurationDefinitionID
		{
			get
			{
				return m_IDXMLConfigurationDefinition;
			}
            internal set
            {
                m_IDXMLConfigurationDefinition = value;
            }
		}

		/// <summary>
		/// The getter uses the cache-then-query lookup and returns null for an empty ID. The setter
		/// turns null, or a type from another Root, into Guid.Empty.
		/// </summary>
		public XMLType XMLConfigurationDefinition
		{
			get
			{
				OnAccess();
				if (m_IDXMLConfigurationDefinition != System.Guid.Empty)
				{
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDXMLConfigurationDefinition);
                    if (retVal is XMLType)
                        return (XMLType)retVal;
                    else
                    {
                        XMLTypes xMLTypes = this.Root().Factory.CreateXMLTypes(null, IsReadOnly);
                        xMLTypes.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDXMLConfigurationDefinition.ToString().ToUpper() + "'");
                        return xMLTypes[m_IDXMLConfigurationDefinition];
                    }
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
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
                            m_IDXMLConfigurationDefinition = System.Guid.Empty;
                        }
					}
					else
                    {
                        m_IDXMLConfigurationDefinition = System.Guid.Empty;
                    }

					SetChanged();
				}
			}
		}


		#endregion

		#region propertyIDDescProjectSharedString

		/// <summary>
		/// Raw ID access without OnAccess; the internal setter skips CanChange and SetChanged.
		/// </summary>
		public System.Guid DescProjectSharedStringID
		{
			get
			{
				return m_IDDescProjectSharedString;
			}
            internal set
            {
                m_IDDescProjectSharedString = value;
            }
		}

		/// <summary>
		/// Same rules as CaptionProjectSharedString: the getter returns null when the ID is empty,
		/// and the setter stores Guid.Empty for null or for a string from another Root.
		/// </summary>
		public ProjectSharedString DescProjectSharedString
		{
			get
			{
				OnAccess();
				if (m_IDDescProjectSharedString != System.Guid.Empty)
				{
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDDescProjectSharedString);
                    if (retVal is ProjectSharedString)
                        return (ProjectSharedString)retVal;
                    else
                    {
                        ProjectSharedStrings projectSharedStrings = this.Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                        projectSharedStrings.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDescProjectSharedString.ToString().ToUpper() + "'");
                        return projectSharedStrings[m_IDDescProjectSharedString];
                    }
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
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
                            m_IDDescProjectSharedString = System.Guid.Empty;
                        }
					}
					else
                    {
                        m_IDDescProjectSharedString = System.Guid.Empty;
                    }

					SetChanged();
				}
			}
		}


		#endregion

		#region Child Collection Properties

		/// <summary>
		/// Created once, on first access, with a where-clause on IDDashboardWidget equal to the
		/// upper-cased ID, and passing !IsNew to Init. While the ID is empty this returns null and
		/// nothing is cached.
		/// </summary>
		public DashboardWidgetLayouts DashboardWidgetLayouts
		{
			get
			{
				if((m_DashboardWidgetLayouts == null) && (Identification() != System.Guid.Empty))
				{
                    m_DashboardWidgetLayouts = this.Root().Factory.CreateDashboardWidgetLayouts(this, IsReadOnly);
					m_DashboardWidgetLayouts.Init(DataObjectBase.WC_PREFIX + "IDDashboardWidget='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardWidgetLayouts;
			}
		}

		/// <summary>
		/// Same lazy creation as DashboardWidgetLayouts: null while the ID is empty, otherwise
		/// built once and kept until Clear drops it.
		/// </summary>
		public DashboardWidgetNetworkNodes DashboardWidgetNetworkNodes
		{
			get
			{
				if((m_DashboardWidgetNetworkNodes == null) && (Identification() != System.Guid.Empty))
				{
                    m_DashboardWidgetNetworkNodes = this.Root().Factory.CreateDashboardWidgetNetworkNodes(this, IsReadOnly);
					m_DashboardWidgetNetworkNodes.Init(DataObjectBase.WC_PREFIX + "IDDashboardWidget='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardWidgetNetworkNodes;
			}
		}

		#endregion
		#endregion
	}

}
