/*
 * Holds one language entry of a project, keyed by a Guid and mapped to six columns. RefreshMember
 * reads these columns from a data row, and UpdateMember writes them into an object array ordered
 * by the DataTable. Getters call OnAccess, and setters change a field and call SetChanged only
 * when CanChange(true) allows it. Shared string values of this language come from two places:
 * ProjectSharedStringValues, which loads all of them, and
 * GetProjectSharedStringValuesByListOfSharedStringIDs. The second validates a comma-separated list
 * of IDs and queries them in batches through FillProjectSharedStringValues and
 * FillTempSharedStringValues, merging every batch into one collection kept on the object.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Security;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using System.Xml.Serialization;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerConnect;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
    /// <summary>
    ///		Class to handle strings for a project in a specific language
    /// </summary>
    public class ProjectLanguage : DataObjectBase
    {
        #region Constants

        internal const string CLASSNAME = "ProjectLanguage";

        internal const string OBJECT_TYPE = "ProjectLanguage";

        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names of the backing table. Name and Culture are read without a DBNull check,
        /// while Description and Value may be DBNull and become null.
        /// </summary>
        internal const string MEMBER_ID						= "ID";				
        internal const string MEMBER_IDPROJECT				= "IDProject";		
        internal const string MEMBER_NAME					= "Name";			
        internal const string MEMBER_DESCRIPTION			= "Description";	
        internal const string MEMBER_CULTURE				= "Culture";
        internal const string MEMBER_VALUE					= "Value";

        #endregion

        #region Member Properties

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDProject
        {
            get { return MEMBER_IDPROJECT; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_Culture
        {
            get { return MEMBER_CULTURE; }
        }

        public static string Property_Value
        {
            get { return MEMBER_VALUE; }
        }

        #endregion

        #region Member Variables

        // Instance Members
        private Guid m_ID;
        private Guid m_IDProject;
        /// <summary>
        /// Name and Culture start and are cleared to String.Empty; Description and Value default to
        /// null.
        /// </summary>
        private string m_Name				= String.Empty;
        private string m_Description;
        private string m_Culture			= String.Empty;
        private string m_Value;

        #endregion

		internal override StringCollection DataMembers()
		{
            return new StringCollection() {MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_CULTURE, MEMBER_VALUE};
		}

        protected internal ProjectLanguage(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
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
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false; 
		}

        /// <summary>
        /// MultipleParentType must only be true for base classes in inheritance hierarchies.
        /// </summary>
		internal override bool MultipleParentType()
		{
            return true;
		}

        /// <summary>
        /// Returns the stored Name after OnAccess, so this type's identification name is its Name
        /// field.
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

		/// <summary>
		/// Returns early for an unsaved object and otherwise does nothing as well; shared string
		/// values are loaded on demand by their own members instead.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return;
        }

		protected override bool MakeNameUnique()
		{
            return false;
		}

		/// <summary>
		/// This method resets all fields but m_ID and leaves m_ProjectSharedStringValues in place,
		/// so a list-based result stays cached across a Clear.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

            m_IDProject					= Guid.Empty;
			m_Name						= String.Empty;
			m_Description				= null;
			m_Culture					= String.Empty;
			m_Value						= null;
		}

        internal override bool SupportLazyLoading()
        {
            return false;
        }

		internal override void RefreshMember(DataRow dr)
		{
			m_ID						= DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject					= DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			// A DBNull Name, or Culture below, throws InvalidCastException on the cast.
			m_Name						= (string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description				= (string) dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description				= null;
			}
			m_Culture					= (string) dr[MEMBER_CULTURE];
			if (!(dr[MEMBER_VALUE] is System.DBNull))
			{
				m_Value						= (string) dr[MEMBER_VALUE];
			}
			else
			{
				m_Value						= null;
			}
		}

		/// <summary>
		/// Each column must exist in dt, since IndexOf returns -1 for an unknown name and arr[-1]
		/// throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]						= m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)]				= m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]					= m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]				= m_Description;
			arr[dt.Columns.IndexOf(MEMBER_CULTURE)]					= m_Culture;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)]					= m_Value;
		}
        
		protected override void UpdateMemberFinished()
		{
   			return;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid) return;
  		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			return;
		}

		/// <summary>
		/// Saves only a valid object that is checked out or new; false comes only from a failed
		/// Update.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
			}

			return true;
		}

        #region Instance Methods

		public Guid ID 
		{
			get { return m_ID; }
        }
        
		public ProjectLanguages Parent
		{
			get
			{
				OnAccess();
				return (ProjectLanguages) m_Parent;
			}
		}

		public ProjectLanguageHistories History
		{
			get
			{
                ProjectLanguageHistories pprnt = Root().Factory.CreateProjectLanguageHistories(Root(), this);

				return pprnt;
			}
		}

		public Guid IDProject
		{
			get 
			{
				OnAccess();
				return m_IDProject; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_IDProject = value; 
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Skips OnAccess. A cached Project is returned as it is; otherwise a parentless Projects
		/// collection filtered on the upper-case ID is loaded and indexed by it. An empty ID gives
		/// null.
		/// </summary>
		public Project Project
		{
			get
			{
				if (m_IDProject != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProject);

					if (obj is Project)
					{
						return (Project) obj;
					}
					else
					{
                        Projects prnt = Root().Factory.CreateProjects(null, this.IsReadOnly);
                        prnt.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");

						return prnt[m_IDProject];
					}
				}
				else
				{
					return null; 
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
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_Name = value; 
					SetChanged();
				}
			}
		}

		public string Description
		{
			get 
			{
				OnAccess();
				return m_Description; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_Description = value; 
					SetChanged();
				}
			}
		}

		public string Culture
		{
			get 
			{
				OnAccess();
				return m_Culture; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_Culture = value; 
					SetChanged();
				}
			}
		}

		public string Value
		{
			get 
			{
				OnAccess();
				return m_Value; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();

				if (CanChange(true))
				{
					m_Value = value; 
					SetChanged();
				}
			}
		}

        #region ProjectSharedStringValues

		public ProjectSharedStringValues ProjectSharedStringValues
		{
			get
			{
				ProjectSharedStringValues pprnt = null;

				// The local starts as null, so the check passes whenever the ID is set. Each read
				// builds and loads a new collection filtered on this language's ID, apart from the
				// one cached by the list-based method. An unsaved object with an empty ID gets
				// null.
				if (pprnt == null && Identification() != Guid.Empty)
				{
					pprnt = Root().Factory.CreateProjectSharedStringValues(this, IsReadOnly);
					pprnt.Init(WC_PREFIX + "IDProjectLanguage='" + Identification().ToString().ToUpper() + "'", !IsNew, true);
				}

				return pprnt;
			}
		}

        /// <summary>
        /// Set once by GetProjectSharedStringValuesByListOfSharedStringIDs and then returned on
        /// later calls, whatever list they pass.
        /// </summary>
        ProjectSharedStringValues m_ProjectSharedStringValues;

        /// <summary>Gets the project shared string values by list of SharedString IDs.</summary>
        /// <param name="sListOfSharedStrings">The s list of shared strings.</param>
        /// <returns>ProjectSharedStringValues.</returns>
        /// <exception cref="DWCoreEmptyArgumentException">sListOfSharedStrings</exception>
        public ProjectSharedStringValues GetProjectSharedStringValuesByListOfSharedStringIDs(string sListOfSharedStrings)
        {
            // A null list throws, while an empty list yields an empty collection that is created
            // and cached but never queried.
            if (sListOfSharedStrings == null) throw new DWCoreEmptyArgumentException("sListOfSharedStrings");

            // Nothing is rebuilt once the field is set, and an object with an empty ID returns
            // null without creating anything.
            if (m_ProjectSharedStringValues == null && Identification() != Guid.Empty)
            {
                m_ProjectSharedStringValues = Root().Factory.CreateProjectSharedStringValues(this, IsReadOnly);
                string sWhere = WC_PREFIX + "IDProjectLanguage='" + Identification().ToString().ToUpper() + "'";

                if (sListOfSharedStrings.Length > 0)
                    FillProjectSharedStringValues(sWhere, sListOfSharedStrings); 
            }

            return m_ProjectSharedStringValues;
        }

        /// <summary>Fills the project shared string values.</summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="listOfSharedStrings">The list of shared strings.</param>
        private void FillProjectSharedStringValues(string whereClause, string listOfSharedStrings)
        {
            // whereClause is a string, so this extension stays local. FillTempSharedStringValues
            // gets the same prefix for every batch and closes the parenthesis on its own copy.
            whereClause += " and IDString in (";

            // Splitting keeps empty entries, so a trailing or doubled comma yields an empty item
            // that FormatSharedStringID rejects with ArgumentException.
            string[] aIDString = listOfSharedStrings.Split(',');
            string inClause = String.Empty;
            // Worked case: 120 IDs are sent when current reaches 53, 106 and 120, giving three
            // queries of 53, 53 and 14 IDs. The last batch goes out because current reaches the
            // array length.
            int fetch = 53;
            int current = 0;

            while (current < aIDString.Length)
            {
                inClause += FormatSharedStringID(aIDString[current]) + ",";
                current++;

                // usa-se este fetch no in do where clause para não passar o limite de 1000 itens en inclasue do sql
                if (current % fetch == 0 || current == aIDString.Length)
                {
                    FillTempSharedStringValues(inClause, whereClause);
                    inClause = String.Empty;
                }
            }
        }

        /// <summary>Formats one SharedString ID of the list as a quoted GUID literal.</summary>
        /// <param name="item">The ID, with or without single quotes.</param>
        /// <returns>The ID as an upper-case quoted GUID.</returns>
        private static string FormatSharedStringID(string item)
        {
            // Trims, removes one pair of surrounding single quotes, parses the rest as a Guid and
            // writes it back upper-case and hyphenated. Every entry in the IN list is thus
            // regenerated GUID text, not the caller's raw string. For example, '
            // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 ' in quotes becomes
            // '3F2504E0-4F89-11D3-9A0C-0305E82C3301' in quotes.
            string s = item.Trim();
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
                s = s.Substring(1, s.Length - 2).Trim();

            Guid id;
            if (!Guid.TryParse(s, out id))
                throw new ArgumentException("The list of shared strings contains an ID that is not a GUID.", "sListOfSharedStrings");

            return "'" + id.ToString().ToUpper() + "'";
        }

        /// <summary>Fills the temporary shared string values.</summary>
        /// <param name="inClause">The in clause.</param>
        /// <param name="whereClause">The where clause.</param>
        private void FillTempSharedStringValues(string inClause, string whereClause)
        {
            // Drops the trailing comma, closes the IN list and loads one collection for this
            // batch. It then copies each member into m_ProjectSharedStringValues, which the caller
            // must have created first; an empty batch is skipped.
            if (inClause != null && inClause.Length > 0)
            {
                inClause = inClause.Remove(inClause.Length - 1);
                whereClause += inClause.ToUpper() + ")";

                ProjectSharedStringValues pprnt = Root().Factory.CreateProjectSharedStringValues(this, IsReadOnly);
                pprnt.Init(whereClause, !IsNew, true);

                foreach (ProjectSharedStringValue psmv in pprnt)
                {
                    m_ProjectSharedStringValues.AddMemberToCollection(psmv);
                }
            }
        }

        #endregion

        #endregion
    }
}
