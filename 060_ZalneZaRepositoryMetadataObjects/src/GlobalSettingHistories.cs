/*
 * Collection of history records for one global setting. CreateHistory gets each
 * GlobalSettingHistory from Repository.Factory, passing the repository and the Parent this
 * collection belongs to.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	
	using ZalneZa.Common;
 	using ZalneZa.Common.Database.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common.Xml;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Resources;
	
    [Serializable]
	public class GlobalSettingHistories : HistoryCollectionBase<GlobalSettingHistory>
    {
        protected override GlobalSettingHistory CreateHistory ()
		{
			return Repository.Factory.CreateGlobalSettingHistory ( Repository, Parent );
		}
    }
}
