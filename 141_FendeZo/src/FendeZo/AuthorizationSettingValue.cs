using System;
using System.ComponentModel;
using System.Data;

using FendeZo;
using AlnoLix.Tools;
using FendeZo;
using AlnoLix.Tools.Log;
using System.Runtime.InteropServices;


namespace FendeZo
{
    #region scriptingclasses
    /// <summary>
    /// User specific global setting
    /// </summary>
    [ComVisible(true)]
    [Guid("978be28c-2e44-4c85-a03b-c1a32c35714a")]
    [Description("User specific global setting")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AuthorizationSettingValue : FendeZo.DataObjectBase
    {
        /// <summary>
        /// identification name of the object type.
        /// </summary>
        internal new const string OBJECT_TYPE = "AuthorizationSettingValue";
        /// <summary>
        /// true if the object is specific to a single origin
        /// </summary>
        internal new const bool OBJECTGROUP_SSO = false;



        // base object members
        /// <summary>
        /// Identification column name of the base object
        /// </summary>
        internal new const string MEMBER_ID = "ID";
        /// <summary>
        /// Basic member property
        /// </summary>
        internal const string MEMBER_IDSETTING = "IDSetting";
        /// <summary>
        /// Basic member property
        /// </summary>
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        /// <summary>
        /// Basic member property
        /// </summary>
        internal const string MEMBER_VALUE = "Value";

        // The attributes of the object type AuthorizationSettingValue (data model)
#region attributes of AuthorizationSettingValue
        /// <summary>
        /// The ID of the object.
        /// </summary>
        private System.Guid m_ID = System.Guid.Empty;

        /// <summary>
        /// Attributs of the object
        /// </summary>
        private System.Guid m_IDSetting = System.Guid.Empty;

        /// <summary>
        /// Attributs of the object
        /// </summary>
        private System.Guid m_IDAuthorizationObject = System.Guid.Empty;


        /// <summary>
        /// Value of the setting
        /// </summary>
        private string m_Value;

#endregion

        #region construction and destruction

        /// <summary>
        /// default constructor.
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ReadOnly"></param>
        /// <returns></returns>
        protected internal AuthorizationSettingValue(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region baseobject
        /// <summary>
        /// gets and sets the ID of the object.
        /// </summary>
        /// <returns>Returns the identification of the object (the primary key).</returns>
        [ComVisible(false)]
        public override System.Guid Identification()
        {
            // The key stays Guid.Empty until a row is loaded or the internal setter assigns it.
            return this.m_ID;
        }

        /// <summary>
        /// gets and sets the ID of the object.
        /// </summary>
        /// <returns>Returns the identification of the object (the primary key).</returns>
        internal override void Identification(System.Guid ID)
        {
            // This sets the key without calling SetChanged.
            this.m_ID = ID;
        }


        /// <summary>
        /// returns the name of the column in the data view which contains the identification.
        /// </summary>
        internal override string IdentificationColumn()
        {
            // This must match the column that RefreshMember and UpdateMember use for m_ID.
            return AuthorizationSettingValue.MEMBER_ID;
        }


        /// <summary>
        /// Overridable function that provides information if the type of the data object is a sso object.
        /// </summary>
        /// <returns>
        /// false, if IsSso is not overridden.
        /// </returns>
        /// <remarks>
        /// When overridden returns true if the object type is a sso specific object.
        /// </remarks>
        internal override bool IsSsoMember()
        {
            // False matches OBJECTGROUP_SSO, unlike SsoCustomUserRole, which is SSO-specific.
            return false;
        }
        /// <summary>
        /// tells if there will be defined different parents in the multiple inheritance hierarchy.
        /// </summary>
        /// <returns></returns>
        internal override bool MultipleParentType()
        {
            return true;
        }


        /// <summary>
        /// Identification as string. This is not the ID.
        /// </summary>
        [ComVisible(false)]
        public override string IdentificationName()
        {
            // There is no name member, so the identification name is always empty and
            // MakeNameUnique has nothing to rename.
            return string.Empty;
        }

        /// <summary>
        /// Returns the name of the type of the data object as a caption.
        /// </summary>
        /// <returns>
        /// Returns the type name of the object.
        /// </returns>
        /// <remarks>
        /// In contrast to the ObjectName method, the method ObjectType can be overridden and it returns the name of the
        /// effective data type. This name does not need to be equal to the name represented by ObjectName.
        /// </remarks> with 
        [ComVisible(false)]
        public override string ObjectType()
        {
            // Here the type text equals the class name, "AuthorizationSettingValue".
            return AuthorizationSettingValue.OBJECT_TYPE;
        }
        /// <summary>
        /// Returns a fixed name which defines the object type.
        /// </summary>
        /// <returns>
        /// Returns the type name of the object with which the current 
        /// object was instanciated.
        /// </returns>
        /// <remarks>
        /// This is an implementation of the Microsoft method within the DCOM programming interface
        /// which returns the type of the object. Use the overwritable method ObjectType if 
        /// you want to return the true type and not the type with which the data object was instanciated.
        /// </remarks> with 
        [ComVisible(false)]
        public static string ObjectName()
        {
            return AuthorizationSettingValue.OBJECT_TYPE;
        }


        /// <summary>
        /// Refreshes the child collections of this object.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID != System.Guid.Empty.ToString())
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// In addition to loading the definitions, this function is used to increase the unique counter
        /// such that the new name for the object will be unique for the case of queuing.
        /// </summary>
        /// <returns>
        /// This function return true if the unique member of the object was renamed.
        /// </returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// This function clears the members of the data object.
        /// </summary>
        protected internal override void Clear()
        {
            // Base members are cleared first. The references then return to Guid.Empty and Value
            // to null, while m_ID is kept.
            base.Clear();
            this.m_IDSetting = System.Guid.Empty;
            this.m_IDAuthorizationObject = System.Guid.Empty;
            this.m_Value = null;

        }

        /// <summary>
        /// This function refreshes the object of the data object.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Guid columns are converted through their string form, so a cell holding either a
            // Guid or text works.
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[AuthorizationSettingValue.MEMBER_ID].ToString());
            this.m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr[AuthorizationSettingValue.MEMBER_IDSETTING].ToString());
            this.m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[AuthorizationSettingValue.MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            // DBNull becomes null, and any cell that is not a string throws InvalidCastException.
            this.m_Value = (dr[AuthorizationSettingValue.MEMBER_VALUE] is System.DBNull ? null : (string)dr[AuthorizationSettingValue.MEMBER_VALUE]);
        }


        /// <summary>
        /// This function updates the members of the data object.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded before the row array is filled.
            if (!this.LazyLoaded())
            {
                this.LoadLazyProperties(true);
            }
            // Values go to the index of their named column, so column order in dt does not matter.
            // A missing column gives -1 and throws.
            arr[dt.Columns.IndexOf(AuthorizationSettingValue.MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(AuthorizationSettingValue.MEMBER_IDSETTING)] = this.m_IDSetting;
            arr[dt.Columns.IndexOf(AuthorizationSettingValue.MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(AuthorizationSettingValue.MEMBER_VALUE)] = this.m_Value;
        }

        /// <summary>
        /// This function extracts the lazy members of the datarow dr
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
            }
        }

        /// <summary>
        /// Updates the entire object with all subordinate childs.
        /// This function is called by the update procedure which is executed before the commit.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only valid objects that are checked out or new are written. All others report
            // success without an update.
            if (this.IsValid)
            {
                // checkin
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

        // The members of the object type AuthorizationSettingValue (data model)
#region members of AuthorizationSettingValue
        /// <summary>
        /// Returns the member by ID.
        /// </summary>
        [DispId(50000), Description("read-only ID of the data object")]
        public string ID 
		{
			get 
			{
				// This returns lowercase hyphenated Guid text, while the reference filters use
				// upper-cased text.
				return m_ID.ToString();
			} 
		}


        /// <summary>
        /// Returns the parent object.
        /// </summary>
        [Description("Returns the parent object.")]
        [DispId(50001)]
        public AuthorizationSettingValues Parent 
		{
			get
			{
				// The cast throws InvalidCastException if m_Parent is not an
				// AuthorizationSettingValues.
				this.OnAccess();
				return (AuthorizationSettingValues)(this.m_Parent);
			}
		}

        /// <summary>
        /// Returns the history view of an object. Every change made to the object is protocolled
        /// and attached to the object.
        /// </summary>
        [Description("return the AuthorizationSettingValueHistories collection")]
        [DispId(50002)]
        public AuthorizationSettingValueHistories History
        {
            get
            {
                try
                {
					// A new history collection is created on every read.
					AuthorizationSettingValueHistories rc = new AuthorizationSettingValueHistories(this.Root);
                    rc.Init(this);
                    return rc;
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Gets and sets the string values of the property AuthorizationObject
        /// </summary>
        /// <returns>
        /// Returns a AuthorizationObject object.
        /// </returns>
        /// <remarks>
        /// This property represents the association between the current object and a AuthorizationObject object.
        /// The get method returns a pointer to an AuthorizationObject object.
        /// If this member is set to NULL, an exception is thrown.
        ///
        /// The set method of the property represents the link creation between the current object of type AuthorizationSettingValue
        /// and a new associated AuthorizationObject object.
        ///
        /// The set operation requires that the current object is locked (checked out). Use the CanChange operation to
        /// test if the current object can be changed. If the current object cannot be changed, a new lock will implicitely be
        /// tried. If this lock fails, an exception is thrown.
        /// If the current object must be saved, do not forget to check it out (lock it).
        /// </remarks> with 
        [Description("Referenced ID of custom or manual authentication object user or group"), DispId(120)]
        public AuthorizationObject AuthorizationObject 
        {
            get 
            {
                try 
                {
                    // Guid.Empty means no link exists, and the getter throws rather than returning
                    // null.
                    if (this.m_IDAuthorizationObject != System.Guid.Empty)
                    {
                        // Each read builds a fresh collection filtered on the upper-cased ID.
                        // ItemByGuid throws if no row matched.
                        AuthorizationObjects Coll = this.Root.Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                        Coll.Init(WC_PREFIX + "ID='" + this.m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return Coll.ItemByGuid(this.m_IDAuthorizationObject);
                    }
                    else
                    {
                        throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
                    }
                } 
				catch (System.Exception ex) 
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                try
                {
                    // When CanChange(true) is false, the link stays unchanged and SetChanged is
                    // not called.
                    if (this.CanChange(true))
                    {
                        if (value != null)
                        {
                            // The authorization object must come from the same Root instance.
                            if (object.ReferenceEquals(this.Root, value.Root))
                            {
                                this.m_IDAuthorizationObject = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            // Null is refused, so the link can be replaced but never cleared.
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
                        }
                        this.SetChanged();
                    }
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Value of the setting
        /// </summary>
        [DispId(130)]
        [Description("Value of the setting")]
        public string Value
        {
            get
            {
                // There is no try/catch here, so exceptions from OnAccess reach the caller
                // unwrapped, unlike in the reference properties.
                this.OnAccess();
                return this.m_Value;
            }
            set
            {
                // Unlike the reference setters, this setter accepts and stores null. If
                // CanChange(true) returns false, the new value is dropped silently.
                if (this.CanChange(true))
                {
                    this.m_Value = value;
                    this.SetChanged();
                }
            }

        }
#endregion
	}
    #endregion
}
