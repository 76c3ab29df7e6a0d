/*
 * Maps one row of a link table with three Guid columns (its own ID, a role ID and an authorization
 * object ID) to an in-memory data object. RefreshMember fills the three fields from a DataRow, and
 * UpdateMember writes them back into a row array by column name. The typed VisualFrameworkRole and
 * AuthorizationObject properties turn the stored IDs into objects. They look in the root cache
 * first and, on a miss, load a one-row collection filtered on the ID. Their setters store only the
 * related object's ID and mark the object changed.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using QuateTo.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerConnect;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
/// <summary>
///This data object class is automatically generated and customization
///for the database objects should be done in this sub class.
/// </summary>
	
public class VisualFrameworkRoleAuthorizationObject : DataObjectBase
{
	#region Members

	internal const string CLASSNAME = "VisualFrameworkRoleAuthorizationObject";

	/// <summary>
	/// The type name reported by ObjectType and ObjectName is this value, not CLASSNAME, so
	/// anything keyed on the object type sees this string.
	/// </summary>
	internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";

	internal const bool OBJECTGROUP_SSO = false;





	/// <summary>
	/// These are the database column names used both by DataMembers and by the row read and write
	/// methods, so renaming a column means changing only these constants.
	/// </summary>
	internal const string MEMBER_ID = "ID";
	internal const string MEMBER_IDROLE = "IDRole";
	internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";


	private Guid m_ID;
	private Guid m_IDRole;
	private Guid m_IDAuthorizationObject;

	/// <summary>
	/// ID
	/// </summary>
	public static string Property_ID
	{
		get
		{
			return MEMBER_ID;
		}
	}
	/// <summary>
	/// VisualFrameworkRole
	/// </summary>
	public static string Property_IDRole
	{
		get
		{
			return MEMBER_IDROLE;
		}
	}
	/// <summary>
	/// Bereichszuordnung
	/// </summary>
	public static string Property_IDAuthorizationObject
	{
		get
		{
			return MEMBER_IDAUTHORIZATIONOBJECT;
		}
	}	
	
	/// <summary>
	/// Lists the persisted columns in the order ID, IDRole, IDAuthorizationObject; a new field must
	/// be added here as well as to RefreshMember and UpdateMember.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		StringCollection coll = new StringCollection();
		coll.Add(MEMBER_ID);
		coll.Add(MEMBER_IDROLE);
		coll.Add(MEMBER_IDAUTHORIZATIONOBJECT);

		return coll;
	}		
	#endregion

	#region Constructor
	
	protected internal VisualFrameworkRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
		:base(Parent, ReadOnly)
	{
	}

	#endregion
	#region Overridden methods

	/// <summary>
	/// Returns with the current identification value
	/// </summary>		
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
	/// Returns the description of the unique keys
	/// </summary>		
	public override string IdentificationName()
	{		
		return string.Empty;
	}
	#endregion



	#region Public Methods

	/// <summary>
	/// Returns the root type name of this object
	/// </summary>
	public override string ObjectType()
	{
		return OBJECT_TYPE;
	}

	/// <summary>
	/// Returns the root type name of this object
	/// </summary>
	public static string ObjectName()
	{
		return OBJECT_TYPE;
	}

	#endregion

	#region Overridden methods

	protected override void RefreshCollections()
	{
	}


	protected override bool MakeNameUnique()
	{
		return false;
	}

		
	/// <summary>
	/// Resets both foreign keys to Guid.Empty but leaves m_ID as it is here, so after a clear the
	/// typed relation getters throw EmptyMemberPropertyException until the keys are set again.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();

		m_IDRole = Guid.Empty;
		m_IDAuthorizationObject = Guid.Empty;
	}	
		

	internal override bool SupportLazyLoading()
	{
		return false;
	}

	#endregion



	#region DataAccess
		
	/// <summary>
	/// Each column value is turned into a string and then parsed by DWConvertion.ToGuid, so the row
	/// may hold either a Guid or its text form.
	/// </summary>
	internal override void RefreshMember(DataRow dr)
	{
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());

	}

	/// <summary>
	/// Looks up each target slot by column name rather than position, so the DataTable's column
	/// order does not matter, only that the three columns exist.
	/// </summary>
	protected override void UpdateMember(DataTable dt, ref object[] arr)
	{
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;

	}

	protected override void UpdateMemberFinished()
	{

	}

	#endregion

	#region LAZY

	protected override void LoadLazy(DataRow dr, bool refresh)
	{
		bool isvalid = IsValid;
	}

	protected override void FreeUnchangedLazyProperties(bool recursive)
	{

	}

	#endregion
	#region Recursive Updates

	/// <summary>
	/// Writes this object only when it is valid and either checked out or new; it returns false
	/// only when Update itself fails, so an invalid or unchanged object counts as success.
	/// </summary>
	internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		if (IsValid)
		{
			if (IsCheckedout || IsNew)
			{
				if (!Update(throwException)) { return false; }
			}
		}
		return true;
	}
	
	#endregion
	#region Public Properties
	
	/// <summary>
	/// ID
	/// </summary>
	public Guid ID
	{
		get
		{
			return m_ID;
		}
	}

	/// <summary>
	/// Returns the Parent Object
	/// </summary>
	public VisualFrameworkRoleAuthorizationObjects Parent
	{
		get
		{
			OnAccess();

			return (VisualFrameworkRoleAuthorizationObjects)m_Parent;
		}
	}

	/// <summary>
	/// Returns with the history members of the object.
	/// </summary>
	public VisualFrameworkRoleAuthorizationObjectHistories History
	{
		get
		{
			// A new history collection is built through the factory on every read, so callers
			// wanting to reuse it should keep the returned instance.
			VisualFrameworkRoleAuthorizationObjectHistories histmembers = this.Root().Factory.CreateVisualFrameworkRoleAuthorizationObjectHistories(this.Root(), this);
			return histmembers;
		}
	}		

	/// <summary>
	/// Identification Value(ID) of the members Related Object
	/// </summary>
	public Guid VisualFrameworkRoleID
	{
		get
		{
			return m_IDRole;
		}

		// This internal setter assigns the key directly, skipping the CanChange check, the root
		// comparison and SetChanged that the object setter applies.
		internal set
		{
			m_IDRole = value;
		}			
	}

	/// <summary>
	/// The members related Object.
	/// </summary>
	public VisualFrameworkRole VisualFrameworkRole
	{
		get
		{
			// An empty role ID is treated as a missing relation and raises
			// EmptyMemberPropertyException instead of returning null.
			if (m_IDRole != Guid.Empty)
			{
				ITreeBase treemem = this.Root().Cache.GetObject(m_IDRole);

				if (treemem is VisualFrameworkRole)
				{
					return (VisualFrameworkRole)treemem;
				}
				else
				{
					//in cache not found.
					VisualFrameworkRoles cmdls = this.Root().Factory.CreateVisualFrameworkRoles(null, this.IsReadOnly);
					// On a cache miss the ID is uppercased before being quoted into the filter, so
					// a lowercase Guid string such as "ab12..." is queried as "AB12...".
					cmdls.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return cmdls[m_IDRole];
				}
			}
			else
			{
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "VisualFrameworkRole");
			}
		}

		set
		{
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();

			// When CanChange(true) returns false the assignment is silently ignored: no key is
			// stored and SetChanged is not called.
			if (CanChange(true))
			{

				if (value != null)
				{
					// The related object must belong to the same root as this object; otherwise an
					// InconsistentMemberPropertyException carrying both roots' CosID values is
					// thrown and the key stays unchanged.
					if (this.Root() == value.Root())
						m_IDRole = value.Identification();
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new DWCoreEmptyArgumentException("VisualFrameworkRole");
				}

				SetChanged();
			}
		}
	}
			

	/// <summary>
	/// Identification Value(ID) of the members Related Object
	/// </summary>
	public Guid AuthorizationObjectID
	{
		get
		{
			return m_IDAuthorizationObject;
		}

		internal set
		{
			m_IDAuthorizationObject = value;
		}			
	}

	/// <summary>
	/// The members related Object.
	/// </summary>
	public AuthorizationObject AuthorizationObject
	{
		get
		{
			// Follows the same cache-first then query-by-ID lookup as VisualFrameworkRole, and
			// likewise throws when the key is Guid.Empty.
			if (m_IDAuthorizationObject != Guid.Empty)
			{
				ITreeBase treemem = this.Root().Cache.GetObject(m_IDAuthorizationObject);

				if (treemem is AuthorizationObject)
				{
					return (AuthorizationObject)treemem;
				}
				else
				{
					//in cache not found.
					AuthorizationObjects cmdls = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
					cmdls.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return cmdls[m_IDAuthorizationObject];
				}
			}
			else
			{
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
			}
		}

		set
		{
			// OnAccess runs before the change check only when the root's
			// AllowSetterToRefreshMember flag is set; otherwise the setter works on the fields as
			// currently loaded.
			if (this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if (CanChange(true))
			{

				if (value != null)
				{
					if (this.Root() == value.Root())
						m_IDAuthorizationObject = value.Identification();
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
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
			

	#endregion
}

}
