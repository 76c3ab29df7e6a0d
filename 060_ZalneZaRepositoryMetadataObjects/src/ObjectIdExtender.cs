namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;

	/// <summary>
	/// ObjectId.IsNullOrEmpty in the instance form the object classes call it in.
	/// </summary>
	internal static class ObjectIdExtender
	{
		public static bool IsNullOrEmpty(this ObjectId id)
		{
			return ObjectId.IsNullOrEmpty(id);
		}
	}
}
