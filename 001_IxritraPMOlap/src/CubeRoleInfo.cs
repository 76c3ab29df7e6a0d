/*
 * Carries one cube role's settings as plain settable properties: a role name, where the role is
 * enforced, a dimension, an access level, three allow flags and three cell permission strings. No
 * field is given a starting value, so the strings start as null, the flags as false and the enums
 * as their zero value until a caller sets them.
 */
namespace Ixritra.PM.Olap
{
	/// <summary>
	/// To be used for retrieving info from DB.
	/// </summary>
	internal class CubeRoleInfo
	{
		private string _roleName;
		/// <summary>
		/// OlapTypeConvert maps this to and from the strings "client" and "server".
		/// </summary>
		private RoleEnforcementLocation _enforcementLocation;
		private string _dimension;
		/// <summary>
		/// Written as "r" or "rw" by OlapTypeConvert.ConvertToRolePermissionLevel and read back by
		/// ConvertFromRolePermissionLevel.
		/// </summary>
		private RolePermissionLevel _access;
		private bool _allowDrillThrough;
		private bool _allowLinking;
		private bool _allowSqlQueries;
		/// <summary>
		/// The three cell strings are stored exactly as given; nothing here checks or parses them.
		/// </summary>
		private string _cellRead;
		private string _cellReadContingent;
		private string _cellWrite;

		public string RoleName
		{
			get
			{
				return _roleName;
			}

			set
			{
				_roleName = value;
			}
		}

		public RoleEnforcementLocation EnforcementLocation
		{
			get
			{
				return _enforcementLocation;
			}

			set
			{
				_enforcementLocation = value;
			}
		}

		public string Dimension
		{
			get
			{
				return _dimension;
			}

			set
			{
				_dimension = value;
			}
		}

		public RolePermissionLevel Access
		{
			get
			{
				return _access;
			}
			set
			{
				_access = value;
			}
		}

		public bool AllowDrillThrough
		{
			get
			{
				return _allowDrillThrough;
			}
			set
			{
				_allowDrillThrough = value;
			}
		}

		public bool AllowLinking
		{
			get
			{
				return _allowLinking;
			}
			set
			{
				_allowLinking = value;
			}
		}

		public bool AllowSqlQueries
		{
			get
			{
				return _allowSqlQueries;
			}
			set
			{
				_allowSqlQueries = value;
			}
		}

		public string CellRead
		{
			get
			{
				return _cellRead;
			}
			set
			{
				_cellRead = value;
			}
		}

		public string CellReadContingent
		{
			get
			{
				return _cellReadContingent;
			}
			set
			{
				_cellReadContingent = value;
			}
		}

		public string CellWrite
		{
			get
			{
				return _cellWrite;
			}
			set
			{
				_cellWrite = value;
			}
		}
	}
}
