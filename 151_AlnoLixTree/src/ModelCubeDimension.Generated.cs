/*
 * Holds one link between a model cube and a model dimension: two Guid keys, a display ordinal and
 * two flags. Values move from a DataRow into the private fields through RefreshMember, and back
 * into a row array through UpdateMember. Both methods key the columns by the name constants that
 * DataMembers also lists. Public setters call OnAccess when the root allows it, check
 * CanChange(true), store the value and then call SetChanged. The ModelCube and ModelDimension
 * properties look up their Guid in the root cache first, and otherwise load a collection filtered
 * by that ID.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Внутреннее описание одномерного разреза модели куба. Нужно только для доступа к базе данных.			
	/// </summary>
	public class ModelCubeDimension : DataObjectBase
	{
		#region Static Private Members
		internal const string CLASSNAME = "ModelCubeDimension";
		internal const string OBJECT_TYPE = "ModelCubeDimension";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These strings are the DataRow column names used when reading and writing. Renaming one
		/// changes which column the field maps to.
		/// </summary>
		internal const string MEMBER_ID = "ID"; 
		internal const string MEMBER_IDMODELCUBE = "IDModelCube"; 
		internal const string MEMBER_IDMODELDIMENSION = "IDModelDimension"; 
		internal const string MEMBER_ORDINAL = "Ordinal"; 
		internal const string MEMBER_ISMEASURE = "IsMeasure"; 
		internal const string MEMBER_OMITFORCELLNOTES = "OmitForCellNotes"; 
		#endregion

		#region Static Public Members

		#region Static Property Name generator
		/// <summary>
		/// These expose the same column-name strings publicly, so callers can name columns without
		/// the internal constants.
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDModelCube { get { return MEMBER_IDMODELCUBE; } }
		public static string Property_IDModelDimension { get { return MEMBER_IDMODELDIMENSION; } }
		public static string Property_Ordinal { get { return MEMBER_ORDINAL; } }
		public static string Property_IsMeasure { get { return MEMBER_ISMEASURE; } }
		public static string Property_OmitForCellNotes { get { return MEMBER_OMITFORCELLNOTES; } }
		#endregion

		#endregion

		#region Private Members
		/// <summary>
		/// Set from the row in RefreshMember or through Identification(Guid). Clear does not reset
		/// it.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDModelCube;
		private System.Guid m_IDModelDimension;
		private int m_Ordinal;
		private bool m_IsMeasure;
		private bool m_OmitForCellNotes;
		#endregion

		#region DataMembers
		/// <summary>
		/// Builds a new collection on each call, listing the six column names in declaration order.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection()
			{
			MEMBER_ID,
			MEMBER_IDMODELCUBE,
			MEMBER_IDMODELDIMENSION,
			MEMBER_ORDINAL,
			MEMBER_ISMEASURE,
			MEMBER_OMITFORCELLNOTES			};
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Parent and ReadOnly go to the base unchanged. The fields keep their defaults until
		/// RefreshMember or the setters fill them.
		/// </summary>
		protected internal ModelCubeDimension(DataCollectionBase Parent, bool ReadOnly) : base (Parent, ReadOnly) { }
		#endregion

		#region Identification
		public override System.Guid Identification()
		{
			return (m_ID);
		}
		
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		#endregion

		#region Information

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
			// The class has no name column, so the identifying name is always an empty string.
			return string.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Метод возвращает собственное наименование класса объекта базы данных
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region Refresh Collections
		/// <summary>
		/// Обновляет все собственные коллекции данного класса
		/// </summary>
		protected override void RefreshCollections()
		{
			bool isNew = (ID == System.Guid.Empty); // Если объект новый, то нет смысла обновлять коллекции
		}
		#endregion

		#region Make Unique Name
		/// <summary>
		/// Make Name unique
		/// </summary>
		/// <returns>True - если наименование типа данных изменено согласно политики обеспечения уникальности имени. False - если название не требует изменений</returns>
		protected override bool MakeNameUnique()
		{
			// There is no name member to adjust, so this always reports that nothing was renamed.
			return false;
		}	
		#endregion 

		#region Clear Member
		/// <summary>
		/// Обнуляет только собственные переменные данного класса
		/// </summary>
		protected internal override void Clear()
		{
			// The base is cleared first, then the own fields are reset to their defaults. m_ID is
			// left as it was.
			base.Clear();
			m_IDModelCube = System.Guid.Empty;
			m_IDModelDimension = System.Guid.Empty;
			m_Ordinal = 0;
			m_IsMeasure = false;
			m_OmitForCellNotes = false;
			}
		#endregion

		#region Maintaining Lazy Loading
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		#endregion

		#region Update Members
		/// <summary>
		/// Обновление всех собственных переменных класса.
		/// </summary>		
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// Guid columns are turned into text and then parsed with DWConvertion.ToGuid. Ordinal
			// uses Convert.ToInt32, which throws on DBNull, so that column must hold a number.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelCube = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELCUBE].ToString());
			m_IDModelDimension = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSION].ToString());
			m_Ordinal = System.Convert.ToInt32(dr[MEMBER_ORDINAL]);
			m_IsMeasure = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_ISMEASURE]);
			m_OmitForCellNotes = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_OMITFORCELLNOTES]);
		}

		/// <summary>
		/// Добавление значений всех собственных переменных в массив объекта DataRow.
		/// </summary>		
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{	
			// Each value goes to the index of its column in dt. If a column is missing, IndexOf
			// gives -1 and the array assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELCUBE)] = m_IDModelCube;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSION)] = m_IDModelDimension;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
			arr[dt.Columns.IndexOf(MEMBER_ISMEASURE)] = m_IsMeasure;
			arr[dt.Columns.IndexOf(MEMBER_OMITFORCELLNOTES)] = m_OmitForCellNotes;
		}

		/// <summary>
		/// Запоминает какие-то переменные для генератор полей идентификации объекта.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}
		#endregion Update Members

		#region Member Lazy Loading
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			bool isValid = IsValid;
		}
		#endregion

		#region Free Unchanged Lazy Properties

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		#endregion Free Unchanged Lazy Properties

		#region UpdateWithChildCollections
		/// <summary>
		/// The method update this object and all of collections contained (note: child objects of collection are not update)
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// если объект десериализован с ошибкой, то его не надо обновлять.
			if (IsValid)
			{
				// A write happens only for a valid object that is checked out or new. For example,
				// a valid, new object calls Update, and a false result from Update is returned as
				// false.
				if (IsCheckedout || IsNew)
				{
					if (Update(throwException) == false)
						return false;
				}
			}
			// Invalid or unchanged objects also end here and report success without writing
			// anything.
			return true; // Сложный объект возвращает true только в том случае, если он и его коллекции полностью обновлены.
		}
		#endregion UpdateWithChildCollections

		#region Get Properties

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ModelCubeDimensions Parent
		{
			get
			{
				// The base m_Parent is cast to the typed collection after OnAccess has run.
				this.OnAccess();
				return (ModelCubeDimensions)m_Parent;
			}
		}

		/// <summary>
		/// The method return collection of ModelCubeDimensionHistory
		/// </summary>
		public ModelCubeDimensionHistories History
		{
			get
			{
				// Each read asks the factory for a new history collection, built from this root
				// and this object.
				ModelCubeDimensionHistories obj = (ModelCubeDimensionHistories)Root().Factory.
					CreateModelCubeDimensionHistories(this.Root(), this);
				return obj;
			}
		}
		#endregion

		#region Get/Set Properties
		public System.Guid ModelCubeID
		{
			get
			{
				return m_IDModelCube;
			}
			// The internal setter stores the Guid directly, skipping CanChange and SetChanged.
			internal set
			{
				m_IDModelCube = value;
			}
		}

		/// <summary>
		/// Сам объект описывает отношения между кубом и измерением, а эти отношения
		/// могут меняться со временем.
		/// </summary>
		public ModelCube ModelCube
		{
			get
			{
				if (m_IDModelCube != System.Guid.Empty)
				{
					// A cached object is returned only if it really is a ModelCube. Any other
					// cached type falls through to a database load.
					ITreeBase obj = Root().Cache.GetObject(m_IDModelCube);
					if (obj is ModelCube)
						return (ModelCube)obj;

					ModelCubes n = (ModelCubes)Root().Factory.CreateModelCubes(null, IsReadOnly);
					// The filter is WC_PREFIX followed by ID='<upper-case Guid>'. The loaded
					// collection is then indexed by that same Guid.
					n.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDModelCube.ToString().ToUpper() + "'");
					return n[m_IDModelCube];
				}
				else
				{
					// An empty cube Guid cannot be resolved, so the getter throws instead of
					// returning null.
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelCube");
				}
			}
			set
			{
				// OnAccess runs before the CanChange check only when the root permits setters to
				// refresh members.
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						// Only an object from the same root is accepted. Otherwise the exception
						// reports both roots' CosID values.
						if (Root() == value.Root())
						{
							m_IDModelCube = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ModelCube");
					}
					// SetChanged is reached only after the Guid has been stored. Null or a foreign
					// root throws before this line.
					SetChanged();
				}
			}
		}

		public System.Guid ModelDimensionID
		{
			get
			{
				return m_IDModelDimension;
			}
			// Like ModelCubeID, this assigns the field without change tracking.
			internal set
			{
				m_IDModelDimension = value;
			}
		}

		public ModelDimension ModelDimension
		{
			get
			{
				if (m_IDModelDimension != System.Guid.Empty)
				{
					// A cached object is returned only if it is a ModelDimension. Any other cached
					// type leads to a load by ID.
					ITreeBase obj = Root().Cache.GetObject(m_IDModelDimension);
					if (obj is ModelDimension)
						return (ModelDimension)obj;

					ModelDimensions n = (ModelDimensions)Root().Factory.CreateModelDimensions(null, IsReadOnly);
					// The load uses the same ID='<upper-case Guid>' filter pattern as ModelCube,
					// here built from the dimension Guid.
					n.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDModelDimension.ToString().ToUpper() + "'");
					return n[m_IDModelDimension];
				}
				else
				{
					// With no dimension Guid set, the getter throws.
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelDimension");
				}
			}
			set
			{
				// The setter follows the same order as in ModelCube: optional OnAccess, then
				// CanChange, the null and root checks, storing the Guid, and SetChanged.
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDModelDimension = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ModelDimension");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Ordinal property (фиктивная колонка для визулизациии последовательности вывода)
		/// </summary>
		public int Ordinal
		{
			get
			{
				// Unlike ID and the Guid properties, this getter calls OnAccess before returning
				// the field.
				this.OnAccess();
				return m_Ordinal;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();

				// If CanChange(true) is false, the value is dropped silently and the object is not
				// marked changed.
				if (CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}

		public bool IsMeasure
		{
			get
			{
				this.OnAccess();
				return m_IsMeasure;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();

				// If CanChange(true) is false, the flag is left as it was and SetChanged is not
				// called.
				if (CanChange(true))
				{
					m_IsMeasure = value;
					SetChanged();
				}
			}
		}

		public bool OmitForCellNotes
		{
			get
			{
				this.OnAccess();
				return m_OmitForCellNotes;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();

				// The flag changes only if CanChange(true) allows it, and every change that is
				// stored is marked with SetChanged.
				if (CanChange(true))
				{
					m_OmitForCellNotes = value;
					SetChanged();
				}
			}
		}
		#endregion
	}
}
