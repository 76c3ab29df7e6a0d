using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.LogAPI;


using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
	/// <summary>
	/// AlnoLix.Tree.ModelRoleAuthorizationObject
	/// </summary>
	/// <pdmg class="Object" HistoryMode="None" >
	/// <language name="C#" />
	/// </pdmg>
	public class ModelRoleAuthorizationObject : DataObjectBase
	{
		/// <summary>
		/// Type name returned by ObjectName and ObjectType. OBJECTGROUP_SSO is false, so
		/// IsSsoMember reports false.
		/// </summary>
		internal const string CLASSNAME = "ModelRoleAuthorizationObject";
		internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";

		internal const bool OBJECTGROUP_SSO = false;




		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember and UpdateMember, so
		/// renaming one changes the column that is both read and written.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";




		#region "Property name constants"

		/// <pdmg Adjunct="true" />
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			} // end get
		}

		/// <pdmg Adjunct="true" />
		public static string Property_IDRole
		{
			get
			{
				return MEMBER_IDROLE;
			} // end get
		}

		/// <pdmg Adjunct="true" />
		public static string Property_IDAuthorizationObject
		{
			get
			{
				return MEMBER_IDAUTHORIZATIONOBJECT;
			} // end get
		}



		#endregion "Property name constants"





		/// <pdmg Adjunct="true" />
		internal override StringCollection DataMembers()
		{
			// Lists the three persisted fields, using the same names that RefreshMember and
			// UpdateMember read and write.
			StringCollection sc = new StringCollection();
			sc.Add(MEMBER_ID);
			sc.Add(MEMBER_IDROLE);
			sc.Add(MEMBER_IDAUTHORIZATIONOBJECT);
			return sc;
		}



		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDAuthorizationObject;






		/// <summary>
		/// Constructor
		/// </summary>
		/// <pdmg Adjunct="true" />
		protected internal ModelRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly):
						base(Parent, ReadOnly)
		{
		} // end constructor





		/// <summary>
		/// Returns the Identification of the object.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		} // end identification





		/// <summary>
		/// Sets object identification.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		} // end identification





		/// <pdmg Adjunct="true" />
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		} // end identificationcolumn





		/// <pdmg Adjunct="true" />
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}




		/// <summary>
		/// Returns true if object belongs to a collection that can have multiple parent types.
		/// This value is TRUE for members of Root collection, meaning ALL its external references
		/// OR false if the collection that contains this object belongs to ONLY ONE Parent Type
		/// For example the Collection ModelSetSteps can have a parent of ModelSet DataModel
		/// this will return false
		/// Another example is the Tables Collection of IDMT.Model, in this case this method returns false.
		/// However, the Servers Collection belongs to the Root collection, it is common to be
		/// member of many Projects and thus it will return true!
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}




		/// <summary>
		/// Returns a string which can be used as a human readable description of the Object.
		/// Usually the value of the column which is defined as the object's name 
		/// that is normally displayed as "name or description of" this object
		/// </summary>
		public override string IdentificationName()
		{
			// There is no name column, so the description is always an empty string.
			return string.Empty;
		}





		/// <summary>
		/// Returns a string representing the type of the object (i.e. ModelRoleAuthorizationObject).
		/// </summary>
		public override string ObjectType()
		{
			return ModelRoleAuthorizationObject.ObjectName();
		} // end ObjectType()




		/// <pdmg Adjunct="true" />
		public static string ObjectName()
		{
			return ModelRoleAuthorizationObject.OBJECT_TYPE;
		} // end ObjectName






		/// <summary>
		/// Refreshes collections of the object
		/// </summary>
		protected override void RefreshCollections()
		{

		}






		/// <summary>
		/// If an object contains a member with property UsedAsObjectIdentification == true
		/// then the Name of the object may not be unique and 
		/// it forces concatenation of string version of object's id (GUID)
		/// For example if an Object is contained in a Collection then this case does not apply
		/// Return value FALSE for such objects
		/// For example a table which is child object of a database
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// false, so the object's name is not made unique by appending its ID.
			return false;
		}





		/// <summary>
		/// Clears the contents of the object.
		/// </summary>
		protected internal override void Clear()
		{
			// The base state is cleared first. m_ID is left untouched, so the object keeps its
			// identity after a clear.
			base.Clear();

			m_IDRole = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
		}






		/// <pdmg Adjunct="true" />
		internal override bool SupportLazyLoading()
		{
			// false, because RefreshMember loads every field at once, leaving LoadLazy and
			// FreeUnchangedLazyProperties nothing to do.
			return false;
		}






		/// <pdmg Adjunct="true" />
		internal override void RefreshMember(DataRow dr)
		{
			// All three fields are reloaded from the row, including the ID, each read as text and
			// converted by DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}




		/// <pdmg Adjunct="true" />
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{ 
			// Columns are located by name, so their order in dt does not matter. A column missing
			// from dt gives index -1, and the assignment throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
		} // end UpdateMember




		/// <pdmg Adjunct="true" />
		protected override void UpdateMemberFinished()
		{

		}






		/// <pdmg Adjunct="true" />
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// These are not lazy members, because they have been loaded already
		}






		/// <pdmg Adjunct="true" />
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

		}






		/// <summary>
		/// Writes changes to database and then to collections.
		/// SHOULD BE INVOKED FROM THE COLLECTION LEVEL.
		/// Invoked for object children during the Update method. Child object should also update
		/// their child collections. Valid and IsCheckoud or IsNew. The latter means NewAndChecked
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only a valid object that is checked out or new is written, and any other state
			// counts as success. A failed Update returns false. There are no child collections to
			// visit.
			if(true == IsValid)
			{
				if(IsCheckedout  ||  IsNew)
				{
					if(false == Update(throwException))
						return false;
				}
			}

			return true;
		}






		/// <pdmg Adjunct="true" />
		public Guid ID
		{
			get
			{
				return m_ID;
			} // end get
		}






		/// <summary>
		/// Returns the collection containing this object.
		/// </summary>
		public AlnoLix.Tree.ModelRoleAuthorizationObjects Parent
		{
			get
			{
				OnAccess();
				return (AlnoLix.Tree.ModelRoleAuthorizationObjects)m_Parent;
			} // end get
		}





		/// <pdmg Adjunct="true" />
		public AlnoLix.Tree.ModelRoleAuthorizationObjectHistories History
		{
			get
			{
				// The factory is called on every read of this property. The root and this object
				// are passed in as the histories' context.
				ModelRoleAuthorizationObjectHistories parent = this.Root().Factory.CreateModelRoleAuthorizationObjectHistories(Root(), this);
				return parent;
			} // end get
		}






		/// <pdmg Adjunct="true" />
		public Guid ModelRoleID
		{
			get
			{
				return m_IDRole;
			} // end get

			// The internal setter stores the ID directly, without the CanChange check, root
			// comparison and SetChanged that the ModelRole setter applies.
			internal set
			{
				m_IDRole = value;
			} // end set

		} // end attribute






		/// <summary>
		/// This property is part of a OneOccurence relation. 
		/// Returns the object from the corresponding collection.
		/// If collection does not exists then the object is obtained from the server using its identification. 
		/// However this property does not guarantee that the object exists - it only means that the corresponding 
		/// collection has been created. An attempt to read any properties of it will result in an exception 
		/// if the object does not exists.
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">EmptyMemberPropertyException is thrown if the object
		/// has not been initialized with any ModelRoleID.</exception>
		public ModelRole ModelRole
		{
			get
			{
				// An empty role ID throws EmptyMemberPropertyException rather than returning null.
				if(Guid.Empty != m_IDRole)
				{
					//try from cache
					ITreeBase tb = Root().Cache.GetObject(m_IDRole);
					// A cache hit of another type is treated as a miss.
					if (tb is ModelRole)
					{
						return (ModelRole)tb;
					}
					else //failed get from server
					{
						// On a miss, a detached role collection is initialized with a filter on
						// the upper-cased ID and then indexed by that ID. If
						// IndexerThrowsException is off, a role absent from the store yields null.
						ModelRoles parent = Root().Factory.CreateModelRoles(null, this.IsReadOnly);
					
						parent.Init(WC_PREFIX+"ID='"+m_IDRole.ToString().ToUpper()+"'");
						return parent[m_IDRole];
					}
				} // end if there is no member
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ModelRole");
				} // end IF

			} // end get



			set
			{
				if (true == this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				// When CanChange returns false, nothing is stored and SetChanged is not called.
				if (true == CanChange(true))
				{
					if (null!=value)
					{
						// must check that the user did not mess up. Since this a OneOccurrence relation
						// make sure the new object is from the same Root
						if (Root() == value.Root())
						{
							m_IDRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
						} // end if not the proper root
					} // end if we have a new value
					else
					{
						throw new DWCoreEmptyArgumentException("ModelRole");
					}

					SetChanged();
				}
			} // end Set
		} // end ModelRole object





		/// <pdmg Adjunct="true" />
		public Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
			} // end get

			// Stores the ID directly, bypassing the checks and the SetChanged call made by the
			// AuthorizationObject setter.
			internal set
			{
				m_IDAuthorizationObject = value;
			} // end set

		} // end ID






		/// <summary>
		/// This property is part of a OneOccurence relation. 
		/// Returns the object from the corresponding collection.
		/// If collection does not exists then the object is obtained from the server using its identification. 
		/// However this property does not guarantee that the object exists - it only means that the corresponding 
		/// collection has been created. An attempt to read any properties of it will result in an exception 
		/// if the object does not exists.
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">EmptyMemberPropertyException is thrown if the object
		/// has not been initialized with any AuthorizationObjectID.</exception>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				// Same lookup as ModelRole: an empty ID throws, the cache is tried first, and a
				// cache hit of the wrong type falls back to a server query filtered on the
				// upper-cased ID.
				if(Guid.Empty != m_IDAuthorizationObject)
				{
					//try from cache
					ITreeBase tb = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (tb is AuthorizationObject)
					{
						return (AuthorizationObject)tb;
					}
					else // failed to get from Cache get from server
					{
						AuthorizationObjects parent = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
					
						parent.Init(WC_PREFIX+"ID='"+m_IDAuthorizationObject.ToString().ToUpper()+"'");
						return parent[m_IDAuthorizationObject];
					}
				} // end if there is no member
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "AuthorizationObject");
				} // end IF

			} // end get



			set
			{
				if (true == this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (true == CanChange(true))
				{
					// A null value or one from another root throws. Only the ID is stored,
					// followed by SetChanged.
					if (null!=value)
					{
						// must check that the user did not mess up. Since this a OneOccurrence relation
						// make sure the new object is from the same Root
						if (Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
						} // end if not the proper root
					} // end if we have a new value
					else
					{
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					}

					SetChanged();
				}
			} // end Set
		} // end AuthorizationObject object


	} // end class
} // end namespace
