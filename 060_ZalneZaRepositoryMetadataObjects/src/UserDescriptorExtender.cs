namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// Whether an actor id (the user who checked an object out) is the user himself.
	/// </summary>
	internal static class UserDescriptorExtender
	{
		public static bool IsMe(this UserDescriptor user, ObjectId actorId)
		{
			return user != null && user.Id == actorId;
		}
	}
}
