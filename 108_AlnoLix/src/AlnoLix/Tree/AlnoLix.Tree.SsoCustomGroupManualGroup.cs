/*
 * Represents one link row that pairs an SSO custom group with an SSO manual group by their Guids
 * under its own ID, and it is used as the member type of a data collection. RefreshMember fills
 * the three Guids from a DataRow, and UpdateMember writes them back into an object array by column
 * position. The navigation getters resolve a Guid first through Root's cache and otherwise by
 * loading a one-row collection filtered on that ID. The setters accept only objects from the same
 * Root, and they mark this object changed only after a successful assignment.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SsoCustomGroupManualGroup : DataObjectBase
	{

		/// <summary>
		/// These constants give the class and object-type names, and they mark this type as an SSO
		/// member.
		/// </summary>
		internal const string CLASSNAME = "SsoCustomGroupManualGroup";
		internal const string OBJECT_TYPE = "SsoCustomGroupManualGroup";
		internal const bool OBJECTGROUP_SSO = true;


		/// <summary>
		/// Holds the cached ObjectId built by Oid; it stays null until Oid is first read.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;
     
		internal const string MEMBER_ID = "ID";
		private Guid m_ID;

		internal const string MEMBER_IDCUSTOMGROUP = "IDCustomGroup";
		private Guid m_IDCustomGroup;

		internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";
		private Guid m_IDManualGroup;

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDCustomGroup
		{
			get { return MEMBER_IDCUSTOMGROUP; }
		}

		public static string Property_IDManualGroup
		{
			get { return MEMBER_IDMANUALGROUP; }
		}

		/// <summary>
		/// Lists the three column names that this object reads and writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection {MEMBER_ID, MEMBER_IDCUSTOMGROUP, MEMBER_IDMANUALGROUP};
		}

		protected internal SsoCustomGroupManualGroup (DataCollectionBase<SsoCustomGroupManualGroup> Parent, bool ReadOnly) : base (Parent, ReadOnly) {}
		

		public override Guid Identification() { return m_ID; }

		internal override void Identification(Guid ID) { m_ID = ID; }

		internal override string IdentificationColumn() { return MEMBER_ID; }

		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }

		internal override bool MultipleParentType() { return true; }

		public override string IdentificationName() { return ""; }

		public override string ObjectType() { return OBJECT_TYPE; }

		public static string ObjectName() { return CLASSNAME; }

		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique() { return false; }

		/// <summary>
		/// Only the two link Guids are reset here. m_ID and the cached _id keep their values.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
            
			m_IDCustomGroup = Guid.Empty;
			m_IDManualGroup = Guid.Empty;
		}

		/// <summary>
		/// Lazy loading is off, so LoadLazy and FreeUnchangedLazyProperties below do nothing.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Each value is converted to a string before DWConvertion.ToGuid turns it into a Guid. A
		/// missing column throws from the DataRow indexer.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCustomGroup = DWConvertion.ToGuid(dr[MEMBER_IDCUSTOMGROUP].ToString());
			m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString());
		}

		/// <summary>
		/// The array is filled by column position from the table's schema. If a column is missing,
		/// IndexOf returns -1 and the array write throws IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCUSTOMGROUP)] = m_IDCustomGroup;
			arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = m_IDManualGroup;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid);//Avoid Microsoft Warning!
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// There are no child collections, so this writes only this object and only when it is
		/// valid and either checked out or new. It returns false only when Update fails. Otherwise,
		/// including the case where it skips the write, it returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		public Guid ID
		{
			get { return (m_ID); }
		}

		public ObjectId Oid
		{
			// The ObjectId is built from m_ID on first read and then reused, so it keeps the ID
			// value from that moment.
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		public SsoCustomGroupManualGroupHistories History
		{
			get
			{
				// Each read asks the Factory for a new history collection; nothing is cached.
				SsoCustomGroupManualGroupHistories histories = Root().Factory.CreateSsoCustomGroupManualGroupHistories(Root(), this);
				return histories;
			}
		}

		public Guid SsoCustomGroupID
		{
			get { return m_IDCustomGroup;}
			// This internal setter changes the Guid without calling CanChange or SetChanged.
			internal set { m_IDCustomGroup = value; }
		}

		/// <summary>
		/// Reading throws EmptyMemberPropertyException while the Guid is Guid.Empty. A cached
		/// object of another type does not count as a match, and the code falls through to the
		/// store lookup.
		/// </summary>
		public SsoCustomGroup SsoCustomGroup
		{
			get
			{
				if (m_IDCustomGroup != Guid.Empty)
				{
                    ITreeBase info = Root().Cache.GetObject(m_IDCustomGroup);
                    if (info is SsoCustomGroup)
                        return (SsoCustomGroup)info;

                    SsoCustomGroups infos = Root().Factory.CreateSsoCustomGroups(null, IsReadOnly);
                    // The filter compares ID with the Guid text in upper case, for example 'AB12…'
                    // rather than 'ab12…'. The lookup then indexes the loaded collection by the
                    // same Guid.
                    infos.Init(WC_PREFIX + "ID='" + m_IDCustomGroup.ToString().ToUpper() + "'");
                    return infos[m_IDCustomGroup];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomGroup");
			}
			set
			{
				// If Root allows it, OnAccess runs first. After that, CanChange decides whether
				// anything is written at all.
				if (Root().AllowSetterToRefreshMember)
                    OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						// Objects from a different Root are rejected with an exception that
						// carries both CosIDs. A null value throws DWCoreEmptyArgumentException.
						if (Root() == value.Root())
							m_IDCustomGroup = value.Identification();
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("SsoCustomGroup");
					
					SetChanged();
				}
			}
		}

		public Guid SsoManualGroupID
		{
			get { return m_IDManualGroup;}
			internal set { m_IDManualGroup = value; }
		}

        public SsoManualGroup SsoManualGroup
		{
			get
			{
				// Uses the same lookup order as SsoCustomGroup: the Root cache first, then a
				// collection loaded with an ID filter. An empty Guid throws.
				if (m_IDManualGroup != Guid.Empty)
				{
                    ITreeBase info = Root().Cache.GetObject(m_IDManualGroup);
                    if (info is SsoManualGroup)
                        return (SsoManualGroup)info;

                    SsoManualGroups infos = Root().Factory.CreateSsoManualGroups(null, IsReadOnly);
                    infos.Init(WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'");
                    return infos[m_IDManualGroup];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualGroup");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
                    OnAccess();

				// SetChanged runs only after a non-null value from the same Root has been stored.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDManualGroup = value.Identification();
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("SsoManualGroup");
					
					SetChanged();
				}
			}
		}
	}
}
