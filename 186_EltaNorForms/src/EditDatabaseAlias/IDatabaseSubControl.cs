/*
 * Defines the advanced setting kinds for a database alias and the contracts its editing
 * sub-controls follow. Each sub-control reports a server name and a dirty flag and offers an
 * UpdateData that returns a bool. Relational variants add a connection string, a DSN or a database
 * name, and a callback interface takes a changed database name.
 */
using QuateTo.Tools;
using QuateTo.Tools.Xml;
using AlnoLix.Tools;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.OlapObjectModel;
using Agora.Gateway;
using System.Windows.Forms;
using Agora.CommonUI;
namespace EltaNor.Forms.EditDatabaseAlias
{
	/// <summary>
	/// Members take implicit values from 0 upward, so reordering them renumbers them.
	/// </summary>
	internal enum AdvancedSettingsType
	{
		ConnectionTimeout,
		CommandTimeout,
		CustomProperties,
		KeepAlive,
		UniqueNameStyle,
		ExposePlaceHolderMember,
		ExecutionLocation,
		LanguageIdentifier,
		ASProviderVersion,
		AdminServerLocation,
		Provider,
		CASServer,
		CASPort,
		LDAPServer,
		LDAPPort,
		MeasureDimension,
		SortDimensions,
		AcceptSelfCertificate,
		Port,
		Secured,
		DbType
	}

	internal interface IAuthenticationInfo
	{
		IDatabaseAliasUserSettings GetUserSettings();
	}

	internal interface IDatabaseSubControl
	{
		string ServerName
		{
			get;
		}

		bool IsDirty
		{
			get;
		}

		bool UpdateData();
	}

	internal interface IDatabaseSubControlCallback
	{
		void OnDatabaseChanged(string name);
	}

	internal interface IRelationalCustomSubControl : IDatabaseSubControl
	{
		string ConnectionString
		{
			get;
		}
	}

	internal interface IRelationalOdbcSubControl : IDatabaseSubControl
	{
		string DSN
		{
			get;

		}
	}

	internal interface IRelationalOleDbSubControl : IDatabaseSubControl
	{
		string Database
		{
			get;

		}
	}
}
