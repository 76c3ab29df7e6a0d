using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;


using Torvodex.Core.ActiveLibrary;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The ModelSetStep Class is part of the object-oriented Tree Data Model, representing a step of a containing 
	/// Model Set object.
	/// <para>
	/// The ModelSetStep Data Class has a number of Member Properties defined for each object. The ID property cannot change 
	/// during the existence of the object and is therefore treated as read-only (no public setter). 
	/// </para>
	/// <para>
	/// <b>Remarks:</b> The MDX Member Properties and the ProjectCommand reference can be NULL.
	/// <c>ModelSetStep.Delete()</c> method will set <c>ObjectDeleted = True</c> to indicate that the object has been deleted. 
	/// The actual deletion from the repository is done when <c>ModelSetSteps.Update()</c> method is called. At this point the
	/// properties of the <c>ModelSetStep</c> object is no longer available and the programmer should no longer reference this 
	/// object except for calling the <c>IsDeleted</c> method.
	/// </para>
	/// </summary>
	public class ModelSetStep: DataObjectBase
	{

		internal const string CLASSNAME = "ModelSetStep";
		internal const string OBJECT_TYPE = "ModelSetStep";

		internal const bool OBJECTGROUP_SSO = false;

		// Constants for data properties

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_IDMODELSET = "IDModelSet";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		internal const string MEMBER_MDXCUBE = "MDXCube";
		internal const string MEMBER_MDXDIMENSION = "MDXDimension";
		internal const string MEMBER_MDXHIERARCHY = "MDXHierarchy";
		internal const string MEMBER_MDXPROPERTY = "MDXProperty";
		internal const string MEMBER_MDXELEMENTSOURCE = "MDXElementSource";


		/// <summary>Gets the literal for the Object Member Property Identification, useful for constructing filter clause</summary>
		public static string Property_ID { get { return MEMBER_ID; } }


		/// <summary>Gets the literal for the Object Member Property Ordinal, useful for constructing filter clause</summary>
		public static string Property_Ordinal { get { return MEMBER_ORDINAL; } }


		/// <summary>Gets the literal for the Object Member Property IDModelSet, useful for constructing filter clause</summary>
		public static string Property_IDModelSet { get { return MEMBER_IDMODELSET; } }


		/// <summary>Gets the literal for the Object Member Property IDProjectCommand, useful for constructing filter clause</summary>
		public static string Property_IDProjectCommand { get { return MEMBER_IDPROJECTCOMMAND; } }


		/// <summary>Gets the literal for the Object Member Property MDXCube, useful for constructing filter clause</summary>
		public static string Property_MDXCube { get { return MEMBER_MDXCUBE; } }


		/// <summary>Gets the literal for the Object Member Property MDXDimension, useful for constructing filter clause</summary>
		public static string Property_MDXDimension { get { return MEMBER_MDXDIMENSION; } }


		/// <summary>Gets the literal for the Object Member Property MDXHierarchy, useful for constructing filter clause</summary>
		public static string Property_MDXHierarchy { get { return MEMBER_MDXHIERARCHY; } }


		/// <summary>Gets the literal for the Object Member Property MDXProperty, useful for constructing filter clause</summary>
		public static string Property_MDXProperty { get { return MEMBER_MDXPROPERTY; } }


		/// <summary>Gets the literal for the Object Member Property MDXElementSource, useful for constructing filter clause</summary>
		public static string Property_MDXElementSource { get { return MEMBER_MDXELEMENTSOURCE; } }


		/// <summary>Returns the complete list of Object Members of this useful for passing arguments completely as strings between layers</summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// The order here has to match the members this class reads in RefreshMember and writes
			// in UpdateMember, because callers pass the values between layers as a list of
			// strings.
			return new System.Collections.Specialized.StringCollection () { MEMBER_ID, MEMBER_ORDINAL, MEMBER_IDMODELSET, MEMBER_IDPROJECTCOMMAND, MEMBER_MDXCUBE, MEMBER_MDXDIMENSION, MEMBER_MDXHIERARCHY, MEMBER_MDXPROPERTY, MEMBER_MDXELEMENTSOURCE };
		}

		#region member variables
		//===============================================================================
		//Member Variables
		//===============================================================================
		private ObjectId _id; // The Id of this object
		private System.Guid m_ID;
		private int m_Ordinal;
		private System.Guid m_IDModelSet;
		private System.Guid m_IDProjectCommand;
		private string m_MDXCube;
		private string m_MDXDimension;
		private string m_MDXHierarchy;
		private string m_MDXProperty;

		#endregion member variables

		#region non-lazy properties
		/// <summary>
		/// This field starts out as a value object instead of null, and Clear resets it with
		/// SetNull and doesn't replace it. Code that calls the getter can never receive a null
		/// reference, only an IntValue whose Null flag is set.
		/// </summary>
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);
		#endregion non-lazy properties

		#region lazy properties
		#endregion lazy properties

		#region constructors
		//===============================================================================
		//Constructors
		//===============================================================================

		/// <summary>
		/// Constructs an instance of ModelSetStep. 
		/// </summary>
		/// <param name="Parent">The parent <c>ModelSetSteps</c> containing this <c>ModelSetStep</c> object.</param>
		/// <param name="ReadOnly">Parameter determining if this object is read only.</param>
		protected internal ModelSetStep(DataCollectionBase<ModelSetStep> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion constructors

		#region public methods
		//===============================================================================
		//Public Methods
		//===============================================================================
		/// <summary>
		/// Gets the identification of the object.
		/// </summary> 
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the identification of the object.
		/// </summary> 
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Gets the name of the primary key column in the underlying data structure.
		/// </summary> 
		internal override string IdentificationColumn()
		{
			return ModelSetStep.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <summary>
		/// Gets a boolean indicating if this object has muliple parent types.
		/// </summary> 
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Gets the name of the object.
		/// </summary> 
		public override string IdentificationName()
		{
			return "";
		}

		/// <summary>
		/// Override of ObjectType.
		/// </summary> 
		public override string ObjectType()
		{
			return ModelSetStep.OBJECT_TYPE;
		}

		/// <summary>
		/// Gets information of the class name of the object.
		/// </summary> 
		public static string ObjectName()
		{
			return ModelSetStep.OBJECT_TYPE;
		}
		#endregion public methods

		#region protected methods
		//===============================================================================
		//Protected Methods
		//===============================================================================

		/// <summary>
		/// Override of the RefreshCollection
		/// </summary> 
		protected override void RefreshCollections()
		{
			if (this.ID == Guid.Empty)
			{
				//Nothing at the moment
			}
		}

		/// <summary>
		/// Override of the MakeNameUnique to indicate if the name of this <c>ModelSetStep</c> object must be unique.
		/// </summary> 
		protected override bool MakeNameUnique()
		{
		    return false;
		}



		/// <summary>
		/// The Clear method (which is declared in the <c>Collectionbase</c> class) removes any data from the 
		/// collection by calling its internal <c>ClearList</c> method. All members are then set to (their default) cleared value.
		/// When overriding this method the <c>ClearList</c> method in the <c>CollectionBase</c> class MUST be called.
		/// This turns on the event procedures for removed. Note that this method will NOT be called if this object 
		/// has been marked read only, either explicitly or implicitly through the entire Cube being read only.
		/// </summary>
		protected internal override void Clear()
		{
			//clear parent first
			base.Clear();

			//Clear the member variables
			m_Ordinal = 0;
			m_IDModelSet = Guid.Empty;
			m_IDProjectCommand = Guid.Empty;
			m_MDXCube = null;
			m_MDXDimension = null;
			m_MDXHierarchy = null;
			m_MDXProperty = null;
			m_MDXElementSource.SetNull();

		}
		#endregion protected methods

		#region internal methods
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Override of the RefreshMember method. This populates the object with information from <c>DataRow</c>.
		/// </summary> 
		internal override void RefreshMember(DataRow dr)
		{
            // Ordinal and IDModelSet are read without a DBNull check, so a row holding NULL in
            // either column fails here. The row has to carry every column named in DataMembers, or
            // the indexer throws.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
            m_IDModelSet = DWConvertion.ToGuid(dr[MEMBER_IDMODELSET].ToString());

			// A NULL command reference becomes Guid.Empty. UpdateMember turns Guid.Empty back into
			// DBNull, so the empty Guid stands for "no command" on both sides.
			if (!(dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull))
			{
                m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			}
			else
			{
				m_IDProjectCommand = Guid.Empty;
			}

			if (!(dr[MEMBER_MDXCUBE] is System.DBNull))
			{
				// The direct cast needs the column to come back as a string. Any other provider
				// type throws here instead of being converted.
				m_MDXCube = (string)dr[MEMBER_MDXCUBE];
			}
			else
			{
				m_MDXCube = null;
			}

			if (!(dr[MEMBER_MDXDIMENSION] is System.DBNull))
			{
				m_MDXDimension = (string)dr[MEMBER_MDXDIMENSION];
			}
			else
			{
				m_MDXDimension = null;
			}

			if (!(dr[MEMBER_MDXHIERARCHY] is System.DBNull))
			{
				m_MDXHierarchy = (string)dr[MEMBER_MDXHIERARCHY];
			}
			else
			{
				m_MDXHierarchy = null;
			}

			if (!(dr[MEMBER_MDXPROPERTY] is System.DBNull))
			{
				m_MDXProperty = (string)dr[MEMBER_MDXPROPERTY];
			}
			else
			{
				m_MDXProperty = null;
			}

			// A NULL element source is kept as the Null state of the IntValue and not as 0. This
			// lets the write path tell "unset" apart from a stored zero.
			if (!(dr[MEMBER_MDXELEMENTSOURCE] is System.DBNull))
			{
				m_MDXElementSource.Value = Convert.ToInt32(dr[MEMBER_MDXELEMENTSOURCE]);
			}
			else
			{
				m_MDXElementSource.SetNull();
			}

		}

		/// <summary>
		/// Override of the UpdateMember method. This populates the update <c>DataRow</c> with information from this object.
		/// This method is called from within <c>CollectionBase.Update()</c> method to update the member information of the 
		/// object into the repository.
		/// </summary> 
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			//the arr object contains the values which will be initialized when creating a new DataRow for the DataTable
			//use the DataTable to get the ordinal value of each column
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSET)] = m_IDModelSet;
			// This mirrors RefreshMember. An empty command ID is written as DBNull and never as
			// the empty Guid, so the loader keeps reading it as "no command".
			if (m_IDProjectCommand == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
			}

			// The MDX strings need no explicit DBNull branch. A null reference here is what Clear
			// and RefreshMember leave for an absent value.
			arr[dt.Columns.IndexOf(MEMBER_MDXCUBE)] = m_MDXCube;
			arr[dt.Columns.IndexOf(MEMBER_MDXDIMENSION)] = m_MDXDimension;
			arr[dt.Columns.IndexOf(MEMBER_MDXHIERARCHY)] = m_MDXHierarchy;
			arr[dt.Columns.IndexOf(MEMBER_MDXPROPERTY)] = m_MDXProperty;

			if (m_MDXElementSource.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = m_MDXElementSource.Value;
			}

		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!this.IsValid)
			{
			}
			else
			{
			}

		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				// Only new or checked-out steps are written. A step with no changes, or an invalid
				// one, counts as success and is skipped. The recursive flag is ignored because a
				// step owns no child collections.
				if (this.IsCheckedout | this.IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion internal methods

		#region public properties
		//===============================================================================
		//Public Properties
		//===============================================================================

		/// <summary>Gets the identification (the surrogate key) of this object</summary>
		public System.Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Gets the unique identifier of the object
		/// </summary>
		public ZalneZa.Common.ObjectId Oid
		{
			get
			{
				// The ObjectId is built once, on first access, from the ID at that moment. If
				// Identification(Guid) changes the ID afterwards, the cached Oid is not rebuilt.
				_id = _id ?? new ZalneZa.Common.ObjectId(m_ID);
				return _id;
			}
		}

		/// <summary>
		/// Gets the history <c>ModelSetStepHistories</c> of this <c>ModelSetStep</c> object.
		/// </summary> 
		public Tree.ModelSetStepHistories History
		{
			get
			{
				// Each access builds a new history collection through the factory, so callers
				// should keep the result instead of reading this repeatedly.
				Tree.ModelSetStepHistories colModelSetStepHistory = this.Root().Factory.CreateModelSetStepHistories(this.Root(), this);
				return colModelSetStepHistory;
			}
		}




		/// <summary>
		///Gets and sets the ordinal for the ModelSetStep in the defined order.
		/// </summary> 
		public int Ordinal
		{
			get
			{
				OnAccess();
				return m_Ordinal;
			}
			set
			{
				// Whether a setter first reloads the object is up to the root. The getters always
				// call OnAccess.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}




		/// <summary>
		///Gets and sets the ID for the containing ModelSet object.
		/// </summary> 
		public System.Guid IDModelSet
		{
			get
			{
				OnAccess();
				return m_IDModelSet;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDModelSet = value;
					// When the new model set can be resolved and its step collection is not the
					// current parent, the step moves to that collection. Otherwise the ID changes
					// but the parent stays as it was.
					if ((ModelSet != null))
					{
						if (!Parent.Equals(ModelSet.ModelSetSteps))
						{
							ApplicationContext.Log.Debug(this.GetType(), 101, "ModelSetStep {0} is changing Parent to {1}", new object[] {this.Identification(), ModelSet.Identification()});
							Parent = ModelSet.ModelSetSteps;
						}
					}
					SetChanged();
				}
			}
		}




		/// <summary>
		/// Gets the containing ModelSet object.
		/// </summary> 
		public Tree.ModelSet ModelSet
		{
			get
			{
				// An empty ID means the step has no containing set, and the result is null.
				// ModelRuleParameter.ModelRule throws in the same situation.
				if ((m_IDModelSet != Guid.Empty))
				{
					// The shared cache is tried first. On a miss, a one-row collection is loaded
					// with a filter on the upper-case Guid text, and the result is read from it by
					// ID.
					ITreeBase aM = this.Root().Cache.GetObject(m_IDModelSet);
					if (aM is Tree.ModelSet)
					{
						return (Tree.ModelSet)aM;
					}
					else
					{
						Tree.ModelSets col = this.Root().Factory.CreateModelSets(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDModelSet.ToString().ToUpper() + "'");
						return col[m_IDModelSet];
					}
				}
				else
				{
					return null;
				}
			}
		}



		/// <summary>
		/// Gets the ID of the defining ProjectCommand object.
		/// </summary>
		public System.Guid ProjectCommandID
		{
			get
			{
				return m_IDProjectCommand;
			}
			// This setter skips CanChange and SetChanged, so the object is not marked as changed.
			// It is meant for internal wiring.
			internal set
			{
				m_IDProjectCommand = value;
			}
		}

		/// <summary>
		///Gets and sets the Member ProjectCommand.
		/// </summary> 
		public Tree.ProjectCommand ProjectCommand
		{
			get
			{
				OnAccess();
				if (!(m_IDProjectCommand == Guid.Empty))
				{
					ITreeBase aM = this.Root().Cache.GetObject(m_IDProjectCommand);
					if (aM is Tree.ProjectCommand)
					{
						return (Tree.ProjectCommand)aM;
					}
					else
					{
						Tree.ProjectCommands col = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
						return col[m_IDProjectCommand];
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
					OnAccess();
				if (CanChange(true))
				{
					if ((value != null))
					{
						// A command from a different root is not linked. The reference is cleared
						// to Guid.Empty, with no exception, and the step is still marked changed.
						if ((this.Root() == value.Root()))
						{
							m_IDProjectCommand = value.Identification();
						}
						else
						{
							m_IDProjectCommand = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectCommand = Guid.Empty;
					}
					SetChanged();
				}
			}
		}


		/// <summary>
		///Gets and sets the Member nullable MDXCube.
		/// </summary> 
		public string MDXCube
		{
			get
			{
				OnAccess();
				return m_MDXCube;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_MDXCube = value;
					SetChanged();
				}
			}
		}




		/// <summary>
		///Gets and sets the Member nullable MDXDimension.
		/// </summary> 
		public string MDXDimension
		{
			get
			{
				OnAccess();
				return m_MDXDimension;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_MDXDimension = value;
					SetChanged();
				}
			}
		}




		/// <summary>
		///Gets and sets the Member nullable MDXHierarchy.
		/// </summary> 
		public string MDXHierarchy
		{
			get
			{
				OnAccess();
				return m_MDXHierarchy;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_MDXHierarchy = value;
					SetChanged();
				}
			}
		}




		/// <summary>
		///Gets and sets the Member nullable MDXProperty.
		/// </summary> 
		public string MDXProperty
		{
			get
			{
				OnAccess();
				return m_MDXProperty;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_MDXProperty = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		///Gets and sets the Member nullable MDXElementSource.
		/// </summary> 
		public IntValue MDXElementSource
		{
			get
			{
				OnAccess();
				return m_MDXElementSource;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					// This replaces the whole IntValue instance. Assigning null here would break
					// the Null check in UpdateMember.
					m_MDXElementSource = value;
					SetChanged();
				}
			}
		}


		#endregion public properties

	}
}
