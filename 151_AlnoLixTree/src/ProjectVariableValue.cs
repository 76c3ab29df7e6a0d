/*
 * Holds one stored value of a project variable for a user, with its own ID. It keeps the variable
 * and user as GUID fields and resolves them to objects on demand. Key columns load eagerly through
 * RefreshMember. Content loads lazily through LoadLazy, guarded by a pair of flags that track
 * whether it is loaded and whether it was edited. UpdateMember forces lazy loading before writing
 * all four columns. UpdateMemberFinished and FreeUnchangedLazyProperties then use the flags so
 * that unsaved edits are not discarded. SetContentWithoutCheckout writes Content straight to the
 * database, bypassing the change-tracking path.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /// <summary>
    /// ProjectVariableValue object.
    /// </summary>
    public class ProjectVariableValue : DataObjectBase
    {

        #region Private values

        /// <summary>
        /// Column names used both as DataTable column keys and as the public Property_* names.
        /// </summary>
        internal const string CLASSNAME = "ProjectVariableValue";
        internal const string OBJECT_TYPE = "ProjectVariableValue";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTVARIABLE = "IDProjectVariable";
        internal const string MEMBER_IDUSER = "IDUser";
        internal const string MEMBER_CONTENT = "Content";


        private System.Guid m_ID;
        private System.Guid m_IDProjectVariable;
        private System.Guid m_IDUser;
        private System.String m_Content;


        /// <summary>
        /// True once Content holds the stored or assigned value, so it need not be fetched again.
        /// </summary>
        private bool m_Lazy_Content;
        /// <summary>
        /// True while Content holds an assigned value not yet written by an update.
        /// </summary>
        private bool m_Changed_Content;

        #endregion

        #region Static Property string names

        public static string Property_ID
        {

            get
            {
                return ProjectVariableValue.MEMBER_ID;
            }
        }

        public static string Property_IDProjectVariable
        {

            get
            {
                return ProjectVariableValue.MEMBER_IDPROJECTVARIABLE;
            }
        }

        public static string Property_IDUser
        {

            get
            {
                return ProjectVariableValue.MEMBER_IDUSER;
            }
        }

        public static string Property_Content
        {

            get
            {
                return ProjectVariableValue.MEMBER_CONTENT;
            }
        }


        #endregion

        #region Protected and Internal functions

        internal override StringCollection DataMembers()
        {
            // Lists every column this object reads and writes, including the lazily loaded
            // Content.
            StringCollection retVal = new StringCollection()
            {
MEMBER_ID
, MEMBER_IDPROJECTVARIABLE
, MEMBER_IDUSER
, MEMBER_CONTENT
    };
            return retVal;
        }

        /// <summary>
        /// Created through the root's factory with the owning collection as parent.
        /// </summary>
        protected internal ProjectVariableValue(DataCollectionBase Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
        {
        }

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
        internal override bool MultipleParentType()
        {
            return true;
        }



        #endregion

        #region Instance construction

        /// <summary>
        ///The name of the object. As a rule this corresponds with the name of the database-table's column which uniquely identifies the object.
        /// </summary>
        public override string IdentificationName()
        {
            return String.Empty;
        }

        /// <summary>
        ///The class name of the object that is used in the database layer.
        /// </summary>
        public override string ObjectType()
        {
            return ProjectVariableValue.OBJECT_TYPE;
        }


        /// <summary>
        ///The name of the object.
        /// </summary>
        public static string ObjectName()
        {
            return ProjectVariableValue.OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }


        #endregion

        #region Members initialization and load、save

        protected internal override void Clear()
        {
            //clear memory value
            //if you add some new member, don't forget to clear it here  
            base.Clear();
            // Content is reset to not-loaded and unchanged, so the next read fetches it again.
            m_IDProjectVariable = System.Guid.Empty;
            m_IDUser = System.Guid.Empty;




            this.m_Content = null;
            this.m_Lazy_Content = false;
            this.m_Changed_Content = false;

        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {

            // Only the key columns are read here. Content stays untouched until LoadLazy runs.
            m_ID = DWConvertion.ToGuid(dr[ProjectVariableValue.MEMBER_ID].ToString());
            m_IDProjectVariable = DWConvertion.ToGuid(dr[ProjectVariableValue.MEMBER_IDPROJECTVARIABLE].ToString());
            m_IDUser = DWConvertion.ToGuid(dr[ProjectVariableValue.MEMBER_IDUSER].ToString());





        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {

            // Lazy properties are loaded first so that an unloaded Content is not written out as
            // null.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }

            //must update all member in arr
            //if you add some new member, don't forget to update it here  

            arr[dt.Columns.IndexOf(ProjectVariableValue.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ProjectVariableValue.MEMBER_IDPROJECTVARIABLE)] = m_IDProjectVariable;
            arr[dt.Columns.IndexOf(ProjectVariableValue.MEMBER_IDUSER)] = m_IDUser;
            arr[dt.Columns.IndexOf(ProjectVariableValue.MEMBER_CONTENT)] = m_Content;



        }

        protected override void UpdateMemberFinished()
        {

            // After a successful write the edit is no longer pending, so Content may be freed
            // again.
            this.m_Changed_Content = false;

        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
                // Loads when Content is not yet loaded, or when a refresh is requested. An already
                // loaded value is kept otherwise, including an edited one. Nothing is loaded while
                // the object is not valid.
                if (!(this.m_Lazy_Content) || ((this.m_Lazy_Content) && Convert.ToBoolean(refresh)))
                {

                    // A database null becomes a null string.
                    if (dr[MEMBER_CONTENT] is System.DBNull)
                        this.m_Content = null;
                    else
                        this.m_Content = (System.String)dr[MEMBER_CONTENT];

                    this.m_Lazy_Content = true;
                    this.m_Changed_Content = false;
                }
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {

            // Only unedited Content is dropped to free memory. An edited value is kept until it
            // has been saved.
            if (this.m_Lazy_Content && !this.m_Changed_Content)
            {
                this.m_Lazy_Content = false;
                this.m_Content = null;
            }

        }

        /// <summary>
        /// This type has no child collections, so only this object is saved. A save happens only
        /// when the object is valid and either checked out or new. The method returns false only
        /// when that save fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                    {
                        return false;
                    }

                }
            }

            return true;
        }


        #endregion

        #region Public Properties
        /// <summary>
        ///  Gets the value for ID.
        /// </summary>
        ///  <value>
        ///  Gets the value for ID.
        /// </value>
        public System.Guid ID
        {
            get { return this.m_ID; }
        }


        /// <summary>
        /// Gives the ProjectVariableValues collection of the current ProjectVariableValue.
        /// </summary>
        /// <value>
        /// Gives the ProjectVariableValues collection of the current ProjectVariableValue.
        /// </value>
        public ProjectVariableValues Parent
        {
            get
            {
                // OnAccess runs before the parent is returned so the object is current.
                OnAccess();
                return (ProjectVariableValues)this.m_Parent;
            }
        }



        /// <summary>
        ///Gets the ProjectVariableValueHistories history collection of the current ProjectVariableValue
        /// </summary>
        /// <value>
        ///Gets the ProjectVariableValueHistories history collection of the current ProjectVariableValue
        /// </value>
        public ProjectVariableValueHistories History
        {
            get
            {
                ProjectVariableValueHistories member;
                // A new history collection is built through the factory on every read.
                member = this.Root().Factory.CreateProjectVariableValueHistories(this.Root(), this);
                return member;
            }
        }


        /// <summary>
        /// Gets the value for IDProjectVariable. 
        /// </summary>
        /// <value>
        ///  Gets the value for IDProjectVariable. 
        /// </value>
        public System.Guid ProjectVariableID
        {
            get { return this.m_IDProjectVariable; }
            internal set { this.m_IDProjectVariable = value; }
        }


        /// <summary>
        /// Gets the ProjectVariable object. 
        /// </summary>
        /// <value>
        /// Gets the ProjectVariable object.
        /// </value>
        public ProjectVariable ProjectVariable
        {
            get
            {
                // An empty ID throws rather than returning null.
                if ((this.m_IDProjectVariable != System.Guid.Empty))
                {
                    ITreeBase item;
                    // The root's cache is tried first. If it holds no ProjectVariable under that
                    // ID, a fresh collection is filtered by the upper-cased ID and indexed, which
                    // can yield null or throw depending on the root's indexer setting.
                    item = this.Root().Cache.GetObject(this.m_IDProjectVariable);

                    if (item is ProjectVariable)
                    {
                        return (ProjectVariable)item;
                    }
                    else
                    {
                        ProjectVariables currentCollection = this.Root().Factory.CreateProjectVariables(null, this.IsReadOnly);
                        currentCollection.Init(WC_PREFIX + "ID='" + this.m_IDProjectVariable.ToString().ToUpper() + "'");
                        return currentCollection[this.m_IDProjectVariable];
                    }
                }
                else
                {
                    throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectVariable"));
                }
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // The change goes through only when CanChange allows it. A null value or one from
                // a different root throws, and only the ID is stored, not the object.
                if (this.CanChange(true))
                {

                    if ((value != null))
                    {
                        if ((this.Root() == value.Root()))
                        {
                            this.m_IDProjectVariable = value.Identification();
                        }
                        else
                        {
                            throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
                        }
                    }
                    else
                    {
                        throw (new DWCoreEmptyArgumentException("ProjectVariable"));
                    }

                    this.SetChanged();
                }
            }
        }






        /// <summary>
        /// Gets the value for IDUser. 
        /// </summary>
        /// <value>
        ///  Gets the value for IDUser. 
        /// </value>
        public System.Guid AuthorizationObjectID
        {
            get { return this.m_IDUser; }
            internal set { this.m_IDUser = value; }
        }


        /// <summary>
        /// Gets the AuthorizationObject object. 
        /// </summary>
        /// <value>
        /// Gets the AuthorizationObject object.
        /// </value>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // Resolves the same way as ProjectVariable, but through the user ID and the
                // AuthorizationObject types. The cache is tried first, then a collection filtered
                // by ID.
                if ((this.m_IDUser != System.Guid.Empty))
                {
                    ITreeBase item;
                    item = this.Root().Cache.GetObject(this.m_IDUser);

                    if (item is AuthorizationObject)
                    {
                        return (AuthorizationObject)item;
                    }
                    else
                    {
                        AuthorizationObjects currentCollection = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                        currentCollection.Init(WC_PREFIX + "ID='" + this.m_IDUser.ToString().ToUpper() + "'");
                        return currentCollection[this.m_IDUser];
                    }
                }
                else
                {
                    throw (new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject"));
                }
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // Same rules as the ProjectVariable setter: non-null, same root, only the ID is
                // kept.
                if (this.CanChange(true))
                {

                    if ((value != null))
                    {
                        if ((this.Root() == value.Root()))
                        {
                            this.m_IDUser = value.Identification();
                        }
                        else
                        {
                            throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID));
                        }
                    }
                    else
                    {
                        throw (new DWCoreEmptyArgumentException("AuthorizationObject"));
                    }

                    this.SetChanged();
                }
            }
        }





        /// <summary>
        /// Gets or sets the value for Content. 
        /// </summary>
        /// <value>
        ///  Gets or sets the value for Content. 
        /// </value>
        public System.String Content
        {
            get
            {
                OnAccess();
                // Loading is needed only when neither this property nor the object as a whole is
                // already lazily loaded.
                if (!this.m_Lazy_Content && !this.LazyLoaded())
                {
                    this.LoadLazyProperties(true);
                }
                return m_Content;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Content = value;

                    //In this case we can assume that the value is lazyloaded
                    this.m_Lazy_Content = true;
                    this.m_Changed_Content = true;

                    this.SetChanged();
                }
            }
        }





        #endregion

        #region special functions

        public bool SetContentWithoutCheckout(string content)
        {
            bool ret = false;
            // A null argument is stored as an empty string.
            string c = string.Empty;
            if (content != null)
            {
                c = content;
            }
            // The field is set directly, without CanChange or SetChanged, and the changed flag is
            // left alone.
            m_Content = c;
            // A new object gets no database write, so it returns false and keeps the value only in
            // memory.
            if (!IsNew)
            {
                // Single quotes in the content are doubled so the value stays inside the SQL
                // string literal, and the row is matched by the upper-cased ID.
                string sql = string.Format("UPDATE coVarValue SET Content='{0}' WHERE IDVarValue='{1}'", m_Content.Replace("'", "''"), m_ID.ToString().ToUpper());
                try
                {
                    ((IDWCoreSQL)Root().Data).ExecuteNonQuery(sql);
                    // Returns true only when the statement ran without an exception. Any failure
                    // is swallowed and leaves the result false.
                    ret = true;
                }
                catch (Exception)
                {
                }
            }
            return ret;
        }
        #endregion


    }
}
