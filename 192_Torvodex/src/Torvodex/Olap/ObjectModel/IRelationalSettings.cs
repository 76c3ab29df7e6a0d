/*
 * Relational alias settings: provider name and provider type, command timeout, and a custom
 * connection string.
 */
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IRelationalSettings
		:
		IDatabaseAliasSettings
	{
		string Provider{get;set;}
		IDatabaseProviderType ProviderType{get;set;}
		int CommandTimeOut{get;set;}
		string CustomConnectionString{get;set;}
	}
}
