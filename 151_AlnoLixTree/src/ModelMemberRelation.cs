/*
 * Represents one weighted, ordered link from a parent model member to a child model member, stored
 * as a row with an ID, two member Guids, a weight and an ordinal. RefreshMember fills the fields
 * from a DataRow and UpdateMember writes them back into a row array by column index, using the
 * column names listed by DataMembers. ParentMember and ChildMember both resolve to ModelMember
 * objects, first through the root cache and then through a collection loaded with an ID filter.
 * Every setter shown refreshes when the root allows it, checks CanChange, and calls SetChanged
 * after assigning.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using QuateTo.Tools;
using AlnoLix.Tools;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	public class ModelMemberRelation : DataObjectBase
	{
		internal const string CLASSNAME					= "ModelMemberRelation";

		internal const string OBJECT_TYPE				= "ModelMemberRelation";
		internal const bool OBJECTGROUP_SSO				= false;

		internal const string MEMBER_ID					=   "ID";
		/// <summary>
		/// The column names for the parent and child Guids also serve as the property names
		/// reported in the empty-member and empty-argument exceptions below.
		/// </summary>
		internal const string MEMBER_PARENTMEMBER		=   "ParentMember";
		internal const string MEMBER_CHILDMEMBER		=   "ChildMember";
		internal const string MEMBER_WEIGHT				=   "Weight";
		internal const string MEMBER_ORDINAL			=   "Ordinal";

		private Guid m_ID					= Guid.Empty;
		private Guid m_ParentMember			= Guid.Empty;
		private Guid m_ChildMember			= Guid.Empty;
		/// <summary>
		/// Weight and Ordinal start at zero, and Clear sets them back to zero.
		/// </summary>
		private Double m_Weight				= 0;
		private Int32 m_Ordinal				= 0;

		public static string Property_ID
		{
			get {return MEMBER_ID;}
		}

		public static string Property_ParentMember
		{
			get {return MEMBER_PARENTMEMBER;}
		}

		public static string Property_ChildMember
		{
			get {return MEMBER_CHILDMEMBER;}
		}

		public static string Property_Weight
		{
			get {return MEMBER_WEIGHT;}
		}

		public static string Property_Ordinal
		{
			get {return MEMBER_ORDINAL;}
		}

		/// <summary>
		/// Lists the five columns in the same order as the fields, and RefreshMember and
		/// UpdateMember use that same set of columns.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection m_oStrings = new StringCollection();

			m_oStrings.Add(MEMBER_ID);
			m_oStrings.Add(MEMBER_PARENTMEMBER);
			m_oStrings.Add(MEMBER_CHILDMEMBER);
			m_oStrings.Add(MEMBER_WEIGHT);
			m_oStrings.Add(MEMBER_ORDINAL);

			return m_oStrings;
		}

		#region Constructors
		protected internal ModelMemberRelation(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
        {
        }
		#endregion

		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) {m_ID = ID;}
		internal override string IdentificationColumn() { return MEMBER_ID; }

        internal override bool IsSsoMember() { return false; }
        internal override bool MultipleParentType() { return true; }

		public override string IdentificationName() { return string.Empty; }

        /// <summary>
        /// Calls OnAccess and then casts the stored parent directly to the relation collection
        /// type.
        /// </summary>
        public new ModelMemberRelations Parent
        {
            get
            {
                OnAccess();
                return (ModelMemberRelations)m_Parent;
            }
        }

        /// <summary>
        /// Creates a new history collection through the factory on every read.
        /// </summary>
        public ModelMemberRelationHistories History
        {
            get
            {
                ModelMemberRelationHistories oModelMemberRelationHistories = this.Root().Factory.CreateModelMemberRelationHistories(this.Root(), this);
                return oModelMemberRelationHistories;
            }
        }

		public override string ObjectType() {return OBJECT_TYPE;}
        public static string ObjectName() { return CLASSNAME; }

		protected override void RefreshCollections()
		{
			if(ID == Guid.Empty) return;
		}

		protected override Boolean MakeNameUnique() { return false; }

		/// <summary>
		/// Clears both member Guids and resets the numbers to zero after the base reset, leaving
		/// m_ID as it was.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_ParentMember = Guid.Empty;
			m_ChildMember = Guid.Empty;
			m_Weight = 0;
			m_Ordinal = 0;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Weight and Ordinal are converted with Convert, so those columns must not be DBNull (a
		/// DBNull value throws InvalidCastException), and a weight of 2.9 in an integer-typed
		/// ordinal column would round to 3.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
  			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_ParentMember = DWConvertion.ToGuid(dr[MEMBER_PARENTMEMBER].ToString());
			m_ChildMember = DWConvertion.ToGuid(dr[MEMBER_CHILDMEMBER].ToString());
			m_Weight = Convert.ToDouble(dr[MEMBER_WEIGHT]);
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
		}

		/// <summary>
		/// arr must follow dt's column order, and every named column must exist, because IndexOf
		/// returns -1 for a missing one.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_PARENTMEMBER)] = m_ParentMember;
			arr[dt.Columns.IndexOf(MEMBER_CHILDMEMBER)] = m_ChildMember;
			arr[dt.Columns.IndexOf(MEMBER_WEIGHT)] = m_Weight;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;

		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves only this object, and only when it is valid and either checked out or new; it
		/// returns false only if Update fails without throwing.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid)
			{
			    if (IsCheckedout || IsNew)
			    {
					if (!this.Update(throwException))
						return false;
				}
			}
			return true;
		}
		
		#region Properties
		public Guid ID
		{
			get {return m_ID;}
		}

		/// <summary>
		/// The internal setter writes the Guid without CanChange or SetChanged.
		/// </summary>
		public Guid ParentMemberID
		{
			get { return m_ParentMember; }
			internal set { m_ParentMember = value; }
		}
		
		/// <summary>
		/// An empty Guid throws EmptyMemberPropertyException; otherwise a cached ModelMember is
		/// returned, or a parentless collection filtered on the upper-cased Guid text is loaded and
		/// indexed by that Guid.
		/// </summary>
		public ModelMember ParentMember
		{
			get 
			{
				if (m_ParentMember != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_ParentMember);
					if (treeObject != null && treeObject is ModelMember)
						return (ModelMember)treeObject;
					else
					{
						ModelMembers objects = Root().Factory.CreateModelMembers(null, this.IsReadOnly);
						objects.Init(WC_PREFIX + MEMBER_ID + "='" + m_ParentMember.ToString().ToUpper() + "'");
						return objects[m_ParentMember]; 
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), ModelMemberRelation.MEMBER_PARENTMEMBER);
			}
			// A null member throws DWCoreEmptyArgumentException, and a member from another root
			// throws InconsistentMemberPropertyException; if CanChange is false, the link stays
			// unchanged.
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_ParentMember = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException(ModelMemberRelation.MEMBER_PARENTMEMBER);
					SetChanged();
				}
			}
		}
		
		public Guid ChildMemberID
		{
			get { return m_ChildMember; }
			internal set { m_ChildMember = value; }
		}
		
		/// <summary>
		/// Resolves the child side with the same lookup as ParentMember, so the parent and the
		/// child can be the same ModelMember type from one collection type.
		/// </summary>
		public ModelMember ChildMember
		{
			get 
			{
				if (m_ChildMember != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_ChildMember);
					if (treeObject != null && treeObject is ModelMember)
						return (ModelMember)treeObject;
					else
					{
						ModelMembers objects = Root().Factory.CreateModelMembers(null, this.IsReadOnly);
						objects.Init(WC_PREFIX + MEMBER_ID + "='" + m_ChildMember.ToString().ToUpper() + "'");
						return objects[m_ChildMember]; 
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), ModelMemberRelation.MEMBER_CHILDMEMBER);
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_ChildMember = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
								ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException(ModelMemberRelation.MEMBER_CHILDMEMBER);
					SetChanged();
				}

			}
		}
		
		/// <summary>
		/// The getter calls OnAccess before returning the stored weight; the setter assigns and
		/// marks the change only when CanChange permits.
		/// </summary>
		public double Weight
		{
			get {OnAccess();  return m_Weight;}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Weight = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Follows the same refresh, CanChange and SetChanged sequence as Weight, applied to the
		/// integer ordinal.
		/// </summary>
		public Int32 Ordinal
		{
			get {OnAccess();  return m_Ordinal;}
			set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
					{m_Ordinal = value; SetChanged();}
			}
		}
		#endregion
    }
}
