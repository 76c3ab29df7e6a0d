/*
 * Represents one stored procedure of a model. It holds its own Guid, the owning model's Guid, a
 * name, a description, the Guids of a statement and a protocol statement command, and a parameter
 * collection created on first use. RefreshMember reads the fields from a DataRow, mapping DBNull
 * to null or Guid.Empty, and UpdateMember writes them back into a row array, turning Guid.Empty
 * into DBNull. The Model, Statement and ProtocolStatement properties resolve their Guid from the
 * root's cache first and otherwise load a collection filtered on ID. UpdateWithChildCollections
 * saves the object before its parameters.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using System.Collections.Specialized;

namespace AlnoLix.Tree
{   
    /// <summary>
    /// <p>Defines ModelStoredProcedure.</p>
    /// <p>Defines a ModelStoredProcedure Object, which inherits <c>DataObjectBase</c>.</p>
    /// <p>This Object has to be used with <c>ModelStoredProcedures</c> which is a collection of <c>ModelStoredProcedure</c>,
    /// derived from <c>DataCollectionBase</c>.</p>
    /// <p>Use as main methods <c>Update</c>/(<c>Save</c>), <c>Delete</c>/(<c>Remove</c>).</p>
    /// </summary>
    public class ModelStoredProcedure : DataObjectBase
    {
        #region language specific helpers
        internal const string CLASSNAME = "ModelStoredProcedure";
        internal const string OBJECT_TYPE = "ModelStoredProcedure";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names shared by RefreshMember, UpdateMember and DataMembers, so a column rename
        /// only changes these constants.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDSTATEMENT = "IDStatement";
        internal const string MEMBER_IDPROTOCOLSTATEMENT = "IDProtocolStatement";
        #endregion
        System.Guid m_ID;
		System.Guid m_IDModel;
		string m_Description;
		System.Guid m_IDStatement;
		System.Guid m_IDProtocolStatement;
        /// <summary>
        /// Null until ModelStoredProcedureParameters is first read; RefreshCollections and
        /// FreeUnchangedLazyProperties only act on it once it exists, and Clear drops it.
        /// </summary>
        ModelStoredProcedureParameters m_ModelStoredProcedureParameters;
        #region language specific helpers
        /// <summary>
        /// Defines Propertyname of <c>ID</c>.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }        
        }
        /// <summary>
        /// Defines Propertyname of <c>IDModel</c>.
        /// </summary>
        public static string Property_IDModel
        {
            get
            {
                return MEMBER_IDMODEL;
            }        
        }
        /// <summary>
        /// Defines Propertyname of <c>Name</c>.
        /// </summary>
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }        
        }
        /// <summary>
        /// Defines Propertyname of <c>Description</c>.
        /// </summary>
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }        
        }
        /// <summary>
        /// Defines Propertyname of <c>IDStatement</c>.
        /// </summary>
        public static string Property_IDStatement
        {
            get
            {
                return MEMBER_IDSTATEMENT;
            }        
        }
        /// <summary>
        /// Defines Propertyname of <c>IDProtocolStatement</c>.
        /// </summary>
        public static string Property_IDProtocolStatement
        {
            get
            {
                return MEMBER_IDPROTOCOLSTATEMENT;
            }        
        }
        internal override StringCollection DataMembers()
        {
            // The six column names that RefreshMember reads and UpdateMember writes.
            return new StringCollection(){ MEMBER_ID, MEMBER_IDMODEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDSTATEMENT, MEMBER_IDPROTOCOLSTATEMENT };
        }
        #endregion
        /// <summary>
        /// Starts as an empty string, and Clear resets it to empty while m_Description goes back to
        /// null.
        /// </summary>
        string m_Name = string.Empty;
        /// <summary>
        /// Creates <c>ModelStoredProcedure</c>.
        /// </summary>
        /// <param name="Parent">Parent <c>ModelStoredProcedures</c>.</param>
        /// <param name="ReadOnly">If <c>true</c>, Object is instantiated as readonly.</param>
        protected internal ModelStoredProcedure(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #region MultiLanguage specific
        /// <summary>
        /// Returns the identification
        /// </summary>
        /// <returns>Returns the identification</returns>
        public override System.Guid Identification()
        {
            // Returns m_ID without calling OnAccess, unlike IdentificationName below.
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return ModelStoredProcedure.MEMBER_ID;
        }
        internal override bool IsSsoMember()
        {
            return false;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Returns the Identification Name
        /// </summary>
        /// <returns>Identification Name</returns>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// Returns DataObject-Type as string
        /// </summary>
        /// <returns>DataObject-Type as string</returns>
        public override string ObjectType()
        {
            return ModelStoredProcedure.OBJECT_TYPE;
        }

        /// <summary>
        /// Returns DataObject-Name as string
        /// </summary>
        /// <returns>DataObject-Name as string</returns>
        public static string ObjectName()
        {
            return ModelStoredProcedure.OBJECT_TYPE;
        }
        #endregion
        #region Refresh specific		
        /// <summary>
        /// Refreshes the child and related Collections of the current object.
        /// </summary>
        protected override void RefreshCollections()
        {		
            // With no ID there is nothing stored, so the children are left untouched.
            if (ID == System.Guid.Empty)
            {
                return;
            }
			// Only a parameter collection that already exists is refreshed; one not yet created is
			// built and initialised on its first read anyway.
			if (m_ModelStoredProcedureParameters != null)
			{	
				m_ModelStoredProcedureParameters.ForceRefresh();
			}
			
        }	
        #endregion
        #region Children	
        /// <summary>
        /// Is not allowed for <c>ModelStoredProcedure</c>.
        /// </summary>
        /// <returns>False</returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }
        #endregion
        #region Setter/Getter		
        /// <summary>
        /// Clears all properties
        /// </summary>
        protected internal override void Clear()
        { 		
            // Resets every field except m_ID; dropping the parameter collection makes the next
            // read of ModelStoredProcedureParameters build a new one.
            base.Clear();
			m_IDModel = Guid.Empty;
            m_Name = string.Empty;
			m_Description = null;
			m_IDStatement = Guid.Empty;
			m_IDProtocolStatement = Guid.Empty;
			m_ModelStoredProcedureParameters = null;
        }
        #endregion
        #region LazyLoading Setter/Getter
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Initializes <c>ModelStoredProcedure</c>-Object with datarow.
        /// </summary>
        /// <param name="dr">Datarow containing values for <c>ModelStoredProcedure</c>.</param>
        internal override void RefreshMember(DataRow dr)
        {    		
			// Guid columns are converted from their text form; Name is cast directly, so a DBNull
			// name throws InvalidCastException, while Description and both statement Guids map
			// DBNull to null or Guid.Empty.
			m_ID = DWConvertion.ToGuid(dr[ModelStoredProcedure.MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[ModelStoredProcedure.MEMBER_IDMODEL].ToString());
			m_Name = (string)(dr[ModelStoredProcedure.MEMBER_NAME]);
			if (!(dr[ModelStoredProcedure.MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)(dr[ModelStoredProcedure.MEMBER_DESCRIPTION]);
			}
			else
			{
				m_Description = null;
			}
			if (!(dr[ModelStoredProcedure.MEMBER_IDSTATEMENT] is DBNull))
			{
				m_IDStatement = DWConvertion.ToGuid(dr[ModelStoredProcedure.MEMBER_IDSTATEMENT].ToString());
			}
			else
			{
				m_IDStatement = Guid.Empty;
			}
			if (!(dr[ModelStoredProcedure.MEMBER_IDPROTOCOLSTATEMENT] is DBNull))
			{
				m_IDProtocolStatement = DWConvertion.ToGuid(dr[ModelStoredProcedure.MEMBER_IDPROTOCOLSTATEMENT].ToString());
			}
			else
			{
				m_IDProtocolStatement = Guid.Empty;
			}
        }

        /// <summary>
        /// Updates member for Update.
        /// </summary>
        /// <param name="dt">Datatable to update</param>
        /// <param name="arr">Array, which contains changes for <c>ModelStoredProcedure</c></param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each column is located by name; IndexOf returns -1 for a missing column, which makes
            // the array write throw IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_DESCRIPTION)] = m_Description;
            // Guid.Empty means no linked command and is stored as DBNull, the reverse of the
            // mapping in RefreshMember.
            if (m_IDStatement==System.Guid.Empty){
                arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_IDSTATEMENT)] = System.DBNull.Value;
            }
			else
			{
            	arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_IDSTATEMENT)] = m_IDStatement;
			}
            if (m_IDProtocolStatement==System.Guid.Empty){
                arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_IDPROTOCOLSTATEMENT)] = System.DBNull.Value;
            }
			else
			{
            	arr[dt.Columns.IndexOf(ModelStoredProcedure.MEMBER_IDPROTOCOLSTATEMENT)] = m_IDProtocolStatement;
			}
        }
        protected override void UpdateMemberFinished()
        {
        }
        /// <summary>
        /// Initializes Data of LazyLoaded Properties
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }
        /// <summary>
        /// Unloads all unchanged LazyLoaded Properties
        /// </summary>
        /// <param name="recursive">If true, Unloads Child Properties too.</param>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a recursive call touches the parameters; a non-recursive call does nothing
            // here.
            if (recursive)
            {
                if (m_ModelStoredProcedureParameters != null)
                {
                    m_ModelStoredProcedureParameters.UnloadLazyProperties(true);
                }
            }
        }
        /// <summary>
        /// Updates the object and its child collections
        /// </summary>
        /// <param name="recursive">If true, Updates child collections too.</param>
        /// <returns>True, if updates sucessfully, otherwise False</returns>	
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object skips all work and still returns true.
            if (IsValid)
            {
                // Only a checked-out or new object is saved; a failed save returns false before
                // any parameter is saved.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                if (recursive)
                {
					// A parameter collection that was never created is not loaded just to save it.
					if (m_ModelStoredProcedureParameters != null)
					{
                        if (!m_ModelStoredProcedureParameters.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }	
					}
                }
            }
            return true;
        }
        #endregion
        #region Property Handling
		
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		
		/// <summary>
		/// Direct cast of the base parent; an m_Parent of another collection type throws
		/// InvalidCastException.
		/// </summary>
		public ModelStoredProcedures Parent
		{
			get
			{
				OnAccess();
				return (ModelStoredProcedures)m_Parent;
			}
		}
		
		public ModelStoredProcedureHistories History
		{
			get
			{
				// Builds a new histories collection through the factory on every read; nothing is
				// kept in this object.
				AlnoLix.Tree.ModelStoredProcedureHistories colHistories = this.Root().Factory.CreateModelStoredProcedureHistories(this.Root(), this);
				return colHistories;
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
                // OnAccess runs only when the root allows setters to refresh members; if
                // CanChange(true) is false the new value is dropped without error, otherwise
                // SetChanged marks the object.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
				if(CanChange(true))
				{
					m_IDModel = value;
					SetChanged();
				}
			}
		}
		
		public AlnoLix.Tree.Model Model
		{
			get
			{
				OnAccess();
				// Guid.Empty yields null. Otherwise the root cache is tried first; on a miss or an
				// object of another type, a Models collection is initialised with the filter
				// WC_PREFIX + "ID='" + upper-case Guid + "'" and indexed by that Guid.
				if(m_IDModel != Guid.Empty)
				{
					ITreeBase dwObj = this.Root().Cache.GetObject(m_IDModel);
                    if (dwObj is AlnoLix.Tree.Model)
					{
                        return (AlnoLix.Tree.Model)dwObj;
					}
					AlnoLix.Tree.Models colModel = this.Root().Factory.CreateModels(null, this.IsReadOnly);
					colModel.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
					return colModel[m_IDModel];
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
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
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
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the raw field without OnAccess; the internal setter skips CanChange and
		/// SetChanged, so it does not mark the object changed.
		/// </summary>
		public System.Guid StatementID
		{
			get
			{
				return m_IDStatement;
			}
			internal set
			{
			    m_IDStatement = value;
			}
		}
		
		public AlnoLix.Tree.ProjectCommand Statement
		{
			get
			{
				OnAccess();
				if(m_IDStatement != Guid.Empty)
				{
					ITreeBase dwObj = this.Root().Cache.GetObject(m_IDStatement);
                    if (dwObj is AlnoLix.Tree.ProjectCommand)
					{
                        return (AlnoLix.Tree.ProjectCommand)dwObj;
					}
					AlnoLix.Tree.ProjectCommands colProjectCommand = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
					colProjectCommand.Init(WC_PREFIX + "ID='" + m_IDStatement.ToString().ToUpper() + "'");
					return colProjectCommand[m_IDStatement];
				}
				return null;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
				if(CanChange(true))
				{
                    // A null command or one from another root clears the link to Guid.Empty
                    // instead of storing a foreign ID; SetChanged runs in every case once
                    // CanChange passes.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDStatement = value.Identification();
                        }
                        else
                        {
                            m_IDStatement = Guid.Empty;
                        }
                    }
                    else{
                        m_IDStatement = Guid.Empty;
                    }
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Like StatementID: a raw read, and an internal write that does not mark the object
		/// changed.
		/// </summary>
		public System.Guid ProtocolStatementID
		{
			get
			{
				return m_IDProtocolStatement;
			}
			internal set
			{
			    m_IDProtocolStatement = value;
			}
		}
		
		/// <summary>
		/// Resolved like Statement: cache first, then a ProjectCommands collection filtered on this
		/// Guid.
		/// </summary>
		public AlnoLix.Tree.ProjectCommand ProtocolStatement
		{
			get
			{
				OnAccess();
				if(m_IDProtocolStatement != Guid.Empty)
				{
					ITreeBase dwObj = this.Root().Cache.GetObject(m_IDProtocolStatement);
                    if (dwObj is AlnoLix.Tree.ProjectCommand)
					{
                        return (AlnoLix.Tree.ProjectCommand)dwObj;
					}
					AlnoLix.Tree.ProjectCommands colProjectCommand = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
					colProjectCommand.Init(WC_PREFIX + "ID='" + m_IDProtocolStatement.ToString().ToUpper() + "'");
					return colProjectCommand[m_IDProtocolStatement];
				}
				return null;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
				if(CanChange(true))
				{
                    // Same rule as Statement: null or a command from another root stores
                    // Guid.Empty.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDProtocolStatement = value.Identification();
                        }
                        else
                        {
                            m_IDProtocolStatement = Guid.Empty;
                        }
                    }
                    else{
                        m_IDProtocolStatement = Guid.Empty;
                    }
					SetChanged();
				}
			}
		}

        /// <summary>
        /// Returns <c>ModelStoredProcedureParameters</c> assigned to <c>ModelStoredProcedure</c>.
        /// </summary>
        public ModelStoredProcedureParameters ModelStoredProcedureParameters
        {
            get
            {
                // Created once, and only after the object has an identification; until then the
                // getter returns null. The filter selects parameters whose IDModelStoredProcedure
                // is this ID in upper-case text, and !IsNew is passed as the second argument.
                if (m_ModelStoredProcedureParameters == null)
                {
                    if (this.Identification() != Guid.Empty)
                    {
                        m_ModelStoredProcedureParameters = this.Root().Factory.CreateModelStoredProcedureParameters(this, IsReadOnly);
                        m_ModelStoredProcedureParameters.Init(DataObjectBase.WC_PREFIX + "IDModelStoredProcedure='" +  Identification().ToString().ToUpper() + "'", (!IsNew));
                    }
                }
                return m_ModelStoredProcedureParameters;
            }
        }
        #endregion
    }
}
