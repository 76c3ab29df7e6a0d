/*
 * Represents one authentication-type row with a Guid ID, a Name, an optional Description and an
 * integer Enum. RefreshMember copies a DataRow into the fields, and UpdateMember writes them back
 * into an object array by column index. Getters call OnAccess before returning a field, and
 * setters assign only when CanChange(true) allows it, then call SetChanged. The type reports no
 * lazy loading, no child collections and no need for unique names. GetEnumID uses reflection to
 * get the Guid stored in an EnumMetaIdentificationAttribute on an EDatabaseAuthenticationType
 * member.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Resource;
using AlnoLix.Tools;
using System.Reflection;


namespace AlnoLix.Tree
{
    /// <summary>
    /// This object represents the DatabaseAuthenticationType object.
    /// </summary>
    public class DatabaseAuthenticationType : DataObjectBase  	
    {
	
		#region Constants
		
		   internal const string CLASSNAME = "DatabaseAuthenticationType";
		   internal const string OBJECT_TYPE = "DatabaseAuthenticationType";
		   /// <summary>
		   /// IsSsoMember returns this value, so the type reports that it is not an SSO member.
		   /// </summary>
		   internal const bool OBJECTGROUP_SSO = false;
		   
		   
		   #region Columns Names
           /// <summary>
           /// DataMembers, RefreshMember, UpdateMember and the Property_ strings all use these
           /// column names, so renaming one changes every lookup at once.
           /// </summary>
           internal const string MEMBER_ID = "ID";
           internal const string MEMBER_NAME = "Name";
           internal const string MEMBER_DESCRIPTION = "Description";
           internal const string MEMBER_ENUM = "Enum";


		   #endregion

        

        #endregion
		
		#region Data Members
		
			 
		   private System.Guid m_ID ;
		 
		   /// <summary>
		   /// Name starts as an empty string and Clear resets it to empty, while Description starts
		   /// as null and Clear resets it to null.
		   /// </summary>
		   private string m_Name = string.Empty;
		 
		   private string m_Description ;
		 
		   private int m_Enum ;



				
		
		#endregion

        #region Properties
			#region Property Strings
                    /// <summary>
                    /// These static properties expose the column names, so callers can refer to a
                    /// member without hard-coding the text.
                    /// </summary>
                    public static string Property_ID
                    {
                        get { return DatabaseAuthenticationType.MEMBER_ID; }
                    }

                    public static string Property_Name
                    {
                        get { return DatabaseAuthenticationType.MEMBER_NAME; }
                    }

                    public static string Property_Description
                    {
                        get { return DatabaseAuthenticationType.MEMBER_DESCRIPTION; }
                    }

                    public static string Property_Enum
                    {
                        get { return DatabaseAuthenticationType.MEMBER_ENUM; }
                    }

                    #endregion
        #endregion

        #region Constructors

        internal override StringCollection DataMembers()
        {
            // Lists the four columns in the order ID, Name, Description, Enum.
            return new StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM }; ;
        }
        
        protected internal DatabaseAuthenticationType(DataCollectionBase Parent,  bool ReadOnly):base(Parent, ReadOnly)
        {
	    }

		#endregion
		
        #region Base Class Abstract Overides

        /// <summary>
        /// Returns m_ID without calling OnAccess, unlike IdentificationName, which calls OnAccess
        /// first.
        /// </summary>
        public  override System.Guid Identification()
        {
 	         return m_ID;
        }
        

        internal  override void Identification(System.Guid ID)
        {
	         m_ID= ID;
        }
        
        internal  override string IdentificationColumn()
        {
            return MEMBER_ID;
        }


        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        

        /// <summary>
        /// Reports true, which marks this type as one that can have more than one parent type.
        /// </summary>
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

        /// <summary>
        /// Static counterpart to ObjectType, returning the same text as OBJECT_TYPE without needing
        /// an instance.
        /// </summary>
        public static string ObjectName()
        {
            return "DatabaseAuthenticationType";
        }


        /// <summary>
        /// Left empty because the type has no child collections to refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
        }
       #endregion
		#region New Functionality

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Runs base.Clear first, then resets the three value fields; m_ID is not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_Name = string.Empty;
            
             
             this.m_Description = null;
             
             this.m_Enum = default(int);
            
        }


        #endregion

        #region Lazy Loading
        /// <summary>
        /// Reports that lazy loading is not supported, so RefreshMember reads all four columns from
        /// the row at once.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        #endregion

        #region Refresh Members
        


        internal override void RefreshMember(DataRow dr)
        {
            // The ID cell is turned into text before DWConvertion.ToGuid parses it.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            
            // Name is cast straight to string with no DBNull check, so a DBNull in this column
            // throws an InvalidCastException.
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
             else
                m_Description = null; 
            // Convert.ToInt32 accepts any numeric column type; for example, a long 3 in the row
            // becomes the int 3.
            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);

            
        }

		#endregion
		#region Update Members

              
              protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
              {
                  // Each value goes to the index that dt.Columns.IndexOf returns for its column
                  // name; a missing column gives -1, and writing arr[-1] throws an
                  // IndexOutOfRangeException.
                  arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;                  arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;                            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;                            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;

                  
              }
		#endregion
        #region Update Finished
        // Called when the member data of this object has been updated.
        protected override void UpdateMemberFinished()
        {
            
        }
        #endregion
		#region Load Complete
		
        #region LazyLoading
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
            }

        }
        #endregion

		#endregion
		#region Free Members
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
		
		#endregion
		#region Update


        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Calls Update only when the object is valid and either checked out or new. It returns
            // false only when that Update fails; in every other case, including when nothing
            // needed saving, it returns true.
            if (IsValid && (IsCheckedout || IsNew) && (!Update(throwException)))
                return false;

            
            return true;
        }
        #endregion


		#region Properties
		
	
		     /// <summary>
		     /// Returns m_ID directly, without calling OnAccess.
		     /// </summary>
		     public  System.Guid ID
            { 
                get 
                {
                    return m_ID; 
                } 
                
            }
                                        /// <summary>
                                        /// Casts m_Parent through object, so a parent of any type
                                        /// other than DatabaseAuthenticationTypes throws an
                                        /// InvalidCastException here.
                                        /// </summary>
                                        public   DatabaseAuthenticationTypes   Parent                
         {
                get
                {
                    OnAccess();
                    return (DatabaseAuthenticationTypes)(object)m_Parent;
                }
            }
	
		     public  string  Name
            {
                get
                {
                    OnAccess();
                    return m_Name;
                }
                set
                {
                    
                    // When the root allows it, OnAccess runs before the change is checked. If
                    // CanChange(true) returns false, the new value is dropped and SetChanged is
                    // not called.
                    if (this.Root().AllowSetterToRefreshMember)
                        OnAccess();
                
                    if (CanChange(true)) 
                    {
               			m_Name = value;
               			SetChanged();
                    }
                }
            }
	
            
		     public  string  Description		                                                                     
            {
                get
                {
                    OnAccess();
                    return m_Description; 
                }
                set
                {
                    // Uses the same guard as Name: an optional OnAccess, then an assignment only
                    // when CanChange(true) allows it.
                    if (this.Root().AllowSetterToRefreshMember)
                        OnAccess();
                
                    if (CanChange(true)) 
                    {
                        m_Description = value;
               			SetChanged();
                    }
                }
            }
	
            
		     public  int  Enum		                                                                 
            {
                get
                {
                    OnAccess();
                    return m_Enum; 
                }
                set
                {
                    // Uses the same guard as Name and Description; the integer is stored as given,
                    // with no range check.
                    if (this.Root().AllowSetterToRefreshMember)
                        OnAccess();
                
                    if (CanChange(true)) 
                    {
                        m_Enum = value;
               			SetChanged();
                    }
                }
            }
	
            
		#endregion
        #region Public Static

        /// <summary>
        /// Returns the ID that is assigned to the enumerator key in the database.
        /// </summary>
        /// <param name="enumKey">The enumerator key.</param>
        /// <returns>The ID from the key's identification attribute, or an empty Guid.</returns>

        public static System.Guid GetEnumID(EDatabaseAuthenticationType  enumKey)
        {
            // Stays Guid.Empty when the enum member has no field or no matching attribute.
            Guid guidValue = Guid.Empty;

            // Look up the field of the enum member to read its attributes
            Type typ = enumKey.GetType();


            // The field is looked up by enumKey.ToString(). A value that matches no member, such
            // as a cast 99, prints as "99", so no field is found and Guid.Empty is returned.
            FieldInfo field = typ.GetField(enumKey.ToString(), BindingFlags.Static | BindingFlags.Public);

            if (field != null)
            {


                Object[] attributes = field.GetCustomAttributes(false);

                
                // We are going to find the attribute that is of type EnumMetaIdentificationAttribute
                for(int i =0; i < attributes.Length; i++)
                {
                    // The attribute type must match exactly, so a subclass of
                    // EnumMetaIdentificationAttribute is skipped. The first exact match ends the
                    // loop.
                    if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        // Builds the Guid from the attribute's ID.
                        guidValue = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                        break;
                    }
                }
            }
          


            return guidValue;
        }
        #endregion

    }
}
