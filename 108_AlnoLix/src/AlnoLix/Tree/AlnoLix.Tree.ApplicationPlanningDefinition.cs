/*
 * A persisted data object for one planning definition row. It holds its ID, the owning planning
 * ID, a name, a description, an XML body that is loaded lazily, and an optional reference to an
 * XML type. Each setter that writes a field goes through CanChange and then SetChanged. Setting
 * the planning ID moves the object into that planning's definitions collection. RefreshMember
 * fills every field except XML from a DataRow, and LoadLazy fills XML when it is needed.
 * UpdateMember first forces that lazy load, then writes all six columns into a row array, and
 * UpdateMemberFinished then clears the XML dirty flag.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tree;
using AlnoLix.Tree.Base;
using AlnoLix.Tools;
using AlnoLix.Tools.Logging;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Entity;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Auth;
using ZalneZa.Common.Application;


namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a single or objects of the ApplicationPlanningDefinition.
	/// </summary>
	/// <remarks></remarks>
[System.ComponentModel.Browsable(false)]
	[Serializable()]
	public class ApplicationPlanningDefinition : DataObjectBase 
	{
		#region Constants

		internal const string CLASSNAME = "ApplicationPlanningDefinition";
		internal const string OBJECT_TYPE = "ApplicationPlanningDefinition";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names in the data row; DataMembers, RefreshMember and UpdateMember index rows
		/// with these same strings.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDAPPLICATIONPLANNING = "IDApplicationPlanning";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";

		/// <summary>
		/// Each Property_ accessor returns the matching MEMBER_ column name, so callers can name
		/// columns without reaching the internal constants.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDApplicationPlanning
		{
			get { return MEMBER_IDAPPLICATIONPLANNING; }
		}

		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		public static string Property_XML
		{
			get { return MEMBER_XML; }
		}

		public static string Property_IDXMLDefinition
		{
			get { return MEMBER_IDXMLDEFINITION; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor which creates an empty IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		protected internal ApplicationPlanningDefinition (DataCollectionBase<ApplicationPlanningDefinition> Parent, bool ReadOnly)
								: base(Parent, ReadOnly)
		{
			/*Do Nothing*/
		}
		#endregion

		#region Properties

		/// <summary>
		/// ID has no setter; only RefreshMember and Identification(Guid) assign this field.
		/// </summary>
		private System.Guid m_ID;

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		private ObjectId _id = null;

		public ObjectId Oid
		{
			get
			{
				// Built from m_ID on first read and reused afterwards, so a later
				// Identification(Guid) call does not change an Oid that was already handed out.
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}

		#region Object BOFinder-History Integration

		/// <summary>
		/// Property Path History to work with BOFinder and ObjectRef, through the BO Serializable attribute.
		/// </summary>
		public ApplicationPlanningDefinitionHistories History {
			get
			{
				// A new histories collection is asked from the root's factory on every read, with
				// this object passed as its owner.
				ApplicationPlanningDefinitionHistories coll = (ApplicationPlanningDefinitionHistories)(this.Root().Factory.CreateApplicationPlanningDefinitionHistories(this.Root(), this));
				return coll;
			}
		}
		#endregion
		#region Property IDApplicationPlanning

		/// <summary>
		/// Property declarations.
		/// </summary>
		private System.Guid m_IDApplicationPlanning = System.Guid.Empty;
		public System.Guid IDApplicationPlanning
		{
			get
			{
				OnAccess();

			return m_IDApplicationPlanning;
			}
			set
			{
				// The refresh before a write happens only when the root's
				// AllowSetterToRefreshMember is set; getters always call OnAccess.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				// When CanChange returns false, the value is not stored and SetChanged is not
				// called.
				if (CanChange(true))
				{
m_IDApplicationPlanning = value;
				// ApplicationPlanning is resolved from the ID just stored. If it resolves and the
				// current Parent is not that planning's definitions collection, the object is
				// moved there. Assigning Guid.Empty makes the getter return null, so no move
				// happens.
				if (ApplicationPlanning != null && !Parent.Equals(ApplicationPlanning.ApplicationPlanningDefinitions))
				{
					ApplicationContext.Log.Debug(GetType(), 101,
					"ApplicationPlanningDefinition {0} is changing Parent to {1}", Identification(), ApplicationPlanning.Identification());
					Parent = ApplicationPlanning.ApplicationPlanningDefinitions;
				}
				
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Property declarations.
		/// </summary>
		public ApplicationPlanning ApplicationPlanning
		{
			get
			{
				// Empty ID gives null. Otherwise the root cache is tried first. On a miss, a
				// parentless collection with the same read-only flag is loaded with a filter on
				// the upper-cased ID (a stored ab12… becomes ID='AB12…') and indexed by that ID.
				if (m_IDApplicationPlanning != System.Guid.Empty)
				{
					ITreeBase _temp = this.Root().Cache.GetObject(m_IDApplicationPlanning);
					if (_temp is ApplicationPlanning)
						return (ApplicationPlanning)_temp;
						ApplicationPlannings applicationplanningdefinitions = this.Root().Factory.CreateApplicationPlannings(null, IsReadOnly); applicationplanningdefinitions.Init(WC_PREFIX + "ID='" + m_IDApplicationPlanning.ToString().ToUpper() + "'"); return applicationplanningdefinitions[m_IDApplicationPlanning];
				}
				return null;
			}
		}
		#endregion

		#region Property Name

		/// <summary>
		/// Property declarations.
		/// </summary>
		private string m_Name = "";
		public string Name
		{
			get
			{
				OnAccess();

			return m_Name;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
m_Name = value;
				
					SetChanged();
				}
			}
		}
		#endregion

		#region Property Description

		/// <summary>
		/// Property declarations.
		/// </summary>
		private string m_Description = null;
		public string Description
		{
			get
			{
				OnAccess();

			return m_Description;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
m_Description = value;
				
					SetChanged();
				}
			}
		}
		#endregion

		#region Property XML

		/// <summary>
		/// Property declarations.
		/// </summary>
		private string m_XML = "";
		/// <summary>
		/// m_Lazy_XML is true once m_XML holds a loaded or assigned value; m_Changed_XML is true
		/// while an assigned value has not yet been saved.
		/// </summary>
		private bool m_Lazy_XML = false;
		private bool m_Changed_XML = false;
		public string XML
		{
			get
			{
				OnAccess();
				// Lazy properties are loaded when this field is not marked loaded, unless the
				// object reports LazyLoaded() already.
				if (!m_Lazy_XML && !LazyLoaded())
				{
					LoadLazyProperties(true);
				}

			return m_XML;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
m_XML = value;
				// Marking the value as loaded and changed stops a non-refresh LoadLazy from
				// overwriting it and stops FreeUnchangedLazyProperties from dropping it.
				m_Lazy_XML = true;
				m_Changed_XML = true;
				
					SetChanged();
				}
			}
		}
		#endregion

		#region Property XMLDefinition

		private System.Guid m_IDXMLDefinition;

		/// <summary>
		/// Raw reference ID; the internal setter skips CanChange and SetChanged.
		/// </summary>
		public System.Guid XMLDefinitionID
		{
			get
			{
				return m_IDXMLDefinition;
			}
			internal set {m_IDXMLDefinition = value;}
		}

		/// <summary>
		/// Property declarations.
		/// </summary>
		public XMLType XMLDefinition
		{
			get
			{
				OnAccess();
				// Resolved the same way as ApplicationPlanning: cache first, then a one-row load
				// filtered on the upper-cased ID; an empty ID gives null.
				if (m_IDXMLDefinition != System.Guid.Empty)
				{
					ITreeBase _temp = this.Root().Cache.GetObject(m_IDXMLDefinition);
					if (_temp is XMLType)
						return (XMLType)_temp;
						XMLTypes xmldefinition = this.Root().Factory.CreateXMLTypes(null, IsReadOnly); xmldefinition.Init(WC_PREFIX + "ID='" + m_IDXMLDefinition.ToString().ToUpper() + "'"); return xmldefinition[m_IDXMLDefinition];
				}
				return null;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					// A null value or one from another root clears the reference to Guid.Empty
					// instead of throwing; SetChanged runs in all three cases.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDXMLDefinition = value.Identification();
						}
						else
						{
							m_IDXMLDefinition = System.Guid.Empty;
						}
					}
					else
					{
						m_IDXMLDefinition = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		#endregion

		#endregion

		#region Helper Methods


		/// <summary>
		/// Lists all six persisted columns, including the lazily loaded XML column.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection strColl = new System.Collections.Specialized.StringCollection();
			strColl.Add(MEMBER_ID);
			strColl.Add(MEMBER_IDAPPLICATIONPLANNING);
			strColl.Add(MEMBER_NAME);
			strColl.Add(MEMBER_DESCRIPTION);
			strColl.Add(MEMBER_XML);
			strColl.Add(MEMBER_IDXMLDEFINITION);
			return strColl;
		}

		/// <summary>
		/// Method declarations.
		/// </summary>
		/// <remarks>ID of the instance.</remarks>
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Method declarations.
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Method declarations.
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Method to determine if it is a an Object of Data.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Method to access member names.
		/// </summary>
		/// <returns>Primary Key ID</returns>
		public override String IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Method to access ObjectType.
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Method to access ObjectName (static)
		/// <returns name="ObjectType"></returns>
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// refreshes the "parent" in the collection
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == System.Guid.Empty)
				return;
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets persisted fields to their declared defaults; m_ID and the two XML flags keep
		/// their values.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDApplicationPlanning = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_XML = "";
			m_IDXMLDefinition = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// this object refreshes itself using a DataRow.
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			// XML is not read here; it is filled separately by LoadLazy. Name is cast directly, so
			// a DBNull in that column throws InvalidCastException.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDApplicationPlanning = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONPLANNING].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			// A DBNull XML definition column maps to Guid.Empty; UpdateMember maps it back to
			// DBNull.
			if (!(dr[MEMBER_IDXMLDEFINITION] is System.DBNull))
			{
			m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			}
			else
			{
				m_IDXMLDefinition= System.Guid.Empty;
			}
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Forcing the lazy load first keeps m_XML from being written back as a default or
			// freed value, for example null after FreeUnchangedLazyProperties.
			if (!LazyLoaded())
			{
				LoadLazyProperties(true);
			}

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONPLANNING)] = m_IDApplicationPlanning;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
			// Guid.Empty is written as DBNull so a missing XML type is stored as null, not as an
			// all-zero Guid.
			if (m_IDXMLDefinition == System.Guid.Empty)
			{
			arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
			}
		}

		protected override void UpdateMemberFinished()
		{
			// After a save, the XML no longer counts as changed, so FreeUnchangedLazyProperties
			// may drop it.
			m_Changed_XML = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// An invalid object skips loading and leaves m_XML and its flags as they are.
			if (!IsValid)
				return;

			// Equivalent to loading when XML has not been loaded yet or when refresh is true. A
			// refresh therefore replaces an unsaved assigned value. DBNull becomes null here, not
			// the "" default.
			if ((!m_Lazy_XML) || (m_Lazy_XML && (refresh != false)))
			{
				if (!(dr[MEMBER_XML] is System.DBNull))
				{
				m_XML = (string) dr[MEMBER_XML]; 
				}
				else
				{
					m_XML = null;
				}
				m_Lazy_XML = true;
				m_Changed_XML = false;

			}
		}




		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only loaded XML that has not been changed is dropped; the next read of XML loads it
			// again.
			if (m_Lazy_XML && !m_Changed_XML)
			{
				m_Lazy_XML = false;
				m_XML = null;
			}

		}


		/// <summary>
		/// Saves only a valid object that is checked out or new. It returns false only when Update
		/// fails and true in every other case, including when nothing is saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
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
