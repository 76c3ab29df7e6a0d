namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Collections;
	using ZalneZa.Repository.Common.Metadata.Selection;

	/// <summary>
	/// Fills a created object with a row already read and hands it on (null stays null).
	/// </summary>
	internal static class DataObjectBaseExtender
	{
		public static T TryInitObjectData<T>(this T dataObject, ArrayList data) where T : DataObjectBase
		{
			if (dataObject != null)
				dataObject.InitObjectData(data);
			return dataObject;
		}

		public static T TryInitObjectData<T>(this T dataObject, ArrayList data, DataLoadingType loadingType) where T : DataObjectBase
		{
			if (dataObject != null)
				dataObject.InitObjectData(data, loadingType);
			return dataObject;
		}
	}
}
