using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;

using ZalneZa.Common.Application;
using ZalneZa.Common;

using AlnoLix;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Data object for one row of the list type table. It has no sub collections and no lazy
	/// properties, so every column is read in a single RefreshMember call.
	/// </summary>
	public class ProjectListType: DataObjectBase
	{





		#region Token ProjectListTypeAttributeDefinition


		private ObjectId _id;
		internal const string CLASSNAME = "ProjectListType"; 
		internal const string OBJECT_TYPE = "ProjectListType";
		internal const bool OBJECTGROUP_SSO = false;

		#endregion




		#region Token ProjectListTypeMemberVariable


		private System.Guid m_ID;

		private string m_Name = "";

		private string m_Description;

		private int m_Enum;

		#endregion


		#region Token Member ProjectListTypeAttributeDefinition

		/// <summary>
		///Property according to Database.
		/// </summary>
		internal const string MEMBER_ID = "ID";		
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		/// <summary>
		///Property according to Database.
		/// </summary>
		internal const string MEMBER_NAME = "Name";		
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		/// <summary>
		///Property according to Database.
		/// </summary>
		internal const string MEMBER_DESCRIPTION = "Description";		
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		/// <summary>
		///Property according to Database.
		/// </summary>
		internal const string MEMBER_ENUM = "Enum";		
		public static string Property_Enum
		{
			get { return MEMBER_ENUM; }
		}


		/// <summary>
		/// Returns the a string collection with the DB names of the properties belonging to this type.
		/// </summary>
		/// <returns></returns>
		internal override StringCollection DataMembers()
		{
			// The order and spelling must match the database columns, because UpdateMember and
			// RefreshMember look up each column by these names.
			return new StringCollection() {  MEMBER_ID,  MEMBER_NAME,  MEMBER_DESCRIPTION,  MEMBER_ENUM }; 
		}



		#endregion








		#region Constructor


		///<summary>
		///Constructor of the class ProjectListType.
		///</summary>
		///<param name="Parent">Refering collection object.</param>
		///<param name="ReadOnly">True if the object is ReadOnly.</param>
		protected internal ProjectListType(DataCollectionBase<ProjectListType> Parent, bool ReadOnly): base(Parent, ReadOnly)
		{
		}

		#endregion





		#region Object Methods


		public override Guid Identification()
		{
			return m_ID;
		}


		/// <summary>
		/// Internal set of the identification. 
		/// </summary>
		/// <param name="ID">ID of the data object.</param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}


		/// <summary>
		/// Name of the identification column in the database.
		/// </summary>
		/// <returns>Name of the column.</returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}


		/// <summary>
		///Flag if object belongs to SSO (is saved in the meta database).
		/// </summary>
		/// <returns></returns>
		internal override bool IsSsoMember()
		{
			return false;
		}

		
		/// <summary>
		/// Returns true, so the base class treats this type as one that can sit under more than one
		/// kind of parent.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		
		/// <summary>
		///Name (property Name) od the data object.
		/// </summary>
		/// <returns>Name.</returns>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}


		///<summary>
		///Name of the object type. This method is eqivalent to the property ObjectType.
		///</summary>
		///<returns>Name of the object type.</returns>
		public override string ObjectType()
		{
			return ProjectListType.OBJECT_TYPE;
		}


		public static string ObjectName()
		{
			return ProjectListType.OBJECT_TYPE;
		}


		///<summary>
		///Method to create sub collections.
		///</summary>
		protected override void RefreshCollections()
		{
			// Empty on purpose: this type owns no sub collections, so a new object with an empty
			// ID has nothing to create.
			if (ID == Guid.Empty)
			{
			}
		}



		/// <summary>
		///Returns if the name has to be made unique when the Name property has changed.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}






		/// <summary>
		///Clears all properties and sub collection objects of the instance and its sub objects.
		///This method is being used when an object is refreshed after having been lazy refreshed.
		/// </summary>
		protected internal override void Clear()
		{
			// The base class is cleared first, then the fields go back to the same defaults the
			// declarations give them, with Name as "" and not null.
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_Enum = 0;
		}



		#endregion




		#region Database Loader


		///<summary>
		///Overriden method from DataObjectBase. Returns if lazy loading is enabled.
		///</summary>
		///<returns>Flag if lazy loading is enabled. (Default = false).</returns>
		internal override bool SupportLazyLoading()
		{
			// With lazy loading off, RefreshMember must fill every field, because LoadLazy and
			// FreeUnchangedLazyProperties do no work.
			return false;
		}


		///<summary>
		///Overriden method from DataObjectBase. Refreshes the object with 
		///the specified data row.
		///</summary>
		///<parameter name="dr">The data row with the object's properties.</parameter>
		internal override void RefreshMember(DataRow dr)
		{
			// The value goes through ToString before conversion, so the column may come back as a
			// Guid, a string or a raw value from the provider.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// This is a direct cast with no DBNull check, so a row whose Name is null throws
			// InvalidCastException here.
			m_Name = (string)dr[MEMBER_NAME];
	


			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
	


			// Convert.ToInt32 takes the provider's numeric type, for example a decimal 3 becomes
			// 3, but a DBNull value throws.
			m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
	
		}



				
		/// <summary>
		/// Method to implemend the insert or update code.
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="arr"></param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// member
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;	

			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;	

			// A null Description is written as null into the row array; it does not become an
			// empty string.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;	

			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;	
		}





		///<summary>
		///Overriden method from DataObjectBase. Will be called when the object had been
		///updated.
		///</summary>
		protected override void UpdateMemberFinished()
		{
		}


		#endregion





		#region Lazy Loader


	
		///<summary>
		///Overriden method from DataObjectBase. Loads object's lazy properties 
		///with the specified data row.
		///</summary>
		///<parameter name="dr">The data row with the object's properties.</parameter>
		///<parameter name="refresh">Not supported at the moment. Normal refresh will occur.</parameter>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
			}
		}


		/// <summary>
		///Overriden method from DataObjectBase. Frees unchanged lazy fetched properties. 
		///Is necessary to keep the dirty flag management working.
		/// </summary>
		///<parameter name="recursive">If the method has to be executed recursivly for all child and
		///sub child objects, set recursive to TRUE. If this is set to FALSE, just the 'local' objects resolve.</parameter>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}


		#endregion




		#region Database Update




		/// <summary>
		/// Insert, Update or Delete the object from the database. This method 
		/// is being used internal for object hierarchy management. All child
		/// objects have to be transacted, before their parent can be transacted.
		/// </summary>
		/// <returns>TRUE on success.</returns>
		/// <param name="throwException">If TRUE an exception is thrown when the Transacting fails (Id does not exist).</param>
		/// <exception cref="BusinessException">Will be fired if the Transacting fails.</exception>
		/// <exception cref="ObjectIsIncompleteException">Will be fired if one of the mandatory fields is empty, or one of the required Foreign keys. points to a non existend object.</exception>
		/// <exception cref="ObjectIsInvalidException">Will be fired if the object is invalid because of a loading failure.</exception>
		/// <exception cref="ConcurrencyConflictException">Will be fired if the object is out of sync with database.</exception>
		/// <exception cref="Exception">Will be fired if the transacting fails by another database error.</exception>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object, or one that is neither checked out nor new, is skipped and still
			// counts as success. Only a failed Update returns false.
			if (this.IsValid == true)
			{
				if (this.IsCheckedout == true || this.IsNew == true)
				{
					if (this.Update(throwException) == false)
					{
						return false;
					}
				}
			}
			return true;
		}


		#endregion





		#region Property collection


		

		///<summary>
		///ID
		///</summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}



		public ZalneZa.Common.ObjectId Oid
		{
			// The ObjectId is made on first use and cached. If m_ID changes later through
			// Identification(Guid), the cached Oid keeps the old ID.
			get { return _id ?? (_id = new ObjectId(this.m_ID)); }
		}
		

		///<summary>
		///Name
		///</summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// The refresh before the write runs only when the root allows it, so CanChange may
				// judge an object whose fields are not yet loaded.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
			
				// CanChange(true) gates both the write and SetChanged; when it refuses, the value
				// is dropped and nothing is marked dirty.
				if (CanChange(true))
				{
		
					m_Name = value;

					SetChanged();
				}
			}
		}
		

		///<summary>
		///Description
		///</summary>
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

					SetChanged();
				}
			}
		}
		

		///<summary>
		///Enum
		///</summary>
		public int Enum
		{
			get
			{
				OnAccess();
				return m_Enum;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
			
				if (CanChange(true))
				{
		
					m_Enum = value;

					SetChanged();
				}
			}
		}


		#endregion



		#region Token Custom Property ProjectListType


		#region Methodes

		


		/// <summary>
		/// Return the registered "meta-ID" (the ID in the meta database) for 
		/// an enum value.
		/// </summary>
		/// <param name="enumKey">The enum key.</param>
		/// <returns>The ID of the enum value.</returns>
		public static System.Guid GetEnumID(EProjectListType enumKey)
		{
			// Guid.Empty is returned when the enum value has no public static field, as with an
			// undefined numeric value, or when it has no EnumMetaIdentificationAttribute.
			Guid ret = Guid.Empty;

			Type enu = ((Object)enumKey).GetType();
			FieldInfo fieldInfo = enu.GetField(((Object)enumKey).ToString(), BindingFlags.Static | BindingFlags.Public);

			if (fieldInfo != null)
			{
				// Get an EnumMetaIdentificationAttribute for each enum member.
				Object[] attributes = fieldInfo.GetCustomAttributes(false);
				for (int i = 0; i < attributes.Length; i++)
				{
					// Check for the correct type.
					if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						ret = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
						break;
					}
				}
			}

			return ret;
		}
		
		#endregion

		#endregion
	}
}
