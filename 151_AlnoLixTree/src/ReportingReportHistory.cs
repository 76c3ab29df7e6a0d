	using System;
	using System.Data;
	using AlnoLix.Tools;

	#region Ancestor Info
	// ---------<ancestor>---------
	// ---AlnoLix.Tree.ReportingObject---
	// ---------</ancestor>---------
	#endregion

	namespace AlnoLix.Tree
	{
		/// <summary>
		/// Handle the data of ReportingReport in history <br/>
		/// which represents the following table schema : <br/>
		/// <b>VIEW</b> <i>vReportingReportEx</i> based on <b>TABLE</b> <i>ReportingReport</i> <br/>
		/// 1) Attribute (column) <i>ID</i> of type <i>UniqueIdentifier</i><br/>
		/// 2) Attribute (column) <i>Name</i> of type <i>String</i><br/>
		/// 3) Attribute (column) <i>Description</i> of type <i>String</i><br/>
		/// 4) Attribute (column) <i>IDReportingParentFolder</i> of type <i>UniqueIdentifier</i><br/>
		/// 5) Attribute (column) <i>IDProjectNameSharedString</i> of type <i>UniqueIdentifier</i><br/>
		/// 6) Attribute (column) <i>IDReportingReportType</i> of type <i>UniqueIdentifier</i><br/>
		/// 7) Attribute (column) <i>IDProjectLanguageDefault</i> of type <i>UniqueIdentifier</i><br/>
		/// 8) Attribute (column) <i>IDProjectSharedMedia</i> of type <i>UniqueIdentifier</i><br/>
		/// 9) Attribute (column) <i>IDReportingPOVAreaBackground</i> of type <i>UniqueIdentifier</i><br/>
		/// 10) Attribute (column) <i>ReportStream</i> of type <i>Image</i><br/>
		/// 11) Attribute (column) <i>ChildOrder</i> of type <i>Double</i><br/>
		/// 12) Attribute (column) <i>KeyStream</i> of type <i>Image</i><br/>
		/// 13) Attribute (column) <i>FileStream</i> of type <i>Image</i><br/>
		/// 14) Attribute (column) <i>XMLReport</i> of type <i>String</i><br/>
		/// 15) Attribute (column) <i>IDXMLReportDefinition</i> of type <i>UniqueIdentifier</i><br/>
		/// 16) Attribute (column) <i>XMLObjectRef</i> of type <i>String</i><br/>
		/// 17) Attribute (column) <i>IDXMLObjectDefinition</i> of type <i>UniqueIdentifier</i><br/>
		/// 18) Attribute (column) <i>IDLinkedReport</i> of type <i>UniqueIdentifier</i><br/>
		/// 19) Attribute (column) <i>OldName</i> of type <i>String</i><br/>
		/// 20) Attribute (column) <i>IDReportTemplate</i> of type <i>UniqueIdentifier</i><br/>
		/// 21) Attribute (column) <i>XMLContext</i> of type <i>String</i><br/>
		/// 22) Attribute (column) <i>IDXMLContextDefinition</i> of type <i>UniqueIdentifier</i><br/>
		/// 23) Attribute (column) <i>XMLTemplate</i> of type <i>String</i><br/>
		/// 24) Attribute (column) <i>IDXMLTemplateDefinition</i> of type <i>UniqueIdentifier</i><br/>
		/// 25) Attribute (column) <i>XMLTemplateContext</i> of type <i>String</i><br/>
		/// 26) Attribute (column) <i>IDXMLTemplateContextDef</i> of type <i>UniqueIdentifier</i><br/>
		/// 27) Attribute (column) <i>IDProjectContent</i> of type <i>UniqueIdentifier</i><br/>
		/// 28) Attribute (column) <i>ProjectContentState</i> of type <i>Int</i><br/>
		/// 29) Attribute (column) <i>IDProjectDescSharedString</i> of type <i>UniqueIdentifier</i><br/>
		/// 30) Object of collection <i>XMLReportingPath_Collection</i> of type <i>XMLReportingPath</i><br/>
		/// 31) Object of collection <i>ReportingReportParameter_Collection</i> of type <i>ReportingReportParameter</i><br/>
		/// 32) Object of collection <i>ReportingLink_Collection</i> of type <i>ReportingLink</i><br/>
		/// </summary>
		public class ReportingReportHistory : HistoryBase
		{
			#region Members

			private Guid m_ID;

			private string m_Name;

			private string m_Description;

			private Guid m_IDReportingParentFolder;

			private Guid m_IDProjectNameSharedString;

			private Guid m_IDReportingReportType;

			private Guid m_IDProjectLanguageDefault;

			private Guid m_IDProjectSharedMedia;

			private Guid m_IDReportingPOVAreaBackground;

			private byte[] m_ReportStream;

			private double m_ChildOrder;

			private byte[] m_KeyStream;

			private byte[] m_FileStream;

			private string m_XMLReport;

			private Guid m_IDXMLReportDefinition;

			private string m_XMLObjectRef;

			private Guid m_IDXMLObjectDefinition;

			private Guid m_IDLinkedReport;

			private string m_OldName;

			private Guid m_IDReportTemplate;

			private string m_XMLContext;

			private Guid m_IDXMLContextDefinition;

			private string m_XMLTemplate;

			private Guid m_IDXMLTemplateDefinition;

			private string m_XMLTemplateContext;

			private Guid m_IDXMLTemplateContextDef;

			private Guid m_IDProjectContent;

			private int m_ProjectContentState;

			private Guid m_IDProjectDescSharedString;


			#endregion

			#region Constructor	

			/// <summary>
			/// build a ReportingReportHistory
			/// </summary>
			/// <param name="Parent">the Parent of this ReportingReportHistory</param>
			internal ReportingReportHistory(DataObjectBase Parent)
				: base(Parent)
			{
			}
			#endregion

			#region Properties

			/// <summary>
			/// Handle the data of the member Properties (column Properties ) in history<br/>
			/// An historical properties is an historical value of properties depending of an object in history<br/>
			/// </summary>		
			public PropertiesHistory Properties
			{
				get
				{
					// A new PropertiesHistory is built on every read, so each access queries again
					// and two reads never return the same instance.
					PropertiesHistory hp = new PropertiesHistory(this.Root());
					// The properties are taken for the parent object at this snapshot's
					// StampVersion, so they match the moment this report was recorded, not the
					// current state.
					hp.Init(this.Parent(), this.StampVersion);
					return hp;
				}
			}
			#endregion
			#region Methods

			/// <summary>
			/// Fills every field from one stored row. Columns read without a DBNull check (ID,
			/// IDReportingParentFolder, IDReportingReportType, IDProjectLanguageDefault,
			/// ChildOrder, ProjectContentState) must hold a value. Nullable identifiers become
			/// Guid.Empty, and nullable strings and byte arrays become null.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
				//attribute ID
				m_ID = dr["ID"].ToGuid();

				//attribute Name
				if (!(dr["Name"] is System.DBNull))
				{
					m_Name = (string)dr["Name"];
				}
				else
				{
					m_Name = null;
				}

				//attribute Description
				if (!(dr["Description"] is System.DBNull))
				{
					m_Description = (string)dr["Description"];
				}
				else
				{
					m_Description = null;
				}

				//attribute IDReportingParentFolder
				m_IDReportingParentFolder = dr["IDReportingParentFolder"].ToGuid();

				//attribute IDProjectNameSharedString
				if (!(dr["IDProjectNameSharedString"] is System.DBNull))
				{
					// Only a non-null value is converted; a NULL reference becomes Guid.Empty
					// below, so Guid.Empty means "no shared name string".
					m_IDProjectNameSharedString = dr["IDProjectNameSharedString"].ToGuid();
				}
				else
				{
					// Callers test for Guid.Empty, not null, to detect that the reference is
					// absent.
					m_IDProjectNameSharedString = Guid.Empty;
				}

				//attribute IDReportingReportType
				m_IDReportingReportType = dr["IDReportingReportType"].ToGuid();

				//attribute IDProjectLanguageDefault
				m_IDProjectLanguageDefault = dr["IDProjectLanguageDefault"].ToGuid();

				//attribute IDProjectSharedMedia
				if (!(dr["IDProjectSharedMedia"] is System.DBNull))
				{
					m_IDProjectSharedMedia = dr["IDProjectSharedMedia"].ToGuid();
				}
				else
				{
					m_IDProjectSharedMedia = Guid.Empty;
				}

				//attribute IDReportingPOVAreaBackground
				if (!(dr["IDReportingPOVAreaBackground"] is System.DBNull))
				{
					m_IDReportingPOVAreaBackground = dr["IDReportingPOVAreaBackground"].ToGuid();
				}
				else
				{
					m_IDReportingPOVAreaBackground = Guid.Empty;
				}

				//attribute ReportStream
				if (!(dr["ReportStream"] is System.DBNull))
				{
					// The byte array is taken as the row holds it, so callers get the same array
					// the DataRow holds and should not write into it.
					m_ReportStream = (byte[])dr["ReportStream"];
				}
				else
				{
					// A NULL stream gives a null array rather than an empty one, so check for null
					// before reading Length.
					m_ReportStream = null;
				}

				//attribute ChildOrder
				m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);

				//attribute KeyStream
				if (!(dr["KeyStream"] is System.DBNull))
				{
					m_KeyStream = (byte[])dr["KeyStream"];
				}
				else
				{
					m_KeyStream = null;
				}

				//attribute FileStream
				if (!(dr["FileStream"] is System.DBNull))
				{
					m_FileStream = (byte[])dr["FileStream"];
				}
				else
				{
					m_FileStream = null;
				}

				//attribute XMLReport
				if (!(dr["XMLReport"] is System.DBNull))
				{
					m_XMLReport = (string)dr["XMLReport"];
				}
				else
				{
					m_XMLReport = null;
				}

				//attribute IDXMLReportDefinition
				if (!(dr["IDXMLReportDefinition"] is System.DBNull))
				{
					m_IDXMLReportDefinition = dr["IDXMLReportDefinition"].ToGuid();
				}
				else
				{
					m_IDXMLReportDefinition = Guid.Empty;
				}

				//attribute XMLObjectRef
				if (!(dr["XMLObjectRef"] is System.DBNull))
				{
					m_XMLObjectRef = (string)dr["XMLObjectRef"];
				}
				else
				{
					m_XMLObjectRef = null;
				}

				//attribute IDXMLObjectDefinition
				if (!(dr["IDXMLObjectDefinition"] is System.DBNull))
				{
					m_IDXMLObjectDefinition = dr["IDXMLObjectDefinition"].ToGuid();
				}
				else
				{
					m_IDXMLObjectDefinition = Guid.Empty;
				}

				//attribute IDLinkedReport
				if (!(dr["IDLinkedReport"] is System.DBNull))
				{
					m_IDLinkedReport = dr["IDLinkedReport"].ToGuid();
				}
				else
				{
					// Guid.Empty here means this report is not linked to another report.
					m_IDLinkedReport = Guid.Empty;
				}

				//attribute OldName
				if (!(dr["OldName"] is System.DBNull))
				{
					m_OldName = (string)dr["OldName"];
				}
				else
				{
					m_OldName = null;
				}

				//attribute IDReportTemplate
				if (!(dr["IDReportTemplate"] is System.DBNull))
				{
					m_IDReportTemplate = dr["IDReportTemplate"].ToGuid();
				}
				else
				{
					m_IDReportTemplate = Guid.Empty;
				}

				//attribute XMLContext
				if (!(dr["XMLContext"] is System.DBNull))
				{
					m_XMLContext = (string)dr["XMLContext"];
				}
				else
				{
					m_XMLContext = null;
				}

				//attribute IDXMLContextDefinition
				if (!(dr["IDXMLContextDefinition"] is System.DBNull))
				{
					m_IDXMLContextDefinition = dr["IDXMLContextDefinition"].ToGuid();
				}
				else
				{
					m_IDXMLContextDefinition = Guid.Empty;
				}

				//attribute XMLTemplate
				if (!(dr["XMLTemplate"] is System.DBNull))
				{
					m_XMLTemplate = (string)dr["XMLTemplate"];
				}
				else
				{
					m_XMLTemplate = null;
				}

				//attribute IDXMLTemplateDefinition
				if (!(dr["IDXMLTemplateDefinition"] is System.DBNull))
				{
					m_IDXMLTemplateDefinition = dr["IDXMLTemplateDefinition"].ToGuid();
				}
				else
				{
					m_IDXMLTemplateDefinition = Guid.Empty;
				}

				//attribute XMLTemplateContext
				if (!(dr["XMLTemplateContext"] is System.DBNull))
				{
					m_XMLTemplateContext = (string)dr["XMLTemplateContext"];
				}
				else
				{
					m_XMLTemplateContext = null;
				}

				//attribute IDXMLTemplateContextDef
				if (!(dr["IDXMLTemplateContextDef"] is System.DBNull))
				{
					m_IDXMLTemplateContextDef = dr["IDXMLTemplateContextDef"].ToGuid();
				}
				else
				{
					m_IDXMLTemplateContextDef = Guid.Empty;
				}

				//attribute IDProjectContent
				if (!(dr["IDProjectContent"] is System.DBNull))
				{
					m_IDProjectContent = dr["IDProjectContent"].ToGuid();
				}
				else
				{
					m_IDProjectContent = Guid.Empty;
				}

				//attribute ProjectContentState
				m_ProjectContentState = Convert.ToInt32(dr["ProjectContentState"]);

				//attribute IDProjectDescSharedString
				if (!(dr["IDProjectDescSharedString"] is System.DBNull))
				{
					m_IDProjectDescSharedString = dr["IDProjectDescSharedString"].ToGuid();
				}
				else
				{
					m_IDProjectDescSharedString = Guid.Empty;
				}
			}
			#endregion

			#region Properties
			// READ ONLY MEMBERS DEFINITION
			/// <summary>
			/// Handle the data of the member ID (column : ID ) in history.<br/>
			/// </summary>
			public Guid ID
			{
				get
				{
					// The first access of any property loads the whole row, and later accesses
					// read the cached fields until Loaded is reset.
					if (!Loaded)
					{
						GetMembers();
					}
					return m_ID;
				}
			}
			/// <summary>
			/// Handle the data of the member Name (column : Name ) in history.<br/>
			/// </summary>
			public string Name
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_Name;
				}
			}
			/// <summary>
			/// Handle the data of the member Description (column : Description ) in history.<br/>
			/// </summary>
			/// <value> Handle the long label of the report</value>
			public string Description
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_Description;
				}
			}
			/// <summary>
			/// Handle the data of the member IDReportingParentFolder (column : IDReportingParentFolder ) in history.<br/>
			/// </summary>
			public Guid IDReportingParentFolder
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDReportingParentFolder;
				}
			}
			/// <summary>
			/// Handle the data of the member IDProjectNameSharedString (column : IDProjectNameSharedString ) in history.<br/>
			/// </summary>
			public Guid IDProjectNameSharedString
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDProjectNameSharedString;
				}
			}
			/// <summary>
			/// Handle the data of the member IDReportingReportType (column : IDReportingReportType ) in history.<br/>
			/// </summary>
			public Guid IDReportingReportType
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDReportingReportType;
				}
			}
			/// <summary>
			/// Handle the data of the member IDProjectLanguageDefault (column : IDProjectLanguageDefault ) in history.<br/>
			/// </summary>
			public Guid IDProjectLanguageDefault
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDProjectLanguageDefault;
				}
			}
			/// <summary>
			/// Handle the data of the member IDProjectSharedMedia (column : IDProjectSharedMedia ) in history.<br/>
			/// </summary>
			public Guid IDProjectSharedMedia
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDProjectSharedMedia;
				}
			}
			/// <summary>
			/// Handle the data of the member IDReportingPOVAreaBackground (column : IDReportingPOVAreaBackground ) in history.<br/>
			/// </summary>
			public Guid IDReportingPOVAreaBackground
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDReportingPOVAreaBackground;
				}
			}
			/// <summary>
			/// Handle the data of the member ReportStream (column : ReportStream ) in history.<br/>
			/// </summary>
			public byte[] ReportStream
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					// The returned array is the stored one, not a copy, so changing it alters what
					// this snapshot returns later.
					return m_ReportStream;
				}
			}
			/// <summary>
			/// Handle the data of the member ChildOrder (column : ChildOrder ) in history.<br/>
			/// </summary>
			public double ChildOrder
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_ChildOrder;
				}
			}
			/// <summary>
			/// Handle the data of the member KeyStream (column : KeyStream ) in history.<br/>
			/// </summary>
			public byte[] KeyStream
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_KeyStream;
				}
			}
			/// <summary>
			/// Handle the data of the member FileStream (column : FileStream ) in history.<br/>
			/// </summary>
			public byte[] FileStream
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_FileStream;
				}
			}
			/// <summary>
			/// Handle the data of the member XMLReport (column : XMLReport ) in history.<br/>
			/// </summary>
			public string XMLReport
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_XMLReport;
				}
			}
			/// <summary>
			/// Handle the data of the member IDXMLReportDefinition (column : IDXMLReportDefinition ) in history.<br/>
			/// </summary>
			public Guid IDXMLReportDefinition
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDXMLReportDefinition;
				}
			}
			/// <summary>
			/// Handle the data of the member XMLObjectRef (column : XMLObjectRef ) in history.<br/>
			/// </summary>
			public string XMLObjectRef
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_XMLObjectRef;
				}
			}
			/// <summary>
			/// Handle the data of the member IDXMLObjectDefinition (column : IDXMLObjectDefinition ) in history.<br/>
			/// </summary>
			public Guid IDXMLObjectDefinition
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDXMLObjectDefinition;
				}
			}
			/// <summary>
			/// Handle the data of the member IDLinkedReport (column : IDLinkedReport ) in history.<br/>
			/// </summary>
			public Guid IDLinkedReport
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDLinkedReport;
				}
			}
			/// <summary>
			/// Handle the data of the member OldName (column : OldName ) in history.<br/>
			/// </summary>
			/// <value> Handle the oldName of the report</value>
			public string OldName
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_OldName;
				}
			}
			/// <summary>
			/// Handle the data of the member IDReportTemplate (column : IDReportTemplate ) in history.<br/>
			/// </summary>
			/// <value> Handles the model report from which this one was created</value>
			public Guid IDReportTemplate
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDReportTemplate;
				}
			}
			/// <summary>
			/// Handle the data of the member XMLContext (column : XMLContext ) in history.<br/>
			/// </summary>
			public string XMLContext
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_XMLContext;
				}
			}
			/// <summary>
			/// Handle the data of the member IDXMLContextDefinition (column : IDXMLContextDefinition ) in history.<br/>
			/// </summary>
			public Guid IDXMLContextDefinition
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDXMLContextDefinition;
				}
			}
			/// <summary>
			/// Handle the data of the member XMLTemplate (column : XMLTemplate ) in history.<br/>
			/// </summary>
			public string XMLTemplate
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_XMLTemplate;
				}
			}
			/// <summary>
			/// Handle the data of the member IDXMLTemplateDefinition (column : IDXMLTemplateDefinition ) in history.<br/>
			/// </summary>
			public Guid IDXMLTemplateDefinition
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDXMLTemplateDefinition;
				}
			}
			/// <summary>
			/// Handle the data of the member XMLTemplateContext (column : XMLTemplateContext ) in history.<br/>
			/// </summary>
			public string XMLTemplateContext
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_XMLTemplateContext;
				}
			}
			/// <summary>
			/// Handle the data of the member IDXMLTemplateContextDef (column : IDXMLTemplateContextDef ) in history.<br/>
			/// </summary>
			public Guid IDXMLTemplateContextDef
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDXMLTemplateContextDef;
				}
			}
			/// <summary>
			/// Handle the data of the member IDProjectContent (column : IDProjectContent ) in history.<br/>
			/// </summary>
			public Guid IDProjectContent
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDProjectContent;
				}
			}
			/// <summary>
			/// Handle the data of the member ProjectContentState (column : ProjectContentState ) in history.<br/>
			/// </summary>
			/// <value> Handle the value indicating if the resource linked to this content is accessible 0 for offline 1 for online</value>
			public int ProjectContentState
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					// The value comes from the row unchecked, so values other than 0 and 1 are
					// passed through unchanged.
					return m_ProjectContentState;
				}
			}
			/// <summary>
			/// Handle the data of the member IDProjectDescSharedString (column : IDProjectDescSharedString ) in history.<br/>
			/// </summary>
			public Guid IDProjectDescSharedString
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDProjectDescSharedString;
				}
			}
			#endregion

			#region Operators
			#endregion
		}
	}
