/*
 * Links one project shared media record to one reporting POV layout, storing each as a Guid beside
 * the object's own ID. RefreshMember reads the three columns from a DataRow and UpdateMember
 * writes them back, using the MEMBER_ names as column names. The two object-valued properties turn
 * a stored Guid into an object by checking the root cache first and otherwise loading a collection
 * filtered on that Guid. Their setters store only the assigned object's Guid, after requiring that
 * it belongs to the same root.
 */
#region Using directives

using System;
using AlnoLix.Tools;
using System.Collections.Specialized;
using System.Data;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>
	/// A Media
	/// </summary>
	public class ReportingPOVLayoutMedia : DataObjectBase
	{
		#region Constants

		internal const string CLASSNAME = "ReportingPOVLayoutMedia";
		internal const string OBJECT_TYPE = "ReportingPOVLayoutMedia";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These strings are the DataRow and DataTable column names used by RefreshMember and
		/// UpdateMember, and the values exposed by the Property_ accessors.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTSHAREDMEDIA = "IDProjectSharedMedia";
		internal const string MEMBER_IDREPORTINGPOVLAYOUT = "IDReportingPOVLayout";
		#endregion
 
		#region Class Attributes

		private Guid m_ID;
		private Guid m_IDProjectSharedMedia;
		private Guid m_IDReportingPOVLayout;
		#endregion

		#region Properties
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectSharedMedia { get { return MEMBER_IDPROJECTSHAREDMEDIA; } }
		public static string Property_IDReportingPOVLayout { get { return MEMBER_IDREPORTINGPOVLAYOUT; } }
		#endregion
 
		#region Class Implementation

		/// <summary>
		/// Builds a new collection on every call, listing the columns in the order ID,
		/// IDProjectSharedMedia, IDReportingPOVLayout.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection(){MEMBER_ID, MEMBER_IDPROJECTSHAREDMEDIA, MEMBER_IDREPORTINGPOVLAYOUT};
		}

		protected internal ReportingPOVLayoutMedia(DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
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
		/// Returns an empty name, consistent with MakeNameUnique returning false; the object is
		/// told apart only by the Guid from Identification.
		/// </summary>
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

		protected override void RefreshCollections()
		{
			if (ID==Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// After the base reset, both link Guids become Guid.Empty, so the ProjectSharedMedia and
		/// ReportingPOVLayout getters throw EmptyMemberPropertyException until the links are set
		/// again.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectSharedMedia = Guid.Empty;
			m_IDReportingPOVLayout = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
            return false;
		}

		/// <summary>
		/// The row must hold all three columns; each value goes through ToString before
		/// DWConvertion.ToGuid converts it.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectSharedMedia = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDMEDIA].ToString());
			m_IDReportingPOVLayout = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOVLAYOUT].ToString());
		}

		/// <summary>
		/// Each value goes to the slot matching its column's position in dt; a missing column makes
		/// IndexOf return -1, and indexing arr with -1 throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDMEDIA)] = m_IDProjectSharedMedia;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVLAYOUT)] = m_IDReportingPOVLayout;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves only when the object is valid and either checked out or new; recursive is not used
		/// because there are no child collections, and the result is false only when Update returns
		/// false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!Update(throwException)) return(false);
			}
			return (true);
		}
		#endregion

		#region Members
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public new ReportingPOVLayoutMedias Parent
		{
			get
			{
				OnAccess();
				return ((ReportingPOVLayoutMedias)m_Parent);
			}
		}
		/// <summary>
		/// A new histories collection is created through the factory on every read, so callers
		/// should keep the result rather than read the property repeatedly.
		/// </summary>
		public ReportingPOVLayoutMediaHistories History
		{
			get
			{
				ReportingPOVLayoutMediaHistories oChild = Root().Factory.CreateReportingPOVLayoutMediaHistories(Root(), this);
				return oChild;
			}
		}

		public System.Guid ProjectSharedMediaID
		{
			get
			{
				return m_IDProjectSharedMedia;
			}
			// Unlike the ProjectSharedMedia setter, this assigns directly, with no CanChange check
			// and no SetChanged call.
			internal set
			{
				m_IDProjectSharedMedia = value;
			}
		}

		public ProjectSharedMedia ProjectSharedMedia
		{
			get
			{
				// For example, if the Guid is set and the cache holds a ProjectSharedMedia with
				// that Guid, it is returned at once; otherwise a parentless collection is loaded
				// with the where clause ID='<GUID IN UPPER CASE>' and indexed by the same Guid.
				if (m_IDProjectSharedMedia!=Guid.Empty)
				{
					ITreeBase oTemp = Root().Cache.GetObject(m_IDProjectSharedMedia);
					if (oTemp is ProjectSharedMedia) return ((ProjectSharedMedia)oTemp);
	
					ProjectSharedMedias oAg = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
					oAg.Init(DataObjectBase.WC_PREFIX + MEMBER_ID+"='"+m_IDProjectSharedMedia.ToString().ToUpper()+"'");

					return (oAg[m_IDProjectSharedMedia]);
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectSharedMedia");
			}
			set
			{
				// OnAccess runs only when the root permits setters to refresh; if CanChange(true)
				// returns false, the value is ignored and nothing is marked changed.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
	
				if (CanChange(true))
				{
					if ((value!=null))
					{
						if (Root()==value.Root())
						{
							m_IDProjectSharedMedia = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
		
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectSharedMedia");
					} 
					// Reached only when the Guid was actually stored, because a null value or a
					// value from a different root throws before this line.
					SetChanged();
				}
			}
		}

		public System.Guid ReportingPOVLayoutID
		{
			get
			{
				return m_IDReportingPOVLayout;
			}
			internal set
			{
				m_IDReportingPOVLayout = value;
			}
		}

		/// <summary>
		/// Resolves and assigns the same way as ProjectSharedMedia, using the layout cache entry or
		/// a ReportingPOVLayouts collection filtered on m_IDReportingPOVLayout.
		/// </summary>
		public ReportingPOVLayout ReportingPOVLayout
		{
			get
			{
				if (m_IDReportingPOVLayout!=Guid.Empty)
				{
					ITreeBase oTemp = Root().Cache.GetObject(m_IDReportingPOVLayout);
					if (oTemp is ReportingPOVLayout) return ((ReportingPOVLayout)oTemp);
	
					ReportingPOVLayouts oAg = Root().Factory.CreateReportingPOVLayouts(null, IsReadOnly);
					oAg.Init(DataObjectBase.WC_PREFIX + MEMBER_ID+"='"+m_IDReportingPOVLayout.ToString().ToUpper()+"'");

					return (oAg[m_IDReportingPOVLayout]);
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingPOVLayout");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
	
				if (CanChange(true))
				{
					if ((value!=null))
					{
						if (Root()==value.Root())
						{
							m_IDReportingPOVLayout = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
		
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingPOVLayout");
					} 
					SetChanged();
				}
			}
		}
		#endregion
	}
}
