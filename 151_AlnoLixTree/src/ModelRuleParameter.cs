/*
 * Represents one stored parameter row that links a model rule id and a model SQL list id with an
 * integer position. The same four column names drive DataMembers, RefreshMember and UpdateMember,
 * which copy values between a DataRow and the fields. ModelRule and ModelSQLList resolve the
 * stored ids by checking the root's cache and then querying a single row. Their setters keep only
 * the id, after a null check and a same-root check. There are no child collections, so saving
 * writes only this object.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    public class ModelRuleParameter : DataObjectBase
    {
		#region Consts

		internal const string CLASSNAME = "ModelRuleParameter";
		internal const string OBJECT_TYPE = "ModelRuleParameter";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELRULE = "IDModelRule";
		internal const string MEMBER_IDMODELSQLLIST = "IDModelSQLList";
		internal const string MEMBER_ORDINAL = "Ordinal";
		#endregion Consts
		#region Members

		private Guid m_ID;
		private Guid m_IDModelRule;
		private Guid m_IDModelSQLList;
		private int m_Ordinal;
		#endregion Members

		#region Properties

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDModelRule
		{
			get { return MEMBER_IDMODELRULE; }
		}
		public static string Property_IDModelSQLList
		{
			get { return MEMBER_IDMODELSQLLIST; }
		}
		public static string Property_Ordinal
		{
			get { return MEMBER_ORDINAL; }
		}

		#endregion Properties

		/// <summary>
		/// Column order: ID, IDModelRule, IDModelSQLList, Ordinal.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection col = new StringCollection();
			col.Add(MEMBER_ID);
			col.Add(MEMBER_IDMODELRULE);
			col.Add(MEMBER_IDMODELSQLLIST);
			col.Add(MEMBER_ORDINAL);
			return col;
		}

		protected internal ModelRuleParameter(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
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
			return string.Empty;
		}
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#region Children Initializatiom code

		protected override void RefreshCollections()
		{
			// There are no child collections, so this early exit is the only step.
			if (ID == Guid.Empty) return;
		}

		#endregion Children Initializatiom code
		protected override bool MakeNameUnique()
		{
			return false;
		}
		protected internal override void Clear()
		{
			base.Clear();
						// All of this object's own fields return to empty ids and position 0.
						m_IDModelRule = Guid.Empty;
			m_IDModelSQLList = Guid.Empty;
			m_Ordinal = 0;
		}

		
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Ids are read as text and passed to DWConvertion.ToGuid. Ordinal goes through
			// Convert.ToInt32, which throws if the cell cannot be converted to an integer.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelRule = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELRULE].ToString());
			m_IDModelSQLList = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELSQLLIST].ToString());
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value is placed at its column's index in dt, matching the names from
			// DataMembers.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELRULE)] = m_IDModelRule;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSQLLIST)] = m_IDModelSQLList;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
						
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}

		/// <summary>
		/// There is no lazy or child data to release.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			
		}

		/// <summary>
		/// Writes this object only when it is valid and either checked out or new. It returns false
		/// only when Update returns false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
            if (IsValid)
            {
		        if (this.IsCheckedout || this.IsNew)
		        {
		            if (!Update(throwException)) return false;
		        }
            }
			return true;
		}

				
		public Guid ID
		{
			get	{	return m_ID;	}
		}
		
		public ModelRuleParameters Parent
		{
			get
			{
				OnAccess();
				return (ModelRuleParameters)(object)m_Parent;
			}
		}		
		public ModelRuleParameterHistories History
		{
            // Get information regarding when this DataObject was modified and by whom
			get
			{
				// Each read builds a new history collection for this parameter.
				ModelRuleParameterHistories his = Root().Factory.CreateModelRuleParameterHistories(Root(), this);
				return his;
			}
		}
		public Guid ModelRuleID
		{
			// The ID of Reference Element that contains rule of execution
			get { return m_IDModelRule; }
			internal set { m_IDModelRule = value; }
		}
		public ModelRule ModelRule
		{
			get
			{
				// The cache is checked first. Otherwise a one-row query with ID='<upper-case
				// guid>' is run, and the result comes from that collection's Guid indexer.
				if (m_IDModelRule != Guid.Empty)
				{
					// considering if cache exists
					ITreeBase ob = Root().Cache.GetObject(m_IDModelRule);
					if (ob is ModelRule) return (ModelRule)ob;
					
					// do the query
					ModelRules coll = Root().Factory.CreateModelRules(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDModelRule.ToString().ToUpper() + "'");
					return coll[m_IDModelRule];
				}
				else
				{
					// An unset rule id throws rather than returning null.
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelRule");
				}
			}
			set
			{
				// OnAccess runs first only if the root allows setters to refresh the member. When
				// CanChange(true) returns false, nothing is stored.
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (this.CanChange(true))
				{
					if (value != null)
					{
						// A rule from another root is rejected, and the exception reports the
						// CosID values of both roots.
						if (this.Root() == value.Root())
						{
							m_IDModelRule = value.Identification();
						}
						else
						{
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelRule");
					}
					
					SetChanged();
				}
			}
		}
		
		public Guid ModelSQLListID
		{
			// The ID of Reference Element that contains rule's parameter
			get { return m_IDModelSQLList; }
			internal set { m_IDModelSQLList = value; }
		}
		public ModelSQLList ModelSQLList
		{
			get
			{
				// Uses the same cache-then-query lookup as ModelRule, keyed by the SQL list id,
				// and throws when that id is empty.
				if (m_IDModelSQLList != Guid.Empty)
				{
					// considering if cache exists
					ITreeBase ob = Root().Cache.GetObject(m_IDModelSQLList);
					if (ob is ModelSQLList) return (ModelSQLList)ob;
					
					// do the query
					ModelSQLLists coll = Root().Factory.CreateModelSQLLists(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDModelSQLList.ToString().ToUpper() + "'");
					return coll[m_IDModelSQLList];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelSQLList");
				}
			}
			set
			{
				// Follows the ModelRule setter rules: a null value throws
				// DWCoreEmptyArgumentException, a different root throws, and otherwise only the id
				// is stored and the change is flagged.
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (this.CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDModelSQLList = value.Identification();
						}
						else
						{
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelSQLList");
					}
					
					SetChanged();
				}
			}
		}
		
		public int Ordinal
		{
			// for ordering parameter
			get
			{
			    // Unlike the id properties, reading Ordinal calls OnAccess first.
			    OnAccess(); 
				return m_Ordinal;
			}
			set
			{
				// Any int is accepted, including negative or repeated values, because no check
				// against sibling parameters is made here.
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (this.CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}
		
    }
	
}
