using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Reflection;
using System.Reflection.Emit;

using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace  AlnoLix.Tree
{
	/// <summary>
	/// The class representing a single object of type 'ProjectDimensionAttribute'.
	/// </summary>
	public partial class ProjectDimensionAttribute : DataObjectBase
	{
		#region Member Variables

		internal new const string CLASSNAME = "ProjectDimensionAttribute";
		internal new const string OBJECT_TYPE = "ProjectDimensionAttribute";
		internal new const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";
        internal const string MEMBER_IDDIMENSION = "IDDimension";
        internal const string MEMBER_CUBENAME = "CubeName";
        internal const string MEMBER_DIMENSIONNAME = "DimensionName";
        internal const string MEMBER_LASTACCESS = "LastAccess";
        internal const string MEMBER_DISPLAYLEVEL = "DisplayLevel";
        internal const string MEMBER_ISATTRIBUTECACHE = "IsAttributeCache";
        internal const string MEMBER_PRIMARYATTRIBUTECUBENAME = "PrimaryAttributeCubeName";
        internal const string MEMBER_PRIMARYATTRIBUTEFIELDNAME = "PrimaryAttributeFieldName";
        internal const string MEMBER_SECONDARYATTRIBUTECUBENAME = "SecondaryAttributeCubeName";
        internal const string MEMBER_SECONDARYATTRIBUTEFIELDNAME = "SecondaryAttributeFieldName";
        internal const string MEMBER_IDPROJECTCACHETYPE = "IDProjectCacheType";
        internal const string MEMBER_REFRESHDEFINITION = "RefreshDefinition";

        private ZalneZa.Common.ObjectId _id = null;
		private System.Guid m_ID;
		private System.Guid m_IDProjectAlias;
		private System.Guid m_IDDimension;
		private string m_CubeName;
		private string m_DimensionName;
		/// <summary>
		/// New objects start with the local time of construction until a database row overwrites it
		/// in RefreshMember.
		/// </summary>
		private System.DateTime m_LastAccess = System.DateTime.Now;
		private int m_DisplayLevel;
		private bool m_IsAttributeCache;
		private string m_PrimaryAttributeCubeName;
		private string m_PrimaryAttributeFieldName;
		private string m_SecondaryAttributeCubeName;
		private string m_SecondaryAttributeFieldName;
		private System.Guid m_IDProjectCacheType;
		/// <summary>
		/// Starts as an empty string rather than null, and Clear resets it the same way, because
		/// RefreshMember casts the column straight to String with no DBNull check.
		/// </summary>
		private string m_RefreshDefinition = "";

        /// <summary>
        /// The name of the database attribute that represents the ID ('ID') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }

        /// <summary>
        /// The name of the database attribute that represents the ProjectAlias ('ProjectAlias') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_IDProjectAlias { get { return MEMBER_IDPROJECTALIAS; } }

        /// <summary>
        /// The name of the database attribute that represents the Dimension ('Dimension') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_IDDimension { get { return MEMBER_IDDIMENSION; } }

        /// <summary>
        /// The name of the database attribute that represents the CubeName ('CubeName') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_CubeName { get { return MEMBER_CUBENAME; } }

        /// <summary>
        /// The name of the database attribute that represents the DimensionName ('DimensionName') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_DimensionName { get { return MEMBER_DIMENSIONNAME; } }

        /// <summary>
        /// The name of the database attribute that represents the LastAccess ('LastAccess') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_LastAccess { get { return MEMBER_LASTACCESS; } }

        /// <summary>
        /// The name of the database attribute that represents the DisplayLevel ('DisplayLevel') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_DisplayLevel { get { return MEMBER_DISPLAYLEVEL; } }

        /// <summary>
        /// The name of the database attribute that represents the IsAttributeCache ('IsAttributeCache') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_IsAttributeCache { get { return MEMBER_ISATTRIBUTECACHE; } }

        /// <summary>
        /// The name of the database attribute that represents the PrimaryAttributeCubeName ('PrimaryAttributeCubeName') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_PrimaryAttributeCubeName { get { return MEMBER_PRIMARYATTRIBUTECUBENAME; } }

        /// <summary>
        /// The name of the database attribute that represents the PrimaryAttributeFieldName ('PrimaryAttributeFieldName') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_PrimaryAttributeFieldName { get { return MEMBER_PRIMARYATTRIBUTEFIELDNAME; } }

        /// <summary>
        /// The name of the database attribute that represents the SecondaryAttributeCubeName ('SecondaryAttributeCubeName') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_SecondaryAttributeCubeName { get { return MEMBER_SECONDARYATTRIBUTECUBENAME; } }

        /// <summary>
        /// The name of the database attribute that represents the SecondaryAttributeFieldName ('SecondaryAttributeFieldName') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_SecondaryAttributeFieldName { get { return MEMBER_SECONDARYATTRIBUTEFIELDNAME; } }

        /// <summary>
        /// The name of the database attribute that represents the ProjectCacheType ('ProjectCacheType') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_IDProjectCacheType { get { return MEMBER_IDPROJECTCACHETYPE; } }

        /// <summary>
        /// The name of the database attribute that represents the RefreshDefinition ('RefreshDefinition') property in the database.
        /// It can be used to get used database column directly from a <c>DataTable</c>.
        /// </summary>
        public static string Property_RefreshDefinition { get { return MEMBER_REFRESHDEFINITION; } }

        /// <summary>
        /// Must list the same columns that UpdateMember writes and RefreshMember reads; a member
        /// missing here is not part of the data set.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection
            {
                MEMBER_ID,
                MEMBER_IDPROJECTALIAS,
                MEMBER_IDDIMENSION,
                MEMBER_CUBENAME,
                MEMBER_DIMENSIONNAME,
                MEMBER_LASTACCESS,
                MEMBER_DISPLAYLEVEL,
                MEMBER_ISATTRIBUTECACHE,
                MEMBER_PRIMARYATTRIBUTECUBENAME,
                MEMBER_PRIMARYATTRIBUTEFIELDNAME,
                MEMBER_SECONDARYATTRIBUTECUBENAME,
                MEMBER_SECONDARYATTRIBUTEFIELDNAME,
                MEMBER_IDPROJECTCACHETYPE,
                MEMBER_REFRESHDEFINITION
            };
        }

		#endregion
		#region Constructors
		
		/// <summary>
		/// Sets up a new instance of the  <c>ProjectDimensionAttribute</c> class.
		/// </summary>
		/// <param name="Parent">The parent collection object (a <c>ProjectDimensionAttributes</c> collection).</param>
		/// <param name="ReadOnly">A bool value indicating whether the object is in read only mode or not.</param>
        [System.Diagnostics.DebuggerStepThrough]
		protected internal ProjectDimensionAttribute(DataCollectionBase<ProjectDimensionAttribute> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }


		#endregion
	
		#region Properties

        /// <summary>
        /// Gets the ID ('ID') property 
        /// <para>This is the encapsulated unique identification of object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class
        /// instance</exception>
        public Guid ID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_ID; }
        }

        /// <summary>
        /// Gets the ID of the object as an <c>ZalneZa.Common.ObjectId</c> instance.<br />
        /// This property provides an alternative to the property <see cref="ID"/>. The purpose of this property is to
        /// used for any future replacement of object identification.
        /// </summary>
        /// <value><c>ZalneZa.Common.ObjectId</c> instance value</value>
        /// <exception cref="ValueNotInitializedException">if Property has not been initialized in this class instance</exception>
        public ZalneZa.Common.ObjectId Oid
        {
            // The ObjectId is built once and kept; it is not rebuilt if Identification(Guid) later
            // changes m_ID.
            [System.Diagnostics.DebuggerStepThrough]
            get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
        }
        /// <summary>
        /// A new history collection is created by the factory on every read, so callers that need
        /// it repeatedly should keep the returned instance.
        /// </summary>
        public ProjectDimensionAttributeHistories History
        {
            get
            {
                ProjectDimensionAttributeHistories child = Root().Factory.CreateProjectDimensionAttributeHistories(Root(), this);
                return child;
            }
        }

        /// <summary>
        /// Get or sets the IDProjectAlias ('IDProjectAlias') property 
        /// <para>This property refers to a unique identification of the related <c>ProjectAlias</c> object.
        /// Please observe that this only acts as a 'reference' to the unique identification - no constraint related
        /// to this concept is used in the database.
        /// Please observe that related objects are returned from a separate <c>Cache</c> in a 'Root' object, meaning
        /// that the related <c>ProjectAlias</c> object might be <c>null</c>.</para>
        /// 
        /// <para>This property creates a relation with the objects returned by the property <see cref="ProjectAlias"/></para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class
        /// instance</exception>
        public Guid IDProjectAlias
        {
            get
            {
                OnAccess();
                return m_IDProjectAlias;
            }
            set
            {
                if(Root().AllowSetterToRefreshMember) OnAccess();
                if(CanChange())
                {
                    m_IDProjectAlias = value;

                    // ProjectAlias is read after the new ID is stored, so the lookup resolves the
                    // new alias; moving the assignment below this check would re-parent against
                    // the old alias.
                    if (ProjectAlias != null && !Parent.Equals(ProjectAlias.ProjectDimensionAttributes))
                    {
                        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ProjectDimensionAttribute {0} is changing Parent to {1}", Identification(), ProjectAlias.Identification());
                        // Re-parenting moves this object into the new alias's
                        // ProjectDimensionAttributes collection, so later collection-level updates
                        // see it under that alias.
                        Parent = ProjectAlias.ProjectDimensionAttributes;
                    }
                    SetChanged();
                }
             }
         }


        /// <summary>
        /// Gets the ProjectAlias ('ProjectAlias') property 
        /// <para>This property returns a <c>ProjectAlias</c> property by using the property <see cref="IDProjectAlias"/>
        /// as a unique identification.
        /// Please observe that not always a <c>ProjectAlias</c> instance will be returned, as the unique 
        /// identification might be <c>System.Guid.Empty</c> or reffering to a nonexisting <c>ProjectAlias</c> instance.</para>
        /// </summary>
        public ProjectAlias ProjectAlias
        {
            get
            {
                // An empty ID means no alias is set, and null is returned without touching the
                // cache or the database.
                if (m_IDProjectAlias != System.Guid.Empty)
                {
                    // The root cache is tried first; on a miss, a one-row collection is loaded by
                    // ID, and indexing it with an ID that is not in the database may return null.
                    ITreeBase temp = Root().Cache.GetObject(m_IDProjectAlias);

                    if (temp is ProjectAlias) return (ProjectAlias)temp;
                    else
                    {
                        ProjectAliass tempCol = Root().Factory.CreateProjectAliass(null, IsReadOnly);
                        // The Guid is upper-cased before it goes into the filter text, so the
                        // stored ID column is expected to hold upper-case Guid strings.
                        tempCol.Init(WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper() + "'");
                        return tempCol[m_IDProjectAlias];
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the unique identification of the related <c>ModelDimension</c> object.
        /// Absence of related object is indicated by an <c>System.Guid.Empty</c> value.
        /// </summary>
        /// <value><c>Guid</c> value</value>
        public Guid DimensionID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_IDDimension; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { m_IDDimension = value; }
        }


        /// <summary>
        /// Gets or sets the Dimension ('Dimension') property 
        /// <para>This is the encapsulated related <c>ModelDimension</c> object.</para>
        /// <para>The related objects unique identification is available through the property <see cref="DimensionID"/>.
        /// Absence of related object is indicated by an <c>System.Guid.Empty</c> value 
        /// in the unique identification.</para>
        /// </summary>
        /// <value><c>ModelDimension</c> instance value, could be null</value>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public ModelDimension Dimension
        {
            get
            {
                OnAccess();
                // An empty Guid is the marker for no related dimension; the getter returns null
                // instead of throwing.
                if (m_IDDimension != System.Guid.Empty)
                {
                    ITreeBase temp = Root().Cache.GetObject(m_IDDimension);
                    if (temp is ModelDimension)
                    {
                        return (ModelDimension)temp;
                    }
                    else
                    {
                        ModelDimensions tempCol = Root().Factory.CreateModelDimensions(null, IsReadOnly);
                        tempCol.Init(WC_PREFIX + "ID='" + m_IDDimension.ToString().ToUpper() + "'");

                        return tempCol[m_IDDimension];
                    }
                }
                return null;

            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    if (value != null)
                    {
                        // A dimension from another root is not stored; the link is silently
                        // cleared to Guid.Empty instead of raising an error.
                        if (Root() == (value).Root())
                        {
                            m_IDDimension = (value).Identification();
                        }
                        else
                        {
                            m_IDDimension = System.Guid.Empty;
                        }
                    }
                    else m_IDDimension = System.Guid.Empty;

                    SetChanged();
                }

            }
        }
        /// <summary>
        /// Gets the CubeName ('CubeName') property 
        /// <para>This is the encapsulated <c>String</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public string CubeName
        {
            get
            {
                OnAccess();
                return m_CubeName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_CubeName = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets the DimensionName ('DimensionName') property 
        /// <para>This is the encapsulated <c>String</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public string DimensionName
        {
            get
            {
                OnAccess();
                return m_DimensionName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_DimensionName = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the LastAccess ('LastAccess') property. 
        /// <para>This is the encapsulated <c>DateTime</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public System.DateTime LastAccess
        {
            get
            {
                OnAccess();
                return m_LastAccess;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_LastAccess = value;
                    SetChanged();
                }

            }
        }
        /// <summary>
        /// Gets or sets the DisplayLevel ('DisplayLevel') property. 
        /// <para>This is the encapsulated <c>int</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public int DisplayLevel
        {
            get
            {
                OnAccess();
                return m_DisplayLevel;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_DisplayLevel = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the IsAttributeCache ('IsAttributeCache') property. 
        /// <para>This is the encapsulated <c>bool</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public bool IsAttributeCache
        {
            get
            {
                OnAccess();
                return m_IsAttributeCache;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_IsAttributeCache = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the PrimaryAttributeCubeName ('PrimaryAttributeCubeName') property. 
        /// <para>This is the encapsulated <c>String</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public string PrimaryAttributeCubeName
        {
            get
            {
                OnAccess();
                return m_PrimaryAttributeCubeName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_PrimaryAttributeCubeName = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the PrimaryAttributeFieldName ('PrimaryAttributeFieldName') property. 
        /// <para>This is the encapsulated <c>String</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public string PrimaryAttributeFieldName
        {
            get
            {
                OnAccess();
                return m_PrimaryAttributeFieldName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_PrimaryAttributeFieldName = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the SecondaryAttributeCubeName ('SecondaryAttributeCubeName') property. 
        /// <para>This is the encapsulated <c>String</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public string SecondaryAttributeCubeName
        {
            get
            {
                OnAccess();
                return m_SecondaryAttributeCubeName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_SecondaryAttributeCubeName = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the SecondaryAttributeFieldName ('SecondaryAttributeFieldName') property. 
        /// <para>This is the encapsulated <c>String</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public string SecondaryAttributeFieldName
        {
            get
            {
                OnAccess();
                return m_SecondaryAttributeFieldName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_SecondaryAttributeFieldName = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
         /// Gets or sets the ProjectCacheType ('ProjectCacheType') property 
         /// <para>This is the encapsulated value of member property <see cref="EProjectCacheType"/> enumeration.</para>
         /// <para>The related objects unique identification is available through the property <see cref="ProjectCacheTypeID"/>.</para>
         /// </summary>
         /// <value><c>EProjectCacheType</c> enumeration value</value>
         /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
         public EProjectCacheType ProjectCacheTypeEnum
         {
             get
             {
                 OnAccess();
                 Type T = typeof(EProjectCacheType);
                 foreach(FieldInfo f in T.GetFields(BindingFlags.Public | BindingFlags.Static))
                 {
                     object[] attributes = f.GetCustomAttributes(false);
                     for(int i = 0; i < attributes.Length; i++)
                     {
                         if(attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                         {
                             // The stored Guid is compared in upper-case text form, so the enum
                             // attribute IDs must be written in upper case; any other casing never
                             // matches and the getter falls through to Unknown.
                             if(m_IDProjectCacheType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
                             {
                                 return (EProjectCacheType)f.GetValue(f);
                             }
                         }
                     }
                 }
                 // An empty Guid, or one that no EProjectCacheType field is tagged with, yields
                 // Unknown rather than an exception.
                 return EProjectCacheType.Unknown;
             }
             set
             {
                 // Like the other setters this one calls CanChange(), so the cache type is not
                 // written when the object refuses changes.
                 if (Root().AllowSetterToRefreshMember) OnAccess();
                 if (!CanChange()) return;

                 Type T = value.GetType();
                 FieldInfo fI = T.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
                 // A value with no named field, such as a cast integer or a combination of flags,
                 // finds no field here and leaves the stored Guid unchanged without marking the
                 // object changed.
                 if (fI != null)
                 {
                     object[] attributes = fI.GetCustomAttributes(false);
                     for (int i = 0; i < attributes.Length; i++)
                     {
                         if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                         {
                             // The Guid constructor throws FormatException if the attribute ID is
                             // not a valid Guid string.
                             m_IDProjectCacheType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                             SetChanged();
                         }
                     }
                 }
             }
         }

        /// <summary>
         /// Gets the unique identification of the related <c>ProjectCacheType</c> object.
         /// <para>Please observe that related objects are returned from a separate <c>Cache</c> in a 'Root' object.</para>
         /// 
         /// <para>This property creates a relation with the objects returned by the property <see cref="ProjectCacheType"/></para>
         /// </summary>
         public Guid ProjectCacheTypeID
         {
             [System.Diagnostics.DebuggerStepThrough]
             get { return m_IDProjectCacheType; }
             [System.Diagnostics.DebuggerStepThrough]
             internal set { m_IDProjectCacheType = value; }
         }


        /// <summary>
        /// Gets or sets the ProjectCacheType ('ProjectCacheType') property 
        /// <para>This property returns a <c>ProjectCacheType</c> property by using the property <see cref="ProjectCacheTypeID"/>
        /// as a unique identification.
        /// An exception is thrown if the unique identification is <c>System.Guid.Empty</c>.</para>
        /// </summary>
        /// <exception cref="EmptyMemberPropertyException">if no related <c>ProjectCacheType</c> is set</exception>
        public ProjectCacheType ProjectCacheType
        {
            get
            {
                OnAccess();
                // The cache type is mandatory: unlike Dimension and ProjectAlias, an empty ID
                // throws instead of returning null.
                if (m_IDProjectCacheType != System.Guid.Empty)
                {
                    ITreeBase temp = Root().Cache.GetObject(m_IDProjectCacheType);

                    if (temp is ProjectCacheType) return (ProjectCacheType)temp;
                    else
                    {
                        ProjectCacheTypes tempCol = Root().Factory.CreateProjectCacheTypes(null, IsReadOnly);
                        tempCol.Init(WC_PREFIX + "ID='" + m_IDProjectCacheType.ToString().ToUpper() + "'");
                        return tempCol[m_IDProjectCacheType];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectCacheType");

            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    if (value != null)
                    {
                        if (Root() == (value).Root())
                        {
                            m_IDProjectCacheType = (value).Identification();
                        }
                        else
                        {
                            // A cache type from another root is rejected with an exception, unlike
                            // Dimension, which quietly clears the link.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectCacheType");

                    SetChanged();
                }

            }
        }
        /// <summary>
        /// Gets or sets the RefreshDefinition ('RefreshDefinition') property. 
        /// <para>This is the encapsulated <c>String</c> object.</para>
        /// </summary>
        /// <exception cref="ValueNotInitializedException">if property has not been initialized in this class instance</exception>
        public string RefreshDefinition
        {
            get
            {
                OnAccess();
                return m_RefreshDefinition;
             }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange())
                {
                    m_RefreshDefinition = value;
                    SetChanged();
                }
            }
        }
 
		#endregion

        #region Object overrides
 
		/// <summary>
		/// Returns an unique object identification that identifies the object in a collection.
        /// This identification will be used as key, when indexing i collection.
		/// </summary>
		/// <returns>unique Guid instance</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return false; }
        /// <summary>
        /// True because this object can be moved between parent collections, as the IDProjectAlias
        /// setter does.
        /// </summary>
        internal override bool MultipleParentType() { return true; }

        /// <summary>
        /// Method is used instead of ToString().<br />
        /// Returns the name part of the object
        /// </summary>
        /// <returns>string</returns>
		public override string IdentificationName()
		{
			// This object has no name part, so an empty string is returned as its display name.
			return "";
		}
        
        /// <summary>
        /// Method is used instead of GetType().Name.<br />
        /// Returns the name of the object type
        /// </summary>
        /// <returns>string</returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Returns the name of the object type
        /// </summary>
        /// <returns>string</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }


		#endregion

		#region DataObjectBase overrides

        protected override void RefreshCollections()
        {
        }
        protected override bool MakeNameUnique() { return false; }
        /// <summary>
        /// Resets every member except m_ID and m_LastAccess, so the object keeps its identity and
        /// access time after clearing.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

			m_IDProjectAlias = System.Guid.Empty;
			m_IDDimension = System.Guid.Empty;
			m_CubeName = null;
			m_DimensionName = null;
			m_DisplayLevel = 0;
			m_IsAttributeCache = default(bool);
			m_PrimaryAttributeCubeName = null;
			m_PrimaryAttributeFieldName = null;
			m_SecondaryAttributeCubeName = null;
			m_SecondaryAttributeFieldName = null;
			m_IDProjectCacheType = System.Guid.Empty;
			m_RefreshDefinition = "";
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value is placed by column name, so the order of the row array does not depend
            // on the order of these assignments.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
            // An empty dimension Guid is written as DBNull, matching RefreshMember, which reads
            // DBNull back as Guid.Empty; the alias and cache type IDs are written as they are.
            if (m_IDDimension == Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDDIMENSION)] = DBNull.Value; else arr[dt.Columns.IndexOf(MEMBER_IDDIMENSION)] = m_IDDimension;
            arr[dt.Columns.IndexOf(MEMBER_CUBENAME)] = m_CubeName;
            arr[dt.Columns.IndexOf(MEMBER_DIMENSIONNAME)] = m_DimensionName;
            arr[dt.Columns.IndexOf(MEMBER_LASTACCESS)] = m_LastAccess;
            arr[dt.Columns.IndexOf(MEMBER_DISPLAYLEVEL)] = m_DisplayLevel;
            arr[dt.Columns.IndexOf(MEMBER_ISATTRIBUTECACHE)] = m_IsAttributeCache;
            arr[dt.Columns.IndexOf(MEMBER_PRIMARYATTRIBUTECUBENAME)] = m_PrimaryAttributeCubeName;
            arr[dt.Columns.IndexOf(MEMBER_PRIMARYATTRIBUTEFIELDNAME)] = m_PrimaryAttributeFieldName;
            arr[dt.Columns.IndexOf(MEMBER_SECONDARYATTRIBUTECUBENAME)] = m_SecondaryAttributeCubeName;
            arr[dt.Columns.IndexOf(MEMBER_SECONDARYATTRIBUTEFIELDNAME)] = m_SecondaryAttributeFieldName;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCACHETYPE)] = m_IDProjectCacheType;
            arr[dt.Columns.IndexOf(MEMBER_REFRESHDEFINITION)] = m_RefreshDefinition;
        }

        protected override void UpdateMemberFinished()
        {
        }

        internal override bool SupportLazyLoading() { return false; }
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
			m_ID  =  DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectAlias  =  DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
			// Only the nullable columns are checked for DBNull; LastAccess, DisplayLevel, the ID
			// columns and RefreshDefinition are read directly, so a null in those columns fails
			// the load.
			if (!(dr[MEMBER_IDDIMENSION] is DBNull))
			m_IDDimension  =  DWConvertion.ToGuid(dr[MEMBER_IDDIMENSION].ToString());
			else m_IDDimension = Guid.Empty;
			if (!(dr[MEMBER_CUBENAME] is DBNull))
			m_CubeName = (String)dr[MEMBER_CUBENAME];
			else m_CubeName = null;
			if (!(dr[MEMBER_DIMENSIONNAME] is DBNull))
			m_DimensionName = (String)dr[MEMBER_DIMENSIONNAME];
			else m_DimensionName = null;
			// A direct cast requires the provider to return a DateTime; a DBNull here throws
			// InvalidCastException.
			m_LastAccess = (System.DateTime)dr[MEMBER_LASTACCESS];
			m_DisplayLevel = Convert.ToInt32(dr[MEMBER_DISPLAYLEVEL]);
			m_IsAttributeCache  =  DWConvertion.ToBoolean(dr[MEMBER_ISATTRIBUTECACHE]);
			if (!(dr[MEMBER_PRIMARYATTRIBUTECUBENAME] is DBNull))
			m_PrimaryAttributeCubeName = (String)dr[MEMBER_PRIMARYATTRIBUTECUBENAME];
			else m_PrimaryAttributeCubeName = null;
			if (!(dr[MEMBER_PRIMARYATTRIBUTEFIELDNAME] is DBNull))
			m_PrimaryAttributeFieldName = (String)dr[MEMBER_PRIMARYATTRIBUTEFIELDNAME];
			else m_PrimaryAttributeFieldName = null;
			if (!(dr[MEMBER_SECONDARYATTRIBUTECUBENAME] is DBNull))
			m_SecondaryAttributeCubeName = (String)dr[MEMBER_SECONDARYATTRIBUTECUBENAME];
			else m_SecondaryAttributeCubeName = null;
			if (!(dr[MEMBER_SECONDARYATTRIBUTEFIELDNAME] is DBNull))
			m_SecondaryAttributeFieldName = (String)dr[MEMBER_SECONDARYATTRIBUTEFIELDNAME];
			else m_SecondaryAttributeFieldName = null;
			m_IDProjectCacheType  =  DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCACHETYPE].ToString());
			// A DBNull in this column throws InvalidCastException, since the column is expected
			// never to be null.
			m_RefreshDefinition = (String)dr[MEMBER_REFRESHDEFINITION];
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        /// <summary>
        /// This type has no child collections, so only the object itself is saved, and only when it
        /// is valid and either checked out or new.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid && (IsCheckedout || IsNew))
            {
                // A failed update returns false immediately; when throwException is true the
                // failure is raised by Update itself.
                if (!Update(throwException)) return false;
            }

            return true;
        }
		#endregion
	}
}
