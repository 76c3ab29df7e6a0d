using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

using Oid = ZalneZa.Common.ObjectId;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Object and Collection classes for model_cube_dimension.
	/// </summary>
	/// <remarks>
	/// An instance of collection class contains zero or more objects of type ModelCubeDimension.
	/// 
	/// An ModelCubeDimension object can be managed directly by an instance of that class or via
	/// a collection defined by the ModelCubeDimensions class which collects multiple object
	/// instances of this kind.
	/// 
	/// Objects of this class are tree objects which means that ModelCubeDimension objects are
	/// containers that may contain other kinds of tree objects. These other tree objects hosted
	/// by ModelCubeDimension are evaluated and updated as well when ModelCubeDimension is updated.
	/// The structure of a tree is maintained in two different ways; directly by foreign keys that
	/// make up parent-child relationships between a parent object and its child objects - or indirectly
	/// using relation objects that connect a child object to a parent object - this may be required should
	/// a parent object needs to have different kinds of relationships to its child objects or doesn't
	/// know about its child objects (such as that often found in taxonomies).
	/// 
	/// Object-to-Object Mapping
	/// 
	/// A tree container object such as ModelCubeDimension supports object-to-object access at each node
	/// in a tree by methods to set or remove already existing individual child objects or
	/// collections of child objects. Alternatively, new individual child objects or collection
	/// of child objects can be defined from a tree container object and hosted by that container
	/// object only. The latter means that child objects are locked and cannot be accessed externally
	/// from the tree container object.
	/// 
	/// Inheritance
	/// 
	/// Security for an object instance of this class is supplied by the inherited DataObjectBase class.
	/// To be managed by the server from the client application, an object must offer methods to update
	/// or/and fetch data persistent storage => see DataObjectBase for more implementational information.
	/// 
	/// The implementation of a tree requires the parent to return an empty ID when its Current() method
	/// is called and also return an empty ID for each child object reported by the GetEnumerator() enumerator
	/// provided by parent object .
	/// </remarks>
	public class ModelCubeDimension : DataObjectBase
	{
		/// <summary>
		/// CLASSNAME, OBJECT_TYPE and ObjectType() all carry the same literal here, so renaming one
		/// without the others makes the object report a different type than the collection code
		/// expects.
		/// </summary>
		internal const string CLASSNAME = "ModelCubeDimension";
		internal const string OBJECT_TYPE = "ModelCubeDimension";
		internal const bool OBJECTGROUP_SSO = false;

		// Literals mapping table columns to properties.
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// These literals are both the DataRow column names read in RefreshMember and the column
		/// names looked up in UpdateMember, so each must match the repository column exactly.
		/// </summary>
		internal const string MEMBER_IDMODELCUBE = "IDModelCube";
		internal const string MEMBER_IDMODELDIMENSION = "IDModelDimension";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_ISMEASURE = "IsMeasure";
		internal const string MEMBER_OMITFORCELLNOTES = "OmitForCellNotes";

		// Members for attributes of this class.
		private Oid _id;
		private Guid m_ID;
		private Guid m_IDModelCube;
		private Guid m_IDModelDimension;
		private Int32 m_Ordinal;
		private Boolean m_IsMeasure;
		private Boolean m_OmitForCellNotes;


		// Property name providers for public attributes.
		public static string Property_ID
		{
			get { return ModelCubeDimension.MEMBER_ID; }
		}

		public static string Property_IDModelCube
		{
			get { return ModelCubeDimension.MEMBER_IDMODELCUBE; }
		}

		public static string Property_IDModelDimension
		{
			get { return ModelCubeDimension.MEMBER_IDMODELDIMENSION; }
		}

		public static string Property_Ordinal
		{
			get { return ModelCubeDimension.MEMBER_ORDINAL; }
		}

		public static string Property_IsMeasure
		{
			get { return ModelCubeDimension.MEMBER_ISMEASURE; }
		}

		public static string Property_OmitForCellNotes
		{
			get { return ModelCubeDimension.MEMBER_OMITFORCELLNOTES; }
		}

		/// <summary>
		/// This collection must be incremented by the columns that are retrieved from
		/// data storage. That is, column names of attributes must be added to this collection.
		/// </summary>
		/// <remarks>
		/// When retrieving all attributes of an object at the same point in time then
		/// the constructor of that object always must list ALL columns containing those attributes,
		/// whereas the configured database provider (see the .NET API configuration setting)
		/// decides to which attribute to update the data with when the object is saved. If an object
		/// is created new then all attributes are updated regardless of the content being there or not.
		/// For already existing objects, only attributes that are touched (updated) by calls to their
		/// setters are updated.
		/// </remarks>
		internal override StringCollection DataMembers()
		{
			// The order here does not matter to UpdateMember, which looks each column up by name,
			// but every column read in RefreshMember must be listed or the row will not carry it.
			StringCollection collection = new StringCollection();
			collection.Add(ModelCubeDimension.MEMBER_ID);
			collection.Add(ModelCubeDimension.MEMBER_IDMODELCUBE);
			collection.Add(ModelCubeDimension.MEMBER_IDMODELDIMENSION);
			collection.Add(ModelCubeDimension.MEMBER_ORDINAL);
			collection.Add(ModelCubeDimension.MEMBER_ISMEASURE);
			collection.Add(ModelCubeDimension.MEMBER_OMITFORCELLNOTES);
			return collection;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Parent">Parent collection when object is managed by ModelCubeDimensions class.</param>
		/// <param name="ReadOnly">When true make a snapshot or elsewise, allow attributes to be changed and children to be accessed as well.</param>
		protected internal ModelCubeDimension(DataCollectionBase<ModelCubeDimension> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Gets a unique identification that identifies this object.
		/// </summary>
		/// <returns>The ID uniquely identifying a ModelCubeDimension object.</returns>
		public override Guid Identification()
		{
			// Returns the raw field without OnAccess, so the ID is available even before the
			// object's content has been loaded.
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return ModelCubeDimension.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ModelCubeDimension.OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Indicates if this object is mapping more than one type of parent.
		/// </summary>
		/// <returns>False if mapping only one parent type, else true.</returns>
		/// <remarks>
		/// This method always returns false if an object maps to one parent type only.
		/// Note that a foreign key ID is always satisfying a parent no matter the parent
		/// is an object and not a property (such as the one introduced in ORM with the
		/// support for multiple parents).
		/// </remarks>
		internal override bool MultipleParentType()
		{
			// Returns true, which is the value the remarks give for an object mapped to more than
			// one parent type; this object carries two foreign keys, to a cube and to a dimension.
			return true;
		}

		/// <summary>
		/// Textual identification of the content an instance of this class represent.
		/// </summary>
		public override string IdentificationName()
		{
			// An empty name means there is no textual identity, so MakeNameUnique has nothing to
			// make unique and returns false.
			return "";
		}

		public override string ObjectType()
		{
			return "ModelCubeDimension";
		}

		public static string ObjectName()
		{
			return "ModelCubeDimension";
		}

		/// <summary>
		/// Event raised when properties representing collections are to be refreshed.
		/// </summary>
		/// <remarks>
		/// Override this method to implement refresh of all member collections.
		/// </remarks>
		protected override void RefreshCollections()
		{
			// An object without an ID has no stored children to refresh; there are no member
			// collections, so an object with an ID also does nothing here.
			if (this.ID == Guid.Empty)
			{
				return;
			}
		}

		/// <summary>
		/// Event raised if the name of this object is not unique.
		/// </summary>
		/// <remarks>
		/// Override this method to provide a unique name for this object.
		/// </remarks>
		/// <returns>True if the name of this object was made unique.</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			// The base part is cleared first, then each field goes back to its type default: empty
			// GUIDs, ordinal 0 and both flags false.
			base.Clear();
			m_IDModelCube = Guid.Empty;
			m_IDModelDimension = Guid.Empty;
			m_Ordinal = 0;
			m_IsMeasure = false;
			m_OmitForCellNotes = false;
		}

		/// <summary>
		/// Is lazy loading supported?
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			// With lazy loading off, RefreshMember fills every field from the row, so LoadLazy and
			// FreeUnchangedLazyProperties have nothing to do.
			return false;
		}

		/// <summary>
		/// Event raised when member content is to be refreshed.
		/// </summary>
		/// <param name="dr">DataRow containing a row of member content.</param>
		/// <remarks>
		/// Override this method to set member content into member variables and
		/// call refresh on that object of that type.
		/// </remarks>
		internal override void RefreshMember(DataRow dr)
		{
			// Each GUID column is turned into a string before conversion, so the conversion sees
			// text whatever the provider returned for the column.
			m_ID = DWConvertion.ToGuid(dr[ModelCubeDimension.MEMBER_ID].ToString());
			m_IDModelCube = DWConvertion.ToGuid(dr[ModelCubeDimension.MEMBER_IDMODELCUBE].ToString());
			m_IDModelDimension = DWConvertion.ToGuid(dr[ModelCubeDimension.MEMBER_IDMODELDIMENSION].ToString());
			// Convert.ToInt32 throws on DBNull, so the Ordinal column must never be null in a row
			// handed to this method.
			m_Ordinal = Convert.ToInt32(dr[ModelCubeDimension.MEMBER_ORDINAL]);
			m_IsMeasure = DWConvertion.ToBoolean(dr[ModelCubeDimension.MEMBER_ISMEASURE]);
			m_OmitForCellNotes = DWConvertion.ToBoolean(dr[ModelCubeDimension.MEMBER_OMITFORCELLNOTES]);
		}

		/// <summary>
		/// Sets data member content of this object back into the appropriate member variables.
		/// </summary>
		/// <param name="dt">DataTable containing the schema.</param>
		/// <param name="arr">If we are inserting then this parameter is not null and the array needs to be filled with current data content.</param>
		/// <remarks>
		/// Override this method to set data from properties in this object back into corresponding columns in the table.
		/// </remarks>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each column is found by name with IndexOf, so the order of columns in the table
			// schema does not matter; a missing column gives -1 and the assignment throws.
			arr[dt.Columns.IndexOf(ModelCubeDimension.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ModelCubeDimension.MEMBER_IDMODELCUBE)] = m_IDModelCube;
			arr[dt.Columns.IndexOf(ModelCubeDimension.MEMBER_IDMODELDIMENSION)] = m_IDModelDimension;
			arr[dt.Columns.IndexOf(ModelCubeDimension.MEMBER_ORDINAL)] = m_Ordinal;
			arr[dt.Columns.IndexOf(ModelCubeDimension.MEMBER_ISMEASURE)] = m_IsMeasure;
			arr[dt.Columns.IndexOf(ModelCubeDimension.MEMBER_OMITFORCELLNOTES)] = m_OmitForCellNotes;
		}

		/// <summary>
		/// After the updating, the data can be released (if not modified again).
		/// </summary>
		/// <remarks>
		/// Override this method to implement releasing content set into member variables.
		/// </remarks>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Event raised when lazy loading properties.
		/// </summary>
		/// <param name="dr">DataRow containing a row of member content.</param>
		/// <param name="refresh">Indicates if refreshing changed content or creating a snapshot.</param>
		/// <remarks>
		/// Override this method to set member content into member variables of type Lazy<> and
		/// call refresh on that object of that type.
		/// </remarks>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Does nothing on an invalid object and has no lazy members to load on a valid one
			// either.
			if (false == IsValid)
			{
				return;
			}
		}

		/// <summary>
		/// Deallocate data of member variables of type Lazy<> if not changed.
		/// </summary>
		/// <param name="recursive">When true free unchanged member data recursively.</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Calls Update on child collections if updating on this object was successful.
		/// </summary>
		/// <param name="recursive">When true Update will call UpdateWithChildCollections on child objects instead of Update.</param>
		/// <param name="throwException">True to throw an exception on error else false.</param>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only a valid object that is checked out or new is written; otherwise the call counts
			// as a success and true is returned.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// There are no child collections, so success depends only on this object's own
					// Update.
					if (Update(throwException) == false)
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Uniquely identifying a ModelCubeDimension object.
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Object identifier (or key).
		/// </summary>
		public Oid Oid
		{
			get
			{
				// The Oid is built once from m_ID and then reused, so a later change of m_ID
				// through Identification(Guid) is not reflected in an Oid already returned.
				return _id == null ? (_id = new Oid(m_ID)) : _id;
			}
		}

		/// <summary>
		/// History object corresponding to this object.
		/// </summary>
		public ModelCubeDimensionHistories History
		{
			get
			{
				// A new history collection is made from the factory on every read, so callers
				// should keep the result instead of reading History again.
				ModelCubeDimensionHistories h = (ModelCubeDimensionHistories)Root().Factory.CreateModelCubeDimensionHistories(Root(), this);
				return h;	
			}
		}

		/// <summary>
		/// ID for ModelCube.
		/// </summary>
		public Guid ModelCubeID
		{
			// The internal setter writes the key without CanChange or SetChanged, so the change is
			// neither permission-checked nor marked for saving.
			get { return m_IDModelCube; }
			internal set { m_IDModelCube = value; }
		}

		/// <summary>
		/// Gets/sets ModelCube object.
		/// 
		/// </summary>
		public ModelCube ModelCube
		{
			get
			{
				// Object found?
				if (m_IDModelCube != Guid.Empty)
				{
					// Look for object in cache.
					ITreeBase tmp = Root().Cache.GetObject(m_IDModelCube);
					// An object in the cache under this ID that is not a ModelCube falls through
					// to a database load.
					if (tmp is ModelCube)
					{
						return ((ModelCube)tmp);
					}
					// Not found in cache, go ahead and create it.
					ModelCubes objs = (ModelCubes)Root().Factory.CreateModelCubes(null, this.IsReadOnly);
					// Restrict amount of data loaded from data storage to the single object needed.
					objs.Init(WC_PREFIX + "ID='" + m_IDModelCube.ToString().ToUpper() + "'");
					return ((ModelCube)objs[m_IDModelCube]);
				}
				// Object not found => empty member property.
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ModelCube");
				}
			}

			set
			{
				// When the root allows it, the current content is loaded first so the change is
				// made on top of the stored values.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				// When CanChange refuses, the setter does nothing at all: no exception is thrown
				// and SetChanged is not called.
				if (CanChange(true))
				{
					// Adding child to new parent takes content from child
					// and assigns it to new parent => tight binding.
					if (value != null)
					{
						//If trees are not connected then an exception is thrown.
						if (Root() == value.Root())
						{
							m_IDModelCube = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException
							(
								InconsistentMemberPropertyException.Property.Root,
								this.ObjectType(),
								Root().CosID,
								value.Root().CosID
							);
						}
					}
					else
					{
						// Null cannot clear the link; this setter only ever replaces it with
						// another object's ID.
						throw new DWCore.Tools.DWCoreEmptyArgumentException("ModelCube");
					}
					// Runs only after the key has been stored; both exception branches leave the
					// object unchanged.
					SetChanged();
				}
			}
		}

		/// <summary>
		/// ID for ModelDimension.
		/// </summary>
		public Guid ModelDimensionID
		{
			get { return m_IDModelDimension; }
			internal set { m_IDModelDimension = value; }
		}

		/// <summary>
		/// Gets/sets ModelDimension object.
		/// 
		/// </summary>
		public ModelDimension ModelDimension
		{
			get
			{
				// Object found?
				if (m_IDModelDimension != Guid.Empty)
				{
					// Look for object in cache.
					ITreeBase tmp = Root().Cache.GetObject(m_IDModelDimension);
					if (tmp is ModelDimension)
					{
						return ((ModelDimension)tmp);
					}
					// Not found in cache, go ahead and create it.
					ModelDimensions objs = (ModelDimensions)Root().Factory.CreateModelDimensions(null, this.IsReadOnly);
					// Restrict amount of data loaded from data storage to the single object needed.
					objs.Init(WC_PREFIX + "ID='" + m_IDModelDimension.ToString().ToUpper() + "'");
					return ((ModelDimension)objs[m_IDModelDimension]);
				}
				// Object not found => empty member property.
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ModelDimension");
				}
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					// Adding child to new parent takes content from child
					// and assigns it to new parent => tight binding.
					if (value != null)
					{
						//If trees are not connected then an exception is thrown.
						if (Root() == value.Root())
						{
							m_IDModelDimension = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException
							(
								InconsistentMemberPropertyException.Property.Root,
								this.ObjectType(),
								Root().CosID,
								value.Root().CosID
							);
						}
					}
					else
					{
						throw new DWCore.Tools.DWCoreEmptyArgumentException("ModelDimension");
					}
					SetChanged();
				}
			}
		}

		public Int32 Ordinal
		{
			get
			{
				// OnAccess runs before the read so that a field which has not been loaded returns
				// stored data and not the default 0.
				OnAccess();
				return m_Ordinal;
			}

			set
			{
				// This refresh runs only when the root allows it, so the value written may be
				// based on stale content when the flag is off.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}

		public Boolean IsMeasure
		{
			get
			{
				// As with Ordinal, OnAccess loads content before the flag is returned.
				OnAccess();
				return m_IsMeasure;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_IsMeasure = value;
					SetChanged();
				}
			}
		}

		public Boolean OmitForCellNotes
		{
			get
			{
				// OnAccess runs first so the flag reflects stored content.
				OnAccess();
				return m_OmitForCellNotes;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_OmitForCellNotes = value;
					SetChanged();
				}
			}
		}
	}
}
