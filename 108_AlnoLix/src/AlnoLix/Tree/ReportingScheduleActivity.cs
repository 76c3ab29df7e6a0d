using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.RequestHandling;
using AlnoLix.TreeAPI;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
		/// <summary>
		/// ReportingScheduleActivity (Object)
		/// <para>
		/// 
		/// </para>
		/// </summary>
		public class ReportingScheduleActivity : DataObjectBase
		{
            // ITreeNode Data
            internal const string CLASSNAME = "ReportingScheduleActivity" ;
            internal const string OBJECT_TYPE = "ReportingScheduleActivity" ;
            internal const bool   OBJECTGROUP_SSO = false ;

            internal const string MEMBER_ID = "ID" ;
            internal const string MEMBER_IDREPORTINGSCHEDULE = "IDReportingSchedule" ;
            internal const string MEMBER_EXECUTIONTIME = "ExecutionTime" ;
            internal const string MEMBER_DURATION = "Duration" ;
            internal const string MEMBER_IDSCHEDULERESULTTYPE = "IDScheduleResultType" ;
            internal const string MEMBER_MESSAGE = "Message" ;
            internal const string MEMBER_XMLRESULT = "XMLResult" ;
            internal const string MEMBER_IDXMLRESULTDEFINITION = "IDXMLResultDefinition" ;



            #region Property Names
            /// <summary>
			/// Gets the name of the Id property.
			/// </summary>
			/// <value>The name of the Id property.</value>
            public static string Property_ID                    { get { return MEMBER_ID ; } }
			/// <summary>
			/// Gets the name of the IDReportingSchedule property.
			/// </summary>
			/// <value>The name of the IDReportingSchedule property.</value>
            public static string Property_IDReportingSchedule                    { get { return MEMBER_IDREPORTINGSCHEDULE ; } }
			/// <summary>
			/// Gets the name of the ExecutionTime property.
			/// </summary>
			/// <value>The name of the ExecutionTime property.</value>
            public static string Property_ExecutionTime                    { get { return MEMBER_EXECUTIONTIME ; } }
			/// <summary>
			/// Gets the name of the Duration property.
			/// </summary>
			/// <value>The name of the Duration property.</value>
            public static string Property_Duration                    { get { return MEMBER_DURATION ; } }
			/// <summary>
			/// Gets the name of the IDScheduleResultType property.
			/// </summary>
			/// <value>The name of the IDScheduleResultType property.</value>
            public static string Property_IDScheduleResultType                    { get { return MEMBER_IDSCHEDULERESULTTYPE ; } }
			/// <summary>
			/// Gets the name of the Message property.
			/// </summary>
			/// <value>The name of the Message property.</value>
            public static string Property_Message                    { get { return MEMBER_MESSAGE ; } }
			/// <summary>
			/// Gets the name of the XMLResult property.
			/// </summary>
			/// <value>The name of the XMLResult property.</value>
            public static string Property_XMLResult                    { get { return MEMBER_XMLRESULT ; } }
			/// <summary>
			/// Gets the name of the IDXMLResultDefinition property.
			/// </summary>
			/// <value>The name of the IDXMLResultDefinition property.</value>
            public static string Property_IDXMLResultDefinition                    { get { return MEMBER_IDXMLRESULTDEFINITION ; } }
            #endregion Property Names



            #region TreeNode Private
            /// <summary>
            /// Lists the column names this object reads and writes; the order matches the member
            /// constants, and each name must exist in the table's DataRow for RefreshMember and
            /// UpdateMember.
            /// </summary>
            internal override StringCollection DataMembers()
			{
				StringCollection dataMembers = new StringCollection() ;
				dataMembers.Add(MEMBER_ID) ;
				dataMembers.Add(MEMBER_IDREPORTINGSCHEDULE) ;
				dataMembers.Add(MEMBER_EXECUTIONTIME) ;
				dataMembers.Add(MEMBER_DURATION) ;
				dataMembers.Add(MEMBER_IDSCHEDULERESULTTYPE) ;
				dataMembers.Add(MEMBER_MESSAGE) ;
				dataMembers.Add(MEMBER_XMLRESULT) ;
				dataMembers.Add(MEMBER_IDXMLRESULTDEFINITION) ;
				return dataMembers ;
			}
            #endregion TreeBase Private


            #region Member Declaration
            private Guid m_ID = Guid.Empty;
			private Guid m_IDReportingSchedule = Guid.Empty;
			/// <summary>
			/// Starts at the current local time, so a new activity that never sets ExecutionTime is
			/// saved with its creation moment rather than a minimum date.
			/// </summary>
			private DateTime m_ExecutionTime = DateTime.Now;
			private double m_Duration = 0;
			private Guid m_IDScheduleResultType = Guid.Empty;
			private string m_Message = null;
			private string m_XMLResult = null;
			/// <summary>
			/// True once XMLResult holds the stored value or a value set by the caller; false means
			/// the column has not been read yet.
			/// </summary>
			private bool m_Lazy_XMLResult = false ;
            /// <summary>
            /// True only after the setter writes XMLResult; it keeps FreeUnchangedLazyProperties
            /// from dropping an unsaved value.
            /// </summary>
            private bool m_Changed_XMLResult = false ;
            private Guid m_IDXMLResultDefinition = Guid.Empty;





            #endregion Member Declaration
            // ITreeNode
            protected internal ReportingScheduleActivity(DataCollectionBase<ReportingScheduleActivity> Parent, bool ReadOnly) : base(Parent, ReadOnly)
			{
			}


            #region TreeNode Internal

            public override Guid Identification() { return m_ID ; }

            internal override void Identification(Guid ID) { m_ID = ID ; }

            internal override string IdentificationColumn() { return MEMBER_ID ; }

            internal override bool IsSsoMember() { return OBJECTGROUP_SSO ; }

            internal override bool MultipleParentType() { return true; }
            #endregion TreeNode Internal


            #region TreeBase Public
            public override string IdentificationName() { return "" ; }
            public override string ObjectType() { return "ReportingScheduleActivity" ; }
            public static string ObjectName() { return "ReportingScheduleActivity" ; }
            #endregion TreeBase Public


            #region TreeBase Protected
            /// <summary>
            /// Has no child collections to reload; an empty ID exits early the same way as a stored
            /// one.
            /// </summary>
            protected override void RefreshCollections()
			{
			if (ID == Guid.Empty)
				return ;

				return ;
			}
            protected override bool MakeNameUnique() {return false ;}
            /// <summary>
            /// Resets the data members but keeps m_ID and m_ExecutionTime, so identity survives a
            /// clear.
            /// </summary>
            protected internal override void Clear()
			{
			base.Clear() ;
			m_IDReportingSchedule = Guid.Empty ;
			m_IDScheduleResultType = Guid.Empty ;
			m_Message = null ;
			m_XMLResult = null ;
			m_IDXMLResultDefinition = Guid.Empty ;
			}
            internal override bool SupportLazyLoading() { return true ; }
            /// <summary>
            /// XMLResult is not read here because it is loaded lazily in LoadLazy; Message and
            /// IDXMLResultDefinition accept DBNull, while the other columns are expected to hold
            /// values.
            /// </summary>
            internal override void RefreshMember(DataRow dr)
            {
			// DBNull in the ID or reference columns becomes an empty ToString and goes through
			// DWConvertion.ToGuid rather than a direct cast.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReportingSchedule = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGSCHEDULE].ToString());
			m_ExecutionTime = (DateTime)dr[MEMBER_EXECUTIONTIME];
			m_Duration = Convert.ToDouble(dr[MEMBER_DURATION]);
			m_IDScheduleResultType = DWConvertion.ToGuid(dr[MEMBER_IDSCHEDULERESULTTYPE].ToString());
			if (!(dr[MEMBER_MESSAGE] is DBNull))
			{
				m_Message = (string)dr[MEMBER_MESSAGE];
			}
			else
			{
				m_Message = null;
			}

			if (!(dr[MEMBER_IDXMLRESULTDEFINITION] is DBNull))
			{
            m_IDXMLResultDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLRESULTDEFINITION].ToString());
			}
			else
			{
            m_IDXMLResultDefinition = Guid.Empty;
			}

            }
            protected override void UpdateMember(DataTable dt,ref object[] arr)
			{
			// Loads XMLResult first so an unloaded lazy column is written back as its stored value
			// instead of null.
			if (!LazyLoaded())
				LoadLazyProperties(true) ;

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID ;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGSCHEDULE)] = m_IDReportingSchedule ;
			arr[dt.Columns.IndexOf(MEMBER_EXECUTIONTIME)] = m_ExecutionTime;
			arr[dt.Columns.IndexOf(MEMBER_DURATION)] = m_Duration;
			arr[dt.Columns.IndexOf(MEMBER_IDSCHEDULERESULTTYPE)] = m_IDScheduleResultType ;
			arr[dt.Columns.IndexOf(MEMBER_MESSAGE)] = m_Message ;
			arr[dt.Columns.IndexOf(MEMBER_XMLRESULT)] = m_XMLResult ;
			// Guid.Empty stands for "no definition" and is written as DBNull, which mirrors the
			// DBNull check in RefreshMember.
			if (m_IDXMLResultDefinition != Guid.Empty)
			{
			arr[dt.Columns.IndexOf(MEMBER_IDXMLRESULTDEFINITION)] = m_IDXMLResultDefinition ;

			}
			else
			{
			arr[dt.Columns.IndexOf(MEMBER_IDXMLRESULTDEFINITION)] = DBNull.Value ;

			}
			}
			/// <summary>
			/// After a save the lazy value counts as unchanged, so it may be freed again.
			/// </summary>
			protected override void UpdateMemberFinished()
			{
            m_Changed_XMLResult = false ;

			}
            protected override void LoadLazy(DataRow dr, bool refresh)
			{
			if (!IsValid)
				return;
			// Reads the column when it has not been loaded yet, or when refresh asks to overwrite
			// a value already held.
			if (!m_Lazy_XMLResult || (m_Lazy_XMLResult && refresh != false))
			{
			if (!(dr[MEMBER_XMLRESULT] is DBNull))
			{
				m_XMLResult = (string)dr[MEMBER_XMLRESULT];
			}
			else
			{
				m_XMLResult = null;
			}
			m_Lazy_XMLResult = true ;
            m_Changed_XMLResult = false ;
			}

			}
            /// <summary>
            /// Drops only an XMLResult that was loaded and not edited, so the next read loads it
            /// again; edited values stay until they are saved.
            /// </summary>
            protected override void FreeUnchangedLazyProperties(bool recursive)
			{
			if (m_Lazy_XMLResult && !m_Changed_XMLResult)
			{
			m_Lazy_XMLResult = false ;
			m_XMLResult = null ;
			}

			}
            /// <summary>
            /// Saves only a valid object that is new or checked out; in every other case it reports
            /// success without writing anything.
            /// </summary>
            internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
			{
			if (IsValid)
			{
			if (IsCheckedout || IsNew )
			{
				if (!Update(throwException))
					return false ;
			}
			}
			return true;
			}
            #endregion TreeBase Protected


            #region Properties
            /// <summary>
			/// The Id of this object
			/// <para>
			/// A unique Identifier
			/// </para>
			/// </summary>
			public Guid ID
			{
				get
				{
					return m_ID;
				}
			}
			/// <summary>
			/// Equivalent to the ID property, but encapsulating the internal ID represented as a Guid into an ObjectId-instance.
			/// </summary>
			public ObjectId Oid
			{
				get
				{
					// Created on first use from m_ID; if m_ID changes later, Oid keeps the old
					// value.
					if (_id == null)
						_id = new ObjectId(this.m_ID);
					return _id;
				}
			}

			private ObjectId _id;

			/// <summary>
			/// Get an ReportingScheduleActivityHistories Object thar represents the history of this ReportingScheduleActivity
			/// </summary>
			public ReportingScheduleActivityHistories History
			{
				get
				{
					// Builds a new history object on each get, so callers should keep the result
					// instead of reading the property again.
					ReportingScheduleActivityHistories history = this.Root().Factory.CreateReportingScheduleActivityHistories(this.Root(), this);
					return(history);
				}
			}
			/// <summary>
			/// Gets /Sets the IDReportingSchedule property. 
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public Guid IDReportingSchedule
			{
				get
				{
					OnAccess();
					return m_IDReportingSchedule;
				}
				set
				{
					// The setter refreshes members only when the root allows it; otherwise it
					// writes to whatever state is currently loaded.
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_IDReportingSchedule=value;
						SetChanged();
					}				}
			}
			/// <summary>
			/// Handelse the aggregation of the ReportingSchedule from the ReportingScheduleActivity class.
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public ReportingSchedule ReportingSchedule
			{
				get
				{
					OnAccess();
					// Checks the root cache first; on a miss it loads a one-row collection
					// filtered by the upper-case ID and indexes it by the same Guid.
					if (m_IDReportingSchedule != Guid.Empty)
					{
						ITreeBase returnNode = Root().Cache.GetObject(m_IDReportingSchedule);
						if (returnNode is ReportingSchedule)
						{
							return (ReportingSchedule)returnNode;
						}
						ReportingSchedules anchestor = Root().Factory.CreateReportingSchedules(null, IsReadOnly);
						anchestor.Init(WC_PREFIX + "ID='" +m_IDReportingSchedule.ToString().ToUpper() + "'");
						return (anchestor[m_IDReportingSchedule]);
					}
					else
						return null;
				}
			}




			/// <summary>
			/// Gets /Sets the ExecutionTime property. 
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public DateTime ExecutionTime
			{
				get
				{
					OnAccess();
					return m_ExecutionTime;
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_ExecutionTime=value;
						SetChanged();
					}				}
			}
			/// <summary>
			/// Gets /Sets the Duration property. 
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public double Duration
			{
				get
				{
					OnAccess();
					return m_Duration;
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_Duration=value;
						SetChanged();
					}				}
			}
			/// <summary>
			/// Gets/Gets the enum ScheduleResultTypeEnum for property IDScheduleResultType
			/// </summary>
			public EReportingScheduleResultType ScheduleResultTypeEnum
			{
				// Compares the upper-case Guid string with each enum field's
				// EnumMetaIdentificationAttribute ID, so those IDs must be stored in upper case to
				// match. If nothing matches, including Guid.Empty, it returns Unknown.
				get
				{
					OnAccess();
					Type enumType = typeof(EReportingScheduleResultType);
					// Get/Iterate the conversion items
					foreach (FieldInfo field in enumType.GetFields(BindingFlags.Static|BindingFlags.Public))
					{ 
						// Get the custom attributes for the item
						object[] attribs = field.GetCustomAttributes(false);
						for (int i = 0; i < attribs.Length; i++)
						{
							// look for EnumMeta attributes
							if ( attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
							{
								// look for a field with the enumMeta content, EnumMeta class
								if (m_IDScheduleResultType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attribs[i]).ID )
									return (EReportingScheduleResultType)field.GetValue(field);
							}
						}
					}
					return EReportingScheduleResultType.Unknown;
				}
				// This setter skips CanChange, and an enum value without the attribute leaves the
				// ID as it is and does not mark the object changed.
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					Type enumType = ((Enum)value).GetType(); 
					FieldInfo field = enumType.GetField(value.ToString(), BindingFlags.Static|BindingFlags.Public); 
					if (field != null)
					{
						object[] attribs = field.GetCustomAttributes(false);
						for (int i = 0; i < attribs.Length; i++)
						{
							if ( attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
							{
								m_IDScheduleResultType = new Guid(((EnumMetaIdentificationAttribute)attribs[i]).ID);
								SetChanged() ;
							}
						} 
					}
				}
			}
			/// <summary>
			/// Gets the Id for the ScheduleResultType property
			/// </summary>
			public Guid ScheduleResultTypeID
			{
				get
				{
					return m_IDScheduleResultType ;
				}
				internal set
				{
					m_IDScheduleResultType = value ;
				}
			}
			/// <summary>
			/// Handelse the aggregation of the ScheduleResultType from the ReportingScheduleActivity class.
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public ReportingScheduleResultType ScheduleResultType
			{
				get
				{
					OnAccess();
					// Unlike ReportingSchedule, an empty ID throws here instead of returning null,
					// because a result type is required.
					if (m_IDScheduleResultType != Guid.Empty)
					{
						ITreeBase returnNode = Root().Cache.GetObject(m_IDScheduleResultType);
						if (returnNode is ReportingScheduleResultType)
						{
							return (ReportingScheduleResultType)returnNode;
						}
						ReportingScheduleResultTypes anchestor = Root().Factory.CreateReportingScheduleResultTypes(null, IsReadOnly);
						anchestor.Init(WC_PREFIX + "ID='" +m_IDScheduleResultType.ToString().ToUpper() + "'");
						return (anchestor[m_IDScheduleResultType]);
					}
					else
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ScheduleResultType");
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
					if (value != null)
					{
						// The referenced object must belong to the same root; a foreign root
						// throws, and null throws as well, so the reference can never be cleared.
						if (Root() == value.Root())
						{
							m_IDScheduleResultType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ScheduleResultType");
					}
						SetChanged();
					}
				}
			}




			/// <summary>
			/// Gets /Sets the Message property. 
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public string Message
			{
				get
				{
					OnAccess();
					return m_Message;
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_Message=value;
						SetChanged();
					}				}
			}
			/// <summary>
			/// Gets /Sets the XMLResult property. 
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public string XMLResult
			{
				get
				{
					OnAccess();
					// Triggers the lazy load only when this field and the object as a whole are
					// both unloaded.
					if (!m_Lazy_XMLResult && !LazyLoaded())
						LoadLazyProperties(true) ;
					return m_XMLResult;
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_XMLResult=value;
						// Marks the value as loaded and changed, so a later lazy load without
						// refresh will not overwrite it.
						m_Lazy_XMLResult = true ;
						m_Changed_XMLResult = true ;
						SetChanged();
					}				}
			}




			/// <summary>
			/// Gets the Id for the XMLResultDefinition property
			/// </summary>
			public Guid XMLResultDefinitionID
			{
				get
				{
					return m_IDXMLResultDefinition ;
				}
				internal set
				{
					m_IDXMLResultDefinition = value ;
				}
			}
			/// <summary>
			/// Handelse the aggregation of the XMLResultDefinition from the ReportingScheduleActivity class.
			/// <para>
			/// This will reference to an existing XMLResultDefinition. The assignment of this property sets the respective ID properties
			/// Setting to null will clear the reference.
			/// </para>
			/// <para>
			/// The getter returns null if no XMLResultDefinition is referenced.
			/// </para>
			/// </summary>
			public XMLType XMLResultDefinition
			{
				get
				{
					OnAccess();
					if (m_IDXMLResultDefinition != Guid.Empty)
					{
						ITreeBase returnNode = Root().Cache.GetObject(m_IDXMLResultDefinition);
						if (returnNode is XMLType)
						{
							return (XMLType)returnNode;
						}
						XMLTypes anchestor = Root().Factory.CreateXMLTypes(null, IsReadOnly);
						anchestor.Init(WC_PREFIX + "ID='" +m_IDXMLResultDefinition.ToString().ToUpper() + "'");
						return (anchestor[m_IDXMLResultDefinition]);
					}
					else
						return null;
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
					if (value != null)
					{
					// A value from another root is not rejected; it clears the reference the same
					// way null does.
					if (Root() == value.Root())
					{
						m_IDXMLResultDefinition = value.Identification();
					}
					else
					{
					// There is no right hand property in a many to one relation. The assignment stops here. The control will be implemented when the value has been assigned to a target.
						m_IDXMLResultDefinition = Guid.Empty;
					}
				}
				else
				{
				// There is no right hand property in a many to one relation. The assignment stops here. The control will be implemented when the value has been assigned to a target.
						m_IDXMLResultDefinition = Guid.Empty;
				}
						SetChanged();
					}
				}
			}
			#endregion Properties


		}

}
