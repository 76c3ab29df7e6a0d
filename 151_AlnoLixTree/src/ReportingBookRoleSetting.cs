/*
 * Maps one role-setting row (ID, folder report, reporting role, setting and a string value) onto a
 * data object. RefreshMember fills the private fields from a DataRow, and UpdateMember writes them
 * back into a row array by column name. Reference properties resolve a stored Guid to an object by
 * checking Root().Cache first, then loading a one-row collection filtered on that ID. Public
 * setters call OnAccess only when Root().AllowSetterToRefreshMember is set, change a field only
 * when CanChange(true) passes, and then call SetChanged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /// <summary>
    /// <para>The ReportingBookRoleSetting class.</para>
    /// </summary>
	public class ReportingBookRoleSetting : DataObjectBase
	{
		//
		//	General settings and members...
		//

		#region Declarations & General

		internal const string CLASSNAME = "ReportingBookRoleSetting";
		/// <summary>
		/// Type string returned by both ObjectType and ObjectName; it differs from CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;

		//table members
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// Column names shared by DataMembers, RefreshMember, UpdateMember and the Property_*
		/// getters, so renaming a column means changing it only here.
		/// </summary>
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		

		//member variables...
		private Guid m_ID;
		private Guid m_IDFolderReport;
		private Guid m_IDReportingRole;
		private Guid m_IDSetting;
		private string m_Value;
        
        /// <summary>
        /// Public read-only views of the internal column-name constants.
        /// </summary>
        public static string Property_ID
        {
           get { return MEMBER_ID; }
        }
        public static string Property_IDFolderReport
        {
           get { return MEMBER_IDFOLDERREPORT; }
        }
        public static string Property_IDReportingRole
        {
           get { return MEMBER_IDREPORTINGROLE; }
        }
        public static string Property_IDSetting
        {
           get { return MEMBER_IDSETTING; }
        }
        public static string Property_Value
        {
           get { return MEMBER_VALUE; }
        }

		//
		// Methods
		//

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// Builds a new StringCollection on each call, listing the five columns in declaration
			// order.
			StringCollection data_members = new StringCollection();
            data_members.Add(MEMBER_ID);
			data_members.Add(MEMBER_IDFOLDERREPORT);
			data_members.Add(MEMBER_IDREPORTINGROLE);
			data_members.Add(MEMBER_IDSETTING);
			data_members.Add(MEMBER_VALUE);
			return data_members;
		}


		protected internal ReportingBookRoleSetting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
			
		}

        public override System.Guid Identification()
        {
            return m_ID;
        }


        /// <summary>
        /// Sets the key directly; RefreshMember also overwrites m_ID from the row.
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
        /// Returns an empty name because this object has no name column.
        /// </summary>
        public override string IdentificationName()
        {
            return string.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }


        public static new string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Left empty because this object owns no child collections.
        /// </summary>
        protected override void RefreshCollections()
        {
        }


        /// <summary>
        /// Returns false, since there is no name to make unique.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Removes all values from the object.
        /// </summary>
        protected internal override void Clear()
        {
            // The base is cleared first, then the four data fields are reset; m_ID is not touched
            // here, so the object keeps its key.
            base.Clear();
            m_IDFolderReport = System.Guid.Empty;
            m_IDReportingRole = System.Guid.Empty;
            m_IDSetting = System.Guid.Empty;
            m_Value = null;
        }

        #endregion
        #region Refreshing

        /// <summary>
        /// Returns false, which is why LoadLazy and FreeUnchangedLazyProperties below have empty
        /// bodies.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember( DataRow dr )
        {

			// Each Guid column is read through its string form and converted by
			// DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr[ MEMBER_ID ].ToString() );

			m_IDFolderReport = DWConvertion.ToGuid(dr[ MEMBER_IDFOLDERREPORT ].ToString() );

			m_IDReportingRole = DWConvertion.ToGuid(dr[ MEMBER_IDREPORTINGROLE ].ToString() );

			m_IDSetting = DWConvertion.ToGuid(dr[ MEMBER_IDSETTING ].ToString() );

			// Value is the only nullable column: DBNull becomes null, and anything else is cast
			// straight to string.
			if ( dr[ MEMBER_VALUE ] is DBNull )
				m_Value = null;
			else
				m_Value = (string)dr[ MEMBER_VALUE ];

        }

        /// <summary>
        /// Each slot is found with dt.Columns.IndexOf, so the array follows the table's column
        /// order rather than the order of these lines; a null m_Value is stored as null.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGROLE)] = m_IDReportingRole;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;

        }

        protected override void UpdateMemberFinished()
        {

        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {

        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {

        }
        
        /// <summary>
        /// Writes this object only if it is valid and either checked out or new; with no child
        /// collections, recursive has no effect, and false is returned only when Update fails.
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
            }

            return true;
        }

        #endregion

        #region Properties

		#region ID
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		#endregion

		#region Parent
        /// <summary>
        /// Calls OnAccess before casting the stored parent to the settings collection type.
        /// </summary>
        public new ReportingBookRoleSettings Parent
        {
            get
            {
                OnAccess();
                return (ReportingBookRoleSettings)m_Parent;
            }
        }
		#endregion

		#region History
		public ReportingBookRoleSettingHistories History
		{
			get 
			{
				// The factory is called on every get, so each read yields a history collection
				// from a new call.
				ReportingBookRoleSettingHistories ret = Root().Factory.CreateReportingBookRoleSettingHistories( Root(), this );
				return ret;
			}
		}
		#endregion

        #region IDReportingFolder

		#region PUBLIC PROPERTY

		/// <summary>
		/// Gets or sets the IDFolderReport.
		/// </summary>

		public Guid IDFolderReport
		{
			get
			{
				OnAccess();
				return m_IDFolderReport;
			}
			set
			{
				// An unchanged value still calls SetChanged if CanChange(true) passes; if
				// CanChange fails, the assignment is skipped without an error.
				if ( Root().AllowSetterToRefreshMember ) 
				{ 
					OnAccess(); 
				}

				if ( CanChange(true) )
				{
					m_IDFolderReport = value;
					SetChanged();
				}
			}
		}

		#endregion

		#region PUBLIC READ ONLY PROPERY

		/// <summary>
		/// Gets the ReportingBook object.
		/// </summary>

		public ReportingBook FolderReport
		{
			get
			{
				// Returns null for an empty ID, while ReportingRole and Setting throw in that
				// case.
				if ( m_IDFolderReport != System.Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject( m_IDFolderReport );
					if ( obj is ReportingBook )
						return (ReportingBook)obj;
					
					ReportingBooks coll = Root().Factory.CreateReportingBooks( null, IsReadOnly );
					// Builds a filter such as WC_PREFIX +
					// "ID='5733A4BA-0E90-4336-BDD8-EDC233D9E403'"; the Guid is uppercased before
					// the collection is indexed by the same key.
					coll.Init( WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'" );
					return coll[ m_IDFolderReport ];

				}
				else
					return null;
			}
		}

		#endregion

        #endregion

        #region ReportingRole

        public Guid ReportingRoleID
        {
            get
            {
                return m_IDReportingRole;
            }
            // This internal setter skips CanChange and SetChanged, so the new value is not marked
            // as a change to save.
            internal set
            {
                m_IDReportingRole = value;
            }
        }

        public ReportingRole ReportingRole
        {
            get
            {
                OnAccess();

                // An empty role ID raises EmptyMemberPropertyException instead of returning null.
                if (m_IDReportingRole != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDReportingRole);
                    if (obj is ReportingRole)
                        return (ReportingRole)obj;

                    ReportingRoles coll = Root().Factory.CreateReportingRoles(null, IsReadOnly);
                    coll.Init(WC_PREFIX + "ID='" + m_IDReportingRole.ToString().ToUpper() + "'");
                    
                    return coll[m_IDReportingRole];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");

            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // The role must come from the same Root as this object; otherwise both
                        // CosIDs are reported in InconsistentMemberPropertyException, and a null
                        // value throws DWCoreEmptyArgumentException.
                        if (Root() == value.Root())
                        {
                            m_IDReportingRole = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("ReportingRole");

                    SetChanged();
                }
            }
        }

        #endregion

        #region Setting

        public Guid SettingID
        {
            get
            {
                return m_IDSetting;
            }
            // Like ReportingRoleID, this assigns the field without CanChange or SetChanged.
            internal set
            {
                m_IDSetting = value;
            }
        }

        public Setting Setting
        {
            get
            {
                OnAccess();

                // Uses the same cache-then-query lookup as ReportingRole, and throws when the
                // setting ID is empty.
                if (m_IDSetting != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDSetting);
                    if (obj is Setting)
                        return (Setting)obj;

                    Settings coll = Root().Factory.CreateSettings(null, IsReadOnly);
                    coll.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    
                    return coll[m_IDSetting];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");

            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only the Identification of the assigned Setting is stored, never the
                        // object itself; a later get resolves it again through the cache or a
                        // query.
                        if (Root() == value.Root())
                        {
                            m_IDSetting = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Setting");

                    SetChanged();
                }
            }
        }
        #endregion

        #region Value

        public string Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                // Null is accepted here and is saved to the column as null by UpdateMember.
                if (CanChange(true))
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }
        
        #endregion


        #endregion

    }
}
