using AlnoLix.ServerConnect;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System;
using System.Data;
using System.Collections.Specialized;

namespace AlnoLix.Tree
{
    /// <summary>
    /// This class is the main functional class for DWCore Framework. 
    /// 
    /// It covers the following DataWareHouse tables; APPLICATIONBOOKINGSTOREPREFFEREDROLE, T_ROOT.
    /// 
    /// Comments to the class : Permissions that relates to a model for roles that would be used by this model.
    /// </summary>
    /// <seealso cref="ApplicationBookingStorePreferredRoles"/>
    public class ApplicationBookingStorePreferredRole : DataObjectBase    
    {
        /// <summary>
        /// A constant holding the name of the class .
        /// </summary>
        internal const string CLASSNAME = "ApplicationBookingStorePreferredRole";
        /// <summary>
        /// A constant holding the type of the class . This value is used when creating resource exceptions.
        /// </summary>
        internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";
        /// <summary>
        /// A constant holding the power object of the class . This value is used as parameter to the functions in the SSO dll.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        // constants for properties
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// Column names in the table. DataMembers, RefreshMember and UpdateMember all address the
        /// row by these strings, so each must match its database column.
        /// </summary>
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDROLE = "IDRole";

        // values of the properties
        private Guid m_ID;
        /// <summary>
        /// Guid.Empty in any of the three reference ids means no reference is set, and the matching
        /// object getter throws EmptyMemberPropertyException for it.
        /// </summary>
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDRole;

        #region Property Getters
        /// <summary>
        /// Returns the name of the member holding the unique identification of the object. This function is used when creating a collection.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        /// <summary>
        /// Returns the name of the member holding the reference to the project or model. This function is used when creating a collection.
        /// </summary>
        public static string Property_IDProjectOrModel
        {
            get
            {
                return MEMBER_IDPROJECTORMODEL;
            }
        }
        /// <summary>
        /// Returns the name of the member holding the reference to the authorization object. This function is used when creating a collection.
        /// </summary>
        public static string Property_IDAuthorizationObject
        {
            get
            {
                return MEMBER_IDAUTHORIZATIONOBJECT;
            }
        }
        /// <summary>
        /// Returns the name of the member holding the reference to the role. This function is used when creating a collection.
        /// </summary>
        public static string Property_IDRole
        {
            get
            {
                return MEMBER_IDROLE;
            }
        }
        #endregion

        internal override StringCollection DataMembers()
        {
            // Lists every column this class reads and writes; keep it in step with RefreshMember
            // and UpdateMember.
            var membs = new StringCollection();
            membs.Add(MEMBER_ID);
            membs.Add(MEMBER_IDPROJECTORMODEL);
            membs.Add(MEMBER_IDAUTHORIZATIONOBJECT);
            membs.Add(MEMBER_IDROLE);
            return membs;
        }

        #region Constructors and Destructors
        /// <summary>
        /// Constructor used to build a specific iTreeBase. This constructor should not be used directly. Please use
        /// the factories instead.
        /// <param name="Parent">
        /// The parent collection of this object.
        /// </param>
        /// <param name="ReadOnly">
        /// Specifies whether or not this object is a read only object.
        /// </param>
        /// </summary>
        protected internal ApplicationBookingStorePreferredRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion


        #region ITreeBase implementation
        /// <summary>
        /// Get the unique ID of the object.
        /// </summary>
        public override Guid Identification()
        {
            return this.m_ID;
        }
        /// <summary>
        /// Internal only: the public ID property has no setter, so the id changes only here or when
        /// a row is loaded.
        /// </summary>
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
        /// Returns the name of the member holding the name of the object. This function is used to generate resource strings and to check
        /// that all names are unique within a table (ignoring the version if applicable).
        /// </summary>
        /// <remarks>
        /// All objects must return a name! 
        /// </remarks>
        public override string IdentificationName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the name of this class. This is used to fetch resource information for this class.
        /// </summary>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        #endregion

        #region other framework functions
        protected override void RefreshCollections()
        {
            if (this.ID != Guid.Empty)
            {
            }
        }

        protected override bool MakeNameUnique()
        {
            // There is no name column, so there is nothing to make unique.
            return false;
        }

        protected internal override void Clear()
        {
            // The base is cleared first, then the three reference ids are reset to Guid.Empty.
            // m_ID is left alone, so a cleared object keeps its identity, while its reference
            // getters throw until the ids are refreshed or set again.
            base.Clear();
            m_IDProjectOrModel = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDRole = Guid.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            // All four columns load with the row, so LoadLazy and FreeUnchangedLazyProperties have
            // nothing to do.
            return false;
        }

        /// <summary>
        /// Internal RefreshObject method. This method is overloaded to automatically set the
        /// values of the object. When this method is called the super class has created a empty
        /// object and filled in all clearable properties including all row checksum and
        /// status values (such as line status).
        /// <param name="dr">
        /// DataRow containing all visible properties of object.
        /// </param>
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Each column is read by name; a row without one of these four columns throws
            // ArgumentException from the DataRow indexer.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }

        /// <summary>
        /// Internal UpdateMemberToDataArray method. This method is overloaded to store the properties
        /// for this class. The dt holds the columns used to return and store the data for this object.
        /// <param name="dt">
        /// Holds all columns used by the properties.
        /// </param>
        /// <param name="arr">
        /// Holds all properties for this object saved as an array of objects.
        /// </param>
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // arr follows dt's column order. IndexOf returns -1 for a column dt lacks, and writing
            // at -1 throws IndexOutOfRangeException, so dt must carry all four columns.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
        }

        protected override void UpdateMemberFinished()
        {
        }


        /// <summary>
        /// New test function for usage in C# where since we dropped the control of properties
        /// in use any expression with non overloaded properties is sure to fail.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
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
            // always save top level because lazy columns
            if (IsValid && (IsCheckedout || IsNew))
            {
                // always save top level because lazy columns
                if (!Update(throwException))
                {
                    // A failed Update is the only path that reports false.
                    return false;
                }
            }
            // Invalid objects, and objects neither checked out nor new, are not written and still
            // count as success; this class has no child collections to save.
            return true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Getter for the member holding the  ID value for the object.
        /// </summary>
        /// <remarks>
        /// The ID property is a read only property! The ID property is mandatory.
        /// </remarks>
        public System.Guid ID
        {
            get
            {

                return this.m_ID;
            }
        }

        /// <summary>
        /// Getter and setter for the member holding the reference to the parent object.
        /// <exception cref="EmptyMemberPropertyException">
        /// Exception that will be thrown if the parent object is not set or being used.
        /// </exception>
        /// </summary>
        public ApplicationBookingStorePreferredRoles Parent
        {
            get

            {
                this.OnAccess();
                // The cast expects the owner to be this typed collection. An owner of another type
                // throws InvalidCastException; no owner gives null.
                return (ApplicationBookingStorePreferredRoles)(m_Parent);
            }
        }
        /// <summary>
        /// Method to get a collection of the history revisions of this object.
        /// </summary>
        public ApplicationBookingStorePreferredRoleHistories History
        {
            get
            {
                // A new history collection is built on every read; keep the result rather than
                // reading the property repeatedly.
                var aobjTmpCol = this.Root().Factory.CreateApplicationBookingStorePreferredRoleHistories(this.Root(), this);
                return aobjTmpCol;
            }
        }
        /// <summary>
        /// Getter for the member holding the unique reference to ApplicationBookingStoreID (IDPROJECTORMODEL).
        /// </summary>
        public Guid ApplicationBookingStoreID
        {
            get
            {
                return m_IDProjectOrModel;
            }
            internal set //Fix because same table is used multiple times
            {
                // Stores the raw id without CanChange or SetChanged, so the assignment is not
                // recorded as a change.
                m_IDProjectOrModel = value;
            }
        }
        /// <summary>
        /// Getter and setter for the member holding the unique reference to ApplicationBookingStoreID (IDPROJECTORMODEL).
        /// If the object returned by the getter doesn't exist (has been deleted or not saved yet) an
        /// exception of the type <see cref="ReferenceToUnknownObjectException"/> will be thrown. If the getter doesn't
        /// find the object an exception of the type <see cref="MemberDoesNotExistOrIsNotAccessibleException"/> will be thrown.<example>
        /// <para>
        ///    For: "select * from UNKNOWNTABLE"
        ///    
        ///    Exception then: MemberDoesNotExistOrIsNotAccessibleException
        /// </para>
        /// <para>
        ///    For: "select * from relatedtable where id = '00000000-0000-0000-0000-000000000000'" (as if no record had been saved)
        ///    
        ///    Exception then: ReferenceToUnknownObjectException
        /// </para>
        /// </example>
        /// The default value of the member is <see cref="System.Guid.Empty"/> (no reference has been made). The property can be
        /// checked using if Guid.ApplicationBookingStoreID != Guid.Empty. This can be combined with the [IsValid] property to determine
        /// if the reference is a "green" reference. The property is mandatory. If the getter fails on the property an exception
        /// of the type <see cref="EmptyMemberPropertyException"/> will be thrown.
        /// </summary>
        /// <exception cref="InconsistentMemberPropertyException">
        /// Exception that will be thrown if the object is about to be assigned an object refering to another root.
        /// </exception>
        /// <exception cref="LengthOfMemberPropertyExceedsMaxLength"/>
        /// <exception cref="EmptyMemberPropertyException">
        /// Exception that will be thrown if the parent object is not set or being used.
        /// </exception>
        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    // The root cache is tried first by id. A cached object of another type is
                    // treated as a miss.
                    var objMeRef = this.Root().Cache.GetObject(m_IDProjectOrModel);
                    if (objMeRef is ApplicationBookingStore)
                    {
                        return (ApplicationBookingStore)objMeRef;
                    }
                    else
                    {
                        // On a miss, a parentless collection with this object's read-only flag
                        // loads the single row by id. The id goes into the filter in upper case,
                        // in the default 36-character 8-4-4-4-12 form.
                        var aobjTmpCol = this.Root().Factory.CreateApplicationBookingStores(null, this.IsReadOnly);
                        aobjTmpCol.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                        // If no row came back, this yields null or throws
                        // MemberDoesNotExistOrIsNotAccessibleException, depending on the root's
                        // IndexerThrowsException.
                        return aobjTmpCol[m_IDProjectOrModel];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(),
                                                           this.Identification(),
                                                           "ApplicationBookingStore"); // Empty property
                }

            }
            set
            {
                // The object is refreshed before the change only when the root allows setters to
                // do so.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // When CanChange returns false, the value is dropped and this setter marks nothing
                // as changed.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            // Only the id is kept, never the object; the getter looks the object
                            // up again on each read.
                            m_IDProjectOrModel = value.Identification();
                        }
                        else
                        {
                            // A value from another root is refused, so a reference never crosses
                            // roots.
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), this.Root().CosID, value.Root().CosID); //DataObjectBase_InconsistentReference_Error_Format
                        }
                    }
                    else
                    {
                        // Null is refused; the reference cannot be cleared through this setter.
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStore");
                    }
                    // Reached only after the id was stored; every throw above leaves the object
                    // unchanged.
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Getter for the member holding the unique reference to AuthorizationObjectID (IDAUTHORIZATIONOBJECT).
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            internal set //Fix because same table is used multiple times
            {
                // As with ApplicationBookingStoreID, the raw id is stored without change tracking.
                m_IDAuthorizationObject = value;
            }
        }
        /// <summary>
        /// Getter and setter for the member holding the unique reference to AuthorizationObjectID (IDAUTHORIZATIONOBJECT).
        /// If the object returned by the getter doesn't exist (has been deleted or not saved yet) an
        /// exception of the type <see cref="ReferenceToUnknownObjectException"/> will be thrown. If the getter doesn't
        /// find the object an exception of the type <see cref="MemberDoesNotExistOrIsNotAccessibleException"/> will be thrown.<example>
        /// <para>
        ///    For: "select * from UNKNOWNTABLE"
        ///    
        ///    Exception then: MemberDoesNotExistOrIsNotAccessibleException
        /// </para>
        /// <para>
        ///    For: "select * from relatedtable where id = '00000000-0000-0000-0000-000000000000'" (as if no record had been saved)
        ///    
        ///    Exception then: ReferenceToUnknownObjectException
        /// </para>
        /// </example>
        /// The default value of the member is <see cref="System.Guid.Empty"/> (no reference has been made). The property can be
        /// checked using if Guid.AuthorizationObjectID != Guid.Empty. This can be combined with the [IsValid] property to determine
        /// if the reference is a "green" reference. The property is mandatory. If the getter fails on the property an exception
        /// of the type <see cref="EmptyMemberPropertyException"/> will be thrown.
        /// </summary>
        /// <exception cref="InconsistentMemberPropertyException">
        /// Exception that will be thrown if the object is about to be assigned an object refering to another root.
        /// </exception>
        /// <exception cref="LengthOfMemberPropertyExceedsMaxLength"/>
        /// <exception cref="EmptyMemberPropertyException">
        /// Exception that will be thrown if the parent object is not set or being used.
        /// </exception>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    // Same lookup as ApplicationBookingStore: cache first by id, then a one-row
                    // load through a parentless collection.
                    var objMeRef = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (objMeRef is AuthorizationObject)
                    {
                        return (AuthorizationObject)objMeRef;
                    }
                    else
                    {
                        var aobjTmpCol = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                        aobjTmpCol.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return aobjTmpCol[m_IDAuthorizationObject];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(),
                                                           this.Identification(),
                                                           "AuthorizationObject"); // Empty property
                }

            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // Same rules as the ApplicationBookingStore setter: dropped when CanChange fails,
                // null and cross-root values refused, only the id stored.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), this.Root().CosID, value.Root().CosID); //DataObjectBase_InconsistentReference_Error_Format
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Getter for the member holding the unique reference to ApplicationBookingStoreRoleID (IDROLE).
        /// </summary>
        public Guid ApplicationBookingStoreRoleID
        {
            get
            {
                return m_IDRole;
            }
            internal set //Fix because same table is used multiple times
            {
                // The raw id is stored without change tracking, as for the other two reference
                // ids.
                m_IDRole = value;
            }
        }
        /// <summary>
        /// Getter and setter for the member holding the unique reference to ApplicationBookingStoreRoleID (IDROLE).
        /// If the object returned by the getter doesn't exist (has been deleted or not saved yet) an
        /// exception of the type <see cref="ReferenceToUnknownObjectException"/> will be thrown. If the getter doesn't
        /// find the object an exception of the type <see cref="MemberDoesNotExistOrIsNotAccessibleException"/> will be thrown.<example>
        /// <para>
        ///    For: "select * from UNKNOWNTABLE"
        ///    
        ///    Exception then: MemberDoesNotExistOrIsNotAccessibleException
        /// </para>
        /// <para>
        ///    For: "select * from relatedtable where id = '00000000-0000-0000-0000-000000000000'" (as if no record had been saved)
        ///    
        ///    Exception then: ReferenceToUnknownObjectException
        /// </para>
        /// </example>
        /// The default value of the member is <see cref="System.Guid.Empty"/> (no reference has been made). The property can be
        /// checked using if Guid.ApplicationBookingStoreRoleID != Guid.Empty. This can be combined with the [IsValid] property to determine
        /// if the reference is a "green" reference. The property is mandatory. If the getter fails on the property an exception
        /// of the type <see cref="EmptyMemberPropertyException"/> will be thrown.
        /// </summary>
        /// <exception cref="InconsistentMemberPropertyException">
        /// Exception that will be thrown if the object is about to be assigned an object refering to another root.
        /// </exception>
        /// <exception cref="LengthOfMemberPropertyExceedsMaxLength"/>
        /// <exception cref="EmptyMemberPropertyException">
        /// Exception that will be thrown if the parent object is not set or being used.
        /// </exception>
        public ApplicationBookingStoreRole ApplicationBookingStoreRole
        {
            get
            {
                if (m_IDRole != Guid.Empty)
                {
                    // Same lookup as ApplicationBookingStore: cache first by id, then a one-row
                    // load.
                    var objMeRef = this.Root().Cache.GetObject(m_IDRole);
                    if (objMeRef is ApplicationBookingStoreRole)
                    {
                        return (ApplicationBookingStoreRole)objMeRef;
                    }
                    else
                    {
                        var aobjTmpCol = this.Root().Factory.CreateApplicationBookingStoreRoles(null, this.IsReadOnly);
                        aobjTmpCol.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return aobjTmpCol[m_IDRole];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(),
                                                           this.Identification(),
                                                           "ApplicationBookingStoreRole"); // Empty property
                }

            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // Same rules as the other reference setters: dropped when CanChange fails, null
                // and cross-root values refused, only the id stored.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), this.Root().CosID, value.Root().CosID); //DataObjectBase_InconsistentReference_Error_Format
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStoreRole");
                    }
                    SetChanged();
                }
            }
        }
        #endregion
    }
}
