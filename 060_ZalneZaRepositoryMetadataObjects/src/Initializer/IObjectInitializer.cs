/*
 * Single-step initialization contract. Initialize takes no arguments and returns nothing, so any
 * input comes from the implementing object itself.
 */
using System.ServiceModel;

using ZalneZa.Log;

using Common_RepCon = ZalneZa.Repository.Contracts;

using ZalneZa.Repository.Common.Metadata;
using System.Collections.Concurrent;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
	#region CollectionInfo

	internal interface IObjectInitializer
	{
		#region Public Methods

		void Initialize();

		#endregion
	}
	#endregion

}
