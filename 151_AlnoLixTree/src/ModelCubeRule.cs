/*
 * Represents one stored link between a model cube and a model rule, with an ordinal, as a single
 * row of data. RefreshMember copies a DataRow into the private fields, and UpdateMember writes
 * those fields back into a row array, placing each value by its column index. The ModelCube and
 * ModelRule properties turn the stored Guids into objects: they look in the root's cache first and
 * otherwise load a one-item collection filtered by that Guid. Public setters store a value only
 * after CanChange(true) passes, and then mark the object changed with SetChanged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	public class ModelCubeRule : DataObjectBase
	{

		#region internal constants
		internal const string CLASSNAME = "ModelCubeRule";
		internal const string OBJECT_TYPE = "ModelCubeRule";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELCUBE = "IDModelCube";
		internal const string MEMBER_IDMODELRULE = "IDModelRule";
		internal const string MEMBER_ORDINAL = "Ordinal";
		#endregion
        #region internal members

		private System.Guid m_ID;
		private System.Guid m_IDModelCube;
		private System.Guid m_IDModelRule;
		private int m_Ordinal;
		#endregion


		#region on demand loading properties

		#endregion

		#region public static member names

		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static string Property_IDModelCube
		{
			get
			{
				return MEMBER_IDMODELCUBE;
			}
		}

		public static string Property_IDModelRule
		{
			get
			{
				return MEMBER_IDMODELRULE;
			}
		}

		public static string Property_Ordinal
		{
			get
			{
				return MEMBER_ORDINAL;
			}
		}
		#endregion
		/// <summary>
		/// Returns a new collection on every call, listing all four persisted column names in the
		/// same order as the fields.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){MEMBER_ID, MEMBER_IDMODELCUBE, MEMBER_IDMODELRULE, MEMBER_ORDINAL};
		}
		
		#region user code
		#endregion user code

		protected internal ModelCubeRule(DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly){

		}

		public override System.Guid Identification()
		{
			return m_ID;
		}
		/// <summary>
		/// Only replaces the key field; none of the other fields are touched.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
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
		/// <summary>
		/// Rows of this type have no name column, so an empty string stands in as the display name.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;

		}

		public override string ObjectType()
		{
			return ModelCubeRule.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return ModelCubeRule.OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// base.Clear runs first; m_ID is kept, so after clearing the object still has the same
		/// identity, but both links are Guid.Empty and Ordinal is 0.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			this.m_IDModelCube = Guid.Empty;
			this.m_IDModelRule = Guid.Empty;
			this.m_Ordinal = 0;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

			

		/// <summary>
		/// Every column read here must exist in the row. Convert.ToInt32 throws on a DBNull
		/// Ordinal, while the Guid columns go through their string form.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{ 
			this.m_ID=DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDModelCube=DWConvertion.ToGuid(dr[MEMBER_IDMODELCUBE].ToString());
			this.m_IDModelRule=DWConvertion.ToGuid(dr[MEMBER_IDMODELRULE].ToString());
			this.m_Ordinal=Convert.ToInt32(dr[MEMBER_ORDINAL]);
		}	  

		/// <summary>
		/// Each field is written at the position its column has in dt, so the array must have been
		/// sized to dt.Columns.
		/// </summary>
		protected override void UpdateMember(DataTable dt,ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELCUBE)] = m_IDModelCube;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELRULE)] = m_IDModelRule;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
			}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only valid objects that are checked out or new are written. The recursive flag is not
		/// used because this type has no child collections. The method returns false only when
		/// Update fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{		
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!Update(throwException)) {return false;}
				}
			}
			return true;
		}

		#region public members

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ModelCubeRules Parent
		{
			get
			{
				OnAccess();
				return (ModelCubeRules)m_Parent;
			}
		}



		/// <summary>
		/// Builds a new history collection through the factory on every read; nothing is cached
		/// here.
		/// </summary>
		public ModelCubeRuleHistories History
		{
			get
			{
	                ModelCubeRuleHistories aux = Root().Factory.CreateModelCubeRuleHistories(Root(), this);
	                return aux;
			}
		}

		public Guid ModelCubeID
		{
			get
			{
				return m_IDModelCube;
			}
			// Writes the field directly, skipping the CanChange check and SetChanged, so internal
			// callers must handle change tracking themselves.
			internal set
			{
                m_IDModelCube = value;
			}
		}

		/// <summary>
		/// Returns the cached object when the cache holds a ModelCube under this Guid. Otherwise it
		/// loads a collection filtered on the upper-cased Guid string (for example ID='1A2B…') and
		/// indexes it by the Guid. An unset (empty) link throws EmptyMemberPropertyException.
		/// </summary>
		public ModelCube ModelCube{
			get{
				if(m_IDModelCube != Guid.Empty)
				{
					ITreeBase tmp = Root().Cache.GetObject(m_IDModelCube);
					if(tmp is ModelCube){
						return (ModelCube)tmp;
					}else{
						ModelCubes col = Root().Factory.CreateModelCubes(null, IsReadOnly);
						col.Init(ModelCube.WC_PREFIX+"ID='"+m_IDModelCube.ToString().ToUpper()+"'");
						return col[m_IDModelCube];
					}
				}
				throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ModelCube");
			}
			// Nothing is stored when CanChange(true) is false. A null value throws, and a cube
			// from a different root throws with both roots' CosID values. SetChanged runs only
			// after the Guid has been stored.
			set{
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true)){
					if(value != null)
					{
						if (Root() == value.Root())
						{
						   m_IDModelCube = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}else{
						throw new DWCoreEmptyArgumentException ("ModelCube");
					}
					SetChanged();
				}
			}
		}

		public Guid ModelRuleID
		{
			get
			{
				return m_IDModelRule;
			}
			internal set
			{
                m_IDModelRule = value;
			}
		}

		/// <summary>
		/// Same resolution and assignment rules as ModelCube, applied to the rule link.
		/// </summary>
		public ModelRule ModelRule{
			get{
				if(m_IDModelRule != Guid.Empty)
				{
					ITreeBase tmp = Root().Cache.GetObject(m_IDModelRule);
					if(tmp is ModelRule){
						return (ModelRule)tmp;
					}else{
						ModelRules col = Root().Factory.CreateModelRules(null, IsReadOnly);
						col.Init(ModelRule.WC_PREFIX+"ID='"+m_IDModelRule.ToString().ToUpper()+"'");
						return col[m_IDModelRule];
					}
				}
				throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ModelRule");
			}
			set{
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true)){
					if(value != null)
					{
						if (Root() == value.Root())
						{
						   m_IDModelRule = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}else{
						throw new DWCoreEmptyArgumentException ("ModelRule");
					}
					SetChanged();
				}
			}
		}

		public int Ordinal
		{
			get
			{
				// Unlike the ID getters, this getter calls OnAccess before returning the field.
				OnAccess();
				return m_Ordinal;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}
		#endregion
	}
}
