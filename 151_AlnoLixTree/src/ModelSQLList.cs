/*
 * Maps one database row of an SQL list entry to an object and back. Column names are constants,
 * exposed through the static Property_ accessors and listed by DataMembers. RefreshMember reads a
 * DataRow into private fields, and UpdateMember writes those fields into a row array by column
 * position. Setters change a field and call SetChanged only when CanChange(true) allows it. Model
 * and ProjectCommand turn stored Guids into objects through the root's cache, or else through a
 * collection filtered on ID.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using Tree = AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelSQLList : DataObjectBase
	{

        #region Constructor
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text. ObjectType and ObjectName both return
        /// OBJECT_TYPE, and IsSsoMember returns OBJECTGROUP_SSO.
        /// </summary>
        internal const string CLASSNAME = "ModelSQLList";
        internal const string OBJECT_TYPE = "ModelSQLList";
        internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID="ID";
		internal const string MEMBER_IDMODEL="IDModel";
		internal const string MEMBER_NAME="Name";
		internal const string MEMBER_DESCRIPTION="Description";
		internal const string MEMBER_IDPROJECTCOMMAND="IDProjectCommand";

		public static string Property_ID { get{return MEMBER_ID; }}
        public static string Property_IDModel { get { return MEMBER_IDMODEL; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_IDProjectCommand { get { return MEMBER_IDPROJECTCOMMAND; } }
        
		/// <summary>
		/// Builds a new StringCollection on every call, listing the five column names in the order
		/// of the constants above.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection s=new StringCollection();
			s.Add(MEMBER_ID);
			s.Add(MEMBER_IDMODEL);
			s.Add(MEMBER_NAME);
			s.Add(MEMBER_DESCRIPTION);
			s.Add(MEMBER_IDPROJECTCOMMAND);
			return s;

		}
		// dataobject members
		private System.Guid m_ID;
		private System.Guid m_IDModel;
		private string m_Name=string.Empty;
		private string m_Description=null;
		private System.Guid m_IDProjectCommand;

		protected internal ModelSQLList(DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly)
		{
		}
		#endregion
        public override System.Guid Identification()
        {
            return this.m_ID;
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

        		public override string IdentificationName()
		{
			OnAccess();
            return m_Name;
		}

		public override string ObjectType()
		{
            return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
            return OBJECT_TYPE;
		}
		
		/// <summary>
		/// Returns early for an unsaved object with an empty ID; this class has no child
		/// collections to refresh in either case.
		/// </summary>
		protected override void RefreshCollections()
		{
            if (this.ID == System.Guid.Empty)
                return;
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// m_ID is not reset, so the object keeps its identity after Clear. base.Clear runs before
		/// the data members go back to their field defaults.
		/// </summary>
		protected internal override void Clear()
		{
			//clear addresses childs of the parent
			base.Clear();
			//clear datamembers
			m_IDModel=System.Guid.Empty;
			m_Name=string.Empty;
			m_Description=null;
			m_IDProjectCommand=System.Guid.Empty;
		}

        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// ID and IDModel are converted with no DBNull check, while Description and
        /// IDProjectCommand map DBNull to null and Guid.Empty. Name is cast straight to string, so
        /// a DBNull in that column throws InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			this.m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description=null;
			if(!(dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			else
				m_IDProjectCommand=System.Guid.Empty;
		}
		/// <summary>
		/// Each value is placed at the index the DataTable gives for its column name. If a column
		/// is missing, IndexOf returns -1 and the array write throws IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] =m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] =m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] =m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] =m_Description;
			// Guid.Empty is the in-memory value for no project command and is stored as DBNull.
			// RefreshMember turns that DBNull back into Guid.Empty, so the empty link round-trips.
			if (m_IDProjectCommand == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] =System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] =m_IDProjectCommand;
		}
		protected override void UpdateMemberFinished()
		{

		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{

			}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

		}
		/// <summary>
		/// Returns true without saving when the object is not valid. Only new or checked-out
		/// objects are saved, and a false from Update is handed back to the caller.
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
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

        public ModelSQLLists Parent
        {
            get
            {
                OnAccess();
                return ((Tree.ModelSQLLists)(this.m_Parent));
            }
        }

        /// <summary>
        /// Asks the factory for a new history collection on every read; nothing is cached on this
        /// object.
        /// </summary>
        public ModelSQLListHistories History
        {
            get
            {
                Tree.ModelSQLListHistories _ModelSQLListHistories = this.Root().Factory.CreateModelSQLListHistories(this.Root(), this);
                return _ModelSQLListHistories;
            }
        }

        public System.Guid IDModel
        {
            get
            {
                OnAccess();
                return m_IDModel;
            }
            set
            {
                // When the root allows it, OnAccess runs before the change check. The field and
                // SetChanged are touched only when CanChange(true) returns true, and Name and
                // Description follow the same steps.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDModel = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Unlike the other getters, this one does not call OnAccess and reads m_IDModel as it is
        /// stored. An empty Guid gives null.
        /// </summary>
        public Tree.Model Model
        {
            get
            {
                // Get the Parent object from DWRoot
                if (m_IDModel != System.Guid.Empty)
                {
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDModel);
                    if (Obj is Tree.Model)
                        return ((Tree.Model)Obj);
                    else
                    {
                        Tree.Models _Models = this.Root().Factory.CreateModels(null, this.IsReadOnly);
                        // On a cache miss, the filter is WC_PREFIX followed by ID='<Guid in upper
                        // case>'. The new collection is then indexed by that same Guid.
                        _Models.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID='" + this.m_IDModel.ToString().ToUpper() + "'");
                        return (_Models[this.m_IDModel]);
                    }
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
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Name = value;
                    this.SetChanged();
                }
            }
        }
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Reads and writes the field directly. The getter skips OnAccess, and the internal setter
        /// skips CanChange and SetChanged.
        /// </summary>
        public System.Guid ProjectCommandID
        {
            get
            {
                return m_IDProjectCommand;
            }
            internal set
            {
                m_IDProjectCommand = value;
            }
        }
        public Tree.ProjectCommand ProjectCommand
        {
            get
            {
                OnAccess();
                // An empty Guid means no project command, so the getter returns null. Otherwise
                // the cache is tried first, then a filtered ProjectCommands collection, as in
                // Model.
                if (m_IDProjectCommand != System.Guid.Empty)
                {
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDProjectCommand);
                    if (Obj is Tree.ProjectCommand)
                        return ((Tree.ProjectCommand)Obj);
                    else
                    {
                        Tree.ProjectCommands _ProjectCommands;
                        _ProjectCommands = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
                        _ProjectCommands.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectCommand.ToString().ToUpper() + "'");
                        return (_ProjectCommands[this.m_IDProjectCommand]);
                    }
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // A null value, or one from a different Root, clears the link to Guid.Empty
                    // instead of throwing. For example, assigning an object whose Root() differs
                    // stores Guid.Empty, which UpdateMember then writes as DBNull. SetChanged runs
                    // in every case that passes CanChange.
                    if (value != null)
                        if (this.Root() == value.Root())
                            m_IDProjectCommand = value.Identification();
                        else
                            m_IDProjectCommand = System.Guid.Empty;
                    else
                        m_IDProjectCommand = System.Guid.Empty;
                    this.SetChanged();
                }
            }
        }
    }
}
