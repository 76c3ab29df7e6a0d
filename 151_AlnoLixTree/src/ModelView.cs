using System;
using System.Data.Common;
using System.Data;
using AlnoLix.Tools;
using System.Collections;
using System.Collections.Specialized;

namespace AlnoLix.Tree
{
    /// <summary>
    /// ModelView object provides access to external views on the Model.
    /// </summary>
    public class ModelView : DataObjectBase
    { 
        internal const string CLASSNAME = "ModelView";
        internal const string OBJECT_TYPE = "ModelView";
        internal const bool OBJECTGROUP_SSO = false;
        
        internal const string MEMBER_ID = "ID";        
        internal const string MEMBER_IDMODEL = "IDModel";        
        internal const string MEMBER_NAME = "Name";        
        internal const string MEMBER_DESCRIPTION = "Description";        
        internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";        

        private System.Guid m_ID;
        private System.Guid m_IDModel;
        private string m_Description;
        private System.Guid m_IDProjectCommand;
        /// <summary>
        /// String constant. Use to define column name for property ID.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// String constant. Use to define column name for property IDModel.
        /// </summary>
        public static string Property_IDModel
        {
            get
            {
                return MEMBER_IDMODEL;
            }
        }

        /// <summary>
        /// String constant. Use to define column name for property Name.
        /// </summary>
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        /// <summary>
        /// String constant. Use to define column name for property Description.
        /// </summary>
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }

        /// <summary>
        /// String constant. Use to define column name for property IDProjectCommand.
        /// </summary>
        public static string Property_IDProjectCommand
        {
            get
            {
                return MEMBER_IDPROJECTCOMMAND;
            }
        }

        internal override StringCollection DataMembers()
        {
            // Column names this object reads and writes; RefreshMember and UpdateMember use
            // exactly these five.
            return new StringCollection {MEMBER_ID, MEMBER_IDMODEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDPROJECTCOMMAND};
        }
        
        private string m_Name = String.Empty;        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent">Parent collection </param>
        /// <param name="ReadOnly">Read only flag</param>
        protected internal ModelView(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }                
        /// <summary>
        /// Returns the ID of the object.
        /// </summary>
        /// <returns>ID</returns>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the ID of the object.
        /// </summary>
        /// <param name="ID">ID</param>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Return table column name of identification column.
        /// </summary>
        /// <returns>Table column name of identification column</returns>
        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Returns flag indicating whether object belongs to a SSO object group.
        /// </summary>
        /// <returns>True if object belongs to a SSO object group, otherwise false.</returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns true if more than one CollectionBase object can own this object.
        /// </summary>
        /// <returns>True if object is owned by more than one CollectionBase object, otherwise false.</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns the name of the object for identification purposes.
        /// </summary>
        /// <returns>Name</returns>
        public override String IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// Return the Object type of the instance.
        /// </summary>
        /// <returns>Object type</returns>
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Return the Object type of the class.
        /// </summary>
        /// <returns>Object type</returns>
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Refreshes child collections of a newly created object.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty)
            {
            }
        }
        
        /// <summary>
        /// If a collection is marked to make its child objects unique, this method makes the object unique.
        /// </summary>
        /// <returns>True if object name is changed, otherwise false.</returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }
                                    
        /// <summary>
        /// Resets every member to its empty state; both Guid references go back to Guid.Empty,
        /// which UpdateMember stores as a null IDProjectCommand.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDModel = System.Guid.Empty;
            m_Name = String.Empty;
            m_Description = null;
            m_IDProjectCommand = System.Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Refresh values instance object variables. 
        /// </summary>
        /// <param name="dr">DataRow with data</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The IDs go through their string form, so the columns may hold Guid or text values.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
            m_Name = (String)(dr[MEMBER_NAME]);
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = (String)(dr[MEMBER_DESCRIPTION]);
            }
            else
            {
                m_Description = null;
            }
            // A DBNull IDProjectCommand maps to Guid.Empty, which stands for "no command"
            // throughout this class.
            if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
            {
                m_IDProjectCommand = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
            }
            else
            {
                m_IDProjectCommand = System.Guid.Empty;
            }
        }
                
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {            
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // Guid.Empty is written as DBNull, so the empty/null round trip matches RefreshMember.
            if (m_IDProjectCommand.Equals(System.Guid.Empty))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
            }
        }
        
        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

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
        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get
            {                
                return m_ID;
            }            
        }
        
        /// <summary>
        /// Get the parent object.
        /// </summary>
        public ModelViews Parent
        {
            get
            {
                OnAccess();
                return (ModelViews)(object)m_Parent;
            }
        }
        /// <summary>
        /// History for model view
        /// </summary>
        public ModelViewHistories History
        {          
            get
            {
                // Each read builds a new collection through the factory; callers should keep the
                // result rather than read this repeatedly.
                ModelViewHistories mvh = Root().Factory.CreateModelViewHistories(Root(), this);
                return mvh;
            }          
        }
        /// <summary>
        /// IDModel
        /// </summary>
        public System.Guid IDModel
        {
            get
            {
                OnAccess();
                return m_IDModel;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_IDModel = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Model for Model view
        /// </summary>
        public Model Model
        {          
            get
            {
                // Looks in the root cache first and only queries by ID on a cache miss; it is null
                // when no model is set.
                if (!(m_IDModel.Equals(System.Guid.Empty)))
                {
                    ITreeBase node = Root().Cache.GetObject(m_IDModel);
                    if (node is Model)
                    {
                        return (Model)node;
                    }
                    Models obj = Root().Factory.CreateModels(null, base.IsReadOnly);
                    // The filter is built from the upper-case Guid text, so the query is only ever
                    // given a Guid string.
                    obj.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
                    return obj[m_IDModel];                                                          
                }
                return null;                                                  
            }          
        }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// System-(TORVODEX-)internal reference to the command that should run for this model view.
        /// Used in cases where context is lost but we still need to invoke the command.
        /// Used by the Server.
        /// </summary>
        public System.Guid ProjectCommandID
        {
            // Unlike the other getters, this reads the field without OnAccess, so it may return
            // the value from before any load.
            get
            {
                return m_IDProjectCommand;
            }
            // This internal setter skips CanChange and SetChanged, so the change is not flagged
            // for saving.
            internal set
            {
                m_IDProjectCommand = value;
            }
        }
        /// <summary>
        /// ProjectCommand. System-(TORVODEX-)internal: Used in cases where context is lost but we still need to invoke the command. Used by the Server.
        /// </summary>
        public ProjectCommand ProjectCommand
        {          
            get
            {
                // OnAccess runs first so that m_IDProjectCommand is loaded before it is checked.
                OnAccess();


                if (!(m_IDProjectCommand.Equals(System.Guid.Empty)))
                {
                    ITreeBase node = Root().Cache.GetObject(m_IDProjectCommand);
                    if (node is ProjectCommand)
                    {
                        return (ProjectCommand)node;
                    }
                    ProjectCommands obj = Root().Factory.CreateProjectCommands(null, base.IsReadOnly);
                    obj.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
                    return obj[m_IDProjectCommand];                                                          
                }
                return null;                                                  
            }          
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only a command from the same root is kept; a command from another root,
                        // or null, clears the reference to Guid.Empty.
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
                    // The object is marked changed even when the reference was cleared.
                    SetChanged();
                }
            }
        }                                                
    }
}
