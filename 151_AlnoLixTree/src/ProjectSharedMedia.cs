/*
 * Maps one shared media record between a DataRow and in-memory fields on top of DataObjectBase,
 * overriding its hooks for loading, saving, clearing and lazy loading. RefreshMember fills the
 * plain columns from a row and leaves out the MediaStream blob, which LoadLazy fills later on
 * first read or before a save. UpdateMember writes every field back into an object array indexed
 * by the table's column positions, and UpdateMemberFinished then clears the blob's changed flag.
 * Most getters call OnAccess before returning a field. Setters assign only when CanChange(true)
 * allows it, and then call SetChanged. Referenced Project, ProjectMediaType and ProjectContent
 * objects are resolved by ID from the root cache or, on a miss, from a collection queried by that
 * ID.
 */
using System;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Repräsentiert einen ProjectSharedMedia.
	/// </summary>
	public class ProjectSharedMedia : DataObjectBase
	{

		#region Construction and Initializing

		/// <summary>
		/// Wird von der Factory gerufen.
		/// </summary>
		protected internal ProjectSharedMedia(DataCollectionBase Parent, bool ReadOnly):base( Parent, ReadOnly)
		{
		}
	
		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		public override System.Guid Identification()
		{
			// Returns the stored key as it is, without calling OnAccess first.
			return m_ID;	
		}

		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		
		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		internal override string IdentificationColumn()
		{
			// Names the key column, the same column RefreshMember reads into m_ID.
			return MEMBER_ID;
		}

		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true; 
		}

		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		public override string IdentificationName()
		{
			// Sicherstellen das der Name geladen ist. Lazy Name würde hier irgendwas nachladen. 
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Static ObjectName
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
	

		/// <summary>
		/// RefreshCollection wird bei jedem Save aufgerufen.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == System.Guid.Empty)
			{
				// nur bei Objekten die aus der DB gezogen werden, nicht jedoch bei neuen.
				// sonst gehen die Änderungen bei nicht updatebaren Collections im Diktionär verloren
				return;
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// MemberKonstanten
		/// </summary>
		internal const string CLASSNAME = "ProjectSharedMedia";
		/// <summary>
		/// Column names used as keys into DataRow and DataTable columns in RefreshMember,
		/// UpdateMember and LoadLazy and listed by DataMembers; the Property_ accessors below
		/// expose them outside the assembly.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectSharedMedia";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTMEDIATYPE = "IDProjectMediaType";
		internal const string MEMBER_MEDIASTREAM = "MediaStream";
		internal const string MEMBER_FILENAME = "Filename";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDProject
		{
			get { return MEMBER_IDPROJECT; }
		}
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_IDProjectMediaType
		{
			get { return MEMBER_IDPROJECTMEDIATYPE; }
		}
		public static string Property_MediaStream
		{
			get { return MEMBER_MEDIASTREAM; }
		}
		public static string Property_Filename
		{
			get { return MEMBER_FILENAME; }
		}
		public static string Property_IDProjectContent
		{
			get { return MEMBER_IDPROJECTCONTENT; }
		}
		public static string Property_ProjectContentState 
		{
			get { return MEMBER_PROJECTCONTENTSTATE; }
		}

		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// Builds a new collection on each call holding all nine column names, including
			// MediaStream, which RefreshMember skips and LoadLazy reads instead.
			return new StringCollection() { 
							MEMBER_ID,
							MEMBER_IDPROJECT,
							MEMBER_NAME,
							MEMBER_DESCRIPTION,
							MEMBER_IDPROJECTMEDIATYPE,
							MEMBER_MEDIASTREAM,
							MEMBER_FILENAME,
							MEMBER_IDPROJECTCONTENT,
							MEMBER_PROJECTCONTENTSTATE
 
			};
		}
                
		/// <summary>
		/// Überschreibbare Methode.		 
		/// </summary>
		protected internal override void Clear() 
		{
			// Base state is reset first, then every member returns to its default; both
			// MediaStream flags are cleared so a later MediaStream read goes through the lazy-load
			// path again.
			base.Clear();
			m_IDProject = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_IDProjectMediaType = System.Guid.Empty;
			m_MediaStream = null;
			m_Lazy_MediaStream = false;
			m_Changed_MediaStream = false;
			m_Filename = null;
			m_IDProjectContent = System.Guid.Empty;
			m_ProjectContentState = 0;
		}

		/// <summary>
		/// Überschreibbare Methode.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		}


		/// <summary>
		/// Überschreibbare Methode.  Setzt einen gültigen DataRow in die RAM-Repräsentation um.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) 
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString()); 
			m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString()); 
			// Name and ProjectContentState are read without a DBNull check, while Description,
			// Filename and IDProjectContent map DBNull to null or Guid.Empty.
			m_Name = (System.String)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (System.String)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			m_IDProjectMediaType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTMEDIATYPE].ToString()); 
			// lazy Memberproperty: MediaStream
			if(!(dr[MEMBER_FILENAME] is System.DBNull))
				m_Filename = (System.String)dr[MEMBER_FILENAME];
			else
				m_Filename = null;

			// A DBNull content reference becomes Guid.Empty, and UpdateMember turns Guid.Empty
			// back into DBNull, so a missing reference stays missing across a load and save.
			if(!(dr[MEMBER_IDPROJECTCONTENT] is System.DBNull))
				m_IDProjectContent = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			else
				m_IDProjectContent = System.Guid.Empty;

			m_ProjectContentState =  Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]); 
		}

		/// <summary>
		/// Überschreibbare Methode.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			//lazyLoading vor einem Update sicher stellen.
			if (!LazyLoaded())
			{
				// Loading the blob first keeps an unread MediaStream from going into arr as null;
				// after RefreshMember alone m_MediaStream is still null.
				LoadLazyProperties(true);
			}
			// Each value goes to the index of its column in dt, so arr follows the table's column
			// order, not the order of DataMembers.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTMEDIATYPE)] = m_IDProjectMediaType;
			arr[dt.Columns.IndexOf(MEMBER_MEDIASTREAM)] = m_MediaStream;
			arr[dt.Columns.IndexOf(MEMBER_FILENAME)] = m_Filename;
			if(m_IDProjectContent == System.Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;

			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;
		}

		/// <summary>
		/// Überschreibbare Methode.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			// After a save the blob counts as unchanged again, so FreeUnchangedLazyProperties may
			// release it.
			m_Changed_MediaStream = false; 
		}

		/// <summary>
		/// Überschreibbare Methode.  Setzt einen gültigen DataRow in die RAM-Repräsentation um.
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			// Nothing is read while the object is not valid, and both flags keep their values.
			if (IsValid)
			{
				// The test reduces to !m_Lazy_MediaStream || refresh: a blob not yet loaded is
				// always read, a loaded one only when refresh is true. Example: after the setter
				// stored new bytes (flag true), a call with refresh false leaves them in place.
				if (!m_Lazy_MediaStream || ((m_Lazy_MediaStream) && (refresh == true)))
				{ 
					if(!(dr[MEMBER_MEDIASTREAM] is System.DBNull))
						m_MediaStream = (byte[])dr[MEMBER_MEDIASTREAM];
					else
						m_MediaStream = null;
					m_Lazy_MediaStream = true;
					m_Changed_MediaStream = false; 
				}
			}
		}

		/// <summary>
		/// Überschreibbare Methode.  Gibt alle Memberobjekts frei, die VariableLoaded == True haben und nicht geändert wurden.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{		
			// Only a loaded, unedited blob is released; an edited one is kept so the pending
			// change survives until UpdateMemberFinished clears its flag.
			if((m_Lazy_MediaStream) && (!m_Changed_MediaStream)) 
			{	
				m_Lazy_MediaStream = false;
				m_MediaStream = null;
			}

		}
		
		/// <summary>
		/// Überschreibbare Methode.  Ruft überschriebene Update-Methode.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only valid objects that are checked out or new are saved; any other state returns
			// true without calling Update.
			if (IsValid && (IsCheckedout || IsNew ))
			{	
				if (!Update(throwException))
					return false;
			}
			return true;
		}
				
		#endregion 
	
		#region Properties
	
		private System.Guid m_ID;
		public System.Guid ID 
		{ 	
			get 
			{ 
				return m_ID; 
			}
		}

		/// <summary>
		/// Übergeordnete Collection. Entspricht dem Owner in der umgekehrten Hierarchie.
		/// </summary>
		public ProjectSharedMedias Parent
		{
			get
			{
				OnAccess();
				// OnAccess runs before the parent is handed out, and the explicit cast throws
				// InvalidCastException if m_Parent is not a ProjectSharedMedias.
				return (ProjectSharedMedias)m_Parent;
			}
		}
		
		/// <summary>
		/// History-Collection
		/// </summary>
		public AlnoLix.Tree.ProjectSharedMediaHistories History
		{
			get
			{
				// Each read asks the factory for a new histories object for this item and nothing
				// is stored here, so keep the result when it is needed several times.
				ProjectSharedMediaHistories Histories = Root().Factory.CreateProjectSharedMediaHistories(Root(), this);
				return Histories;
			}
		}

		private System.Guid m_IDProject;
		public System.Guid IDProject 
		{ 	
			get 
			{ 
				OnAccess();
				return m_IDProject; 
			} 
			set 
			{ 

				// When the root allows it, members are loaded before the assignment so the other
				// fields are current when SetChanged marks the object; every setter below uses the
				// same order.
				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}
		public AlnoLix.Tree.Project Project
		{ 	
			get 
			{ 
				// Loads the members first, so the field is current on an unloaded object.
				OnAccess();
				// An empty IDProject yields null. Otherwise the cache is tried first, and on a
				// miss a collection is built with a where clause on the uppercased ID and indexed
				// by that ID.
				if (m_IDProject != System.Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProject);

					if (obj is AlnoLix.Tree.Project)
						return (Project)obj;

					Projects coll = Root().Factory.CreateProjects(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return coll[m_IDProject];
				}

				return null;
			}
		}
		string m_Name = string.Empty;
		public System.String Name 
		{ 	
			get 
			{ 
				OnAccess();
				return m_Name; 
			} 
			set 
			{ 

				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		private System.String m_Description;
		public System.String Description 
		{ 	
			get 
			{ 
				OnAccess();
				return m_Description; 
			} 
			set 
			{ 

				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		public EProjectMediaType ProjectMediaTypeEnum
		{
			get 
			{ 
				// Scans the public static fields of EProjectMediaType for an
				// EnumMetaIdentificationAttribute whose ID matches the stored guid and returns
				// that member; with no match the result is Unknown.
				OnAccess();
				System.Type myType      = typeof(EProjectMediaType);
				System.Reflection.FieldInfo[] fields = myType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

				foreach(System.Reflection.FieldInfo @field in fields)
				{
					object[] Attributes = @field.GetCustomAttributes(false);
					for(int i = 0; i < Attributes.Length; i++) 
					{		
						if(Attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// Only the stored guid is uppercased, so an attribute ID must be
							// written in uppercase hyphenated form to match.
							if (m_IDProjectMediaType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)Attributes[i]).ID)
							{
								EProjectMediaType enumItem = ((EProjectMediaType)	@field.GetValue(@field));
								return enumItem;									
							}
						}
					}
				}
				return EProjectMediaType.Unknown;
			} 
			set 
			{ 
				if(Root().AllowSetterToRefreshMember)
					OnAccess();

				// Like the other setters, this one applies only when CanChange allows it.
				Type enumType = value.GetType();  
				// GetField returns null when value is not a declared member name, for example a
				// number cast to the enum, and then nothing is changed.
				System.Reflection.FieldInfo enumItem = enumType.GetField(value.ToString(),System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if(CanChange(true) && enumItem !=null)
				{
					object[] Attributes = enumItem.GetCustomAttributes(false);
					for(int i = 0; i < Attributes.Length; i++) 
					{		
						if(Attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// new Guid throws FormatException if the attribute ID is not a valid
							// GUID string; SetChanged runs once for each matching attribute.
							m_IDProjectMediaType = new System.Guid(((EnumMetaIdentificationAttribute)Attributes[i]).ID); 
							SetChanged();
						}
					}
				}
			}
		}


		private System.Guid m_IDProjectMediaType;
		public System.Guid ProjectMediaTypeID 
		{ 	
			get 
			{ 
				// Unlike ProjectMediaTypeEnum, this getter reads the field without calling
				// OnAccess.
				return m_IDProjectMediaType; 
			} 
			internal set 
			{ 
				// This internal setter skips CanChange and SetChanged, so assigning here does not
				// by itself mark the object as changed.
				m_IDProjectMediaType = value;
			}
		}
		public AlnoLix.Tree.ProjectMediaType ProjectMediaType
		{ 	
			get 
			{ 
				OnAccess();
				if (m_IDProjectMediaType != System.Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectMediaType);

					if (obj is AlnoLix.Tree.ProjectMediaType)
						return (ProjectMediaType)obj;

					ProjectMediaTypes coll = Root().Factory.CreateProjectMediaTypes(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDProjectMediaType.ToString().ToUpper() + "'");
					return coll[m_IDProjectMediaType];
				}
				// Unlike Project and ProjectContent, an empty reference here throws instead of
				// returning null.
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectMediaType");
			} 
			set 
			{ 

				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					// Null throws DWCoreEmptyArgumentException and an object from another root
					// throws InconsistentMemberPropertyException; either way SetChanged is not
					// reached.
					if (value != null)
					{
						if (Root() == value.Root() )
						{
							m_IDProjectMediaType = value.Identification();			
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID); 
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectMediaType");
					}
					SetChanged();
				}
			}
		}
		private bool m_Lazy_MediaStream = false;
		private bool m_Changed_MediaStream = false;
		private System.Byte[] m_MediaStream;
		public System.Byte[] MediaStream 
		{ 	

			get 
			{ 
				OnAccess();

				// A loaded or set blob is returned directly. Otherwise the lazy load runs only if
				// the object is not marked lazy loaded, and the field is still null afterwards
				// when the column is DBNull.
				if(!m_Lazy_MediaStream)
					{
						if (!LazyLoaded())
						{
							LoadLazyProperties(true);
						}
					}
				return m_MediaStream; 
			}

			set 
			{ 
				if(Root().AllowSetterToRefreshMember)
					OnAccess();

				if(CanChange(true))
				{
					m_MediaStream = value;
					// Setting both flags marks the blob as present and edited, so LoadLazy without
					// refresh will not overwrite it and FreeUnchangedLazyProperties will not drop
					// it.
					m_Lazy_MediaStream = true;
					m_Changed_MediaStream = true;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns a Stream to read the File Stream as a Blob.
		/// </summary>
		public System.IO.Stream GetMediaStreamAsBlobStream(AlnoLix.ServerAPI.Database.BlobAccess access)
		{
			string MediaStreamTable = "coSharedmedia";
			string MediaStreamField = "Multimedia";
			string MediaStreamKeyField = "IDSharedmedia";

			// Reads the blob through GetBlobStream by table, column and key with m_ID, without
			// touching m_MediaStream or its lazy flags.
			System.IO.Stream oStream = GetBlobStream(MediaStreamTable, MediaStreamField, MediaStreamKeyField, m_ID, access);
			return oStream;
		}

		private System.String m_Filename;
		public System.String Filename 
		{ 	
			get 
			{ 
				OnAccess();
				return m_Filename; 
			} 
			set 
			{ 

				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Filename = value;
					SetChanged();
				}
			}
		}

		private System.Guid m_IDProjectContent;
		public System.Guid ProjectContentID 
		{ 	
			get 
			{ 
				// Reads the field without calling OnAccess, as ProjectMediaTypeID does.
				return m_IDProjectContent; 
			} 
			internal set 
			{ 
				m_IDProjectContent = value;
			}
		}
		public AlnoLix.Tree.ProjectContent ProjectContent
		{ 	
			get 
			{ 
				OnAccess();
				// An empty reference yields null; otherwise the lookup works as in Project.
				if (m_IDProjectContent != System.Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectContent);

					if (obj is AlnoLix.Tree.ProjectContent)
						return (ProjectContent)obj;

					ProjectContents coll = Root().Factory.CreateProjectContents(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDProjectContent.ToString().ToUpper() + "'");
					return coll[m_IDProjectContent];
				}

				return null;
			}
			set 
			{ 

				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					if (value != null) 
					{
						// A value from another root is not rejected as in ProjectMediaType; like
						// null it clears the reference to Guid.Empty, and SetChanged still runs.
						if (Root() == value.Root() )
						{
							m_IDProjectContent = value.Identification();			
						}
						else
						{
							m_IDProjectContent = System.Guid.Empty; 
						}
					}
					else
					{
						m_IDProjectContent = System.Guid.Empty;
					}

					SetChanged();
				}
			}
		}
		private int m_ProjectContentState;
		public int ProjectContentState 
		{ 	
			get 
			{ 
				OnAccess();
				return m_ProjectContentState; 
			} 
			set 
			{ 

				if(Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_ProjectContentState = value;
					SetChanged();
				}
			}
		}
		
		#endregion
	}
}
