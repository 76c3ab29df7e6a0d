/*
 * Represents one stored role setting row: four Guid references (its own ID, a folder report, a
 * reporting role and a setting) plus a nullable string value. RefreshMember copies a DataRow into
 * the private fields, and UpdateMember writes them back into a row array by column name, using the
 * MEMBER_ constants that DataMembers also lists. Public setters write only when CanChange allows
 * and then call SetChanged. The object-valued properties resolve an ID first from the root cache
 * and then by loading a filtered collection. Lazy loading and child collections are not used, so
 * the matching overrides do nothing.
 */
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Data;
namespace AlnoLix.Tree {
	/// <summary>
	/// Class <c>ReportingReportRoleSetting</c>
	/// </summary>	
	public class ReportingReportRoleSetting : DataObjectBase
	{	
		internal const string CLASSNAME = "ReportingReportRoleSetting";	
		/// <summary>
		/// Type name reported by ObjectType and ObjectName; it is distinct from CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;
												
		/// <summary>
		/// Column names shared by DataMembers, RefreshMember and UpdateMember, and exposed through
		/// the Property_ accessors.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		
		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDReportingRole;
		private System.Guid m_IDSetting;
		private string m_Value;

        #region Names for Properties
        
		public static string Property_ID
		{
		  get
		  {
			return MEMBER_ID;
		  }
		}

		public static string Property_IDFolderReport
		{
		  get
		  {
			return MEMBER_IDFOLDERREPORT;
		  }
		}

		public static string Property_IDReportingRole
		{
		  get
		  {
			return MEMBER_IDREPORTINGROLE;
		  }
		}

		public static string Property_IDSetting
		{
		  get
		  {
			return MEMBER_IDSETTING;
		  }
		}

		public static string Property_Value
		{
		  get
		  {
			return MEMBER_VALUE;
		  }
		}

        #endregion
		#region Constructors and Initializers		
		/// <summary>
		/// Returns a new collection of the five column names on each call, so callers may change it
		/// without affecting this object.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
            System.Collections.Specialized.StringCollection bhp=new System.Collections.Specialized.StringCollection();
            bhp.Add(MEMBER_ID);
            bhp.Add(MEMBER_IDFOLDERREPORT);
            bhp.Add(MEMBER_IDREPORTINGROLE);
            bhp.Add(MEMBER_IDSETTING);
            bhp.Add(MEMBER_VALUE);

            return bhp;
		}

		protected internal ReportingReportRoleSetting(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
		{
		}

		#endregion 	

		#region Public Interface		                          			

		/// <summary>
		/// Predefined prototype for Identifier methods.
		/// </summary>
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Replaces the identity directly, with no CanChange check and no SetChanged.
		/// </summary>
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

		/// <summary>
		/// Returns an empty string, as the object has no name member; MakeNameUnique likewise
		/// reports false.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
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
        }		

		        		
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every field except m_ID after the base reset, so the object keeps its identity
		/// while its data is emptied.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDFolderReport = System.Guid.Empty;
			m_IDReportingRole = System.Guid.Empty;
			m_IDSetting = System.Guid.Empty;
			m_Value = null;
		}

		#endregion 
		
		#region Internal and Protected stuff
		
		



		/// <summary>
		/// Lazy loading is off; LoadLazy and FreeUnchangedLazyProperties are empty to match.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}



		/// <summary>
		/// Each Guid column is read as text through DWConvertion.ToGuid. A DBNull Value column
		/// becomes null rather than failing the string cast.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
        {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDReportingRole = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());

			if (!(dr[MEMBER_VALUE] is DBNull))
			{
				m_Value = (string) dr[MEMBER_VALUE];
			}
			else
			{  
				m_Value = null;
			}

        }

		/// <summary>
		/// Stores each field at the index of its column in dt. Every MEMBER_ column must exist
		/// there, since DataColumnCollection.IndexOf returns -1 for an unknown name. A null m_Value
		/// is placed into the array as null.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]=(m_ID);
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)]=(m_IDFolderReport);
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGROLE)]=(m_IDReportingRole);
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)]=(m_IDSetting);
			arr[dt.Columns.IndexOf(MEMBER_VALUE)]=(m_Value);
		}			

		protected override void UpdateMemberFinished()
        {
			
		}		

		
		protected override void LoadLazy(DataRow dr,bool refresh)
		{
		}			

		protected override void FreeUnchangedLazyProperties(bool recursive)
        {

        }
		/// <summary>
		/// Has no child collections, so recursive is unused. Only a valid object that is checked
		/// out or new is written, and the method returns false only when Update fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			if (IsValid)
			{
				if ( IsCheckedout || IsNew )
				{
					if (!Update(throwException)) return false;
				}
			}
			return true;
		}





		#endregion 	
		
		#region Properties	
		//ExtProperty_START


		public System.Guid ID
		{
            get
            {
				return m_ID;
            }
		}

		public ReportingReportRoleSettings Parent
		{
            get
            {
				OnAccess();
				return (ReportingReportRoleSettings) m_Parent;
            }
		}

		/// <summary>
		/// Creates a new history collection through the factory on each access.
		/// </summary>
		public ReportingReportRoleSettingHistories History
		{
            get
            {
				return this.Root().Factory.CreateReportingReportRoleSettingHistories(this.Root(),this);
            }
		}

		/// <summary>
		/// The setter calls OnAccess first only when the root allows setters to refresh the member;
		/// if CanChange(true) returns false, the field is left unchanged.
		/// </summary>
		public System.Guid IDFolderReport
	    {
		    get
		    {
			    OnAccess();
			    return (m_IDFolderReport);
		    }
		    set
		    {
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}	
			    if (CanChange(true))
			    {
					m_IDFolderReport = value;		
					SetChanged();
			    }
		    }
	    }
		
		/// <summary>
		/// Resolves the folder report from the root cache, and on a miss loads a ReportingReports
		/// collection filtered on the upper-cased ID; an empty ID gives null. A cached object of
		/// another type also falls through to the load.
		/// </summary>
		public ReportingReport FolderReport
		{
			get
			{
				if (m_IDFolderReport != System.Guid.Empty)				
				{
					AlnoLix.Tree.ITreeBase o = this.Root().Cache.GetObject(m_IDFolderReport);
					
					if ((o != null) && (o is ReportingReport))
					{
						return (ReportingReport)o;
					}
					ReportingReports list = this.Root().Factory.CreateReportingReports(null,this.IsReadOnly);
					list.Init(DataObjectBase.WC_PREFIX+"ID='"+ m_IDFolderReport.ToString().ToUpper()+ "'");
					return list[m_IDFolderReport];
				}
				else
				{
					return null;
				}
			}		
		}
		  
		

		/// <summary>
		/// The internal setter assigns the ID without CanChange or SetChanged, unlike the
		/// ReportingRole setter.
		/// </summary>
		public System.Guid ReportingRoleID
		{
			get
			{
				return m_IDReportingRole;
			}
			internal set
			{
				m_IDReportingRole=value;
			}
		}
		             
		/// <summary>
		/// Same cache-then-load resolution as FolderReport, but an empty ID throws
		/// EmptyMemberPropertyException instead of returning null.
		/// </summary>
		public ReportingRole ReportingRole
		{
            get
            {
				OnAccess();
				if (m_IDReportingRole != System.Guid.Empty)
				{
					AlnoLix.Tree.ITreeBase o = this.Root().Cache.GetObject(m_IDReportingRole);	
					if ((o != null) && (o is ReportingRole))
					{
						return (ReportingRole)o;
					}
					ReportingRoles list=this.Root().Factory.CreateReportingRoles(null,IsReadOnly);
					list.Init(DataObjectBase.WC_PREFIX+"ID='"+ m_IDReportingRole.ToString().ToUpper()+ "'");
					return list[m_IDReportingRole];
				}
				else
				{ // not valid value set for this property and the property has the NotNull flag on
					throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"ReportingRole");
				}
            }
			// Only the role's Identification is stored. A null value throws
			// DWCoreEmptyArgumentException, and a role from a different root throws
			// InconsistentMemberPropertyException. Both checks run only after CanChange(true) has
			// passed.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
	                if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDReportingRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingRole");
					}

					SetChanged();
				}
				
			}
		}

							

		/// <summary>
		/// Like ReportingRoleID, the internal setter bypasses change tracking.
		/// </summary>
		public System.Guid SettingID
		{
			get
			{
				return m_IDSetting;
			}
			internal set
			{
				m_IDSetting=value;
			}
		}
		             
		/// <summary>
		/// Resolved like ReportingRole: cache first, then a filtered Settings load, with
		/// EmptyMemberPropertyException for an empty ID.
		/// </summary>
		public Setting Setting
		{
            get
            {
				OnAccess();
				if (m_IDSetting != System.Guid.Empty)
				{
					AlnoLix.Tree.ITreeBase o = this.Root().Cache.GetObject(m_IDSetting);	
					if ((o != null) && (o is Setting))
					{
						return (Setting)o;
					}
					Settings list=this.Root().Factory.CreateSettings(null,IsReadOnly);
					list.Init(DataObjectBase.WC_PREFIX+"ID='"+ m_IDSetting.ToString().ToUpper()+ "'");
					return list[m_IDSetting];
				}
				else
				{ // not valid value set for this property and the property has the NotNull flag on
					throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"Setting");
				}
            }
			// Stores the setting's ID after the same null and same-root checks as the
			// ReportingRole setter.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
	                if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,this.ObjectType(), this.Root().CosID, value.Root().CosID);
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
		/// Reads call OnAccess; writes follow the same refresh and CanChange rules as
		/// IDFolderReport, and null is accepted.
		/// </summary>
		public string Value
	    {
		    get
		    {
			    OnAccess();
			    return (m_Value);
		    }
		    set
		    {
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}	
			    if (CanChange(true))
			    {
					m_Value = value;		
					SetChanged();
			    }
		    }
	    }
		
		//ExtProperty_END

		#endregion
		
	    #region Editable Extensions
		//EditableExtension_START	
		//EditableExtension_END
		#endregion
	}

}
