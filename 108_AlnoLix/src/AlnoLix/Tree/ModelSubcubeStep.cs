/*
 * Represents one step of a model subcube: its ordinal, owning subcube ID, optional project command
 * ID and three optional MDX text fields, mirrored against a database row. RefreshMember turns
 * DBNull in the optional columns into an empty Guid or null, and UpdateMember turns an empty
 * command Guid back into DBNull, so the command link survives a read and write cycle. The public
 * setters share one pattern: OnAccess runs when the root allows it, the assignment happens only if
 * CanChange allows it, and SetChanged follows. Setting IDModelSubcube also moves the step into the
 * new subcube's ModelSubcubeSteps collection. The ModelSubcube and ProjectCommand properties
 * resolve their IDs through the root cache or a filtered load.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	public class ModelSubcubeStep : DataObjectBase
	{
		#region Static members

		//---------------------------------------------------------------------
		//	Static Query members
		//---------------------------------------------------------------------

		internal const string CLASSNAME = "ModelSubcubeStep";
		internal const string OBJECT_TYPE = "ModelSubcubeStep";

		internal const bool OBJECTGROUP_SSO = false;

		//---------------------------------------------------------------------
		// Query query member text
		//---------------------------------------------------------------------

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_IDMODELSUBCUBE = "IDModelSubcube";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		internal const string MEMBER_MDXELEMENTCOLUMNSOURCE = "MDXElementColumnSource";
		internal const string MEMBER_MDXELEMENTROWSOURCE = "MDXElementRowSource";
		internal const string MEMBER_MDXSLICERMAP = "MDXSlicerMap";
		#endregion // Static members

		#region Member variables

		/// <summary>
		/// Created from m_ID on the first Oid read and kept, so it does not follow later changes to
		/// m_ID.
		/// </summary>
		private ObjectId _id = null;
		private System.Guid m_ID; // ID
		private int m_Ordinal; // Ordinal
		private System.Guid m_IDModelSubcube; // IDModelSubcube
		private System.Guid m_IDProjectCommand; // IDProjectCommand
		private string m_MDXElementColumnSource; // MDXElementColumnSource
		private string m_MDXElementRowSource; // MDXElementRowSource
		private string m_MDXSlicerMap; // MDXSlicerMap

		#endregion // Member Variables

		#region Properties

		public static string Property_ID
		{
		    get { return MEMBER_ID; }
		}

		public static string Property_Ordinal
		{
		    get { return MEMBER_ORDINAL; }
		}

		public static string Property_IDModelSubcube
		{
		    get { return MEMBER_IDMODELSUBCUBE; }
		}

		public static string Property_IDProjectCommand
		{
		    get { return MEMBER_IDPROJECTCOMMAND; }
		}

		public static string Property_MDXElementColumnSource
		{
		    get { return MEMBER_MDXELEMENTCOLUMNSOURCE; }
		}

		public static string Property_MDXElementRowSource
		{
		    get { return MEMBER_MDXELEMENTROWSOURCE; }
		}

		public static string Property_MDXSlicerMap
		{
		    get { return MEMBER_MDXSLICERMAP; }
		}

		#endregion // Properties

		#region Constuctors and Inits..

		protected internal ModelSubcubeStep(DataCollectionBase<ModelSubcubeStep> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion // Constructors and Inits

		#region DataObjectBase

		internal override StringCollection DataMembers()
		{
			// Names the columns mapped by RefreshMember and UpdateMember, as a new collection on
			// every call.
			return new StringCollection() { MEMBER_ID, MEMBER_ORDINAL, MEMBER_IDMODELSUBCUBE, MEMBER_IDPROJECTCOMMAND, MEMBER_MDXELEMENTCOLUMNSOURCE, MEMBER_MDXELEMENTROWSOURCE, MEMBER_MDXSLICERMAP, };
		}

		#region Identification

		public override System.Guid Identification()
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

		#endregion // Identification

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// A step has no name of its own, so its identification name is the empty string.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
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
			// no owned collections
		}

		protected override bool MakeNameUnique()
		{
			return false; // nothing to do
		}

		protected internal override void Clear()
		{
			// base.Clear runs first. ID is left alone, and the optional fields return to the same
			// empty Guid and null values that RefreshMember uses for DBNull.
			base.Clear();
			m_Ordinal = 0;
			m_IDModelSubcube = System.Guid.Empty;
			m_IDProjectCommand = System.Guid.Empty;
			m_MDXElementColumnSource = null;
			m_MDXElementRowSource = null;
			m_MDXSlicerMap = null;
		}

		#region Data access

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// ID, Ordinal and IDModelSubcube are read without a DBNull check and must hold values; the
		/// four remaining columns may be DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
			m_IDModelSubcube = DWConvertion.ToGuid(dr[MEMBER_IDMODELSUBCUBE].ToString());
			// A DBNull command ID becomes Guid.Empty, which the ProjectCommand getter treats as
			// having no command and answers with null.
			if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
			{
				m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			}
			else
			{
				m_IDProjectCommand = System.Guid.Empty;
			}
			if (!(dr[MEMBER_MDXELEMENTCOLUMNSOURCE] is DBNull))
			{
				m_MDXElementColumnSource = (string)dr[MEMBER_MDXELEMENTCOLUMNSOURCE];
			}
			else
			{
				m_MDXElementColumnSource = null;
			}
			if (!(dr[MEMBER_MDXELEMENTROWSOURCE] is DBNull))
			{
				m_MDXElementRowSource = (string)dr[MEMBER_MDXELEMENTROWSOURCE];
			}
			else
			{
				m_MDXElementRowSource = null;
			}
			if (!(dr[MEMBER_MDXSLICERMAP] is DBNull))
			{
				m_MDXSlicerMap = (string)dr[MEMBER_MDXSLICERMAP];
			}
			else
			{
				m_MDXSlicerMap = null;
			}
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSUBCUBE)] = m_IDModelSubcube;
			// Guid.Empty is the in-memory form of no command, so it is stored as DBNull; for
			// example, setting ProjectCommand to null leads to DBNull in the IDProjectCommand
			// column.
			if (m_IDProjectCommand == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
			}
			// The MDX strings are placed in the array as they are, null included, with no
			// conversion to DBNull.
			arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTCOLUMNSOURCE)] = m_MDXElementColumnSource;
			arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTROWSOURCE)] = m_MDXElementRowSource;
			arr[dt.Columns.IndexOf(MEMBER_MDXSLICERMAP)] = m_MDXSlicerMap;
		}

        protected override void UpdateMemberFinished()
		{
            // nothing to do
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Alles ist frisch geladen, nicht noetig
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// no lazy properties
		}

		/// <summary>
		/// Returns false only when an attempted save fails; an invalid object, or one that is
		/// neither new nor checked out, is left unsaved and reported as true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) // would freeze all properties
			{
				// no collection objects...
				// NO lazy collection checking here!

				// ones everything is in order, we can save ourself
				// if not, we would leave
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
		#endregion // Data access

        #endregion // DataObjectBase

        #region public Properties

		public System.Guid ID
        {
            get
            {
                // id get
                return m_ID;
            }
        }

        // Oid
        public ObjectId Oid
        {
            get
            {
                return _id == null ? _id = new ObjectId(m_ID) : _id; 
            }
        }

        // HistoryCollection
	    public ModelSubcubeStepHistories History
	    {
	        get
	        {
                // The factory builds a new history collection on each read.
                ModelSubcubeStepHistories hc = Root().Factory.CreateModelSubcubeStepHistories(Root(), this as ModelSubcubeStep);
                return hc;
	        }
	    }

        // Member getter setter methods
		// Ordinal
		public int Ordinal
		{
			get
			{
				OnAccess();
				return m_Ordinal; // handles lazy Load
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                // If CanChange refuses, the value is dropped quietly and SetChanged is not called.
                if (CanChange())
                {
					m_Ordinal = value;
					SetChanged();
				}
			}

		}

		// IDModelSubcube
		public System.Guid IDModelSubcube
		{
			get
			{
				OnAccess();
				return m_IDModelSubcube; // handles lazy Load
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
					// The ID is stored before the parent check below, because that check reads
					// ModelSubcube and so resolves this new ID.
					m_IDModelSubcube = value;

                    // Every read of ModelSubcube here repeats the cache lookup or load. An empty
                    // ID gives null and the parent stays as it is; otherwise the parent is
                    // switched only when it is not already the target subcube's ModelSubcubeSteps.
                    if (ModelSubcube != null && !Parent.Equals(ModelSubcube.ModelSubcubeSteps))
                    {
                        // changes parent if any
                        ApplicationContext.Log.Debug(GetType(), 101, "ModelSubcubeStep {0} is changing Parent to {1}", Identification(), ModelSubcube.Identification());
                        // Re-homes the step so that it is listed under the subcube it now points
                        // to.
                        Parent = ModelSubcube.ModelSubcubeSteps;
                    }

					SetChanged();
				}
			}

		}

		// IDModelSubcubeObject
	    public ModelSubcube ModelSubcube
	    {
            // Unlike the ProjectCommand getter, this one does not call OnAccess; an empty ID
            // yields null.
            get
            {
                // Navigation Property

                if (m_IDModelSubcube != System.Guid.Empty)
                {
                    // first look in cache
                    ITreeBase dbo = Root().Cache.GetObject(m_IDModelSubcube);
                    // A cached object with this ID that is not a ModelSubcube leads to a fresh
                    // load instead.
                    if (dbo is ModelSubcube)
                    {
                        return (ModelSubcube) dbo;
                    }
                        // then check for creation
                    else
                    {
                        ModelSubcubes dboc = Root().Factory.CreateModelSubcubes(null, IsReadOnly);
                        // Loads only the subcube with this ID, using the upper-cased Guid text in
                        // the filter, and then picks it out of the collection by Guid.
                        dboc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelSubcube.ToString().ToUpper() + "'");
                        return dboc[m_IDModelSubcube];
                    }
                }
                return null;
            }
	    }

        // IDProjectCommand
		public System.Guid ProjectCommandID
		{
			get
			{
				return m_IDProjectCommand;
			}
            // The internal setter assigns directly, skipping CanChange and SetChanged.
            internal set
            {
                m_IDProjectCommand = value;
            }
		}

	    // IDProjectCommandObject
		public ProjectCommand ProjectCommand
		{
			get
			{
                // Navigation Property

                OnAccess();
                // Guid.Empty stands for no command, and the getter returns null in that case.
                if (m_IDProjectCommand != System.Guid.Empty)
                {
                    // first look in cache
                    ITreeBase dbo = Root().Cache.GetObject(m_IDProjectCommand);
                    if (dbo is ProjectCommand)
                    {
                        return (ProjectCommand)dbo;
                    }
                    // then check for creation
                    else
                    {
                        ProjectCommands dboc = Root().Factory.CreateProjectCommands(null, IsReadOnly);
                        // Loads a ProjectCommands collection restricted to this one ID and indexes
                        // it by Guid.
                        dboc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
                        return dboc[m_IDProjectCommand];
                    }
                }
                return null;
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
                    // A null value, or a command from another root, clears the link to Guid.Empty
                    // instead of throwing; SetChanged still runs afterwards in both cases.
                    if (value != null)
					{
                        if (this.Root() == value.Root())
                        {
						    m_IDProjectCommand = value.Identification();
                        }
                        else
                        {
                            m_IDProjectCommand = System.Guid.Empty;
                        }
					}
					else
                    {
                        m_IDProjectCommand = System.Guid.Empty;
					}
					SetChanged();
				}
			}

		}

		// MDXElementColumnSource
        public string MDXElementColumnSource
		{
			get
			{
				OnAccess();
				return m_MDXElementColumnSource; // handles lazy Load
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
					// Null is accepted here and is later passed to the row array unchanged by
					// UpdateMember.
					m_MDXElementColumnSource = value;
					SetChanged();
				}
			}

		}

		// MDXElementRowSource
        public string MDXElementRowSource
		{
			get
			{
				OnAccess();
				return m_MDXElementRowSource; // handles lazy Load
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
					m_MDXElementRowSource = value;
					SetChanged();
				}
			}

		}

		// MDXSlicerMap
        public string MDXSlicerMap
		{
			get
			{
				OnAccess();
				return m_MDXSlicerMap; // handles lazy Load
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
					m_MDXSlicerMap = value;
					SetChanged();
				}
			}

		}
		#endregion // public Properties


	}
}
