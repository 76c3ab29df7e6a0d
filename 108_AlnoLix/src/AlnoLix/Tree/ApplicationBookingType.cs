namespace AlnoLix.Tree
{
	/// <summary>
	/// Object that represents the contents of the ApplicationBookingType table in run-time.<br/>
	/// <br/>
	/// <br/>
	/// </summary>
	public class ApplicationBookingType : DataObjectBase
	{


		#region "   Constructor & Destructor "

		/// <summary>
		/// Initializes a new instance of the ApplicationBookingType class.
		/// </summary>
		/// <param name="Parent">Parent containing this object</param>
		/// <param name="ReadOnly">True if the object must be readonly</param>
		protected internal ApplicationBookingType(DataCollectionBase< ApplicationBookingType > Parent, bool ReadOnly) : base(Parent ,ReadOnly)
		{
			//Nothing to do !
		}
        #endregion






		#region "   Constants "

		internal const string CLASSNAME="ApplicationBookingType";
		internal const string OBJECT_TYPE="ApplicationBookingType";


        /// <summary>
        /// False: this type has no TimeStamp or SSOSecurity member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;


        internal const string MEMBER_ID="ID";
		internal const string MEMBER_NAME="Name";
		internal const string MEMBER_DESCRIPTION="Description";
		internal const string MEMBER_ENUM="Enum";
        #endregion

        #region "   Accessors to the Constants "
        /// <summary>
        /// Accessors to the property of ID to the constant String Value
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// Accessors to the property of Name to the constant String Value
        /// </summary>
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        /// <summary>
        /// Accessors to the property of Description to the constant String Value
        /// </summary>
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }

        /// <summary>
        /// Accessors to the property of Enum to the constant String Value
        /// </summary>
        public static string Property_Enum
        {
            get
            {
                return MEMBER_ENUM;
            }
        }
        #endregion

















		#region "   Metadata "

		/// <summary>
		/// Helper method that returns a collection with the accessors to the properties of the class ApplicationBookingType
		/// </summary>
		/// <returns>A StringCollection with all the properties</returns>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection retList =  new System.Collections.Specialized.StringCollection();
			retList.Add(ApplicationBookingType.MEMBER_ID);
			retList.Add(ApplicationBookingType.MEMBER_NAME);
			retList.Add(ApplicationBookingType.MEMBER_DESCRIPTION);
			retList.Add(ApplicationBookingType.MEMBER_ENUM);
            return retList;
		}
		#endregion




		#region "   Members "

		private ZalneZa.Common.ObjectId _id;

		private System.Guid m_ID;
		private string m_Description;
		private int m_Enum;
        /// <summary>
        /// Name starts as an empty string rather than null, matching Clear; Description starts as
        /// null.
        /// </summary>
        private string m_Name = "";
		#endregion












		#region "   Abstract Methods Implementation "


		/// <summary>
		/// Initialize a new instance of this object
		/// </summary>
		/// <returns>The Identification Guid of the object</returns>
		public override System.Guid Identification()
		{
			// Reading the identification does not call OnAccess, so it never triggers a load.
			return m_ID;
		}

        /// <summary>
        /// Set the Identification of this object.
        /// </summary>
        /// <param name="ID">Containing the value of the ID</param>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Get the name of the ID column into the datatable.
        /// </summary>
        /// <returns>Ths string containing the name of the ID column</returns>
        internal override string IdentificationColumn()
        {
            return (ApplicationBookingType.MEMBER_ID);
        }


        /// <summary>
        /// Allows to know if it corresponds to an object that is SSO. e.g. If they contain a TimeStamp and a SSOSecurity member.
        /// </summary>
        /// <returns>True if it is SSO</returns>
        internal override bool IsSsoMember()
        {
            return (ApplicationBookingType.OBJECTGROUP_SSO);
        }



        /// <summary>
		/// Allows know if the types of the parents of the objects in the collection can change from
		/// one object to another inside the same collection
		/// </summary>
		/// <returns>Returns false if there is only one ParentObject associated to this class</returns>
		internal override bool MultipleParentType()
		{
			return true;
        }


		/// <summary>
		/// Allows to initialize the IdentificationName field of the object with the value of a certain attribute of the object.
		/// Example of such a method:
		///		return this.FirstName + " " + this.LastName;
		/// </summary>
		/// <returns>The string containing the reference of the object ( The value of a specific member of the object )</returns>
		public override string IdentificationName()
		{
			// OnAccess runs before m_Name is read, so the name is loaded before it is returned.
			OnAccess();
			return m_Name;
        }

        /// <summary>
        /// Gets the type of the contained object
        /// </summary>
        /// <returns>Returns a string containing the type of the object inside</returns>
        public override string ObjectType()
        {
			return ApplicationBookingType.OBJECT_TYPE;
        }

        /// <summary>
        /// Get the name of the type where the object belongs.
        /// </summary>
        /// <returns>The name of the TYPE of the object.</returns>
        public static string ObjectName()
        {
            return ApplicationBookingType.OBJECT_TYPE;
        }

		/// <summary>
        /// Refresh all the collections of an object. This method is used probably to create virtual dependent collections
        /// of an object based on the one of its parents.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Allows to know if the IdentificationName has to be unique.
        /// </summary>
        /// <returns>True if the names must be unique</returns>
        protected override bool MakeNameUnique()
        {
            // False: several booking types may share the same name.
            return false;
        }

        /// <summary>
        /// Initialize this object to its default values
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            //Initialize members!
			m_Name = "";
			// Clear resets Name to "", Description to null and Enum to 0, the same defaults as a
			// new object.
			m_Description = null;
			m_Enum = 0;
        }

        /// <summary>
        /// Determinate the LazyExcludeList of this object
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // False: every member is loaded with the row, so LoadLazy and
            // FreeUnchangedLazyProperties have nothing to do.
            return false;
        }
        /// <summary>
        /// Refresh the member of this instance
        /// </summary>
        /// <param name="dr">Containing the values for the members of this object</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
			// The ID is read as text and converted with DWConvertion.ToGuid.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[ApplicationBookingType.MEMBER_ID].ToString());
			// This is a direct cast, so a DBNull in Name throws InvalidCastException; only
			// Description is allowed to be null.
			m_Name = (System.String)(dr[ApplicationBookingType.MEMBER_NAME]);
			if(!(dr[ApplicationBookingType.MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (System.String)(dr[ApplicationBookingType.MEMBER_DESCRIPTION]);
			else
				m_Description = null;
			// Convert.ToInt32 throws on DBNull, so the Enum column must always hold a value.
			m_Enum = System.Convert.ToInt32(dr[ApplicationBookingType.MEMBER_ENUM]);
        }
        /// <summary>
        /// Update a reference to a datatable with the content of this object
        /// </summary>
        /// <param name="dt">DataTable containing the structure of the underlying DB object</param>
        /// <param name="arr">Array containing the fill with the value of this object</param>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
			// IndexOf returns -1 for a missing column, so indexing the array with it would throw.
			arr[dt.Columns.IndexOf(ApplicationBookingType.MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(ApplicationBookingType.MEMBER_NAME)] = this.m_Name;
			// A null Description is stored as null in the array.
			arr[dt.Columns.IndexOf(ApplicationBookingType.MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(ApplicationBookingType.MEMBER_ENUM)] = this.m_Enum;
		}

        /// <summary>
        /// Do something after UpdateMember
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            //Nothing to do!
        }
        /// <summary>
        /// Load a Lazy Property on demand.
        /// </summary>
        /// <param name="dr">DataRow containing the data to load the Lazy Property</param>
        /// <param name="refresh">Containing what is the propertie to refresh.</param>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid){}

		}

		/// <summary>
		/// Free a group of properties that have not been modified in this instance.
		/// </summary>
		/// <param name="recursive">Containing what is the propertie to free.</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

        #endregion






		#region "   Member Updating "

		/// <summary>
		/// This method update recursively from the top to the buttom the object that has changed and are not checkouted. It also
		/// update all the collections in the objects that are chekoutedChanged and are part of this tree.
		/// This method is normally called from the DataObjectBase and the DataObjectCollectionBase.
		/// </summary>
		/// <param name="recursive">__UNUSED__True to indicate that all the childs of the objects should also be updated</param>
		/// <param name="throwException">True to throw exceptions in case of error when updating the DB objects</param>
		/// <returns>True if save was ok</returns>
		internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
		{   
			// Only a valid object that is checked out or new is saved; every other object reports
			// success without writing.
			if(IsValid && (IsCheckedout || IsNew))
			{   
				if(!Update(throwException))
				{   
					return false;
				}
			}

			return true;
		}
		#endregion
    #region  "   Shortcut methods "

        /// <summary>
		/// This method allows to get the unique Oid of this object.
		/// </summary>
		/// <returns>The Oid of this instance.</returns>
		public ZalneZa.Common.ObjectId Oid
		{
			get
			{
                // The ObjectId is built lazily and cached; it is not rebuilt if m_ID changes
                // later.
                if (this._id == null) 
              		this._id = new ZalneZa.Common.ObjectId(this.m_ID);
              	return this._id;
			}
		}

        #endregion

		#region    "  Member Properties (Accessors)     "



		/// <summary>
		/// Read-Only Property ID
		/// </summary>
		public System.Guid ID
		{
			get
            {   
  				return this.m_ID;
			}
		}


		/// <summary>
		/// Property Name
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
                // The setter loads the object first only when the root allows it; otherwise it may
                // write over members that were never loaded.
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				
				// CanChange decides whether the write goes ahead; when it refuses, the value is
				// dropped without an error.
				if(CanChange(true))
				{
					m_Name = value;
					// SetChanged runs only after a successful write, so the object is marked for
					// saving only when a value really changed.
					SetChanged();
				}   
			}
		}

		/// <summary>
		/// Property Description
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
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}   
			}
		}

		/// <summary>
		/// Property Enum
		/// </summary>
		public int Enum
		{
			get
			{   
				OnAccess();
				return m_Enum;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				
				if(CanChange(true))
				{
					m_Enum = value;
					SetChanged();
				}   
			}
		}

		#endregion







        #region "   Member Enumerations "
        /// <summary>
        /// Get the value corresponding to the Enumeration
        /// </summary>
        /// <param name="enumKey">Enumeration value.</param>
        /// <returns>The ID value for the enumeration.</returns>
        public static System.Guid GetEnumID(EApplicationBookingType enumKey)
        {
            // Guid.Empty is returned when the enum value has no field or no
            // EnumMetaIdentificationAttribute.
            System.Guid aID = System.Guid.Empty;
            System.Type t = enumKey.GetType();
            System.Reflection.FieldInfo fi = t.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            if (fi != null)
            {
                object[] attrs = fi.GetCustomAttributes(false);
                for (int i = 0; i < attrs.Length; i++)
                {
                    // The type is compared exactly, so an attribute that derives from
                    // EnumMetaIdentificationAttribute is not matched.
                    if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        // The attribute's ID must be a string that Guid can parse, or this line
                        // throws.
                        aID = new System.Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
                        break;
                    }
                }
            }

            return aID;
        }
        #endregion
	}
}
