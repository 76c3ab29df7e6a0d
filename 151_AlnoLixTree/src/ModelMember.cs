/*
 * Represents one member of a model dimension as a data object whose fields mirror the columns
 * listed in DataMembers. RefreshMember reads a DataRow into the fields, and UpdateMember writes
 * them back into an object array positioned by column name. Getters call OnAccess, and setters
 * store values only when CanChange(true) allows it and then call SetChanged. Two child collections
 * hang off the member: relations filtered on ParentMember, and attribute values filtered on
 * IDModelMember. Both are created on first access and then take part in refresh, unload and
 * recursive save. The owning ModelDimension is resolved from the root cache, with a filtered query
 * as the fallback.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	// Klasse zum Lesen/Schreiben von Merkmalswerten
	
	public class ModelMember : DataObjectBase
	{
		// Klassen-Name fuer Method-Call
		internal const string CLASSNAME = "ModelMember";

		// Objekt-Typ
		internal const string OBJECT_TYPE = "ModelMember";

		// Liegt dieses Objekt in einer SSO-Gruppe ?
		internal const bool OBJECTGROUP_SSO = false;

		// Name der Spalten in der Tabelle
		internal const string MEMBER_ID						= "ID";
		internal const string MEMBER_IDMODELDIMENSION		    = "IDModelDimension";
		internal const string MEMBER_NAME               = "Name";
		internal const string MEMBER_DESCRIPTION        = "Description";
		internal const string MEMBER_ORDINAL            = "Ordinal";
		/// <summary>
		/// These names must match the table columns, because they are used for reading, for writing
		/// and in DataMembers.
		/// </summary>
		internal const string MEMBER_TYPE               = "Type";

		// Datenhaltung
		private Guid m_ID = Guid.Empty;
		private Guid m_IDModelDimension = Guid.Empty;
		private string m_Name = String.Empty;
		private string m_Description = null;
		/// <summary>
		/// Ordinal starts at 0 and Type starts as an empty string, the values that Clear also
		/// restores.
		/// </summary>
		private int m_Ordinal = 0;
		private string m_Type = String.Empty;


		// Referenzen
		private ModelMemberRelations m_ModelMemberRelations = null;
		private ModelMemberAttributeValues m_ModelMemberAttributeValues = null;


		#region "Property-Accessor"

		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static string Property_IDModelDimension
		{
			get
			{
				return MEMBER_IDMODELDIMENSION;
			}
		}

		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}

		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}

		public static string Property_Ordinal
		{
			get
			{
				return MEMBER_ORDINAL;
			}
		}

		public static string Property_Type
		{
			get
			{
				return MEMBER_TYPE;
			}
		}

		
		

		#endregion


		#region "Basis-Funktionalitaeten"

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new StringCollection { 	MEMBER_ID,
													    MEMBER_IDMODELDIMENSION,
										                MEMBER_NAME,
										                MEMBER_DESCRIPTION,
										                MEMBER_ORDINAL,
										                MEMBER_TYPE	};
		}

		protected internal ModelMember(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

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
			return CLASSNAME;
		}

		protected override void RefreshCollections()
		{
			// The child collections are refreshed only if they already exist and the member has an
			// ID, so a refresh never creates them.
			if (this.ID != Guid.Empty)
			{
	 			if(m_ModelMemberRelations != null)
					m_ModelMemberRelations.ForceRefresh();
	 			if(m_ModelMemberAttributeValues != null)
					m_ModelMemberAttributeValues.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
	 			return false;
		}
		/// <summary>
		/// Every field except m_ID is reset. Both collection references are dropped, so they are
		/// rebuilt on next access.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDModelDimension = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_Ordinal = 0;
			m_Type = String.Empty;
			m_ModelMemberRelations = null;
			m_ModelMemberAttributeValues = null;
		}
		
		#endregion
		
		#region "RefreshMember, UpdateMember, UpdateMemberFinished, LoadLazy, FreeUnchangedLazyProperties"


		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Only Description has a DBNull branch. Name, Ordinal and Type must be non-null in the
		/// row, or the cast or Convert.ToInt32 throws.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID										= DWConvertion.ToGuid((dr[MEMBER_ID]).ToString());
			m_IDModelDimension						= DWConvertion.ToGuid((dr[MEMBER_IDMODELDIMENSION]).ToString());
			m_Name									= ((String)(dr[MEMBER_NAME]));

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description						= ((String)(dr[MEMBER_DESCRIPTION]));
			}
			else
			{
				m_Description						= null;
			}


			m_Ordinal								= Convert.ToInt32(dr[MEMBER_ORDINAL]);
			m_Type								   = ((String)(dr[MEMBER_TYPE]));
		}
		
		/// <summary>
		/// Unlike the SQL list link of the Excel documentation object, IDModelDimension is written
		/// as it stands, even when it is Guid.Empty.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]		 		   = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSION)]   = m_IDModelDimension;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]			   = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]		   = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)]			   = m_Ordinal;
			arr[dt.Columns.IndexOf(MEMBER_TYPE)]			   = m_Type;
		}

		protected override void UpdateMemberFinished()
		{}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
				return;
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if(m_ModelMemberRelations != null)
					m_ModelMemberRelations.UnloadLazyProperties(true);
				if(m_ModelMemberAttributeValues != null)
					m_ModelMemberAttributeValues.UnloadLazyProperties(true);
			}
		}
		/// <summary>
		/// Saving runs in order: the member's own row, then the attribute values, then the
		/// relations. The first failure returns false and skips the remaining steps. The
		/// collections are saved only when recursive is true and they have already been created.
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
				if (recursive)
				{
					if (m_ModelMemberAttributeValues != null)
					{
						if (!m_ModelMemberAttributeValues.UpdateChilds(recursive, throwException))
							return false;
					}
				}
				if (recursive)
				{
					if (m_ModelMemberRelations != null)
					{
						if (!m_ModelMemberRelations.UpdateChilds(recursive, throwException))
							return false;
					}
				}
			}
			return true;
		}

		#endregion

		#region "Properties"

		/// <summary>
		/// ID skips OnAccess, unlike the other getters.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public new ModelMembers Parent
		{
			get
			{
				OnAccess();
				return (ModelMembers)m_Parent;
			}
		}
		
		/// <summary>
		/// The factory is called on each read, and nothing is cached in this object.
		/// </summary>
		public ModelMemberHistories History
		{
			get
			{
				ModelMemberHistories history = this.Root().Factory.CreateModelMemberHistories(this.Root(), this);			
				return history;
			}
		}
		

		public Guid IDModelDimension
		{
			get
			{
				OnAccess();
				return m_IDModelDimension;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					m_IDModelDimension = value;
					SetChanged();
				}
			}
		}

		public ModelDimension ModelDimension
		{
			get
			{
				// OnAccess runs before m_IDModelDimension is checked. An empty ID returns null
				// without any lookup.
				OnAccess();
				if (m_IDModelDimension != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModelDimension);
					if (obj is ModelDimension)
					{
						return ((ModelDimension)(obj));
					}
					else
					{
   						ModelDimensions	classes = this.Root().Factory.CreateModelDimensions(null, this.IsReadOnly);
						// For example, a dimension ID that is not in the cache as a ModelDimension
						// produces a ModelDimensions collection filtered on ID='<upper-case
						// guid>', which is then indexed by that Guid.
						classes.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModelDimension.ToString().ToUpper() + "'");
						return classes[m_IDModelDimension];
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
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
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
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public int Ordinal
		{
			get
			{
				OnAccess();
				return m_Ordinal;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					// Nothing here checks Ordinal against other members, so duplicate or negative
					// values are stored as given.
					m_Ordinal = value;
					SetChanged();
				}
			}
		}

		public string Type
		{
			get
			{
				OnAccess();
				return m_Type;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Type = value;
					SetChanged();
				}
			}
		}


		public ModelMemberRelations ModelMemberRelations
		{
			get
			{
				// Only rows whose ParentMember column equals this member's ID are loaded, so this
				// holds the relations where the member is the parent. While the ID is Guid.Empty,
				// the getter returns null.
				if (m_ModelMemberRelations == null && this.Identification() != Guid.Empty)
				{	
					m_ModelMemberRelations = this.Root().Factory.CreateModelMemberRelations(this, IsReadOnly);
					m_ModelMemberRelations.Init(WC_PREFIX + "ParentMember='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}

				return m_ModelMemberRelations;
			}
		}

		public ModelMemberAttributeValues ModelMemberAttributeValues
		{
			get
			{
				// The filter is on IDModelMember. As with the relations, the second Init argument
				// is !IsNew, and nothing is created before the member has an ID.
				if (m_ModelMemberAttributeValues == null && this.Identification() != Guid.Empty)
				{	
					m_ModelMemberAttributeValues = this.Root().Factory.CreateModelMemberAttributeValues(this, IsReadOnly);
					m_ModelMemberAttributeValues.Init(WC_PREFIX + "IDModelMember='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}

				return m_ModelMemberAttributeValues;
			}
		}
		#endregion
		
	}
}
