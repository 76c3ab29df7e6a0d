/*
 * Represents one project cube attribute row: its column names, in-memory field values and the
 * typed properties that read and change them. RefreshMember copies a data row into the fields, and
 * UpdateMember writes them back into a value array indexed by column. The XML default view column
 * is loaded lazily through LoadLazy and dropped again by FreeUnchangedLazyProperties. Setters pass
 * through CanChange before storing a value and then call SetChanged. Reference properties keep
 * only a Guid and resolve the object from the root's cache or, failing that, by loading a
 * collection filtered on that ID, and changing the project alias also moves the object into that
 * alias' collection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using AlnoLix.Tools;
using ZalneZa.Common.Application;
using System.Collections.Specialized;
using System.Reflection;

namespace AlnoLix.Tree
{
	public class ProjectCubeAttribute : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectCubeAttribute"; 
	
		internal const string OBJECT_TYPE = "ProjectCubeAttribute";
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";
		internal const string MEMBER_IDCUBE = "IDCube";
		internal const string MEMBER_CUBENAME = "CubeName";
		internal const string MEMBER_LASTACCESS = "LastAccess";
		internal const string MEMBER_DISPLAYLEVEL = "DisplayLevel";
		internal const string MEMBER_ISLISTRESULTCACHE = "IsListResultCache";
		internal const string MEMBER_IDPROJECTCACHETYPE = "IDProjectCacheType";
		internal const string MEMBER_REFRESHDEFINITION = "RefreshDefinition";
		internal const string MEMBER_XMLDEFAULTVIEW = "XMLDefaultView";
		internal const string MEMBER_ISATTRIBUTECACHE = "IsAttributeCache";


		/// <summary>
		/// Built from m_ID on the first read of Oid and kept afterwards.
		/// </summary>
		private global::ZalneZa.Common.ObjectId _id;


		private System.Guid m_ID;
		private System.Guid m_IDProjectAlias;
		private System.Guid m_IDCube;
		private string m_CubeName;
		/// <summary>
		/// A new object starts with the time it was constructed; RefreshMember replaces it with the
		/// stored value.
		/// </summary>
		private System.DateTime m_LastAccess = System.DateTime.Now;
		private int m_DisplayLevel;
		private bool m_IsListResultCache;
		private System.Guid m_IDProjectCacheType;
		private string m_RefreshDefinition = "";
		private string m_XMLDefaultView;
		/// <summary>
		/// True once the XML default view has been loaded from a row or set, so it is not read
		/// again.
		/// </summary>
		private bool m_Lazy_XMLDefaultView = false;
		/// <summary>
		/// True after a set that has not yet been written; FreeUnchangedLazyProperties keeps such a
		/// value.
		/// </summary>
		private bool m_Changed_XMLDefaultView = false;
		private bool m_IsAttributeCache;

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectAlias { get { return MEMBER_IDPROJECTALIAS; } }
		public static string Property_IDCube { get { return MEMBER_IDCUBE; } }
		public static string Property_CubeName { get { return MEMBER_CUBENAME; } }
		public static string Property_LastAccess { get { return MEMBER_LASTACCESS; } }
		public static string Property_DisplayLevel { get { return MEMBER_DISPLAYLEVEL; } }
		public static string Property_IsListResultCache { get { return MEMBER_ISLISTRESULTCACHE; } }
		public static string Property_IDProjectCacheType { get { return MEMBER_IDPROJECTCACHETYPE; } }
		public static string Property_RefreshDefinition { get { return MEMBER_REFRESHDEFINITION; } }
		public static string Property_XMLDefaultView { get { return MEMBER_XMLDEFAULTVIEW; } }
		public static string Property_IsAttributeCache { get { return MEMBER_ISATTRIBUTECACHE; } }


		/// <summary>
		/// These are the columns read by RefreshMember and LoadLazy together, and all of them are
		/// written by UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDPROJECTALIAS,
				MEMBER_IDCUBE,
				MEMBER_CUBENAME,
				MEMBER_LASTACCESS,
				MEMBER_DISPLAYLEVEL,
				MEMBER_ISLISTRESULTCACHE,
				MEMBER_IDPROJECTCACHETYPE,
				MEMBER_REFRESHDEFINITION,
				MEMBER_XMLDEFAULTVIEW,
				MEMBER_ISATTRIBUTECACHE
			};
		}


		protected internal ProjectCubeAttribute(DataCollectionBase<ProjectCubeAttribute> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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

		/// <summary>
		/// There is no name column, so the identification name is empty.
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
			if (ID == Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return (false);
		}


		/// <summary>
		/// Resets the data fields to their defaults; m_ID, m_LastAccess and the lazy flags are left
		/// as they are.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectAlias = Guid.Empty;
			m_IDCube = Guid.Empty;
			m_CubeName = null;
			m_DisplayLevel = 0;
			m_IsListResultCache = false;
			m_IDProjectCacheType = Guid.Empty;
			m_RefreshDefinition = "";
			m_XMLDefaultView = null;
			m_IsAttributeCache = false;
		}


		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Reads every column except the lazy XML default view. A DBNull IDCube becomes Guid.Empty
		/// and a DBNull CubeName becomes null, while LastAccess and RefreshDefinition are cast
		/// directly and need non-null values.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectAlias = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
			if (!(dr[MEMBER_IDCUBE] is DBNull))
				m_IDCube = DWConvertion.ToGuid(dr[MEMBER_IDCUBE].ToString());
			else
				m_IDCube = System.Guid.Empty;
			if (!(dr[MEMBER_CUBENAME] is DBNull))
				m_CubeName = (string)dr[MEMBER_CUBENAME];
			else
				m_CubeName = null;
			m_LastAccess = (System.DateTime)dr[MEMBER_LASTACCESS];
			m_DisplayLevel = Convert.ToInt32(dr[MEMBER_DISPLAYLEVEL]);
			m_IsListResultCache = DWConvertion.ToBoolean(dr[MEMBER_ISLISTRESULTCACHE]);
			m_IDProjectCacheType = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCACHETYPE].ToString());
			m_RefreshDefinition = (string)dr[MEMBER_REFRESHDEFINITION];
			m_IsAttributeCache = DWConvertion.ToBoolean(dr[MEMBER_ISATTRIBUTECACHE]);
		}

		/// <summary>
		/// Fills arr at each column's index in dt. Lazy properties are loaded first because an
		/// unloaded XML default view is null here and would be written as null.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!this.LazyLoaded())
				this.LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
			// Guid.Empty goes out as DBNull, which matches how RefreshMember reads a DBNull IDCube
			// back. The alias and cache type IDs are written as Guids even when they are empty.
			if (m_IDCube == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDCUBE)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDCUBE)] = m_IDCube;
			arr[dt.Columns.IndexOf(MEMBER_CUBENAME)] = m_CubeName;
			arr[dt.Columns.IndexOf(MEMBER_LASTACCESS)] = m_LastAccess;
			arr[dt.Columns.IndexOf(MEMBER_DISPLAYLEVEL)] = m_DisplayLevel;
			arr[dt.Columns.IndexOf(MEMBER_ISLISTRESULTCACHE)] = m_IsListResultCache;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCACHETYPE)] = m_IDProjectCacheType;
			arr[dt.Columns.IndexOf(MEMBER_REFRESHDEFINITION)] = m_RefreshDefinition;
			arr[dt.Columns.IndexOf(MEMBER_XMLDEFAULTVIEW)] = m_XMLDefaultView;
			arr[dt.Columns.IndexOf(MEMBER_ISATTRIBUTECACHE)] = m_IsAttributeCache;
		}

		/// <summary>
		/// After a write, the XML default view counts as unchanged again and may be freed.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			this.m_Changed_XMLDefaultView = false;
		}

		/// <summary>
		/// Loads the column when it is not yet loaded, or again when refresh is true. Either way
		/// the changed flag is cleared, so a refresh discards an unsaved value. Nothing happens
		/// while the object is not valid.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// Lazy
				if (!(this.m_Lazy_XMLDefaultView) || (this.m_Lazy_XMLDefaultView && refresh != false))
				{
					if (!(dr[MEMBER_XMLDEFAULTVIEW] is DBNull))
						m_XMLDefaultView = (string)dr[MEMBER_XMLDEFAULTVIEW];
					else
						m_XMLDefaultView = null;

					m_Lazy_XMLDefaultView = true;
					m_Changed_XMLDefaultView = false;
				}
			}
		}


		/// <summary>
		/// Drops a loaded but unchanged XML default view so the next read of XMLDefaultView loads
		/// it again; a changed value stays until it is written.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XMLDefaultView && !m_Changed_XMLDefaultView)
			{
				m_Lazy_XMLDefaultView = false;
				m_XMLDefaultView = null;
			}
		}
		
		/// <summary>
		/// Writes only a valid object that is checked out or new. There are no child collections,
		/// so recursive has no effect, and false comes back only when Update fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}

			}
			return true;
		}

		
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public global::ZalneZa.Common.ObjectId Oid
		{
			get
			{
				if (_id == null)
					_id = new global::ZalneZa.Common.ObjectId(this.m_ID);
				return _id;
			}
		}

		/// <summary>
		/// The factory builds a new history collection on every read.
		/// </summary>
		public ProjectCubeAttributeHistories History
		{
			get
			{
				ProjectCubeAttributeHistories histories = this.Root().Factory.CreateProjectCubeAttributeHistories(this.Root(), this);
				return (histories);
			}
		}

		
		public Guid IDProjectAlias
		{
			get
			{
				OnAccess();
				return m_IDProjectAlias; 
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// The ID is stored before ProjectAlias is read because that getter resolves
					// the alias from m_IDProjectAlias.
					m_IDProjectAlias = value;
					/*A new alias moves the object to that alias' collection*/
					if (ProjectAlias != null && !(Parent.Equals(ProjectAlias.ProjectCubeAttributes)))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ProjectCubeAttribute {0} is changing Parent to {1}", new object[] {Identification(), ProjectAlias.Identification()});
						Parent = ProjectAlias.ProjectCubeAttributes;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Returns null for an empty ID. Otherwise the cache is tried first; on a miss, a
		/// collection whose where clause matches the upper-cased Guid is loaded and indexed by that
		/// Guid. This getter does not call OnAccess.
		/// </summary>
		public ProjectAlias ProjectAlias
		{
			get
			{
				if (m_IDProjectAlias != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectAlias);
					if (obj is ProjectAlias)
						return (ProjectAlias)obj;

					ProjectAliass coll = Root().Factory.CreateProjectAliass(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper() + "'");
					return coll[m_IDProjectAlias];
				}
				else
					return null;
			}
		}
		public Guid CubeID
		{
			get
			{
				return m_IDCube; 
			}
			// Stores the ID without CanChange or SetChanged.
			internal set
			{
				m_IDCube = value;
			}
		}
		public ModelCube Cube
		{
			get
			{
				OnAccess();
				if (m_IDCube != System.Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDCube);
					if (obj is ModelCube)
						return (ModelCube)obj;

					ModelCubes coll = Root().Factory.CreateModelCubes(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDCube.ToString().ToUpper() + "'");
					return coll[m_IDCube];
				}
				else
					return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// A cube from another root, or null, leaves the ID empty instead of throwing.
					if (value != null)
					{
						if(ReferenceEquals(Root(), value.Root()))
							m_IDCube = value.Identification();
						else
							m_IDCube = Guid.Empty;
					}
					else
						m_IDCube = Guid.Empty;
					SetChanged();
				}
			}
		}

		
		public string CubeName
		{
			get
			{
				OnAccess();
				return m_CubeName;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_CubeName = value;
					SetChanged();
				}
			}
		}

		
		public DateTime LastAccess
		{
			get
			{
				OnAccess();
				return m_LastAccess;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_LastAccess = value;
					SetChanged();
				}
			}
		}

		
		public int DisplayLevel
		{
			get
			{
				OnAccess();
				return m_DisplayLevel;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_DisplayLevel = value;
					SetChanged();
				}
			}
		}

		
		public bool IsListResultCache
		{
			get
			{
				OnAccess();
				return m_IsListResultCache;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_IsListResultCache = value;
					SetChanged();
				}
			}
		}
		
		
		/// <summary>
		/// Scans the public static fields of EProjectCacheType for an
		/// EnumMetaIdentificationAttribute whose ID equals the stored Guid's upper-case string, so
		/// attribute IDs must be written that way to match. Returns Unknown when no field matches.
		/// </summary>
		public EProjectCacheType ProjectCacheTypeEnum
		{
			get
			{
				OnAccess();
				Type e = typeof(EProjectCacheType);
				foreach (FieldInfo fi in e.GetFields(BindingFlags.Static | BindingFlags.Public))
				{
					Object[] attrs = fi.GetCustomAttributes(false);
					for (int i= 0; i < attrs.Length; i++)
					{
						if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							if (m_IDProjectCacheType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attrs[i]).ID)
								return ((EProjectCacheType)fi.GetValue(fi));
						}
					}
				}
				return (EProjectCacheType.Unknown);
			}
			// A value with no matching field changes nothing.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				Type e = value.GetType();
				// The field is looked up by the value's name as given by ToString.
				FieldInfo fi = e.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
				if (CanChange(true) && !(fi == null))
				{
					Object[] attrs = fi.GetCustomAttributes(false);
					for (int i= 0; i < attrs.Length; i++)
					{
						if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// Each EnumMetaIdentificationAttribute on the field sets the ID and
							// marks the object changed; its ID string must parse as a Guid.
							m_IDProjectCacheType = new System.Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}
		
		
		public Guid ProjectCacheTypeID
		{
			get
			{
				return m_IDProjectCacheType; 
			}
			internal set
			{
				m_IDProjectCacheType = value;
			}
		}
		public ProjectCacheType ProjectCacheType
		{
			get
			{
				OnAccess();
				// Unlike ProjectAlias and Cube, an empty ID throws EmptyMemberPropertyException
				// here.
				if (m_IDProjectCacheType != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectCacheType);
					if (obj is ProjectCacheType)
						return (ProjectCacheType)obj;

					ProjectCacheTypes coll = Root().Factory.CreateProjectCacheTypes(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDProjectCacheType.ToString().ToUpper() + "'");
					// The cast makes the lookup use DataCollectionBase's Guid indexer.
					return ((DataCollectionBase<ProjectCacheType>)coll)[m_IDProjectCacheType];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectCacheType");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Null and a value from another root both throw, so the ID is only ever
					// replaced by an object from the same root.
					if (value != null)
					{
						if(ReferenceEquals(Root(), value.Root()))
							m_IDProjectCacheType = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ProjectCacheType");
					SetChanged();
				}
			}
		}

		
		public string RefreshDefinition
		{
			get
			{
				OnAccess();
				return m_RefreshDefinition;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_RefreshDefinition = value;
					SetChanged();
				}
			}
		}
		
		
		public string XMLDefaultView
		{
			get
			{
				OnAccess();
				// Reads the lazy column on first access unless the object reports itself lazily
				// loaded.
				if (!m_Lazy_XMLDefaultView && !this.LazyLoaded())
				{
					this.LoadLazyProperties(true);
				}
				return m_XMLDefaultView;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_XMLDefaultView = value;
					// Marking the value as loaded and changed keeps LoadLazy without refresh, and
					// FreeUnchangedLazyProperties, from replacing it before it is written.
					m_Lazy_XMLDefaultView = true;
					m_Changed_XMLDefaultView = true;
					SetChanged();
				}
			}
		}

		
		public bool IsAttributeCache
		{
			get
			{
				OnAccess();
				return m_IsAttributeCache;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_IsAttributeCache = value;
					SetChanged();
				}
			}
		}


	
	}

}
