/*
 * Fluent contracts that chain joins over object types before loading them. Each join names an
 * ObjectDescriptor, a loading type and a return type, and returns the same builder so calls can be
 * chained. IBulkCollectionLoad joins take no condition and finish with Load. IBulkGeneralLoad
 * joins take a SelectionFilter and add Where. Only its generic form has a finishing call,
 * LoadToCollection, and its covariant result lets a builder for a derived collection type stand in
 * for one of its base.
 */
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using RepConData = ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects.Bulk
{
	#region Creator data type

	/// <summary>
	/// General is 0 and ForLoading 1, so an unset value reads as General.
	/// </summary>
	internal enum BulkLoadType
	{
		General = 0,
		ForLoading
	}
	#endregion

	#region Creator interface

	public interface IBulkCollectionLoad
	{
		/// <summary>
		/// The default arguments are compiled into each call made through this interface. A
		/// different default on an implementing class is ignored for those calls, and changing one
		/// here only affects callers once they are rebuilt.
		/// </summary>
		IBulkCollectionLoad Join(ObjectDescriptor objectType,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);
		IBulkCollectionLoad LeftJoin(ObjectDescriptor objectType, 
			DataLoadingType loadingType = DataLoadingType.NoRefresh, 
			DataReturnType returnType = DataReturnType.Collection);
		IBulkCollectionLoad RightJoin(ObjectDescriptor objectType,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);
		IBulkCollectionLoad CrossJoin(ObjectDescriptor objectType,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);
		IBulkCollectionLoad NaturalJoin(ObjectDescriptor objectType,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);

		void Load();
	}

	public interface IBulkGeneralLoad
	{
		#region Fluent interface
		IBulkGeneralLoad Join(ObjectDescriptor objectType, SelectionFilter joinCondition,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);
		IBulkGeneralLoad LeftJoin(ObjectDescriptor objectType, SelectionFilter joinCondition, 
			DataLoadingType loadingType = DataLoadingType.NoRefresh, 
			DataReturnType returnType = DataReturnType.Collection);
		IBulkGeneralLoad RightJoin(ObjectDescriptor objectType, SelectionFilter joinCondition,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);
		/// <summary>
		/// CrossJoin is the only join here without a SelectionFilter, matching the condition-free
		/// joins of IBulkCollectionLoad.
		/// </summary>
		IBulkGeneralLoad CrossJoin(ObjectDescriptor objectType,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);
		IBulkGeneralLoad NaturalJoin(ObjectDescriptor objectType, SelectionFilter joinCondition,
			DataLoadingType loadingType = DataLoadingType.NoRefresh,
			DataReturnType returnType = DataReturnType.Collection);
		IBulkGeneralLoad Where(SelectionFilter selectionFilter);
		#endregion
	}

	public interface IBulkGeneralLoad<out TDataCollection> : IBulkGeneralLoad
	{
		TDataCollection LoadToCollection();
	}

	/// <summary>
	/// Init takes the selection settings and a partially-loaded flag. LoadDataFromBulk receives the
	/// loaded data grouped by ObjectDescriptor, one BulkLoadData per object type.
	/// </summary>
	internal interface IBulkLoadingCollectionAccess
	{
		void Init(RepConData.SelectionSettings selectionSettings, bool partiallyLoaded);
		void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData);
	}
	#endregion
}
