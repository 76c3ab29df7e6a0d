/*
 * Entity for one member of a project string hierarchy: a row with its hierarchy ID, name, optional
 * parent member, shared string ID and numeric child order, mapped to and from a DataTable through
 * the column-name constants. Members form a tree. Each member lazily builds a collection of its
 * children filtered by IDParentStringHierarchyMember, and UpdateWithChildCollections walks down
 * that tree saving loaded children. Getters call OnAccess before returning loaded values, and
 * setters check CanChange and then mark the object changed. Related objects are resolved from the
 * root's cache before a collection filtered by ID is loaded.
 */
namespace AlnoLix.Tree
{
    #region Using
    using System;
    using System.Data;
    using System.Collections.Specialized;
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using AlnoLix;
    using AlnoLix.Tools;

    #endregion Using

	public class ProjectStringHierarchyMember : DataObjectBase
	{
		#region Constant Definition

		// BIW Specific
		internal const string CLASSNAME = "ProjectStringHierarchyMember";
		internal const string OBJECT_TYPE = "ProjectStringHierarchyMember";
		internal const bool OBJECTGROUP_SSO = false;

		// BIW Column names
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTSTRINGHIERARCHY = "IDProjectStringHierarchy";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_IDPARENTSTRINGHIERARCHYMEMBER = "IDParentStringHierarchyMember";
		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
		internal const string MEMBER_CHILDORDER = "ChildOrder";

		#endregion Constant Definition

		#region Variable Declaration
		// BIW Specific member variables

		private ObjectId _id;

		// BIW Attributes
		private Guid m_ID;
		private Guid m_IDProjectStringHierarchy;
		/// <summary>
		/// Starts as an empty string rather than null and is reset to one; IdentificationName
		/// returns it as this member's name.
		/// </summary>
		private string m_Name = "";
		private Guid m_IDParentStringHierarchyMember;
		private Guid m_IDProjectSharedString;
		private double m_ChildOrder;

		// BIW Collections
		private ProjectStringHierarchyMembers m_ProjectStringHierarchyMembers;

		#endregion Variable Declaration

		#region Properties
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectStringHierarchy { get { return MEMBER_IDPROJECTSTRINGHIERARCHY; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_IDParentStringHierarchyMember { get { return MEMBER_IDPARENTSTRINGHIERARCHYMEMBER; } }
		public static string Property_IDProjectSharedString { get { return MEMBER_IDPROJECTSHAREDSTRING; } }
		public static string Property_ChildOrder { get { return MEMBER_CHILDORDER; } }
		#endregion Properties

		/// <summary>
		/// Lists the six mapped columns in the order that RefreshMember and UpdateMember handle
		/// them.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection arr = new StringCollection();
			arr.Add(MEMBER_ID);
			arr.Add(MEMBER_IDPROJECTSTRINGHIERARCHY);
			arr.Add(MEMBER_NAME);
			arr.Add(MEMBER_IDPARENTSTRINGHIERARCHYMEMBER);
			arr.Add(MEMBER_IDPROJECTSHAREDSTRING);
			arr.Add(MEMBER_CHILDORDER);

			return arr;
		}

		#region Constructor
		protected internal ProjectStringHierarchyMember(DataCollectionBase<ProjectStringHierarchyMember> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion Constructor

		#region General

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

		/// <summary>
		/// Calls OnAccess before returning the name, so the row is loaded when needed.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return "ProjectStringHierarchyMember";
		}

		public static string ObjectName()
		{
			return "ProjectStringHierarchyMember";
		}

		#endregion General

		/// <summary>
		/// Refreshes the child collection only when this member has an ID and the collection was
		/// already created; an unloaded collection stays unloaded.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID != Guid.Empty)
			{
				if (m_ProjectStringHierarchyMembers != null) m_ProjectStringHierarchyMembers.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}

		/// <summary>
		/// Drops the child collection reference along with the field values, so the next read of
		/// ProjectStringHierarchyMembers builds a fresh collection; m_ID is kept.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectStringHierarchy = Guid.Empty;
			m_Name = "";
			m_IDParentStringHierarchyMember = Guid.Empty;
			m_IDProjectSharedString = Guid.Empty;

			m_ProjectStringHierarchyMembers = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Only the parent member column may be DBNull, and it becomes Guid.Empty for a top-level
		/// member. The ID, hierarchy and shared string columns go through ToString into ToGuid, and
		/// a DBNull Name fails the string cast.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// ID
			m_ID = (Guid)((object)DWConvertion.ToGuid(dr[MEMBER_ID].ToString()));
			// IDProjectStringHierarchy
			m_IDProjectStringHierarchy = (Guid)((object)DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSTRINGHIERARCHY].ToString()));
			// Name
			m_Name = (string)dr[MEMBER_NAME];
			// IDParentStringHierarchyMember
			if (!(dr[MEMBER_IDPARENTSTRINGHIERARCHYMEMBER] is DBNull))
				m_IDParentStringHierarchyMember = (Guid)((object)DWConvertion.ToGuid(dr[MEMBER_IDPARENTSTRINGHIERARCHYMEMBER].ToString()));
			else
				m_IDParentStringHierarchyMember = Guid.Empty;
			// IDProjectSharedString
			m_IDProjectSharedString = (Guid)((object)DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString()));
			// ChildOrder
			m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
		}

		/// <summary>
		/// Reverses RefreshMember's mapping: a Guid.Empty parent is written as DBNull, so a
		/// top-level member keeps a null parent column. Each slot is located with IndexOf, so dt
		/// must hold every mapped column.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// ID
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			// IDProjectStringHierarchy
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSTRINGHIERARCHY)] = this.m_IDProjectStringHierarchy;
			// Name
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			// IDParentStringHierarchyMember
			if (m_IDParentStringHierarchyMember == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTSTRINGHIERARCHYMEMBER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTSTRINGHIERARCHYMEMBER)] = this.m_IDParentStringHierarchyMember;
			// IDProjectSharedString
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = this.m_IDProjectSharedString;
			// ChildOrder
			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = this.m_ChildOrder;
		}

		protected override void UpdateMemberFinished()
		{
		}

		#region Lazy Loading
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
            if (IsValid) { };
		}

		/// <summary>
		/// Only a recursive call reaches the child collection, and only if that collection was
		/// created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_ProjectStringHierarchyMembers != null) m_ProjectStringHierarchyMembers.UnloadLazyProperties(recursive);
			}
		}

		#endregion Lazy Loading

		#region School Integration Server
		/// <summary>
		/// Saves this member first when it is valid and either checked out or new. Then, for a
		/// recursive call, it passes the save to the child collection if that collection was
		/// created. The first false stops the walk and is returned. Children never read through
		/// ProjectStringHierarchyMembers are not visited.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (this.Update(throwException) == false) return false;
				}

				if (recursive && m_ProjectStringHierarchyMembers != null)
				{
					if (m_ProjectStringHierarchyMembers.UpdateChilds(recursive, throwException) == false) return false;
				}
			}
			return true;
		}

		#endregion School Integration Server

		#region Relationship Properties
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Built from m_ID on first read and reused afterwards.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				if (_id == null)
				{
					_id = new ObjectId(m_ID);
				}
				return _id;
			}
		}

		/// <summary>
		/// Asks the factory for a new history collection on every read.
		/// </summary>
		public ProjectStringHierarchyMemberHistories History
		{
			get
			{
				ProjectStringHierarchyMemberHistories histories = this.Root().Factory.CreateProjectStringHierarchyMemberHistories(this.Root(), this);
				return histories;
			}
		}

		/// <summary>
		/// OnAccess runs first when the framework may refresh members, and a write refused by
		/// CanChange is dropped. After the ID is stored, if the resolved hierarchy's member
		/// collection is not the current parent, the member is moved into it and a debug line is
		/// logged. With an empty ID the hierarchy is null and the parent stays.
		/// </summary>
		public Guid IDProjectStringHierarchy
		{
			get
			{
				OnAccess();
				return m_IDProjectStringHierarchy;
			}
			set
			{
				// If the property is being set by the BIW Framework, load the value of the property.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true)) return;

				m_IDProjectStringHierarchy = value;

                // Update the parent object to be consistent with the value of IDProjectStringHierarchy
                if (ProjectStringHierarchy != null && !this.Parent.Equals(ProjectStringHierarchy.ProjectStringHierarchyMembers))
                {
                    ApplicationContext.Log.Debug(GetType(), 101, "ProjectStringHierarchyMember {0} is changing Parent to {1}", Identification(), ProjectStringHierarchy.Identification());
                    this.Parent = ProjectStringHierarchy.ProjectStringHierarchyMembers;
                }

				SetChanged();
			}
		}

		/// <summary>
		/// Returns null for an empty ID. Otherwise it returns a cached ProjectStringHierarchy, or
		/// the entry for this ID in a collection initialised with WC_PREFIX plus ID='...' using the
		/// upper-case GUID text.
		/// </summary>
		public ProjectStringHierarchy ProjectStringHierarchy
		{
			get
			{
				OnAccess();
				if (m_IDProjectStringHierarchy != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectStringHierarchy);
					if (obj is ProjectStringHierarchy)
					{
						return (ProjectStringHierarchy)obj;
					}

					ProjectStringHierarchys objs = this.Root().Factory.CreateProjectStringHierarchys(null, this.IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDProjectStringHierarchy.ToString().ToUpper() + "'");
					return objs[m_IDProjectStringHierarchy];
				}
				return null;
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// If the property is being set by the BIW Framework, load the value of the property.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true)) return;

				m_Name = value;
				SetChanged();
			}
		}

		/// <summary>
		/// Stores only the ID and does not move the member to another parent collection; the
		/// ParentStringHierarchyMember setter does both.
		/// </summary>
		public Guid IDParentStringHierarchyMember
		{
			get
			{
				OnAccess();
				return m_IDParentStringHierarchyMember;
			}
			set
			{
				// If the property is being set by the BIW Framework, load the value of the property.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true)) return;

				m_IDParentStringHierarchyMember = value;
				SetChanged();
			}
		}

		/// <summary>
		/// Raw access: the getter skips OnAccess, and the internal setter skips CanChange and
		/// SetChanged.
		/// </summary>
		public Guid ProjectSharedStringID
		{
			get
			{
				return m_IDProjectSharedString;
			}
            internal set
            {
                m_IDProjectSharedString = value;
            }
		}

		/// <summary>
		/// The getter throws EmptyMemberPropertyException when no shared string ID is set, rather
		/// than returning null. The setter rejects null with DWCoreEmptyArgumentException and
		/// rejects an object from another root with InconsistentMemberPropertyException carrying
		/// both CosIDs. It then stores only the object's ID.
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectSharedString != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectSharedString);
					if (obj is ProjectSharedString)
					{
						return (ProjectSharedString)obj;
					}

					ProjectSharedStrings objs = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
					return objs[m_IDProjectSharedString];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectSharedString");
			}
			set
			{
				// If the property is being set by the BIW Framework, load the value of the property.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true)) return;

				if (value != null)
				{
					if (object.ReferenceEquals(this.Root(), value.Root()))
					{
						m_IDProjectSharedString = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new DWCoreEmptyArgumentException("ProjectSharedString");
				}
				SetChanged();
			}
		}

		public double ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
				// If the property is being set by the BIW Framework, load the value of the property.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true)) return;

				m_ChildOrder = value;
				SetChanged();
			}
		}

		/// <summary>
		/// Created on first read through the factory, with this member as parent and a filter on
		/// IDParentStringHierarchyMember equal to the upper-case ID; the second Init argument is
		/// false for a new member. While Identification() is Guid.Empty nothing is created and null
		/// is returned, so callers must handle null.
		/// </summary>
		public ProjectStringHierarchyMembers ProjectStringHierarchyMembers
		{
			get
			{
				// If we haven't loaded the collection yet, create the collection object
				if (m_ProjectStringHierarchyMembers == null)
				{
					if (Identification() != Guid.Empty)
					{
						m_ProjectStringHierarchyMembers = this.Root().Factory.CreateProjectStringHierarchyMembers(this, this.IsReadOnly);
						m_ProjectStringHierarchyMembers.Init(WC_PREFIX + "IDParentStringHierarchyMember='" + Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return m_ProjectStringHierarchyMembers;
			}
		}

		/// <summary>
		/// The getter resolves the parent like ProjectStringHierarchy but without OnAccess, and
		/// returns null for a top-level member. The setter requires a non-null parent from the same
		/// root and throws DWCoreEmptyArgumentException for null. It stores the parent's ID and
		/// makes the parent's ProjectStringHierarchyMembers this member's Parent, so the member
		/// moves under the new node.
		/// </summary>
		public ProjectStringHierarchyMember ParentStringHierarchyMember
		{
			get
			{
				if (m_IDParentStringHierarchyMember != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDParentStringHierarchyMember);
					if (obj is ProjectStringHierarchyMember)
					{
						return (ProjectStringHierarchyMember)obj;
					}

					ProjectStringHierarchyMembers objs = this.Root().Factory.CreateProjectStringHierarchyMembers(null, this.IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDParentStringHierarchyMember.ToString().ToUpper() + "'");
					return objs[m_IDParentStringHierarchyMember];
				}
				return null;
			}
			set
			{
				// If the property is being set by the BIW Framework, load the value of the property.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true)) return;

				if (value != null)
				{
					if (object.ReferenceEquals(this.Root(), value.Root()))
					{
						m_IDParentStringHierarchyMember = value.Identification();
						this.Parent = value.ProjectStringHierarchyMembers;
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new DWCoreEmptyArgumentException("ParentStringHierarchyMember");
				}
				SetChanged();
			}
		}

		#endregion Relationship Properties
	}
}
