using System;
using System.Collections.Specialized;
using System.Data;
 
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

using Oid = ZalneZa.Common.ObjectId;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Object and Collection classes for pm_role_setting.
	/// </summary>
	/// <remarks>
	/// An instance of collection class contains zero or more objects of type ApplicationPlanningRoleSetting.
	/// 
	/// An ApplicationPlanningRoleSetting object can be managed directly by an instance of that class or via
	/// a collection defined by the ApplicationPlanningRoleSettings class which collects multiple object
	/// instances of this kind.
	/// 
	/// Objects of this class are tree objects which means that ApplicationPlanningRoleSetting objects are
	/// containers that may contain other kinds of tree objects. These other tree objects hosted
	/// by ApplicationPlanningRoleSetting are evaluated and updated as well when ApplicationPlanningRoleSetting is updated.
	/// The structure of a tree is maintained in two different ways; directly by foreign keys that
	/// make up parent-child relationships between a parent object and its child objects - or indirectly
	/// using relation objects that connect a child object to a parent object - this may be required should
	/// a parent object needs to have different kinds of relationships to its child objects or doesn't
	/// know about its child objects (such as that often found in taxonomies).
	/// 
	/// Object-to-Object Mapping
	/// 
	/// A tree container object such as ApplicationPlanningRoleSetting supports object-to-object access at each node
	/// in a tree by methods to set or remove already existing individual child objects or
	/// collections of child objects. Alternatively, new individual child objects or collection
	/// of child objects can be defined from a tree container object and hosted by that container
	/// object only. The latter means that child objects are locked and cannot be accessed externally
	/// from the tree container object.
	/// 
	/// Inheritance
	/// 
	/// Security for an object instance of this class is supplied by the inherited DataObjectBase class.
	/// To be managed by the server from the client application, an object must offer methods to update
	/// or/and fetch data persistent storage => see DataObjectBase for more implementational information.
	/// 
	/// The implementation of a tree requires the parent to return an empty ID when its Current() method
	/// is called and also return an empty ID for each child object reported by the GetEnumerator() enumerator
	/// provided by parent object .
	/// </remarks>
	public class ApplicationPlanningRoleSetting : DataObjectBase
	{
		/// <summary>
		/// OBJECT_TYPE differs from CLASSNAME, and ObjectType() and ObjectName() return
		/// OBJECT_TYPE, so type checks match "ProjectOrModelRoleSetting" and not the class name.
		/// </summary>
		internal const string CLASSNAME = "ApplicationPlanningRoleSetting";
		internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;

		// Literals mapping table columns to properties.
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// These literals must match the table columns, since RefreshMember and UpdateMember find
		/// fields by these names.
		/// </summary>
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		// Members for attributes of this class.
		private Oid _id;
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDSetting;
		private string m_Value;


		// Property name providers for public attributes.
		public static string Property_ID
		{
			get { return ApplicationPlanningRoleSetting.MEMBER_ID; }
		}

		public static string Property_IDRole
		{
			get { return ApplicationPlanningRoleSetting.MEMBER_IDROLE; }
		}

		public static string Property_IDSetting
		{
			get { return ApplicationPlanningRoleSetting.MEMBER_IDSETTING; }
		}

		public static string Property_Value
		{
			get { return ApplicationPlanningRoleSetting.MEMBER_VALUE; }
		}

		/// <summary>
		/// This collection must be incremented by the columns that are retrieved from
		/// data storage. That is, column names of attributes must be added to this collection.
		/// </summary>
		/// <remarks>
		/// When retrieving all attributes of an object at the same point in time then
		/// the constructor of that object always must list ALL columns containing those attributes,
		/// whereas the configured database provider (see the .NET API configuration setting)
		/// decides to which attribute to update the data with when the object is saved. If an object
		/// is created new then all attributes are updated regardless of the content being there or not.
		/// For already existing objects, only attributes that are touched (updated) by calls to their
		/// setters are updated.
		/// </remarks>
		internal override StringCollection DataMembers()
		{
			// All four columns must appear here for RefreshMember to find them in the row.
			StringCollection collection = new StringCollection();
			collection.Add(ApplicationPlanningRoleSetting.MEMBER_ID);
			collection.Add(ApplicationPlanningRoleSetting.MEMBER_IDROLE);
			collection.Add(ApplicationPlanningRoleSetting.MEMBER_IDSETTING);
			collection.Add(ApplicationPlanningRoleSetting.MEMBER_VALUE);
			return collection;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Parent">Parent collection when object is managed by ApplicationPlanningRoleSettings class.</param>
		/// <param name="ReadOnly">When true make a snapshot or elsewise, allow attributes to be changed and children to be accessed as well.</param>
		protected internal ApplicationPlanningRoleSetting(DataCollectionBase<ApplicationPlanningRoleSetting> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Gets a unique identification that identifies this object.
		/// </summary>
		/// <returns>The ID uniquely identifying a ApplicationPlanningRoleSetting object.</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return ApplicationPlanningRoleSetting.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ApplicationPlanningRoleSetting.OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Indicates if this object is mapping more than one type of parent.
		/// </summary>
		/// <returns>False if mapping only one parent type, else true.</returns>
		/// <remarks>
		/// This method always returns false if an object maps to one parent type only.
		/// Note that a foreign key ID is always satisfying a parent no matter the parent
		/// is an object and not a property (such as the one introduced in ORM with the
		/// support for multiple parents).
		/// </remarks>
		internal override bool MultipleParentType()
		{
			// Returns true, which the remarks give for an object mapped to more than one parent
			// type.
			return true;
		}

		/// <summary>
		/// Textual identification of the content an instance of this class represent.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
		}

		public override string ObjectType()
		{
			// The object type comes from OBJECT_TYPE, not from the class name.
			return ApplicationPlanningRoleSetting.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return ApplicationPlanningRoleSetting.OBJECT_TYPE;
		}

		/// <summary>
		/// Event raised when properties representing collections are to be refreshed.
		/// </summary>
		/// <remarks>
		/// Override this method to implement refresh of all member collections.
		/// </remarks>
		protected override void RefreshCollections()
		{
			// There are no member collections, so this does nothing whatever the ID.
			if (this.ID == Guid.Empty)
			{
				return;
			}
		}

		/// <summary>
		/// Event raised if the name of this object is not unique.
		/// </summary>
		/// <remarks>
		/// Override this method to provide a unique name for this object.
		/// </remarks>
		/// <returns>True if the name of this object was made unique.</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			// Value goes back to null, not to an empty string, matching what RefreshMember stores
			// for DBNull.
			m_Value = null;
		}

		/// <summary>
		/// Is lazy loading supported?
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Event raised when member content is to be refreshed.
		/// </summary>
		/// <param name="dr">DataRow containing a row of member content.</param>
		/// <remarks>
		/// Override this method to set member content into member variables and
		/// call refresh on that object of that type.
		/// </remarks>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[ApplicationPlanningRoleSetting.MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[ApplicationPlanningRoleSetting.MEMBER_IDROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[ApplicationPlanningRoleSetting.MEMBER_IDSETTING].ToString());
			// DBNull becomes null; a direct string cast of DBNull would throw
			// InvalidCastException.
			if(!(dr[ApplicationPlanningRoleSetting.MEMBER_VALUE] is System.DBNull))
			{
				m_Value = (String)dr[ApplicationPlanningRoleSetting.MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
		}

		/// <summary>
		/// Sets data member content of this object back into the appropriate member variables.
		/// </summary>
		/// <param name="dt">DataTable containing the schema.</param>
		/// <param name="arr">If we are inserting then this parameter is not null and the array needs to be filled with current data content.</param>
		/// <remarks>
		/// Override this method to set data from properties in this object back into corresponding columns in the table.
		/// </remarks>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(ApplicationPlanningRoleSetting.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ApplicationPlanningRoleSetting.MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(ApplicationPlanningRoleSetting.MEMBER_IDSETTING)] = m_IDSetting;
			// A null Value is placed in the array as is; how the provider writes it is decided by
			// the code that handles arr.
			arr[dt.Columns.IndexOf(ApplicationPlanningRoleSetting.MEMBER_VALUE)] = m_Value;
		}

		/// <summary>
		/// After the updating, the data can be released (if not modified again).
		/// </summary>
		/// <remarks>
		/// Override this method to implement releasing content set into member variables.
		/// </remarks>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Event raised when lazy loading properties.
		/// </summary>
		/// <param name="dr">DataRow containing a row of member content.</param>
		/// <param name="refresh">Indicates if refreshing changed content or creating a snapshot.</param>
		/// <remarks>
		/// Override this method to set member content into member variables of type Lazy<> and
		/// call refresh on that object of that type.
		/// </remarks>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (false == IsValid)
			{
				return;
			}
		}

		/// <summary>
		/// Deallocate data of member variables of type Lazy<> if not changed.
		/// </summary>
		/// <param name="recursive">When true free unchanged member data recursively.</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Calls Update on child collections if updating on this object was successful.
		/// </summary>
		/// <param name="recursive">When true Update will call UpdateWithChildCollections on child objects instead of Update.</param>
		/// <param name="throwException">True to throw an exception on error else false.</param>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// There are no child collections, so only this object's Update decides the
					// result.
					if (Update(throwException) == false)
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Uniquely identifying a ApplicationPlanningRoleSetting object.
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Object identifier (or key).
		/// </summary>
		public Oid Oid
		{
			get
			{
				// The Oid is built once and cached, so later changes to m_ID are not reflected in
				// it.
				return _id == null ? (_id = new Oid(m_ID)) : _id;
			}
		}

		/// <summary>
		/// History object corresponding to this object.
		/// </summary>
		public ApplicationPlanningRoleSettingHistories History
		{
			get
			{
				// Each read builds a new history collection through the factory.
				ApplicationPlanningRoleSettingHistories h = (ApplicationPlanningRoleSettingHistories)Root().Factory.CreateApplicationPlanningRoleSettingHistories(Root(), this);
				return h;	
			}
		}


		/// <summary>
		/// ID for ApplicationPlanningRole.
		/// </summary>
		public Guid IDRole
		{
			get
			{
				// Unlike ModelCubeID, this getter calls OnAccess, so reading IDRole can load the
				// object's content.
				OnAccess();
				return m_IDRole;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					// The key is stored before Role is read, so Role below resolves the new role
					// and not the old one.
					m_IDRole = value;
					// Move this object into the settings collection of the new role
					// when it currently belongs to a different collection.
					if ((Role != null) && (false == Parent.Equals(Role.ApplicationPlanningRoleSettings)))
					{
						ApplicationContext.Log.Debug(this.GetType(),
														101,
														"ApplicationPlanningRoleSetting {0} is changing Parent to {1}",
														this.Identification(),
														Role.Identification());
						// Reassigning Parent moves this object into the new role's settings, so
						// the old role's collection stops listing it.
						Parent = Role.ApplicationPlanningRoleSettings;
					}
					SetChanged();
				}
			}
		}


		/// <summary>
		/// Gets ApplicationPlanningRole object.
		/// 
		/// </summary>
		public ApplicationPlanningRole Role
		{
			get
			{
				// Unlike the other reference getters, this one returns null for an empty key
				// instead of throwing, which the IDRole setter relies on.
				if (m_IDRole != Guid.Empty)
				{
					// Look for object in cache first.
					ITreeBase tmp = Root().Cache.GetObject(m_IDRole);
					if (tmp is ApplicationPlanningRole)
					{
						return ((ApplicationPlanningRole)tmp);
					}
					// Not found in cache, go ahead and create it.
					ApplicationPlanningRoles objs = (ApplicationPlanningRoles)Root().Factory.CreateApplicationPlanningRoles(null, this.IsReadOnly);
					// Restrict amount of data loaded from data storage to the single object needed.
					objs.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return ((ApplicationPlanningRole)objs[m_IDRole]);
				}
				return null;
			}
		}

		/// <summary>
		/// ID for Setting.
		/// </summary>
		public Guid SettingID
		{
			get { return m_IDSetting; }
			// The internal setter bypasses CanChange and SetChanged, so changes made through it
			// are not marked for saving.
			internal set { m_IDSetting = value; }
		}

		/// <summary>
		/// Gets/sets Setting object.
		/// 
		/// </summary>
		public Setting Setting
		{
			get
			{
				// This getter calls OnAccess before reading the key, unlike ModelCube and
				// ModelDimension.
				OnAccess();
				// Object found?
				if (m_IDSetting != Guid.Empty)
				{
					// Look for object in cache.
					ITreeBase tmp = Root().Cache.GetObject(m_IDSetting);
					if (tmp is Setting)
					{
						return ((Setting)tmp);
					}
					// Not found in cache, go ahead and create it.
					Settings objs = (Settings)Root().Factory.CreateSettings(null, this.IsReadOnly);
					// Restrict amount of data loaded from data storage to the single object needed.
					objs.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
					return ((Setting)objs[m_IDSetting]);
				}
				// Object not found => empty member property.
				else
				{
					// An empty setting key throws instead of returning null.
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting");
				}
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					// Adding child to new parent takes content from child
					// and assigns it to new parent => tight binding.
					if (value != null)
					{
						//If trees are not connected then an exception is thrown.
						if (Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException
							(
								InconsistentMemberPropertyException.Property.Root,
								this.ObjectType(),
								Root().CosID,
								value.Root().CosID
							);
						}
					}
					else
					{
						throw new DWCore.Tools.DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}


		public String Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					// Null is accepted and stored as is, matching a nullable Value column.
					m_Value = value;
					SetChanged();
				}
			}
		}
	}
}
