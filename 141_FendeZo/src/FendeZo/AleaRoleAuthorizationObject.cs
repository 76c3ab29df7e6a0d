/*
 * Links one role to one authorization object by holding three GUIDs: its own ID, the role ID and
 * the authorization object ID. RefreshMember fills them from a DataRow's ID, IDRole and
 * IDAuthorizationObject columns, and UpdateMember writes them back into a value array at the
 * positions of the same columns in a DataTable. The AleaRole and AuthorizationObject properties
 * turn a stored GUID into a live object by building a fresh collection filtered on that ID. Their
 * setters store only the referenced object's ID, after checking that both objects share one Root.
 * The public properties rethrow any failure wrapped in COMTreeException.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.Tools;

namespace FendeZo 
{
	/// <summary>
	/// Map of application/model and authorization object
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual),ComVisible(true), Description("Map of application/model and authorization object"),Guid("F4A74DCE-2A18-45b1-BFB6-C8C8B86F5F55")]
	public class AleaRoleAuthorizationObject : DataObjectBase
	{
		/// <summary>
		/// Same string that ObjectType and ObjectName return.
		/// </summary>
		internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names shared by RefreshMember, UpdateMember and IdentificationColumn, so a row
		/// and a table must use exactly these names.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		
		/// <summary>
		/// Guid.Empty until Identification(Guid) or RefreshMember sets it; Clear leaves it
		/// unchanged, so a cleared object keeps its identity.
		/// </summary>
		Guid m_ID;
		Guid m_IDRole;
		Guid m_IDAuthorizationObject;

		protected internal AleaRoleAuthorizationObject (DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		[ComVisible(false)]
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
			return (false);
		}

		internal override bool MultipleParentType() 
		{ 
			return true;
		}

		[ComVisible(false)]
		public override string IdentificationName() 
		{
			// There is no name member, so the name is always empty, and MakeNameUnique reports
			// false to match.
			return string.Empty;
		}

		[ComVisible(false)]
		public override string ObjectType()
		{
			return ("ModelRoleAuthorizationObject");
		}

		[ComVisible(false)]
		public static string ObjectName()
		{
			return ("ModelRoleAuthorizationObject");
		}

		protected override void RefreshCollections() 
		{
		}

		protected override bool MakeNameUnique() 
		{
			// Naming is not possible
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			// reinit object values to undefined
			m_IDRole = Guid.Empty;
			// After this both references are empty, so the AleaRole and AuthorizationObject
			// getters throw until new values are set or loaded.
			m_IDAuthorizationObject = Guid.Empty;
		}

		internal override void RefreshMember(DataRow dr) 
		{
			// Each column is read as text and converted to a Guid; indexing a DataRow by a column
			// name it lacks throws, so the row must carry all three columns.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{
			// force to load lazy properties
			if(!LazyLoaded())
				LoadLazyProperties(true);
    			
			// IndexOf gives -1 for a column the table lacks, which would make this store fail, so
			// dt must define all three columns.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		    arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		    arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
		}

		protected override void LoadLazy(DataRow dr, bool refresh) 
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Saves only an object that is valid and either checked out or new; anything else
			// counts as success without saving. The recursive flag has no effect here, and false
			// comes back only when Update fails.
			if(IsValid && (this.IsCheckedout || this.IsNew))
				if(!this.Update(throwException))
					return false;
			return true;
		}


		/// <summary>
		/// read-only ID of the data object
		/// </summary>
		[Description("read-only ID of the data object"), DispId(50000)]
		public string ID
		{
			get
			{
				// Default Guid formatting: 32 lowercase hex digits in hyphenated groups.
				return m_ID.ToString();
			}
		}

		/// <summary>
		/// Returns the parent object.
		/// </summary>
		[Description("Returns the parent object."), DispId(50001)]
		public AleaRoleAuthorizationObjects Parent
		{
			get
			{
				OnAccess ();
				// A null parent casts to null; a parent of another type throws
				// InvalidCastException, which is not wrapped here.
				return (AleaRoleAuthorizationObjects)m_Parent;
			}
		}

		/// <summary>
		/// return the AleaRoleAuthorizationObjectHistories collection
		/// </summary>
		[Description("return the AleaRoleAuthorizationObjectHistories collection"), DispId(50002)]
		public AleaRoleAuthorizationObjectHistories History
		{
			get
			{
				try
				{
					// A new histories collection is built and initialised with this object on
					// every read, so callers should keep the result rather than read History
					// repeatedly.
					AleaRoleAuthorizationObjectHistories histCol = new AleaRoleAuthorizationObjectHistories(Root);
					histCol.Init(this);
					return histCol;
				}
				catch (Exception ex)
				{
					throw new COMTreeException (ex);
				}
			}
		}

		/// <summary>
		/// Referenced ID of the project or model role
		/// </summary>
		[Description("Referenced ID of the project or model role"), DispId(110)]
		public AleaRole AleaRole
		{
			get
			{
				try
				{
					// An empty role ID throws EmptyMemberPropertyException, which the catch below
					// then wraps in COMTreeException.
					if (m_IDRole != Guid.Empty)
					{
						AleaRoles roles = Root.Factory.CreateAleaRoles(null,IsReadOnly);
						// Loads only the matching row: the filter is WC_PREFIX followed by
						// ID='<upper-case GUID>'. ItemByGuid then throws if the role is not found
						// or not accessible.
						roles.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
						return roles.ItemByGuid(m_IDRole);
					}
					else
					   throw new EmptyMemberPropertyException(ObjectType(),Identification(),"AleaRole");

				}
				catch (Exception ex)
				{
					throw new COMTreeException (ex);
				}
			}

			set
			{
				try
				{
					// When CanChange returns false, the assignment is dropped without an error and
					// SetChanged is not called.
					if (CanChange(true))
					{
						if(value != null)
						{
							// A role from another Root is rejected, and the error carries both
							// CosID values.
							if (Root == value.Root)
								m_IDRole = value.Identification();
							else
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
						}
						else
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException ("AleaRole");

						// Reached only after the ID was stored, because a null or foreign value
						// throws first.
						SetChanged ();
					}
				}
				catch (Exception ex)
				{
					throw new COMTreeException (ex);
				}
			}
		}

		/// <summary>
		/// Referenced ID of the authorization object
		/// </summary>
		[Description("Referenced ID of the authorization object"), DispId(120)]
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				try
				{
					if (m_IDAuthorizationObject != Guid.Empty)
					{
						// Same lookup as AleaRole, filtered on the authorization object's
						// upper-case GUID.
						AuthorizationObjects authorizationObjects = Root.Factory.CreateAuthorizationObjects(null,IsReadOnly);
						authorizationObjects.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
						return authorizationObjects.ItemByGuid(m_IDAuthorizationObject);
					}
					else
						throw new EmptyMemberPropertyException(ObjectType(),Identification(),"AuthorizationObject");
				}
				catch (Exception ex)
				{
					throw new COMTreeException (ex);
				}
			}
			set
			{
				try
				{
					// Same rules as the AleaRole setter: ignored if CanChange fails, and rejected
					// if null or from a different Root.
					if (CanChange(true))
					{
						if(value != null)
						{
							if (Root == value.Root)
								m_IDAuthorizationObject = value.Identification();
							else
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
						}
						else
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException ("AuthorizationObject");
						
						SetChanged ();
					}
				}
				catch (Exception ex)
				{
					throw new COMTreeException (ex);
				}
			}
		}
	}
}
