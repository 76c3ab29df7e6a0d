/*
 * Supplies history entries for a database provider type; its one override, CreateHistory, asks the
 * repository factory for a new DatabaseProviderTypeHistory bound to this collection's Parent.
 */
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Security.Principal;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DatabaseProviderTypeHistories : HistoryCollectionBase<DatabaseProviderTypeHistory>
	{
		protected override DatabaseProviderTypeHistory CreateHistory()
		{
			return Repository.Factory.CreateDatabaseProviderTypeHistory(Repository, Parent);
		}
	}
}
