/*
 * Represents one model dimension record and maps it between a DataRow and typed fields.
 * RefreshMember reads the row, with DBNull turned into Guid.Empty or null. UpdateMember writes the
 * fields back into a value array indexed by the table's column positions. Property setters go
 * through CanChange and SetChanged; reference properties resolve stored Guids through the root
 * cache, or through a filtered collection when the cache misses. Four child collections keyed on
 * IDModelDimension are created on first access. Refresh, unload and recursive save touch only the
 * child collections that already exist.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	/// <summary>
	/// ModelDimension
	/// </summary>
	public class ModelDimension : DataObjectBase
	{
		#region Private constants
		// members
		internal const string CLASSNAME         = "ModelDimension";
		/// <summary>
		/// ObjectType returns this value. The MEMBER_ constants are the column names used to read
		/// and write the row.
		/// </summary>
		internal const string OBJECT_TYPE       = "ModelDimension";
		internal const bool OBJECTGROUP_SSO  = false;
		internal const string MEMBER_ID				= "ID";
		internal const string MEMBER_IDMODEL				= "IDModel";
		internal const string MEMBER_IDDIMENSIONTYPE				= "IDDimensionType";
		internal const string MEMBER_NAME				= "Name";
		internal const string MEMBER_DESCRIPTION				= "Description";
		internal const string MEMBER_FLATENTRY				= "FlatEntry";
		internal const string MEMBER_USEOFFLINE				= "UseOffline";
		internal const string MEMBER_IDDACCUBE				= "IDDACCube";

		// PropertyNames
		public static string Property_ID
		{
			// These public properties expose the column names, for example for building filters
			// outside the class.
			get { return ModelDimension.MEMBER_ID; }
		}
		public static string Property_IDModel
		{
			get { return ModelDimension.MEMBER_IDMODEL; }
		}
		public static string Property_IDDimensionType
		{
			get { return ModelDimension.MEMBER_IDDIMENSIONTYPE; }
		}
		public static string Property_Name
		{
			get { return ModelDimension.MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return ModelDimension.MEMBER_DESCRIPTION; }
		}
		public static string Property_FlatEntry
		{
			get { return ModelDimension.MEMBER_FLATENTRY; }
		}
		public static string Property_UseOffline
		{
			get { return ModelDimension.MEMBER_USEOFFLINE; }
		}
		public static string Property_IDDACCube
		{
			get { return ModelDimension.MEMBER_IDDACCUBE; }
		}

		internal override System.Collections.Specialized.StringCollection DataMembers() 
		{
			// Each call returns a new collection listing the eight columns.
			return new StringCollection() { MEMBER_ID, MEMBER_IDMODEL, MEMBER_IDDIMENSIONTYPE, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_FLATENTRY, MEMBER_USEOFFLINE, MEMBER_IDDACCUBE };
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Set by RefreshMember and Identification(Guid); Clear here does not reset it.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDModel;
		private System.Guid m_IDDimensionType;
		private string m_Name = string.Empty;
		private string m_Description = null;
		private bool m_FlatEntry = false;
		private bool m_UseOffline = false;
		/// <summary>
		/// Guid.Empty means no cube; UpdateMember stores it as DBNull, and RefreshMember reads
		/// DBNull back as Guid.Empty.
		/// </summary>
		private System.Guid m_IDDACCube;

		/// <summary>Represents the private member m_ModelMembers </summary>
		private ModelMembers m_ModelMembers;

		/// <summary>Represents the private member m_ModelSets </summary>
		private ModelSets m_ModelSets;

		/// <summary>Represents the private member m_ModelDimensionSteps </summary>
		private ModelDimensionSteps m_ModelDimensionSteps;

		/// <summary>Represents the private member m_ModelDimensionAttributeTables </summary>
		private ModelDimensionAttributeTables m_ModelDimensionAttributeTables;

		#endregion

		#region Protected methods

		protected internal ModelDimension(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return this.m_ID;
		}

		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return ModelDimension.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return (true);
		}

		public override string IdentificationName()
		{
			// Like the property getters, it calls OnAccess before returning the name.
			OnAccess();
			return this.m_Name;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return CLASSNAME;
		}

		/// <summary>
		/// RefreshCollections
		/// </summary>
		protected override void RefreshCollections()
		{
			// A dimension without an ID has no children to reload. Collections never read so far
			// are not created here.
			if (this.ID == Guid.Empty)
				return;

			if (this.m_ModelMembers!= null)
				this.m_ModelMembers.ForceRefresh();

			if (this.m_ModelSets!= null)
				this.m_ModelSets.ForceRefresh();

			if (this.m_ModelDimensionSteps!= null)
				this.m_ModelDimensionSteps.ForceRefresh();

			if (this.m_ModelDimensionAttributeTables!= null)
				this.m_ModelDimensionAttributeTables.ForceRefresh();

		}

        /// <returns>true - if name property was changed, otherwise - false</returns>
		protected override bool MakeNameUnique()
		{
            // Always false: the name is never altered to make it unique.
            return false;
		} // end of MakeNameUnique

		protected internal override void Clear()
		{
			// The base state is cleared first, then every field except m_ID goes back to its
			// initial value.
			base.Clear();
			this.m_IDModel = Guid.Empty;
			this.m_IDDimensionType = Guid.Empty;
			this.m_Name = string.Empty;
			this.m_Description = null;
			this.m_FlatEntry = false;
			this.m_UseOffline = false;
			this.m_IDDACCube = Guid.Empty;

			this.m_ModelMembers = null;
			this.m_ModelSets = null;
			this.m_ModelDimensionSteps = null;
			this.m_ModelDimensionAttributeTables = null;

		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// The two IDs and Name are read without a DBNull check, so a DBNull Name fails the
			// string cast with an InvalidCastException. The three nullable columns fall back to
			// Guid.Empty or null.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			if (!(dr[MEMBER_IDDIMENSIONTYPE] is DBNull))
			{
				this.m_IDDimensionType = DWConvertion.ToGuid(dr[MEMBER_IDDIMENSIONTYPE].ToString());
			}
			else
			{
				this.m_IDDimensionType = Guid.Empty;
			}
			this.m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				this.m_Description = null;
			}
			this.m_FlatEntry = DWConvertion.ToBoolean(dr[MEMBER_FLATENTRY]);
			this.m_UseOffline = DWConvertion.ToBoolean(dr[MEMBER_USEOFFLINE]);
			if (!(dr[MEMBER_IDDACCUBE] is DBNull))
			{
				this.m_IDDACCube = DWConvertion.ToGuid(dr[MEMBER_IDDACCUBE].ToString());
			}
			else
			{
				this.m_IDDACCube = Guid.Empty;
			}
		}

		/// <summary>
		/// UpdateMember
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Each value goes to the array slot that IndexOf gives for its column, so the column
			// order of the table decides the layout. An empty dimension type or cube Guid is
			// written as DBNull.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = this.m_IDModel;
			if (this.m_IDDimensionType == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDIMENSIONTYPE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDIMENSIONTYPE)] = this.m_IDDimensionType;
			}
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_FLATENTRY)] = this.m_FlatEntry;
			arr[dt.Columns.IndexOf(MEMBER_USEOFFLINE)] = this.m_UseOffline;
			if (this.m_IDDACCube == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDACCUBE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDACCUBE)] = this.m_IDDACCube;
			}
		}

		/// <summary>
		/// Update finished
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// LoadLazy
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Child collections are unloaded only on a recursive call, and each passes recursive
			// true further down.
			if (recursive)
			{
				if (this.m_ModelMembers!= null)
				{
					this.m_ModelMembers.UnloadLazyProperties(true);
				}

				if (this.m_ModelSets!= null)
				{
					this.m_ModelSets.UnloadLazyProperties(true);
				}

				if (this.m_ModelDimensionSteps!= null)
				{
					this.m_ModelDimensionSteps.UnloadLazyProperties(true);
				}

				if (this.m_ModelDimensionAttributeTables!= null)
				{
					this.m_ModelDimensionAttributeTables.UnloadLazyProperties(true);
				}

			}

		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object returns true without saving. Its own row is written only when it
			// is checked out or new. The children follow in this order: members, attribute tables,
			// sets, steps. The first failure returns false, and the remaining saves are skipped.
			if(this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
						return false;
				}

				if (recursive && this.m_ModelMembers!= null)
				{
					if (!this.m_ModelMembers.UpdateChilds(recursive, throwException))
						return false;
				}

				if (recursive && this.m_ModelDimensionAttributeTables!= null)
				{
					if (!this.m_ModelDimensionAttributeTables.UpdateChilds(recursive, throwException))
						return false;
				}

				if (recursive && this.m_ModelSets!= null)
				{
					if (!this.m_ModelSets.UpdateChilds(recursive, throwException))
						return false;
				}

				if (recursive && this.m_ModelDimensionSteps!= null)
				{
					if (!this.m_ModelDimensionSteps.UpdateChilds(recursive, throwException))
						return false;
				}
			}
			return true;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public Guid ID
		{
			get{ return m_ID; }
		}

		public ModelDimensions Parent
		{
			get { OnAccess(); return ((ModelDimensions)this.m_Parent); }
		}

		public ModelDimensionHistories History
		{
			// The factory builds a new history collection on every read; nothing is cached.
			get{ ModelDimensionHistories obj = this.Root().Factory.CreateModelDimensionHistories(this.Root(), this); return obj; }
		}

		/// <summary>Property IDModel</summary>
		/// <value>The property represents field IDModel in the database.</value>
		public Guid IDModel
		{
			set 
			{
				// OnAccess runs only when the root allows setters to refresh. The value is stored
				// and marked changed only if CanChange(true) permits it.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_IDModel = value; SetChanged();
				} 
			}
			get
			{
				OnAccess();
				return this.m_IDModel;
			}
		}

		/// <summary>
		/// Model
		/// </summary>
		public Model Model
		{
			get 
			{ 
				// This getter reads m_IDModel directly, without calling OnAccess. The root cache
				// is tried first. On a miss, a new Models collection filtered by the upper-cased
				// ID is loaded and indexed by the Guid, which can return null if no row matches.
				if (this.m_IDModel != Guid.Empty)
				{
					ITreeBase ret = this.Root().Cache.GetObject(this.m_IDModel);
					if (ret is Model)
					{
						return (Model)ret;
                    }
					else
					{
						Models obj = this.Root().Factory.CreateModels(null, IsReadOnly);
						obj.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDModel.ToString().ToUpper() + "'");
						return obj[this.m_IDModel];
					}
				}
				return null;
			}
		}

		public EModelDimensionType DimensionTypeEnum
		{
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				// Reflection finds the enum field of the same name and parses its
				// EnumMetaIdentificationAttribute ID into the Guid. A value with no matching
				// public static field leaves the dimension type unchanged.
				System.Type t = value.GetType();
				System.Reflection.FieldInfo fi = t.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if (fi != null)
				{
					object[] attributes = fi.GetCustomAttributes(false);
					for (int i=0; i<attributes.Length; i++)
					{
						// Check for EnumMetaIdentificationAttribute
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							this.m_IDDimensionType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
							this.SetChanged();
						}
					}
				}
			}
			get 
			{
				OnAccess();
				// Each enum field's attribute ID is compared with the upper-cased hyphenated Guid
				// string, so an ID matches only if it is stored in that upper-case form. If no
				// field matches, Unknown is returned. GetValue ignores its argument for a static
				// field.
				System.Type t = typeof(EModelDimensionType);
				foreach (System.Reflection.FieldInfo fi in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					object[] attributes = fi.GetCustomAttributes(false);
					for (int i=0; i<attributes.Length; i++)
					{
						// Check for EnumMetaIdentificationAttribute
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute) &&
							this.m_IDDimensionType.ToString().ToUpper() == (((EnumMetaIdentificationAttribute)attributes[i]).ID))
						{
							return (EModelDimensionType) fi.GetValue(fi);
						}
					}
				}
				return EModelDimensionType.Unknown;
			}
		}

        /// <summary>Property DimensionTypeID</summary>
        /// <value>The property represents field IDDimensionType in the database.</value>
        public Guid DimensionTypeID
        {
			// The internal setter writes the field directly, skipping CanChange and SetChanged.
			internal set	{m_IDDimensionType = value;}
			get	{return m_IDDimensionType;}
        }

		/// <summary>
		/// DimensionType
		/// </summary>
		public ModelDimensionType DimensionType
		{
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				// Null, or a type from another root, clears the reference to Guid.Empty. The
				// object is still marked changed in every branch that passes CanChange.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDDimensionType = value.Identification();
						}
						else
						{
							this.m_IDDimensionType = Guid.Empty;
						}
					}
					else
					{
						this.m_IDDimensionType = Guid.Empty;
					}
					this.SetChanged();
				}
			}
			get 
			{
				OnAccess();
				// It uses the same lookup as Model: the cache first, then a new
				// ModelDimensionTypes collection filtered by the ID.
				if (this.m_IDDimensionType != Guid.Empty)
				{
					ITreeBase ret = this.Root().Cache.GetObject(this.m_IDDimensionType);
					if (ret is ModelDimensionType)
					{
						return (ModelDimensionType)ret;
                    }
					else
					{
						ModelDimensionTypes obj = this.Root().Factory.CreateModelDimensionTypes(null, IsReadOnly);
						obj.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDDimensionType.ToString().ToUpper() + "'");
						return obj[this.m_IDDimensionType];
					}
				}
				return null;
			}
		}

		/// <summary>Property Name</summary>
		/// <value>The property represents field Name in the database.</value>
		public string Name
		{
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_Name = value; SetChanged();
				} 
			}
			get
			{
				OnAccess();
				return this.m_Name;
			}
		}

		/// <summary>Property Description</summary>
		/// <value>The property represents field Description in the database.</value>
		public string Description
		{
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_Description = value; SetChanged();
				} 
			}
			get
			{
				OnAccess();
				return this.m_Description;
			}
		}

		/// <summary>Property FlatEntry</summary>
		/// <value>The property represents field FlatEntry in the database.</value>
		public bool FlatEntry
		{
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_FlatEntry = value; SetChanged();
				} 
			}
			get
			{
				OnAccess();
				return this.m_FlatEntry;
			}
		}

		/// <summary>Property UseOffline</summary>
		/// <value>The property represents field UseOffline in the database.</value>
		public bool UseOffline
		{
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_UseOffline = value; SetChanged();
				} 
			}
			get
			{
				OnAccess();
				return this.m_UseOffline;
			}
		}

        /// <summary>Property DACCubeID</summary>
        /// <value>The property represents field IDDACCube in the database.</value>
        public Guid DACCubeID
        {
			// This internal setter also bypasses CanChange and change tracking.
			internal set	{m_IDDACCube = value;}
			get	{return m_IDDACCube;}
        }

		/// <summary>
		/// DACCube
		/// </summary>
		public ModelCube DACCube
		{
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				// It follows the same rules as the DimensionType setter: null, or a cube from
				// another root, stores Guid.Empty.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDDACCube = value.Identification();
						}
						else
						{
							this.m_IDDACCube = Guid.Empty;
						}
					}
					else
					{
						this.m_IDDACCube = Guid.Empty;
					}
					this.SetChanged();
				}
			}
			get 
			{
				OnAccess();
				if (this.m_IDDACCube != Guid.Empty)
				{
					// It resolves the cube through the cache, or through a new ModelCubes
					// collection filtered by the upper-cased ID.
					ITreeBase ret = this.Root().Cache.GetObject(this.m_IDDACCube);
					if (ret is ModelCube)
					{
						return (ModelCube)ret;
                    }
					else
					{
						ModelCubes obj = this.Root().Factory.CreateModelCubes(null, IsReadOnly);
						obj.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDDACCube.ToString().ToUpper() + "'");
						return obj[this.m_IDDACCube];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// m_ModelMembers
		/// </summary>
		public ModelMembers ModelMembers
		{
			get
			{
				// The collection is created once, and only while the dimension has an ID; before
				// that, the getter returns null. Its filter is IDModelDimension equal to the
				// upper-cased ID. The second Init argument is !IsNew, so an unsaved dimension
				// passes false.
				if (this.m_ModelMembers == null && this.Identification() != Guid.Empty)
				{
					this.m_ModelMembers = this.Root().Factory.CreateModelMembers(this, IsReadOnly);
					this.m_ModelMembers.Init(DataObjectBase.WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ModelMembers;
			}
		}

		/// <summary>
		/// m_ModelSets
		/// </summary>
		public ModelSets ModelSets
		{
			get
			{
				if (this.m_ModelSets == null && this.Identification() != Guid.Empty)
				{
					// Created lazily in the same way as ModelMembers, with the same
					// IDModelDimension filter.
					this.m_ModelSets = this.Root().Factory.CreateModelSets(this, IsReadOnly);
					this.m_ModelSets.Init(DataObjectBase.WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ModelSets;
			}
		}

		/// <summary>
		/// m_ModelDimensionSteps
		/// </summary>
		public ModelDimensionSteps ModelDimensionSteps
		{
			get
			{
				if (this.m_ModelDimensionSteps == null && this.Identification() != Guid.Empty)
				{
					// Created lazily in the same way, and also filtered on IDModelDimension.
					this.m_ModelDimensionSteps = this.Root().Factory.CreateModelDimensionSteps(this, IsReadOnly);
					this.m_ModelDimensionSteps.Init(DataObjectBase.WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ModelDimensionSteps;
			}
		}

		/// <summary>
		/// m_ModelDimensionAttributeTables
		/// </summary>
		public ModelDimensionAttributeTables ModelDimensionAttributeTables
		{
			get
			{
				if (this.m_ModelDimensionAttributeTables == null && this.Identification() != Guid.Empty)
				{
					// Created lazily in the same way; while the ID is Guid.Empty, the getter
					// returns null.
					this.m_ModelDimensionAttributeTables = this.Root().Factory.CreateModelDimensionAttributeTables(this, IsReadOnly);
					this.m_ModelDimensionAttributeTables.Init(DataObjectBase.WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ModelDimensionAttributeTables;
			}
		}
		#endregion
	}
}
