using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common.Application;
using ZalneZa.Common;

using AlnoLix;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Data object for one parameter of a model script. Changing IDModelScript can move the object
	/// into another script's parameter collection.
	/// </summary>
	public class ModelScriptParameter: DataObjectBase
	{


		#region Token ModelScriptParameterAttributeDefinition


		private ObjectId _id;
		internal const string CLASSNAME = "ModelScriptParameter"; 
		internal const string OBJECT_TYPE = "ModelScriptParameter";
		internal const bool OBJECTGROUP_SSO = false;

		#endregion




		#region Token ModelScriptParameterMemberVariable


		private System.Guid m_ID;

		private System.Guid m_IDModelScript;

		private string m_Name = "";

		private string m_Description;

		private string m_Value;

		#endregion


		#region Token Member ModelScriptParameterAttributeDefinition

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
		internal const string MEMBER_IDMODELSCRIPT = "IDModelScript";		
		public static string Property_IDModelScript
		{
			get { return MEMBER_IDMODELSCRIPT; }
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
		internal const string MEMBER_VALUE = "Value";		
		public static string Property_Value
		{
			get { return MEMBER_VALUE; }
		}


		/// <summary>
		/// Returns the a string collection with the DB names of the properties belonging to this type.
		/// </summary>
		/// <returns></returns>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {  MEMBER_ID,  MEMBER_IDMODELSCRIPT,  MEMBER_NAME,  MEMBER_DESCRIPTION,  MEMBER_VALUE }; 
		}



		#endregion









		#region Constructor


		///<summary>
		///Constructor of the class ModelScriptParameter.
		///</summary>
		///<param name="Parent">Refering collection object.</param>
		///<param name="ReadOnly">True if the object is ReadOnly.</param>
		protected internal ModelScriptParameter(DataCollectionBase<ModelScriptParameter> Parent, bool ReadOnly): base(Parent, ReadOnly)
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
			return ModelScriptParameter.OBJECT_TYPE;
		}


		public static string ObjectName()
		{
			return ModelScriptParameter.OBJECT_TYPE;
		}


		///<summary>
		///Method to create sub collections.
		///</summary>
		protected override void RefreshCollections()
		{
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
			base.Clear();
			// The foreign key is reset to Guid.Empty, so until the next refresh the ModelScript
			// property returns null.
			m_IDModelScript = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_Value = null;
		}



		#endregion




		#region Database Loader


		///<summary>
		///Overriden method from DataObjectBase. Returns if lazy loading is enabled.
		///</summary>
		///<returns>Flag if lazy loading is enabled. (Default = false).</returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}


		///<summary>
		///Overriden method from DataObjectBase. Refreshes the object with 
		///the specified data row.
		///</summary>
		///<parameter name="dr">The data row with the object's properties.</parameter>
		internal override void RefreshMember(DataRow dr)
		{
			// The values go through ToString before conversion, which accepts either a Guid or a
			// string value from the provider.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			m_IDModelScript = DWConvertion.ToGuid(dr[MEMBER_IDMODELSCRIPT].ToString());

			// This is a direct cast with no DBNull check, so a stored null Name throws
			// InvalidCastException.
			m_Name = (string)dr[MEMBER_NAME];
	


			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
	


			if (!(dr[MEMBER_VALUE] is DBNull))
			{
				m_Value = (string)dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
	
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

			// The script ID is always written, even when it is Guid.Empty after Clear.
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSCRIPT)] = m_IDModelScript;	

			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;	

			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;	

			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;	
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
			// counts as success.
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
			get { return _id ?? (_id = new ObjectId(this.m_ID)); }
		}
		

			
		#region History

		public ModelScriptParameterHistories History
		{  
		    get
			{

				// A new history collection is made on every get, so callers should keep the result
				// and not read the property again and again.
				ModelScriptParameterHistories coll = this.Root().Factory.CreateModelScriptParameterHistories(this.Root(), this);

				return coll;
			}
		}

		#endregion


		

		///<summary>
		///IDModelScript
		///</summary>
		public System.Guid IDModelScript
		{
			get
			{
				OnAccess();
				return m_IDModelScript;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
			
				if (CanChange(true))
				{
		
					// The key is assigned before the ModelScript lookup below, because that lookup
					// reads m_IDModelScript to find the new script.
					m_IDModelScript = value;
					
					// The object moves to the new script's ModelScriptParameters collection only
					// when the script can be found and is not already the parent. If no script
					// matches the ID, the parent stays as it is.
					if (this.ModelScript != null && !this.Parent.Equals(this.ModelScript.ModelScriptParameters))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ModelScriptParameter {0} is changing Parent to {1}", this.Identification(), this.ModelScript.Identification());
						this.Parent = this.ModelScript.ModelScriptParameters;
					}

					SetChanged();
				}
			}
		}
		

		///<summary>
		///Read the related ModelScript from the foreign key column IDModelScript.
		///</summary>
		public ModelScript ModelScript
		{
			get
			{
				if (m_IDModelScript != System.Guid.Empty)
				{
		            // The cache is checked first; only a cache miss, or an entry of another type,
		            // leads to a database query.
		            ITreeBase tb = this.Root().Cache.GetObject(m_IDModelScript);
					
		            if (tb is ModelScript)
		            {
		                return (ModelScript)tb;
		            }
								
					ModelScripts mc = this.Root().Factory.CreateModelScripts(null, this.IsReadOnly);
					// The ID is upper-cased in the where clause, so the stored IDs must compare
					// equal in that form.
					mc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelScript.ToString().ToUpper() + "'");
					// Returns null, or throws when the indexer is set to throw, if no row matches
					// the ID.
					return mc[m_IDModelScript];
				}
				else
				{
					return null;
				}
			}
			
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
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
			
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
		///Value
		///</summary>
		public string Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
			
				if (CanChange(true))
				{
		
					m_Value = value;

					SetChanged();
				}
			}
		}


		#endregion
	}
}
