/*
 * Represents one subcube of a model cube, with its columns held in fields, a Definition text that
 * is loaded lazily, and a child collection of steps. RefreshMember fills the eager fields from a
 * row, LoadLazy fills Definition, and UpdateMember writes every column back by its position in the
 * table. Two flags, loaded and edited, decide when Definition may be dropped from memory and when
 * it must be reloaded before a save. The owning cube and the steps are resolved on demand through
 * the root's cache and factory.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelSubcube : DataObjectBase
	{
		private ObjectId _id;

		internal const string CLASSNAME = "ModelSubcube";
		internal const string OBJECT_TYPE = "ModelSubcube";
		internal const bool OBJECTGROUP_SSO = false;
		// Members 
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELCUBE = "IDModelCube";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_USEZEROOUT = "UseZeroOut";
		internal const string MEMBER_FACTFILL = "FactFill";
		internal const string MEMBER_DEFINITION = "Definition";
		internal const string MEMBER_FILLCHECK = "FillCheck";
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDModelCube { get { return MEMBER_IDMODELCUBE; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_UseZeroOut { get { return MEMBER_USEZEROOUT; } }
		public static string Property_FactFill { get { return MEMBER_FACTFILL; } }
		public static string Property_Definition { get { return MEMBER_DEFINITION; } }
		public static string Property_FillCheck { get { return MEMBER_FILLCHECK; } }

		// persistent member vars
		private Guid m_ID = System.Guid.Empty;
		private Guid m_IDModelCube = System.Guid.Empty;
		private string m_Name = "";
		private string m_Description = null;
		private bool m_UseZeroOut = false;
		private bool m_FactFill = false;
		private string m_Definition = null;
		// lazy data members
		private bool m_Lazy_Definition = false;
		private bool m_Changed_Definition = false;
		private bool m_FillCheck = false;

		/// <summary>
		/// Created on the first read of ModelSubcubeSteps; Clear resets it to null.
		/// </summary>
		private ModelSubcubeSteps m_ModelSubcubeSteps;

		internal override StringCollection DataMembers()
		{
			StringCollection col = 
				new StringCollection()
				{
					MEMBER_ID, MEMBER_IDMODELCUBE, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_USEZEROOUT, MEMBER_FACTFILL, MEMBER_DEFINITION, MEMBER_FILLCHECK
				};
			return col;
		}

		protected internal ModelSubcube(DataCollectionBase<ModelSubcube> Parent, bool ReadOnly)
		:
		base(Parent, ReadOnly)
		{
		}

		public override System.Guid Identification()
		{
			return m_ID;
		}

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
			if (ID == System.Guid.Empty)
			{
				return;
			}
			if(m_ModelSubcubeSteps != null)
			{
				m_ModelSubcubeSteps.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			// m_ID is not reset, so the object keeps its identity while the other members and the
			// cached steps go back to their initial state.
			base.Clear();
			m_IDModelCube = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_UseZeroOut = false;
			m_FactFill = false;
			m_Definition = null;
			m_Lazy_Definition = false;
			m_Changed_Definition = false;
			m_FillCheck = false;
			m_ModelSubcubeSteps = null;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Finish refresh
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelCube = DWConvertion.ToGuid(dr[MEMBER_IDMODELCUBE].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			m_UseZeroOut = DWConvertion.ToBoolean(dr[MEMBER_USEZEROOUT]);
			m_FactFill = DWConvertion.ToBoolean(dr[MEMBER_FACTFILL]);
			m_FillCheck = DWConvertion.ToBoolean(dr[MEMBER_FILLCHECK]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// RefreshMember never reads Definition, so it is loaded first. Otherwise an unloaded
			// Definition would be written as null over the stored text.
			if(!LazyLoaded())
			{
				LoadLazyProperties(true);
			}
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELCUBE)] = m_IDModelCube;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_USEZEROOUT)] = m_UseZeroOut;
			arr[dt.Columns.IndexOf(MEMBER_FACTFILL)] = m_FactFill;
			arr[dt.Columns.IndexOf(MEMBER_DEFINITION)] = m_Definition;
			arr[dt.Columns.IndexOf(MEMBER_FILLCHECK)] = m_FillCheck;
		}

		/// <summary>
		/// After a save, an edited Definition matches the database, so clearing the flag lets
		/// FreeUnchangedLazyProperties release it again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			//Reset changes
			m_Changed_Definition = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
				return;
			}
			// This reduces to: load when not yet loaded, or when refresh is true. With refresh
			// false, a loaded and possibly edited Definition is kept. With refresh true, the row
			// value replaces it and its edit flag is cleared.
			if (!m_Lazy_Definition || (m_Lazy_Definition && refresh != false))
			{
				// load from database
				if (!(dr[MEMBER_DEFINITION] is DBNull))
				{
					m_Definition = (string)dr[MEMBER_DEFINITION];
				}
				else
				{
					m_Definition = null;
				}
				m_Lazy_Definition = true;
				m_Changed_Definition = false;
			}
		}
		/// <summary>
		/// Definition is freed only when it is loaded and unedited, so unsaved text survives. With
		/// recursive set, the loaded steps unload their own properties too.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// not changed ones
			if (m_Lazy_Definition && !m_Changed_Definition)
			{
				m_Lazy_Definition = false;
				m_Definition = null;
			}
			if(recursive && m_ModelSubcubeSteps != null)
			{
				m_ModelSubcubeSteps.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// Saves this object only if it is checked out or new, then, if recursive is set, the steps
		/// that were loaded. The first false result stops the save and is passed up. An invalid
		/// object is skipped and counts as success.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive,
			bool throwException)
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
				if (recursive && m_ModelSubcubeSteps != null)
				{
					if (!m_ModelSubcubeSteps.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
			}
			return true;
		}



		public Guid ID { get { return m_ID; } }
		public ObjectId Oid
		{
			// Built from m_ID on the first read and reused after that.
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		public ModelSubcubeHistories History
		{
			get
			{
				// Each read creates a new history collection through the factory.
				ModelSubcubeHistories rename
					= this.Root().Factory.CreateModelSubcubeHistories(this.Root(), this);
				return rename;
			}
		}


		#region Member IDModelCube

		public Guid IDModelCube
		{
			get
			{
				OnAccess();
				return m_IDModelCube;
			}
			set
			{
				// OnAccess runs only when the root allows it. CanChange(true) gates the write, and
				// SetChanged marks the object for saving.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_IDModelCube = value;
					// When the new cube resolves and its ModelSubcubes collection is not the
					// current parent, the object moves into it. Example: switching from cube A to
					// cube B moves it from A.ModelSubcubes to B.ModelSubcubes.
					if (ModelCube != null && !Parent.Equals(ModelCube.ModelSubcubes))
					{
						ApplicationContext.Log.Debug(GetType(), 101,
							"ModelSubcube {0} is changing Parent to {1}",
							Identification(),ModelCube.Identification());
						Parent = ModelCube.ModelSubcubes;
					}
					SetChanged();
				}
			}
		}

		public ModelCube ModelCube
		{
			get
			{
				// An empty ID gives null. Otherwise the cache is tried first; on a miss, a cube
				// list is loaded with a where clause on the upper-case ID and indexed by that ID.
				if (m_IDModelCube != System.Guid.Empty)
				{
					ITreeBase atb = this.Root().Cache.GetObject(m_IDModelCube);
					if (atb is ModelCube)
						return (ModelCube)atb;

					ModelCubes modelcubeList = 
						this.Root().Factory.CreateModelCubes(null, IsReadOnly);

					modelcubeList.Init(DataObjectBase.WC_PREFIX
						+ "ID='"
						+ m_IDModelCube.ToString().ToUpper()
						+ "'");
					return modelcubeList[m_IDModelCube];

				}
				return null;
			}
		}

		#endregion

		#region Member Name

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
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		#endregion

		#region Member Description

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
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		#endregion

		#region Member UseZeroOut

		public bool UseZeroOut
		{
			get
			{
				OnAccess();
				return m_UseZeroOut;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_UseZeroOut = value;
					SetChanged();
				}
			}
		}

		#endregion

		#region Member FactFill

		public bool FactFill
		{
			get
			{
				OnAccess();
				return m_FactFill;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_FactFill = value;
					SetChanged();
				}
			}
		}

		#endregion

		#region Member Definition

		public string Definition
		{
			get
			{
				OnAccess();
				// Loads the lazy properties only when neither Definition nor the object as a whole
				// has been loaded.
				if(!m_Lazy_Definition  && ! LazyLoaded())
				 LoadLazyProperties(true);

				return m_Definition;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Definition = value;
					// Marking the value as both loaded and changed keeps LoadLazy without refresh,
					// and FreeUnchangedLazyProperties, from discarding it.
					m_Lazy_Definition = true;
					m_Changed_Definition = true;
					SetChanged();
				}
			}
		}

		#endregion

		#region Member FillCheck

		public bool FillCheck
		{
			get
			{
				OnAccess();
				return m_FillCheck;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_FillCheck = value;
					SetChanged();
				}
			}
		}

		#endregion

		public ModelSubcubeSteps ModelSubcubeSteps
		{
			get
			{
				// Created once, and only for an object that has an ID. It is filtered on
				// IDModelSubcube equal to this ID in upper case, and the second Init argument is
				// false for a new object.
				if (m_ModelSubcubeSteps == null && Identification() != System.Guid.Empty)
				{
					m_ModelSubcubeSteps =
						this.Root().Factory.CreateModelSubcubeSteps(this, IsReadOnly);
					m_ModelSubcubeSteps.Init(DataObjectBase.WC_PREFIX
						+ "IDModelSubcube='"
						+ Identification().ToString().ToUpper()
						+ "'", !this.IsNew);
				}
				return m_ModelSubcubeSteps;
			}
		}

	}

}
