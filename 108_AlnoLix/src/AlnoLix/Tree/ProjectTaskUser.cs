/*
 * Represents a link row that assigns an authorization object to a project task. It is stored as
 * three GUIDs: its own ID, IDProjectTask and IDAuthorizationObject. RefreshMember reads those
 * columns from a DataRow, and UpdateMember writes them into a row array. The ProjectTask and
 * AuthorizationObject properties turn the stored IDs into objects, taking them from the root's
 * cache or else loading them with a single-ID query. Assigning an object stores only its ID, after
 * checking that it belongs to the same root, and marks the link changed.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Xml.XPath;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.EventProcessing;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Core;
using AlnoLix.ServerAPI.Environment;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    public class ProjectTaskUser : DataObjectBase
	{
		/// <summary>
		///  Interne Datenmember
		/// </summary>
		internal const string CLASSNAME = "ProjectTaskUser";
		internal const string OBJECT_TYPE = "ProjectTaskUser";
		internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTTASK = "IDProjectTask";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

		/// <summary>
		/// Die Property Namen der Mitglieder der Klasse
		/// </summary>
    
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
		public static string Property_IDProjectTask
		{
			get { return MEMBER_IDPROJECTTASK; }
		}
		public static string Property_IDAuthorizationObject
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECT; }
		}
        /// <summary>
        /// Holds the ObjectId that Oid builds from m_ID on first read and reuses afterwards.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {
				MEMBER_ID
				,MEMBER_IDPROJECTTASK
				,MEMBER_IDAUTHORIZATIONOBJECT
			};
		}
		/// <summary>
		///  Daten-Member
		/// </summary>
        private System.Guid m_ID;
		private System.Guid m_IDProjectTask;
		private System.Guid m_IDAuthorizationObject;

		
		protected internal ProjectTaskUser (DataCollectionBase<ProjectTaskUser> Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		public override System.Guid Identification ()
		{
            return this.m_ID;
		}
        internal override void Identification(System.Guid ID)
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
        /// The link has no name of its own, so its identification name is always an empty string.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE ;
        }
        public static string ObjectName()
        {
            return OBJECT_TYPE ;
        }

		protected override void RefreshCollections ()
		{
            if (this.ID == Guid.Empty)
            {
            }
        }
        protected override bool MakeNameUnique()
        {
            
            return false;
        }
        
         #region "Clear"
            /// <summary>
            /// After the base reset, only the two link IDs go back to Guid.Empty; m_ID and the
            /// cached ObjectId are kept.
            /// </summary>
            protected internal override void Clear()
            {
                base.Clear();
				
				this.m_IDProjectTask = Guid.Empty;
				this.m_IDAuthorizationObject = Guid.Empty;
			}
		#endregion		

		#region "ReadOnly Daten"
            /// <summary>
            /// Selektion von ReadOnly Daten aus der Datenbank
            /// </summary>
            internal override bool SupportLazyLoading()
            {
                return false;
            }
            internal override void RefreshMember(System.Data.DataRow dr)
            {
                // Each GUID is converted from the column's string form.
                this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
				this.m_IDProjectTask = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTTASK].ToString());
				this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            }

        #endregion

        #region "Update"
            /// <summary>
            /// Update
            /// </summary>
            protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
            {
                // Column positions are looked up in dt, so the table must contain all three column
                // names or the assignment throws.
                arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTTASK)] = this.m_IDProjectTask;
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
            }

            protected override void UpdateMemberFinished()
            {
            }
        #endregion

        #region "Lazy-Loading"
            protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
            {
                if (this.IsValid)
                {
                }
            }

            protected override void FreeUnchangedLazyProperties(bool recursive)
            {
                
            }

        #endregion
        
        #region "ObjektGraph"
            /// <summary>
            /// A valid link is written only when it is new or checked out. A false result from
            /// Update is passed up; every other case returns true.
            /// </summary>
            internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
            {
                if (this.IsValid)
				{
					if (this.IsCheckedout || this.IsNew)
					{
						if (!this.Update(throwException))
							return false;
					}
				}
                return true;
            }
        #endregion

		#region "Public Properties"
            /// <summary>
			/// Zugriff: read-only (ReadOnly-Collection -> Write mit Exception)
			/// </summary>
			public System.Guid ID 
			{
                get { return this.m_ID; }
            }

            public  global::ZalneZa.Common.ObjectId  Oid
            {
                get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
            }
            /// <summary>
            /// Each read calls the factory again with the root and this link, and nothing is
            /// cached, so hold on to the result when using it more than once.
            /// </summary>
            public ProjectTaskUserHistories History
            {
                get{
                        ProjectTaskUserHistories Histories =  this.Root().Factory.CreateProjectTaskUserHistories(this.Root(), this);
                        return Histories;
                }
            }
            
			/// <summary>
			/// Zugriff: read-write
			/// </summary>
			public System.Guid ProjectTaskID
			{
				// Gives raw access to the stored ID without calling OnAccess. The internal setter
				// bypasses CanChange and SetChanged, so it does not mark the link changed.
				get { return this.m_IDProjectTask; }
				internal set { this.m_IDProjectTask = value; }
			}
            /// <summary>
			/// Zugriff: read-write
			/// </summary>
			public ProjectTask	ProjectTask
			{
				// Throws EmptyMemberPropertyException when no task ID is set. Otherwise it tries
				// the root's cache first. If the cache holds no ProjectTask under that ID, it
				// creates a parentless ProjectTasks collection with this link's read-only flag. It
				// initializes that collection with a filter of WC_PREFIX plus ID='<upper-case
				// GUID>' and returns the entry indexed by the ID.
				get
				{
					if (this.m_IDProjectTask != Guid.Empty)
					{
						ITreeBase pTask = this.Root().Cache.GetObject(this.m_IDProjectTask);
						if (pTask is ProjectTask)
						{
							return (ProjectTask) pTask;
						}
						else
						{
							ProjectTasks pTasks = this.Root().Factory.CreateProjectTasks(null, this.IsReadOnly);
							pTasks.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectTask.ToString().ToUpper() + "'");
							return pTasks[this.m_IDProjectTask];
						}
					}
					else
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectTask");
				}
				set
				{
                    if (this.Root().AllowSetterToRefreshMember)
                        this.OnAccess();

                    // A null value throws DWCoreEmptyArgumentException. An object from a different
                    // root throws InconsistentMemberPropertyException carrying both CosID values.
                    // Only on success is the ID stored and SetChanged called. The object itself is
                    // not kept, so the getter resolves it again on every read.
                    if (this.CanChange(true))
					{
						
						if (value != null)
						{
						if (this.Root() == value.Root())
							this.m_IDProjectTask = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
						else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectTask");
                        
						this.SetChanged();
					}
				}
			}
			/// <summary>
			/// Zugriff: read-write
			/// </summary>
			public System.Guid AuthorizationObjectID
			{
				// Raw ID access, like ProjectTaskID: the internal setter does not go through
				// CanChange or SetChanged.
				get { return this.m_IDAuthorizationObject; }
				internal set { this.m_IDAuthorizationObject = value; }
			}
            /// <summary>
			/// Zugriff: read-write
			/// </summary>
			public AuthorizationObject	AuthorizationObject
			{
				// Resolves the same way as ProjectTask. An empty ID throws, the root's cache is
				// consulted first, and a single-ID AuthorizationObjects query is the fallback.
				get
				{
					if (this.m_IDAuthorizationObject != Guid.Empty)
					{
						ITreeBase pAuthorizationObject = this.Root().Cache.GetObject(this.m_IDAuthorizationObject);
						if (pAuthorizationObject is AuthorizationObject)
						{
							return (AuthorizationObject) pAuthorizationObject;
						}
						else
						{
							AuthorizationObjects pAuthorizationObjects = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
							pAuthorizationObjects.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDAuthorizationObject.ToString().ToUpper() + "'");
							return pAuthorizationObjects[this.m_IDAuthorizationObject];
						}
					}
					else
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
				}
				set
				{
                    if (this.Root().AllowSetterToRefreshMember)
                        this.OnAccess();

                    // Applies the same checks as the ProjectTask setter: null values and objects
                    // from another root throw before anything is stored.
                    if (this.CanChange(true))
					{
						
						if (value != null)
						{
						if (this.Root() == value.Root())
							this.m_IDAuthorizationObject = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
						else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
                        
						this.SetChanged();
					}
				}
			}
            #endregion

	}
}
