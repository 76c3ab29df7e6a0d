/*
 * Do not modify this file. Changes may cause incorrect behavior and will be lost if the code is regenerated.
 * 
 * THERE ARE NO USER MODIFIABLE PARTS IN THIS FILE. GENERATION GAP INTERFACES
 * ARE NO LONGER USED, INSTEAD WE USE PARTIAL CLASSES TO DEFINE BUSINESS OBJECT LOGIC
 * 
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using AlnoLix.Localization;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// <b>Object Group:</b> Project<br/>
	/// <b>This Object Type:</b> ProjectLanguage<br/>
	/// <b>Parent Type:</b> Project<br/>
	/// <b>Child Type:</b> none<br/>
	/// <b>Aggregated Type:</b> none<br/>
	/// <b>Referenced Type:</b> none<br/>
	/// <b>Supported Actions:</b> Add, Remove, Move off list, RummageTrashcan<br/>
	/// <br/>
	/// 
	/// Data Members:<br/>
	/// <b>Description</b> - (string)<br/>
	/// <b>Value</b> - (string)<br/>
	/// 
	/// </summary>
	/// <seealso cref="AlnoLix.Tree.ProjectLanguage">ProjectLanguage</seealso>
	/// <seealso cref="AlnoLix.Tree.ProjectLanguages">ProjectLanguages</seealso>
	/// 
	public class ProjectLanguage: DataObjectBase
	{
		internal const  string CLASSNAME = "ProjectLanguage";
		internal const string OBJECT_TYPE = "ProjectLanguage"; 
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CULTURE = "Culture";
		internal const string MEMBER_VALUE = "Value";

        private ProjectSharedStringValues _projectSharedStringValues;

        public ProjectSharedStringValues ProjectSharedStringValues
        {
            get
            {
                ProjectSharedStringValues projectSharedStringValues = null;
                // A new object with an empty ID gets null, not an empty collection.
                if (Identification() != System.Guid.Empty)
                {
                    // A fresh collection is built on every get and nothing is cached, so each
                    // access queries again.
                    projectSharedStringValues = Root().Factory.CreateProjectSharedStringValues((DataObjectBase)this, IsReadOnly);
                    // IDs are upper-cased to match how every where clause in this file writes
                    // Guids; the load is skipped for unsaved objects.
                    projectSharedStringValues.Init(WC_PREFIX + "IDProjectLanguage='" + Identification().ToString().ToUpper() + "'", !IsNew, true);
                }
                return projectSharedStringValues;
            }
        }

        public ProjectSharedStringValues GetProjectSharedStringValuesByListOfSharedStringIDs(string sListOfSharedStrings)
        {
            // Null throws, but an empty string is accepted and yields an empty, unloaded
            // collection.
            if (sListOfSharedStrings == null) throw new DWCoreEmptyArgumentException("sListOfSharedStrings");

            // The result is cached after the first call, so later calls ignore their argument and
            // return the first result.
            if (_projectSharedStringValues == null && Identification() != System.Guid.Empty)
            {
                _projectSharedStringValues = Root().Factory.CreateProjectSharedStringValues(this, IsReadOnly);
                string whereClause = WC_PREFIX + "IDProjectLanguage='" + Identification().ToString().ToUpper() + "'";
                if (sListOfSharedStrings.Length > 0)
                {
                    FillProjectSharedStringValues(whereClause, sListOfSharedStrings);
                }
            }
            return _projectSharedStringValues;
        }

        private void FillProjectSharedStringValues(string whereClause, string listOfSharedStrings)
        {
            // Appends an opening IN list; each batch below closes its own copy, because the string
            // is passed by value.
            whereClause += " and IDString in (";
            string[] lstItems = listOfSharedStrings.Split(',');
            string inClause = "";
            for (int i = 0; i < lstItems.Length; i++)
            {
                inClause += FormatSharedStringId(lstItems[i]) + ",";
                // IDs are sent in batches of 53. For example, 120 IDs query as 53, then 53, then
                // 14, and the results are merged into one collection.
                if ((i + 1) % 53 == 0 || (i + 1) == lstItems.Length)
                {
                    FillTempSharedStringValues(inClause, whereClause);
                    inClause = "";
                }
            }
        }

        /// <summary>
        /// Only Guids and integers pass; anything else throws, so no raw text reaches the where
        /// clause.
        /// </summary>
        private static string FormatSharedStringId(string item)
        {
            string value = item.Trim();
            // One pair of surrounding single quotes is stripped before parsing and, for numbers,
            // put back afterwards.
            bool quoted = value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'';
            if (quoted)
                value = value.Substring(1, value.Length - 2).Trim();
            System.Guid guid;
            if (System.Guid.TryParse(value, out guid))
                return "'" + guid.ToString().ToUpper() + "'";
            long number;
            if (long.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                // Integers are written in invariant culture; for example, the input 42 becomes 42
                // and the input '42' becomes '42'.
                string text = number.ToString(System.Globalization.CultureInfo.InvariantCulture);
                return quoted ? "'" + text + "'" : text;
            }
            throw new ArgumentException("Invalid shared string ID in list.", "sListOfSharedStrings");
        }

        private void FillTempSharedStringValues(string inClause, string whereClause)
        {
            if (!string.IsNullOrEmpty(inClause))
            {
                // Drops the trailing comma left by the batching loop.
                inClause = inClause.Remove(inClause.Length - 1);
                // Upper-cases the whole list, which changes only the hex letters of Guids.
                whereClause += inClause.ToUpper() + ")";
                ProjectSharedStringValues tempSharedStrings = Root().Factory.CreateProjectSharedStringValues(this, IsReadOnly);
                tempSharedStrings.Init(whereClause, !IsNew, true);
                foreach (ProjectSharedStringValue sharedString in tempSharedStrings)
                {
                    // Members are added one by one to the cached collection, so duplicates across
                    // batches rely on that collection's handling.
                    _projectSharedStringValues.AddMemberToCollection(sharedString);
                }
            }
        }
		//Properties for the names of the members of ProjectLanguage

		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public static string Property_ID { get{ return MEMBER_ID; } }
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public static string Property_IDProject { get{ return MEMBER_IDPROJECT; } }
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public static string Property_Name { get{ return MEMBER_NAME; } }
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public static string Property_Description { get{ return MEMBER_DESCRIPTION; } }
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public static string Property_Culture { get{ return MEMBER_CULTURE; } }
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public static string Property_Value { get{ return MEMBER_VALUE; } }

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection()
			{
			MEMBER_ID,
			MEMBER_IDPROJECT,
			MEMBER_NAME,
			MEMBER_DESCRIPTION,
			MEMBER_CULTURE,
			MEMBER_VALUE
			};
		}

		

		private System.Guid m_ID;
		private string m_Name = ""; 
		private string m_Culture = "";
		private global::ZalneZa.Common.ObjectId _id;

        /// <summary>
		/// Constructor for creating a member of the collection ProjectLanguages
		/// </summary>
		protected internal ProjectLanguage(DataCollectionBase<ProjectLanguage> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns the identification of the ProjectLanguage as a Guid.
		/// </summary>
		public override System.Guid Identification()
		{
			return m_ID; 
		}
		
		/// <summary>
		/// Sets the identification of the Object.
		/// </summary>
		internal override void Identification( Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn() { return MEMBER_ID; }

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		
		/// <summary>
		/// Returns the identification name of the ProjectLanguage.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();  // inform the load balancer

			return m_Name;
		}		

		/// <summary>
		/// Returns "ProjectLanguage" 
		/// </summary>
		public override string ObjectType() { return OBJECT_TYPE; }

		/// <summary>
		/// Returns "ProjectLanguage" 
		/// </summary>
		public static string ObjectName() { return OBJECT_TYPE; }

		protected override void RefreshCollections()
		{

			
			// A new object has no stored collections; nothing else is loaded either way.
			if ( ID==Guid.Empty)
				return; // if the object is new, do not load its collections
		}



		/// <summary>
		/// Names are not made unique automatically for languages.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Free all memory used by the Object, depending on ReleaseMode
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			
			// m_ID is kept, so the object can still be identified and reloaded after clearing.
			m_IDProject = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_Culture = "";
			m_Value = null;
		}

		// lazy loading

		internal override bool SupportLazyLoading() { return false; }

		/// <summary>
		/// Refreshes one member of the instance from the DataRow.
		/// </summary>
		internal override void RefreshMember( DataRow dr)
		{
			// A DBNull in Name or Culture makes the string cast throw; only Description and Value
			// are null-checked.
			m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"].ToString());
			m_Name = ((string)(dr["Name"]));
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = ((string)(dr["Description"]));
			}
			else
			{
				m_Description = null;
			}
			m_Culture = ((string)(dr["Culture"]));
			if (!(dr["Value"] is System.DBNull))
			{
				m_Value = ((string)(dr["Value"]));
			}
			else
			{
				m_Value = null;
			}
		}

		/// <summary>
		/// Updates one member of the instance from the data source.
		/// </summary>
		protected override void UpdateMember( DataTable dt, ref object[] arr)
		{
			
			// Columns are found by name, so the order of the table's columns does not matter.
			arr[dt.Columns.IndexOf("ID")] = m_ID;
			arr[dt.Columns.IndexOf("IDProject")] = m_IDProject;
			arr[dt.Columns.IndexOf("Name")] = m_Name;
			arr[dt.Columns.IndexOf("Description")] = m_Description;
			arr[dt.Columns.IndexOf("Culture")] = m_Culture;
			arr[dt.Columns.IndexOf("Value")] = m_Value;
			
		}
		
		protected override void UpdateMemberFinished()
		{
		}



		protected override void LoadLazy( DataRow dr, bool refresh)
		{
			if (IsValid == false)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		
		/// <summary>
		/// Updates all (Sub)Objects within all ChildCollections and in all ReferenceCollections.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// update only the object, if it is valid
			if ( IsValid )
			{
				// Only checked-out or new objects are written; an unchanged valid object is
				// skipped and counts as success.
				if ( IsCheckedout || IsNew )
				{
					if ( !Update(throwException))
						return false;
				}
			}
			// no collections to be updated
			return true;
		}
		
		#region Accessors
		/// <summary>
		/// 
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public global::ZalneZa.Common.ObjectId Oid 
		{
			// Built once from m_ID and cached, so it does not follow a later change to the ID.
			get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
		}
		
		public AlnoLix.Tree.ProjectLanguageHistories History
		{
			get
			{
				// A new history collection is created on every access.
				AlnoLix.Tree.ProjectLanguageHistories childColl = Root().Factory.CreateProjectLanguageHistories(Root(), this);
				return childColl;
			}
		}

		private System.Guid m_IDProject;
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public System.Guid IDProject
		{
			get 
			{				
				OnAccess();

				
				
				return m_IDProject;   // Guid.Empty is a valid database Guid too
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember)
					OnAccess(); // refresh the member first
				
				
				if ( CanChange(true))
				{
					m_IDProject = value;
					// Setting a project moves this language into that project's language
					// collection when it is not already there.
					if ( Project!=null && !Parent.Equals(this.Project.ProjectLanguages))
					{ 
						ApplicationContext.Log.Debug(this.GetType(), 101, "ProjectLanguage {0} is changing Parent to {1}", this.Identification(), this.Project.Identification());
						Parent = this.Project.ProjectLanguages;
					}
					SetChanged();
				}
			}
		}


		public AlnoLix.Tree.Project Project
		{ 
			get 
			{
				if ( m_IDProject != System.Guid.Empty)
				{
					// The cache is tried first; only on a miss is the project loaded by its ID.
					ITreeBase obj = Root().Cache.GetObject(m_IDProject);
					if ( ((object)obj) is AlnoLix.Tree.Project)
						return (AlnoLix.Tree.Project)obj;
					AlnoLix.Tree.Projects coll = Root().Factory.CreateProjects(null, IsReadOnly);
					coll.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
					return coll[m_IDProject];
				}
				// An empty project ID yields null.
				return null;
			}
		}

		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public string Name
		{
			get 
			{				
				OnAccess();

				
				
				return m_Name;   // null is a valid value
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember)
					OnAccess(); // refresh the member first
				
				
				if ( CanChange(true))
				{
					m_Name = value;
					
					SetChanged();
				}
			}
		}

		private string m_Description; 
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public string Description
		{
			get 
			{				
				OnAccess();

				
				
				return m_Description;   // null is a valid value
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember)
					OnAccess(); // refresh the member first
				
				
				if ( CanChange(true))
				{
					m_Description = value;
					
					SetChanged();
				}
			}
		}

		
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public string Culture
		{
			get 
			{				
				OnAccess();

				
				
				return m_Culture;   // null is a valid value
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember)
					OnAccess(); // refresh the member first
				
				
				if ( CanChange(true))
				{
					m_Culture = value;
					
					SetChanged();
				}
			}
		}


		private string m_Value; 
		/// <summary>
		/// &lt;no description available&gt; 
		/// </summary>
		public string Value
		{
			get 
			{				
				OnAccess();

				
				
				return m_Value;   // null is a valid value
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember)
					OnAccess(); // refresh the member first
				
				
				if ( CanChange(true))
				{
					m_Value = value;
					
					SetChanged();
				}
			}
		}
		#endregion
	}
}
