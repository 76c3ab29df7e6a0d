/*
 * Represents one Excel documentation definition of a model as a data object whose fields mirror
 * the columns listed in DataMembers. RefreshMember fills the fields from a DataRow, and
 * UpdateMember writes them back into an object array positioned by the DataTable's column names.
 * Public getters call OnAccess before reading. Public setters call OnAccess only when
 * AllowSetterToRefreshMember is set, store a value only when CanChange(true) allows it, and then
 * call SetChanged. The linked Model and ModelSQLList are looked up in the root cache by ID, with a
 * filtered collection query as the fallback. The steps collection is created on first access and
 * then takes part in refresh, unload and recursive save.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelDocumentationExcel : DataObjectBase
	{
		// Klassen-Name fuer Method-Call
		internal const string CLASSNAME = "ModelDocumentationExcel";

		// Objekt-Typ
		internal const string OBJECT_TYPE = "ModelDocumentationExcel";

		// Liegt dieses Objekt in einer SSO-Gruppe ?
		internal const bool OBJECTGROUP_SSO = false;

		// Name der Spalten in der Tabelle
		internal const string MEMBER_ID								= "ID";
		/// <summary>
		/// These column names are used in DataMembers, RefreshMember, UpdateMember and the filter
		/// strings; each one must match a column of the table exactly.
		/// </summary>
		internal const string MEMBER_IDMODEL							= "IDModel";
		internal const string MEMBER_NAME						= "Name";
		internal const string MEMBER_DESCRIPTION				= "Description";
		internal const string MEMBER_DESTINATIONFILENAME		= "DestinationFilename";
		internal const string MEMBER_TEMPLATENAME				= "Templatename";
		internal const string MEMBER_IDMODELSQLLIST				= "IDModelSQLList";

		// Datenhaltung
		private Guid m_ID = Guid.Empty;
		private Guid m_IDModel = Guid.Empty;
		private string m_Name = String.Empty;
		/// <summary>
		/// Description, DestinationFilename and Templatename start as null, matching RefreshMember,
		/// which maps DBNull to null. Name starts as String.Empty and has no null branch.
		/// </summary>
		private string m_Description = null;
		private string m_DestinationFilename = null;
		private string m_Templatename = null;
		/// <summary>
		/// Guid.Empty here means "no SQL list"; UpdateMember turns it into DBNull when writing.
		/// </summary>
		private Guid m_IDModelSQLList = Guid.Empty;


		// Referenzen
		private ModelDocumentationExcelSteps m_ModelDocumentationExcelSteps = null;


		#region "Property-Accessor"

		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static string Property_IDModel
		{
			get
			{
				return MEMBER_IDMODEL;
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

		public static string Property_DestinationFilename
		{
			get
			{
				return MEMBER_DESTINATIONFILENAME;
			}
		}

		public static string Property_Templatename
		{
			get
			{
				return MEMBER_TEMPLATENAME;
			}
		}

		public static string Property_IDModelSQLList
		{
			get
			{
				return MEMBER_IDMODELSQLLIST;
			}
		}

		
		

		#endregion


		#region "Basis-Funktionalitaeten"

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new StringCollection { 	MEMBER_ID,
													    MEMBER_IDMODEL,
										                MEMBER_NAME,
										                MEMBER_DESCRIPTION,
										                MEMBER_DESTINATIONFILENAME,
										                MEMBER_TEMPLATENAME,
										                MEMBER_IDMODELSQLLIST	};
		}

		protected internal ModelDocumentationExcel(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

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
			// An empty ID means the object has no identity yet, so nothing is refreshed. The steps
			// collection is refreshed only if it was already created, so this call never forces it
			// to load.
			if (this.ID != Guid.Empty)
			{
	 			if(m_ModelDocumentationExcelSteps != null)
					m_ModelDocumentationExcelSteps.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
	 			return false;
		}
		/// <summary>
		/// Every data field except m_ID is reset. Dropping the steps reference makes the next
		/// ModelDocumentationExcelSteps read build a fresh collection, as long as the ID is not
		/// empty.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDModel = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_DestinationFilename = null;
			m_Templatename = null;
			m_IDModelSQLList = Guid.Empty;
			m_ModelDocumentationExcelSteps = null;
		}
		
		#endregion
		
		#region "RefreshMember, UpdateMember, UpdateMemberFinished, LoadLazy, FreeUnchangedLazyProperties"


		/// <summary>
		/// Because lazy loading is switched off, LoadLazy below does nothing beyond an early
		/// return.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Name is cast without a DBNull check, so the column must be non-null, or the cast
			// throws InvalidCastException.
			m_ID										= DWConvertion.ToGuid((dr[MEMBER_ID]).ToString());
			m_IDModel								= DWConvertion.ToGuid((dr[MEMBER_IDMODEL]).ToString());
			m_Name									= ((String)(dr[MEMBER_NAME]));

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description						= ((String)(dr[MEMBER_DESCRIPTION]));
			}
			else
			{
				m_Description						= null;
			}

			if (!(dr[MEMBER_DESTINATIONFILENAME] is DBNull))
			{
				m_DestinationFilename				= ((String)(dr[MEMBER_DESTINATIONFILENAME]));
			}
			else
			{
				m_DestinationFilename				= null;
			}

			if (!(dr[MEMBER_TEMPLATENAME] is DBNull))
			{
				m_Templatename						= ((String)(dr[MEMBER_TEMPLATENAME]));
			}
			else
			{
				m_Templatename						= null;
			}

			// A null SQL list column becomes Guid.Empty; this is the reverse of the mapping in
			// UpdateMember, so a null column stays null after a read and write round trip.
			if (!(dr[MEMBER_IDMODELSQLLIST] is DBNull))
			{
				m_IDModelSQLList						= DWConvertion.ToGuid((dr[MEMBER_IDMODELSQLLIST]).ToString());
			}
			else
			{
				m_IDModelSQLList						= Guid.Empty;
			}
		}
		
		/// <summary>
		/// Each slot is found by column name through IndexOf, so arr must be laid out like
		/// dt.Columns. A column missing from dt gives index -1, and the assignment throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]		 				   = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)]					 				   = m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]			   = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]		   = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_DESTINATIONFILENAME)]	 = m_DestinationFilename;
			arr[dt.Columns.IndexOf(MEMBER_TEMPLATENAME)]		   = m_Templatename;

			// For example, an ID of Guid.Empty is written as DBNull.Value, and any other Guid is
			// written unchanged.
			if (m_IDModelSQLList == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)]		   = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)]		   = m_IDModelSQLList;
			}
		}

		protected override void UpdateMemberFinished()
		{}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
				return;
		}
		
		/// <summary>
		/// Only a recursive call does any work: it passes the unload on to the steps collection, if
		/// one exists, because this object has no lazy properties of its own.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if(m_ModelDocumentationExcelSteps != null)
					m_ModelDocumentationExcelSteps.UnloadLazyProperties(true);
			}
		}
		/// <summary>
		/// An invalid object returns true without saving. Its own row is saved only when it is
		/// checked out or new. A failed Update returns false before the children are touched. The
		/// steps are saved only when recursive is true and the collection has already been created.
		/// For example, a new object with recursive false saves only its own row.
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
					if (m_ModelDocumentationExcelSteps != null)
					{
						if (!m_ModelDocumentationExcelSteps.UpdateChilds(recursive, throwException))
							return false;
					}
				}
			}
			return true;
		}

		#endregion

		#region "Properties"

		/// <summary>
		/// Unlike the other getters, ID reads the field without calling OnAccess.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public new ModelDocumentationExcels Parent
		{
			get
			{
				OnAccess();
				return (ModelDocumentationExcels)m_Parent;
			}
		}
		
		/// <summary>
		/// The factory is called on every read and nothing is cached here, so callers that need the
		/// history several times should keep the result.
		/// </summary>
		public ModelDocumentationExcelHistories History
		{
			get
			{
				ModelDocumentationExcelHistories history = this.Root().Factory.CreateModelDocumentationExcelHistories(this.Root(), this);			
				return history;
			}
		}
		

		public Guid IDModel
		{
			get
			{
				OnAccess();
				return m_IDModel;
			}
			set
			{
				// The setter does not compare the new value with the old one, so assigning an
				// equal value still calls SetChanged.
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					m_IDModel = value;
					SetChanged();
				}
			}
		}

		public Model Model
		{
			get
			{
				// This getter reads m_IDModel without calling OnAccess first. A cache entry that
				// is not a Model, including a missing one, leads to a Models collection filtered
				// on the ID, which is then indexed by that Guid.
				if (m_IDModel != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModel);
					if (obj is Model)
					{
						return ((Model)(obj));
					}
					else
					{
   						Models	classes = this.Root().Factory.CreateModels(null, this.IsReadOnly);
						// The Guid is uppercased before it goes into the filter text, so the
						// filter is the prefix followed by ID='<upper-case guid>'.
						classes.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModel.ToString().ToUpper() + "'");
						return classes[m_IDModel];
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

		public string DestinationFilename
		{
			get
			{
				OnAccess();
				return m_DestinationFilename;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					m_DestinationFilename = value;
					SetChanged();
				}
			}
		}

		public string Templatename
		{
			get
			{
				OnAccess();
				return m_Templatename;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Templatename = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// This setter bypasses CanChange and SetChanged, so assigning through it does not mark the
		/// object as changed.
		/// </summary>
		public Guid ModelSQLListID
		{
			get
			{
				return m_IDModelSQLList;
			}
			internal set
			{
				m_IDModelSQLList = value;
			}
		}
		public ModelSQLList ModelSQLList
		{
			get
			{
			OnAccess();

				if (m_IDModelSQLList != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDModelSQLList);
					if (obj is ModelSQLList)
					{
						return ((ModelSQLList)(obj));
					}
					else
					{
   						ModelSQLLists	classes = this.Root().Factory.CreateModelSQLLists(null, this.IsReadOnly);
						classes.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDModelSQLList.ToString().ToUpper() + "'");
						return classes[m_IDModelSQLList];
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
				{
					OnAccess();
				}
				if (this.CanChange(true))
				{
					if (value != null)
					{
						// An object from a different root is not linked; the ID is cleared
						// instead. SetChanged is called in all three branches, including when the
						// value is null.
						if (this.Root() == value.Root())
						{
							m_IDModelSQLList = value.Identification();
						}
						else
						{
							m_IDModelSQLList = Guid.Empty;
						}
					}
					else
					{
						m_IDModelSQLList = Guid.Empty;
					}
					SetChanged();
				}
			}
		}



		public ModelDocumentationExcelSteps ModelDocumentationExcelSteps
		{
			get
			{
				// For an object whose ID is still Guid.Empty the collection is not created, and
				// the getter returns null. The second Init argument is !IsNew, which separates a
				// new object from a stored one.
				if (m_ModelDocumentationExcelSteps == null && this.Identification() != Guid.Empty)
				{	
					m_ModelDocumentationExcelSteps = this.Root().Factory.CreateModelDocumentationExcelSteps(this, IsReadOnly);
					m_ModelDocumentationExcelSteps.Init(WC_PREFIX + "IDModelDocumentationExcel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}

				return m_ModelDocumentationExcelSteps;
			}
		}
		#endregion
		
	}
}
