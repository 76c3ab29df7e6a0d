/*
 * Represents one model set record whose data fields mirror the twelve columns named by the MEMBER_
 * constants. RefreshMember copies a DataRow into the private fields, and UpdateMember writes them
 * back into a row array by column index. Most getters call OnAccess, and setters change a field
 * only when CanChange(true) allows, then call SetChanged. The linked model dimension and model SQL
 * list are looked up by Guid through the root cache, falling back to a one-row collection query.
 * Steps and members are child collections built on first access, refreshed by RefreshCollections
 * and saved after the set in UpdateWithChildCollections.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
	public class ModelSet: DataObjectBase
	{
		/// <summary>
		/// OBJECT_TYPE is returned by ObjectType and OBJECTGROUP_SSO by IsSsoMember. ObjectName
		/// returns the same text as a literal, so renaming the type means changing both.
		/// </summary>
		internal const string CLASSNAME = "ModelSet";
		internal const string OBJECT_TYPE = "ModelSet";
		internal const bool OBJECTGROUP_SSO = false;
		
		/// <summary>
		/// Column names used by RefreshMember, UpdateMember and DataMembers. If a column is missing
		/// from the table, UpdateMember's IndexOf returns -1 and the array write throws.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELDIMENSION = "IDModelDimension";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_USESQLLIST = "UseSQLList";
		internal const string MEMBER_IDMODELSQLLIST = "IDModelSQLList";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_USEOFFLINE = "UseOffline";
		internal const string MEMBER_FLATENTRY = "FlatEntry";
		internal const string MEMBER_ISNAVIGATION = "IsNavigation";
		internal const string MEMBER_ISRECURSIVE = "IsRecursive";
		internal const string MEMBER_RECURSIVEMEMBER = "RecursiveMember";

		private Guid m_ID;
		private Guid m_IDModelDimension;
		private string m_Description;
		private bool m_UseSQLList;
		private Guid m_IDModelSQLList;
		private int m_Ordinal;
		private bool m_UseOffline;
		private bool m_FlatEntry;
		private bool m_IsNavigation;
		private bool m_IsRecursive;
		private string m_RecursiveMember;
		private ModelSetSteps m_ModelSetSteps;
		private ModelSetMembers m_ModelSetMembers;

		/// <summary>
		/// The Property_ accessors expose the column names to code outside the assembly without
		/// needing an instance.
		/// </summary>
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
		public static string Property_UseSQLList
		{
            get
            {
                return MEMBER_USESQLLIST;
            }
		}
		public static string Property_IDModelSQLList
		{
            get
            {
                return MEMBER_IDMODELSQLLIST;
            }
		}
		public static string Property_Ordinal
		{
            get
            {
                return MEMBER_ORDINAL;
            }
		}
		public static string Property_UseOffline
		{
            get 
            { 
                return MEMBER_USEOFFLINE; 
            }
		}
		public static string Property_FlatEntry
		{
            get
            {
                return MEMBER_FLATENTRY;
            }
		}
		public static string Property_IsNavigation
		{
            get
            {
                return MEMBER_ISNAVIGATION;
            }
		}
		public static string Property_IsRecursive
		{
            get
            {
                return MEMBER_ISRECURSIVE;
            }
		}
		public static string Property_RecursiveMember
		{
            get
            {
                return MEMBER_RECURSIVEMEMBER;
            }
		}

        /// <summary>
        /// Builds a new collection on each call, so callers may alter it freely; it lists all
        /// twelve columns in declaration order.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDMODELDIMENSION,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_USESQLLIST,
				MEMBER_IDMODELSQLLIST,
				MEMBER_ORDINAL,
				MEMBER_USEOFFLINE,
				MEMBER_FLATENTRY,
				MEMBER_ISNAVIGATION,
				MEMBER_ISRECURSIVE,
				MEMBER_RECURSIVEMEMBER
			};
        }


		/// <summary>
		/// Starts as an empty string, not null, so IdentificationName has a value before any row is
		/// read; Clear restores the same default.
		/// </summary>
		private string m_Name = String.Empty;

		protected internal ModelSet(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns the field directly without OnAccess.
		/// </summary>
		public override Guid Identification()
		{
			return this.m_ID;
		}

		/// <summary>
		/// Clear leaves m_ID untouched, so an ID set here survives a Clear.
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

		/// <summary>
		/// MultipleParentType returns true and MakeNameUnique below returns false; both are fixed
		/// answers to base-class queries.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Unlike Identification, this calls OnAccess before returning the name.
		/// </summary>
		public override string IdentificationName()
		{
			this.OnAccess();
			return this.m_Name;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return "ModelSet";
		}

		/// <summary>
		/// Nothing is refreshed for an object without an ID. A collection not yet built is skipped,
		/// because its getter creates and initialises it on first access anyway.
		/// </summary>
		protected override void RefreshCollections()
		{
			if(ID == Guid.Empty)
			{
				return;
			}
			if(this.m_ModelSetSteps != null)
			{
				this.m_ModelSetSteps.ForceRefresh();
			}
			if(this.m_ModelSetMembers != null)
			{
				this.m_ModelSetMembers.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets the fields to the same defaults RefreshMember uses for DBNull columns, and drops
		/// both child collections so their getters rebuild them on the next read.
		/// </summary>
		protected internal override void Clear() 
		{
			base.Clear();
			this.m_IDModelDimension = Guid.Empty;
			this.m_Name = string.Empty;
			this.m_Description = null;
			this.m_UseSQLList = false;
			this.m_IDModelSQLList = Guid.Empty;
			this.m_Ordinal = 0;
			this.m_UseOffline = false;
			this.m_FlatEntry = false;
			this.m_IsNavigation = false;
			this.m_IsRecursive = false;
			this.m_RecursiveMember = null;
			this.m_ModelSetSteps = null;
			this.m_ModelSetMembers = null;
		}

		/// <summary>
		/// With lazy loading off, LoadLazy below only evaluates IsValid and loads no fields.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// The ID columns go through ToString before ToGuid. Name and Ordinal are read without a
		/// DBNull check, so a null in either throws InvalidCastException. Description,
		/// IDModelSQLList and RecursiveMember map DBNull to null or Guid.Empty, the same values
		/// Clear uses.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[ModelSet.MEMBER_ID].ToString());
			this.m_IDModelDimension = DWConvertion.ToGuid(dr[ModelSet.MEMBER_IDMODELDIMENSION].ToString());
			this.m_Name = (string) dr[ModelSet.MEMBER_NAME];
			if(!(dr[ModelSet.MEMBER_DESCRIPTION] is DBNull))
			{
				this.m_Description = (string) dr[ModelSet.MEMBER_DESCRIPTION];
			}
			else
			{
				this.m_Description = null;
			}
			this.m_UseSQLList = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_USESQLLIST]);
			if(!(dr[ModelSet.MEMBER_IDMODELSQLLIST] is DBNull))
			{
				this.m_IDModelSQLList = DWConvertion.ToGuid(dr[ModelSet.MEMBER_IDMODELSQLLIST].ToString());
			}
			else
			{
				this.m_IDModelSQLList = Guid.Empty;
			}
			this.m_Ordinal = Convert.ToInt32(dr[ModelSet.MEMBER_ORDINAL]);
			this.m_UseOffline = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_USEOFFLINE]);
			this.m_FlatEntry = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_FLATENTRY]);
			this.m_IsNavigation = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_ISNAVIGATION]);
			this.m_IsRecursive = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_ISRECURSIVE]);
			if(!(dr[ModelSet.MEMBER_RECURSIVEMEMBER] is DBNull))
			{
				this.m_RecursiveMember = (string) dr[ModelSet.MEMBER_RECURSIVEMEMBER];
			}
			else
			{
				this.m_RecursiveMember = null;
			}
		}

		/// <summary>
		/// Each value lands at the index of its named column, so column order in dt does not
		/// matter. An empty IDModelSQLList is written as DBNull, which RefreshMember reads back as
		/// Guid.Empty, so an empty link round-trips.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_IDMODELDIMENSION)] = this.m_IDModelDimension;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_USESQLLIST)] = this.m_UseSQLList;
			if(this.m_IDModelSQLList == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ModelSet.MEMBER_IDMODELSQLLIST)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ModelSet.MEMBER_IDMODELSQLLIST)] = this.m_IDModelSQLList;
			}
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_ORDINAL)] = this.m_Ordinal;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_USEOFFLINE)] = this.m_UseOffline;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_FLATENTRY)] = this.m_FlatEntry;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_ISNAVIGATION)] = this.m_IsNavigation;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_ISRECURSIVE)] = this.m_IsRecursive;
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_RECURSIVEMEMBER)] = this.m_RecursiveMember;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			bool ok = this.IsValid;
		}

		/// <summary>
		/// ModelSet keeps no lazy fields of its own. When recursive is set, the request is passed
		/// on only to child collections that have already been built.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

			if(recursive)
			{
				if(this.m_ModelSetSteps != null)
				{
					this.m_ModelSetSteps.UnloadLazyProperties(true);
				}
				if(this.m_ModelSetMembers != null)
				{
					this.m_ModelSetMembers.UnloadLazyProperties(true);
				}
			}
		}

		/// <summary>
		/// An invalid object reports success without saving anything. The set itself is saved only
		/// when it is checked out or new, and a failed save returns before the children are
		/// touched. Members are then saved before steps, and the first failure returns false
		/// without going on; earlier saves in this call are not undone here.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if ((IsCheckedout || IsNew) && !this.Update(throwException))
				{
					return false;
				}

				if(recursive)
				{

					if(m_ModelSetMembers != null && !m_ModelSetMembers.UpdateChilds(recursive, throwException))
					{
						return false;
					}
					if(m_ModelSetSteps != null && !m_ModelSetSteps.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Reads the field without OnAccess, unlike most getters.
		/// </summary>
		public Guid ID
		{
            get
            {
                return this.m_ID;
            }
		}
		/// <summary>
		/// The direct cast throws InvalidCastException if the parent collection is not a ModelSets.
		/// </summary>
		public ModelSets Parent
		{
            get
            {
                this.OnAccess();
                return ((ModelSets)(this.m_Parent));
            }
		}

		/// <summary>
		/// A new history collection is created for this object on every read, so keep the result
		/// instead of reading the property repeatedly.
		/// </summary>
		public ModelSetHistories History
		{
            get
            {
                ModelSetHistories l_History = Root().Factory.CreateModelSetHistories(Root(), this);
                return l_History;
            }
		}
        
		/// <summary>
		/// Setter pattern shared by all settable properties. OnAccess runs first only when the
		/// root's AllowSetterToRefreshMember is set. The value is stored and SetChanged called only
		/// if CanChange(true) agrees; otherwise the field keeps its old value.
		/// </summary>
		public Guid IDModelDimension
		{
            get
            {
                this.OnAccess();
                return this.m_IDModelDimension;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();

                if (CanChange(true))
                {
                    this.m_IDModelDimension = value;
                    this.SetChanged();
                }
            }
		}

        /// <summary>
        /// This getter calls OnAccess first, like the other getters.
        /// The cache is checked first; if that misses, a one-row collection filtered by ID is
        /// loaded.
        /// </summary>
        public ModelDimension ModelDimension
		{
			get
			{
				this.OnAccess();
				if(m_IDModelDimension != Guid.Empty)
				{

					ITreeBase o = Root().Cache.GetObject(m_IDModelDimension);
					if( o is ModelDimension)
					{
						return ((ModelDimension)o);
					}
					// The fallback collection has no parent, so it is not attached to this set,
					// and it is built anew on every cache miss.
					ModelDimensions lb = Root().Factory.CreateModelDimensions(null, IsReadOnly);
					// The Guid is upper-cased and quoted into the filter after WC_PREFIX; the
					// indexer then selects the loaded row by the same Guid.
					lb.Init(DataObjectBase.WC_PREFIX + "ID='"+this.m_IDModelDimension.ToString().ToUpper()+"'");
					return lb[m_IDModelDimension];

				}
				return null;
			}
		}
	
		/// <summary>
		/// Name is also what IdentificationName returns.
		/// </summary>
		public string Name
		{
            get
            {
                this.OnAccess();
                return this.m_Name;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();

                if (CanChange(true))
                {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
		}
	
		public string Description
		{
            get
            {
                this.OnAccess();
                return this.m_Description;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();

                if (CanChange(true))
                {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
		}

		public bool UseSQLList
		{
            get
            {
                this.OnAccess();
                return this.m_UseSQLList;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();

                if (CanChange(true))
                {
                    this.m_UseSQLList = value;
                    this.SetChanged();
                }
            }
        }

		/// <summary>
		/// The getter reads the raw field with no OnAccess. The internal setter skips CanChange and
		/// SetChanged, so a value set here is not marked as a change.
		/// </summary>
		public Guid ModelSQLListID
		{
            get
            {
                return this.m_IDModelSQLList;
            }
            internal set
            {
                m_IDModelSQLList = value;
            }
		}
		/// <summary>
		/// Resolves the list through the cache or a one-row query, the same way ModelDimension
		/// does.
		/// </summary>
		public ModelSQLList ModelSQLList
		{
            get
            {
                this.OnAccess();
                if(m_IDModelSQLList != Guid.Empty)
                {

					ITreeBase o = Root().Cache.GetObject(m_IDModelSQLList);
					if( o is ModelSQLList)
					{
						return ((ModelSQLList)o);
					}
					ModelSQLLists lb = Root().Factory.CreateModelSQLLists(null, IsReadOnly);
					lb.Init(DataObjectBase.WC_PREFIX + "ID='"+this.m_IDModelSQLList.ToString().ToUpper()+"'");
					return lb[m_IDModelSQLList];

                }
                return null;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();

                if (CanChange(true))
                {
                    // A list from a different root, or null, clears the link to Guid.Empty, which
                    // UpdateMember writes as DBNull. SetChanged runs in all three cases, so
                    // clearing the link also counts as a change.
                    if(value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDModelSQLList = value.Identification();
                        }
                        else
                        {
                            this.m_IDModelSQLList = Guid.Empty;
                        }
                    }
                    else
                    {
                        this.m_IDModelSQLList = Guid.Empty;
                    }
                    this.SetChanged();
                }
            }
		}

		/// <summary>
		/// No range check is made here: any int is accepted, including negatives.
		/// </summary>
		public int Ordinal
		{
            get
            {
                this.OnAccess();
                return this.m_Ordinal;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();

                if (CanChange(true))
                {
                    this.m_Ordinal = value;
                    this.SetChanged();
                }
            }
		}

        public bool UseOffline
        {
            get
            {
                this.OnAccess();
                return this.m_UseOffline;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();
                
                if (CanChange(true))
                {
                    this.m_UseOffline = value;
                    this.SetChanged();
                }
            }
        }

        public bool FlatEntry
		{
            get
            {
                this.OnAccess();
                return this.m_FlatEntry;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();
                
                if (CanChange(true))
                {
                    this.m_FlatEntry = value;
                    this.SetChanged();
                }
            }
		}

		public bool IsNavigation
		{
            get
            {
                this.OnAccess();
                return this.m_IsNavigation;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();
                
                if (CanChange(true))
                {
                    this.m_IsNavigation = value;
                    this.SetChanged();
                }
            }
		}
		public bool IsRecursive
		{
            get
            {
                this.OnAccess();
                return this.m_IsRecursive;
            }
            set
            {
				if(Root().AllowSetterToRefreshMember) this.OnAccess();
                
				if (CanChange(true))
                {
                    this.m_IsRecursive = value;
                    this.SetChanged();
                }
            }
		}

		public string RecursiveMember
		{
            get
            {
                this.OnAccess();
                return this.m_RecursiveMember;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) this.OnAccess();

				if (CanChange(true))
				{
					this.m_RecursiveMember = value;
					this.SetChanged();
		}
		}
		}

		/// <summary>
		/// Built on the first read once the set has an ID, and null before that. The collection is
		/// parented to this set and filtered by IDModelSet equal to the upper-cased ID. Init gets
		/// false as its second argument for a new set and true otherwise.
		/// </summary>
		public ModelSetSteps ModelSetSteps
		{
			get 
			{
				if(m_ModelSetSteps == null && Identification() != Guid.Empty)
				{
					m_ModelSetSteps = Root().Factory.CreateModelSetSteps(this, IsReadOnly);
					m_ModelSetSteps.Init(DataObjectBase.WC_PREFIX + "IDModelSet='"+this.Identification().ToString().ToUpper()+"'", !IsNew);
				}
				return m_ModelSetSteps;		
			}
		}

		/// <summary>
		/// Follows the same pattern as ModelSetSteps, with members filtered by IDModelSet; Clear
		/// drops the cached collection so the next read builds it again.
		/// </summary>
		public ModelSetMembers ModelSetMembers
		{
			get 
			{
				if(m_ModelSetMembers == null && Identification() != Guid.Empty)
				{
					m_ModelSetMembers = Root().Factory.CreateModelSetMembers(this, IsReadOnly);
					m_ModelSetMembers.Init(DataObjectBase.WC_PREFIX + "IDModelSet='"+this.Identification().ToString().ToUpper()+"'", !IsNew);
				}
				return m_ModelSetMembers;		
			}
		}

    }


}
