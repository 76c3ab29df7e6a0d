/*
 * Values and services the host supplies to the OLAP subsystem: database cache size, maximum list
 * member count, a do-not-delete-on-zero flag, a list executor callback, a driver bridge and a
 * client-cache switch. The two IsSupported checks answer by alias type and driver, or by list
 * type. SettingChanged signals setting changes.
 */
using System;

using QuaneRa.Executor;
using EltaNor.DatabaseInterfaces;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
	public interface IOlapSubSystemCallback
		:
		AlnoLix.ObjectModel.ISubSystemCallback
	{
		int DatabaseCacheSize { get; }
		int MaximumListMemberCount{ get; }
		bool OlapServerDoNotDeleteOnZero { get; }
		IListExecutorCallback ListExecutorCallback { get; }
		IDatabaseDriverBridge DatabaseDriverBridge { get; }
		bool IsAliasSupported(DatabaseAliasType type, ProviderDriver driver);
		bool IsListSupported(ListType type);
		bool ClientCacheEnabled { get; }
		event EventHandler<SettingChangedEventArgs> SettingChanged;
	}
}
