/*
 * Models a planning definition row: an ID, a link to its ApplicationPlanning, a name, an optional
 * description, lazily loaded XML text and an optional link to an XMLType. Setters pass through
 * CanChange(true) and SetChanged, and RefreshMember and UpdateMember copy fields from and to a
 * DataRow or value array. XML is left out of RefreshMember and is filled by LoadLazy. The
 * m_Lazy_XML and m_Changed_XML flags track whether the text is present and whether it holds an
 * unsaved edit. Linked objects are looked up first in the root cache and otherwise loaded through
 * a filtered factory collection.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ApplicationPlanningDefinition : DataObjectBase
    {
        #region "Metadata"

		internal const string CLASSNAME = "ApplicationPlanningDefinition";
		internal const string OBJECT_TYPE = "ApplicationPlanningDefinition";

		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDAPPLICATIONPLANNING = "IDApplicationPlanning";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
		
		/// <summary>
		/// Builds a new collection on every call, listing the six column names in the same order as
		/// the constants above.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){MEMBER_ID,MEMBER_IDAPPLICATIONPLANNING,MEMBER_NAME,MEMBER_DESCRIPTION,MEMBER_XML,MEMBER_IDXMLDEFINITION};
		}

		#endregion

		#region "Private Properties"

		private Guid m_ID;
		private Guid m_IDApplicationPlanning;
		private string m_Name = string.Empty;
		private string m_Description;
		private string m_XML = string.Empty;
		/// <summary>
		/// True once m_XML holds loaded or assigned text; while false, a read of XML triggers a
		/// lazy load.
		/// </summary>
		private bool m_Lazy_XML = false;
		/// <summary>
		/// True while XML holds an unsaved assignment; it keeps the text from being freed and is
		/// cleared by UpdateMemberFinished or a fresh LoadLazy.
		/// </summary>
		private bool m_Changed_XML = false;
		private Guid m_IDXMLDefinition;

		#endregion

		#region "Public Properties"

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		new public ApplicationPlanningDefinitions Parent
		{
			get
			{
				OnAccess();
				return (ApplicationPlanningDefinitions)m_Parent;
			}
		}

		public ApplicationPlanningDefinitionHistories History
		{
			get
			{
				// Each read asks the root's factory for a new history collection for this object,
				// so the result is not cached here.
				ApplicationPlanningDefinitionHistories list = Root().Factory.CreateApplicationPlanningDefinitionHistories(Root(), this);
				return list;
			}
		}

		public static string Property_IDApplicationPlanning
		{
			get { return MEMBER_IDAPPLICATIONPLANNING; }
		}

		public Guid IDApplicationPlanning
		{
			get
			{
				OnAccess();
				return m_IDApplicationPlanning;
			}
			set
			{
				// OnAccess runs only when the root allows setters to refresh members. The value is
				// stored and SetChanged called only if CanChange(true) agrees; otherwise the
				// assignment is ignored.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_IDApplicationPlanning = value;
					SetChanged();
				}
			}
		}
		
		public ApplicationPlanning ApplicationPlanning
		{
			get
			{
				// The cache is tried first. On a miss, a new collection is filtered by the
				// upper-cased Guid, for example ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301', and
				// then indexed by the same ID.
				if (m_IDApplicationPlanning != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDApplicationPlanning);
					if (obj is ApplicationPlanning) return (ApplicationPlanning)obj;
					ApplicationPlannings coll = Root().Factory.CreateApplicationPlannings(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDApplicationPlanning.ToString().ToUpper() + "'");
					return coll[m_IDApplicationPlanning];
				}
				return null;
			}
		}


		public static string Property_Name
		{
			get { return MEMBER_NAME; }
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
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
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
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		public static string Property_XML
		{
			get { return MEMBER_XML; }
		}

		public string XML
		{
			get
			{
				OnAccess();
				// Text is fetched only when neither this field's flag nor LazyLoaded() reports it
				// loaded, and OnAccess runs first.
				if (!m_Lazy_XML && !LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return m_XML;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_XML = value;
					// Marking the text loaded stops a later read from replacing it with the stored
					// value. Marking it changed keeps FreeUnchangedLazyProperties from discarding
					// it before it is saved.
					m_Lazy_XML = true;
					m_Changed_XML = true;
					SetChanged();
				}
			}
		}

		public static string Property_IDXMLDefinition
		{
			get { return MEMBER_IDXMLDEFINITION; }
		}

		public Guid XMLDefinitionID
		{
			get
			{
				return m_IDXMLDefinition;
			}
			// This setter skips CanChange and SetChanged, so using it neither checks edit rights
			// nor marks the object changed.
			internal set
			{
				m_IDXMLDefinition = value;
			}
		}

		public XMLType XMLDefinition
		{
			get
			{
				OnAccess();
				if (m_IDXMLDefinition != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDXMLDefinition);
					if (obj is XMLType) return (XMLType)obj;
					XMLTypes coll = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
					return coll[m_IDXMLDefinition];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value!=null)
					{
						// Only an XMLType from the same root is linked. One from another root, or
						// null, stores Guid.Empty, so the link is cleared without an error.
						if (Root() == value.Root())
						{
							m_IDXMLDefinition = value.Identification();
						}
						else
						{
							m_IDXMLDefinition = Guid.Empty;
						}
					}
					else
					{
						m_IDXMLDefinition = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

        #endregion

        #region "Constructors"

        protected internal ApplicationPlanningDefinition(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region "Overrided methods"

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

		internal override bool MultipleParentType()
		{
			return true; 
		}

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
			bool definedFlag = (ID == Guid.Empty);
			
		}

		protected override bool MakeNameUnique()
		{
			return false; 
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDApplicationPlanning = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_XML = string.Empty;
			m_IDXMLDefinition = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return true; 
		}

		internal override void RefreshMember(DataRow dr)
		{
			// XML is not read here; it arrives only through LoadLazy, which keeps ordinary
			// refreshes from loading the text.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDApplicationPlanning = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONPLANNING].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
			{
				m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			}
			else
			{
				m_IDXMLDefinition = Guid.Empty;
			}
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
		// Lazy XML is loaded before the array is filled, so an unloaded m_XML (empty or freed to
		// null) is not written over the stored text.
		if (!LazyLoaded()) LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONPLANNING)] = m_IDApplicationPlanning;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
			// Guid.Empty is written as DBNull, and RefreshMember maps DBNull back to Guid.Empty,
			// so an absent link round-trips as Empty.
			if (m_IDXMLDefinition== Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;	
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
			}
		}

		protected override void UpdateMemberFinished()
		{
			// Called after a save, so the saved XML becomes unchanged and may be freed again.
			m_Changed_XML = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// The condition reduces to "not yet loaded, or refresh requested". With refresh
				// true, even a locally assigned XML is replaced by the row's value.
				if (!(m_Lazy_XML) || (m_Lazy_XML && refresh))
				{
					if (!(dr[MEMBER_XML] is DBNull))
					{
						m_XML = (string)dr[MEMBER_XML];
					}
					else
					{
						m_XML = null;
					}
					m_Lazy_XML = true;
					m_Changed_XML = false;
				}
			}
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only text that was loaded and not edited is dropped, so pending edits survive.
			// Setting m_Lazy_XML to false makes the next read of XML load it again.
			if (m_Lazy_XML && !m_Changed_XML)
			{
						m_Lazy_XML = false;
				m_XML = null;
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Only checked-out or new objects are written. Other or invalid objects return
				// true without writing, and false comes back only when Update fails.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion

	}
}
