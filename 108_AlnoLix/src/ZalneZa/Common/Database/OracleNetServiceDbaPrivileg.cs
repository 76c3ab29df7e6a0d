/*
 * Pairs an OracleDbaPrivilege value with a display text. The one-argument constructor derives the
 * text by switch: Default gives "Default", SysDba gives "SYSDBA" and SysOper gives "SYSOPER". Any
 * other value leaves Description null. The two-argument constructor keeps the text it is given,
 * including null.
 */
#pragma warning disable 1591

namespace ZalneZa.Common.Database
{
	public class OracleNetServiceDbaPrivileg
	{
		private OracleDbaPrivilege _dbaPrivilegeValue;
		private string _description;

		public OracleNetServiceDbaPrivileg(OracleDbaPrivilege value)
		{
			_dbaPrivilegeValue = value;

			SetDescription();
		}

		public OracleNetServiceDbaPrivileg(OracleDbaPrivilege value, string description)
		{
			_dbaPrivilegeValue = value;
			_description = description;
		}

		public string Description
		{
			get
			{
				return _description;
			}
		}

		public OracleDbaPrivilege Value
		{
			get
			{
				return _dbaPrivilegeValue;
			}
		}

		private void SetDescription()
		{
			switch (_dbaPrivilegeValue)
			{
				case OracleDbaPrivilege.Default:
					_description = "Default";
					break;

				case OracleDbaPrivilege.SysDba:
					_description = "SYSDBA";
					break;

				case OracleDbaPrivilege.SysOper:
					_description = "SYSOPER";
					break;
			}
		}
	}
}

#pragma warning restore 1591
