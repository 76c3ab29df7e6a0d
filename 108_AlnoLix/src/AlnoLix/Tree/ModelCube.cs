using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree

{
	/// <summary>Model cube class</summary>
	/// <remarks>Documentation:</remarks>
	/// <summary>
	///  Name:                    Type:                        dN:
	///  ID                       System.Guid                  Id (c)                             
	///  IDModel                  System.Guid                  Old (c)                            
	///  Name                     System.String                                                   
	///  Description              System.String                null                               
	///  UseZeroOut               System.Boolean                                                  
	///  UseAleaProtocol          System.Boolean                                                  
	///  UseAleaTableRight        System.Boolean                                                  
	///  IsAleaDAC                System.Boolean                                                  
	///  FactFill                 System.Boolean                                                  
	/// 
	///  _ModelSubcubes           ModelSubcubes                relation model_subcube             
	///  _ModelCubeSteps          ModelCubeSteps               relation model_cube_step           
	///  _Model                   Model                        relation MODEL_MODELCUBE           
	///  _ModelCubeDimensions     ModelCubeDimensions          relation model_cube_dimension      
	///  _ModelCubeRules          ModelCubeRules               relation model_cube_rule           
	/// 
	///  History                  ModelCubeHistories          
	///  Parent                   ModelCubes                  
	/// 
	///  Where clauses:
	///  -----------------------
	///  By member ID (id): 
	///  WC_PREFIX + "ID = {0}"
	///  -----------------------
	///  All members EXCEPT blob: 
	///  WC_PREFIX + "ID,IDModel,Name,Description,UseZeroOut,UseAleaProtocol,UseAleaTableRight,IsAleaDAC,FactFill" 
	///  -----------------------
	/// 
	///  Comments:
	///  ID is key. 
	///  
	/// </summary>

	[Serializable]
	public class ModelCube : DataObjectBase

	{

    	/* Internal constant for OBJECT_NAME*/
		internal const string CLASSNAME = "ModelCube";
    	/* Internal constant for OBJECT_TYPE*/
		internal const string OBJECT_TYPE = "ModelCube";
		/* Internal constant for OBJECTGROUP_SSO*/
		internal const bool OBJECTGROUP_SSO = false;
		/* Internal constant for ID*/
		internal const string MEMBER_ID = "ID";
		/* Internal constant for IDModel*/
		internal const string MEMBER_IDMODEL = "IDModel";
		/* Internal constant for Name*/
		internal const string MEMBER_NAME = "Name";
		/* Internal constant for Description*/
		internal const string MEMBER_DESCRIPTION = "Description";
		/* Internal constant for UseZeroOut*/
		internal const string MEMBER_USEZEROOUT = "UseZeroOut";
		/* Internal constant for UseAleaProtocol*/
		internal const string MEMBER_USEALEAPROTOCOL = "UseAleaProtocol";
		/* Internal constant for UseAleaTableRight*/
		internal const string MEMBER_USEALEATABLERIGHT = "UseAleaTableRight";
		/* Internal constant for IsAleaDAC*/
		internal const string MEMBER_ISALEADAC = "IsAleaDAC";
		/* Internal constant for FactFill*/
		internal const string MEMBER_FACTFILL = "FactFill";

		/// <summary>
		/// Cached ObjectId wrapper around m_ID. It is created on first use of Oid and not rebuilt
		/// when m_ID changes later.
		/// </summary>
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDModel ;
		private string m_Name = "";
		private string m_Description = null;
		private bool m_UseZeroOut ;
		private bool m_UseAleaProtocol ;
		private bool m_UseAleaTableRight ;
		private bool m_IsAleaDAC ;
		private bool m_FactFill ;
		private ModelSubcubes m_ModelSubcubes ;
		private ModelCubeSteps m_ModelCubeSteps ;
		private ModelCubeDimensions m_ModelCubeDimensions ;
		private ModelCubeRules m_ModelCubeRules ;

		/// <summary>Returns the name of the property ID</summary>
		public static  string Property_ID
		{
			get { return ModelCube.MEMBER_ID; }
		}
		/// <summary>Returns the name of the property IDModel</summary>
		public static  string Property_IDModel
		{
			get { return ModelCube.MEMBER_IDMODEL; }
		}
		/// <summary>Returns the name of the property Name</summary>
		public static  string Property_Name
		{
			get { return ModelCube.MEMBER_NAME; }
		}
		/// <summary>Returns the name of the property Description</summary>
		public static  string Property_Description
		{
			get { return ModelCube.MEMBER_DESCRIPTION; }
		}
		/// <summary>Returns the name of the property UseZeroOut</summary>
		public static  string Property_UseZeroOut
		{
			get { return ModelCube.MEMBER_USEZEROOUT; }
		}
		/// <summary>Returns the name of the property UseAleaProtocol</summary>
		public static  string Property_UseAleaProtocol
		{
			get { return ModelCube.MEMBER_USEALEAPROTOCOL; }
		}
		/// <summary>Returns the name of the property UseAleaTableRight</summary>
		public static  string Property_UseAleaTableRight
		{
			get { return ModelCube.MEMBER_USEALEATABLERIGHT; }
		}
		/// <summary>Returns the name of the property IsAleaDAC</summary>
		public static  string Property_IsAleaDAC
		{
			get { return ModelCube.MEMBER_ISALEADAC; }
		}
		/// <summary>Returns the name of the property FactFill</summary>
		public static  string Property_FactFill
		{
			get { return ModelCube.MEMBER_FACTFILL; }
		}

		/// <summary>
		/// Column names used for data binding. The order matches the documented select list, except
		/// that it leaves out no blob column because this class has none.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection coll = new StringCollection();
			coll.Add(ModelCube.MEMBER_ID);
			coll.Add(ModelCube.MEMBER_IDMODEL);
			coll.Add(ModelCube.MEMBER_NAME);
			coll.Add(ModelCube.MEMBER_DESCRIPTION);
			coll.Add(ModelCube.MEMBER_USEZEROOUT);
			coll.Add(ModelCube.MEMBER_USEALEAPROTOCOL);
			coll.Add(ModelCube.MEMBER_USEALEATABLERIGHT);
			coll.Add(ModelCube.MEMBER_ISALEADAC);
			coll.Add(ModelCube.MEMBER_FACTFILL);

			return coll;

		}

		///<summary>Default constructor, do not call this function directly</summary> 
		///<param name="Parent">The DataCollectionBase containing this member</param> 
		///<param name="ReadOnly">Whether to load ReadOnly, set to false if object is to be changed</param> 
		protected internal ModelCube(DataCollectionBase<ModelCube> Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		/// <summary>Returns the Id</summary>
		public override Guid Identification()
		{ 
			return m_ID;
		} 

		/// <summary>Sets the internal Id</summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		 

		/// <summary>Returns the Id column</summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>Returns whether this object is a ssogroup member</summary>
		internal override bool IsSsoMember()
		{
			return false;
		}


	/// <summary>Returns whether this object can have multiple parent types</summary>

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>Returns the name of the object</summary>		
		public override string IdentificationName()
		{			
			OnAccess();
			return m_Name;
		}


		/// <summary>Gets the object name.</summary>
		public override string ObjectType()
		{
			return CLASSNAME;	
		}

	/// <summary>Gets the object name.</summary>
		public static string ObjectName()
		{
			return CLASSNAME;
		}

		///<summary>Do not call this function directly</summary> 
		///<remarks>This functions is called by the framework when a member is modified, and it schedules pending collection refreshes</remarks> 

		protected override void RefreshCollections()
		{ 
			// A cube without an ID has no child rows to reload, so no collection is refreshed.
			if (ID== Guid.Empty) return;
			if (m_ModelSubcubes!=null) m_ModelSubcubes.ForceRefresh(); 
			if (m_ModelCubeSteps!=null) m_ModelCubeSteps.ForceRefresh(); 
			if (m_ModelCubeDimensions!=null) m_ModelCubeDimensions.ForceRefresh(); 
			if (m_ModelCubeRules!=null) m_ModelCubeRules.ForceRefresh(); 
		} 

		///<summary>Do not call this function directly</summary>
		protected override bool MakeNameUnique()
		{
			// Returning false means the framework never renames this cube to make its name unique.
			return false;
		}

		#region public properties
		/// <summary>Gets the id of the model cube</summary>
		public Guid ID
		{
			 get { return m_ID; }
		}

		/// <summary>Gets the ObjectID for the model cube</summary>		
		public ObjectId Oid
		{
		 	// Created lazily from the current ID. If Identification(Guid) is called after the
		 	// first read, Oid still holds the old ID.
		 	get { return _id ?? (_id = new ObjectId(m_ID)); }
		}


		/// <summary>Gets the historical version of the model cube as a ModelCubeHistories collection.</summary>
		public ModelCubeHistories History
		{
			 get 
			 { 
				// Each read builds a new history collection through the factory. Callers should
				// keep the result rather than read the property repeatedly.
				ModelCubeHistories Histories = Root().Factory.CreateModelCubeHistories(Root(),this);
				return Histories;
			 }	
		}

		/// <summary>Gets or sets the foreign key of the Model</summary>
		/// <remarks>Modifying the key via the setter moves the object to the ModelCubes collection of the new Model.</remarks>		
		public Guid IDModel
		{
			get { OnAccess(); return m_IDModel;}
			set 
			{
				// Loads the current values first when the root allows it, so SetChanged does not
				// mark a half-loaded object as changed.
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{ m_IDModel = value; 
					// After the key changes, the cube moves into the new model's ModelCubes
					// collection, unless it already belongs there or the model cannot be found.
					if ( Model != null && Parent.Equals(Model.ModelCubes) == false)
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ModelCube {0} is changing Parent to {1}"
													, new object[] {Identification(), Model.Identification()});
						Parent = Model.ModelCubes;
					}

				SetChanged();}
			}
		}

	
  
 	
		/// <summary>Gets the parent detail object.</summary>
		/// <remarks> Derived from the "Old (c)" relation.</remarks>
		public  Model Model
		{
			get 
			{ 
				// An empty key means no parent model, so the getter returns null without a lookup.
				if (m_IDModel!= Guid.Empty)
				{
					// The cache is tried first. On a miss, a one-row Models collection is queried
					// by the upper-case Guid string.
					ITreeBase o=Root().Cache.GetObject(m_IDModel);
					if (o is Model) 
					{
						return (Model)o;
					}
					else
					{
						Models c = Root().Factory.CreateModels(null, IsReadOnly);
						c.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
						return c[m_IDModel];

					}
				}
				return null;			
			}
		}

	
		/// <summary>Gets or sets the name</summary>		
		public string Name
		{
			get { OnAccess(); return m_Name;}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {m_Name = value; SetChanged();}
			}
		}

	
		/// <summary>Gets or sets the description</summary>		
		public string Description
		{
			get  //DBNull
				{
					OnAccess();
				return m_Description;
				}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {m_Description = value; SetChanged();}
			}
		}

		/// <summary>Gets or sets the useZeroOut</summary>		
		public bool UseZeroOut
		{
			get { OnAccess(); return m_UseZeroOut;}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {m_UseZeroOut = value; SetChanged();}
			}
		}

		/// <summary>Gets or sets whether supporting alea protocol</summary>		
		public bool UseAleaProtocol
		{
			get { OnAccess(); return m_UseAleaProtocol;}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {m_UseAleaProtocol = value; SetChanged();}
			}
		}

		/// <summary>Gets or sets whether supporting access to alea plan tables</summary>		
		public bool UseAleaTableRight
		{
			get { OnAccess(); return m_UseAleaTableRight;}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {m_UseAleaTableRight = value; SetChanged();}
			}
		}

		/// <summary>Gets or sets whether cube is owned by alea</summary>		
		public bool IsAleaDAC
		{
			get { OnAccess(); return m_IsAleaDAC;}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {m_IsAleaDAC = value; SetChanged();}
			}
		}

		/// <summary>Gets or sets whether cube is a fact fill</summary>		
		public bool FactFill
		{
			get { OnAccess(); return m_FactFill;}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {m_FactFill = value; SetChanged();}
			}
		}

  
 	
		/// <summary>Gets the all ModelSubcubes for model cube .</summary>
		/// <remarks> The ModelSubcubes are refreshed when the collection property is changed</remarks>
		public ModelSubcubes ModelSubcubes
		{
			get 
			{
				// Child collections are created on first access and only once an ID exists, so a
				// cube with an empty ID returns null here. A new cube skips the initial database
				// load through !IsNew.
				if (m_ModelSubcubes == null && Identification() != Guid.Empty)
				{
					m_ModelSubcubes = Root().Factory.CreateModelSubcubes(this, IsReadOnly);
					m_ModelSubcubes.Init(DataObjectBase.WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ModelSubcubes;	
			}
		}

   
 	
		/// <summary>Gets the all ModelCubeSteps for model cube .</summary>
		/// <remarks> The ModelCubeSteps are refreshed when the collection property is changed</remarks>
		public ModelCubeSteps ModelCubeSteps
		{
			get 
			{
				if (m_ModelCubeSteps == null && Identification() != Guid.Empty)
				{
					m_ModelCubeSteps = Root().Factory.CreateModelCubeSteps(this, IsReadOnly);
					m_ModelCubeSteps.Init(DataObjectBase.WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ModelCubeSteps;	
			}
		}


    
 	
		/// <summary>Gets the all ModelCubeDimensions for model cube .</summary>
		/// <remarks> The ModelCubeDimensions are refreshed when the collection property is changed</remarks>
		public ModelCubeDimensions ModelCubeDimensions
		{
			get 
			{
				if (m_ModelCubeDimensions == null && Identification() != Guid.Empty)
				{
					m_ModelCubeDimensions = Root().Factory.CreateModelCubeDimensions(this, IsReadOnly);
					m_ModelCubeDimensions.Init(DataObjectBase.WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ModelCubeDimensions;	
			}
		}


   
 	
		/// <summary>Gets the all ModelCubeRules for model cube .</summary>
		/// <remarks> The ModelCubeRules are refreshed when the collection property is changed</remarks>
		public ModelCubeRules ModelCubeRules
		{
			get 
			{
				if (m_ModelCubeRules == null && Identification() != Guid.Empty)
				{
					m_ModelCubeRules = Root().Factory.CreateModelCubeRules(this, IsReadOnly);
					m_ModelCubeRules.Init(DataObjectBase.WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ModelCubeRules;	
			}
		}


 
		#endregion public properties

   		/// <summary>Do not call this function directly</summary>
		///<remarks>This functions is called to clear all resources belonging to this object</remarks>
		protected internal override void Clear()
		{
			// Resets the fields to the same defaults they start with: an empty name, a null
			// description and null child collections. m_ID and _id are left unchanged.
			base.Clear();
			m_IDModel = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_UseZeroOut = false;
			m_UseAleaProtocol = false;
			m_UseAleaTableRight = false;
			m_IsAleaDAC = false;
			m_FactFill = false;
			m_ModelSubcubes = null;
			m_ModelCubeSteps = null;
			m_ModelCubeDimensions = null;
			m_ModelCubeRules = null;
		}

		///<summary>Do not call this function directly</summary>
		internal override bool SupportLazyLoading()
		{
			// Returning false means every member is loaded in RefreshMember, and LoadLazy has
			// nothing to do.
			return false;
		}

/// <summary>Do not call this function directly</summary>
		///<remarks>This functions is called to update all members</remarks>
		internal override void RefreshMember(DataRow dr)
		{ 
			// ID and IDModel go through ToString before conversion. Name is cast directly, so a
			// DBNull name throws.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) m_Description = (string)dr[MEMBER_DESCRIPTION]; else m_Description = null;
			m_UseZeroOut = DWConvertion.ToBoolean(dr[MEMBER_USEZEROOUT]);
			m_UseAleaProtocol = DWConvertion.ToBoolean(dr[MEMBER_USEALEAPROTOCOL]);
			m_UseAleaTableRight = DWConvertion.ToBoolean(dr[MEMBER_USEALEATABLERIGHT]);
			m_IsAleaDAC = DWConvertion.ToBoolean(dr[MEMBER_ISALEADAC]);
			m_FactFill = DWConvertion.ToBoolean(dr[MEMBER_FACTFILL]);
		}

		///<summary>Do not call this function directly</summary>
		///<remarks>This functions is called to refresh members after insert or update</remarks>
		protected override void UpdateMember(DataTable dt,ref object [] arr)
		{
			// Every column is resolved by name with IndexOf. If a member's column is missing from
			// dt, IndexOf returns -1 and the assignment throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)]=m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]=m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]=m_Description;
			arr[dt.Columns.IndexOf(MEMBER_USEZEROOUT)]=m_UseZeroOut;
			arr[dt.Columns.IndexOf(MEMBER_USEALEAPROTOCOL)]=m_UseAleaProtocol;
			arr[dt.Columns.IndexOf(MEMBER_USEALEATABLERIGHT)]=m_UseAleaTableRight;
			arr[dt.Columns.IndexOf(MEMBER_ISALEADAC)]=m_IsAleaDAC;
			arr[dt.Columns.IndexOf(MEMBER_FACTFILL)]=m_FactFill;
		}

		/// <summary>Do not call this function directly</summary>
		///<remarks>This functions is called to refresh members after insert or update, user defined code can be inserted before execution is handed over to the framework</remarks>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>Do not call this function directly</summary>
		///<remarks>This functions is called to update all all lazy loaded members.</remarks>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid == false)
			{	
			}
		}

		///<summary>Do not call this function directly</summary>
		///<remarks>Called to free object lazy properties for unchanged objects </remarks>
		/// <param name="recursive">Indicates that all child object with unchanged lazy properties should be freed</param> 
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// The cube has no lazy members of its own, so only already created child collections
			// are unloaded, and only when recursive is true.
			if (recursive == true)
			{
				if (this.m_ModelSubcubes != null)
				{
					this.m_ModelSubcubes.UnloadLazyProperties(true);
				}
				if (this.m_ModelCubeSteps != null)
				{
					this.m_ModelCubeSteps.UnloadLazyProperties(true);
				}
				if (this.m_ModelCubeDimensions != null)
				{
					this.m_ModelCubeDimensions.UnloadLazyProperties(true);
				}
				if (this.m_ModelCubeRules != null)
				{
					this.m_ModelCubeRules.UnloadLazyProperties(true);
				}
			}
		}


 		/// <summary>Do not call this function directly</summary>
		///<remarks>Called to update current object and all changed child objects</remarks>
		/// <param name="recursive">Indicates that all child object should be updated</param> 
		/// <param name="throwException">Indicates whether an exception should be thrown if an error occurs</param> 
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object is skipped and still counts as success.
			if (IsValid)
			{				
				// Only new or checked-out cubes are written. The cube itself is saved before its
				// children, so new child rows can reference it.
				if (this.IsCheckedout || this.IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}

				// Children are saved in a fixed order: steps, dimensions, rules, then subcubes.
				// The first failure stops the rest and returns false, and earlier saves are not
				// rolled back.
				if (recursive == true)
				{
					if (this.m_ModelCubeSteps != null)
					{
						if (!this.m_ModelCubeSteps.UpdateChilds(recursive, throwException))
						{
							return false;
						}
					}
				}

				if (recursive == true)
				{
					if (this.m_ModelCubeDimensions != null)
					{
						if (!this.m_ModelCubeDimensions.UpdateChilds(recursive, throwException))
						{
							return false;
						}
					}
				}

				if (recursive == true)
				{
					if (this.m_ModelCubeRules != null)
					{
						if (!this.m_ModelCubeRules.UpdateChilds(recursive, throwException))
						{
							return false;
						}
					}
				}

				if (recursive == true)
				{
					if (this.m_ModelSubcubes != null)
					{
						if (!this.m_ModelSubcubes.UpdateChilds(recursive, throwException))
						{
							return false;
						}
					}
				}

			}
			return true;
		}
  }
}
