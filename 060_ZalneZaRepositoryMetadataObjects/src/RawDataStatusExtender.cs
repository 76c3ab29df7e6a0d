/*
 * Maps combined raw status flags to a single object status.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	internal static class RawDataStatusExtender
	{
		internal static ObjectStatus ToObjectStatus(this RawDataStatus status)
		{
			// Checks run in priority order, so Inserted or LocalNew wins over Deleted; e.g.
			// Deleted plus LocalNew yields Inserted.
			if (status.HasFlag(RawDataStatus.Inserted)) return ObjectStatus.Inserted;
			if (status.HasFlag(RawDataStatus.LocalNew)) return ObjectStatus.Inserted;
			if (status.HasFlag(RawDataStatus.Deleted)) return ObjectStatus.Deleted;
			if (status.HasFlag(RawDataStatus.CheckedOut)) return ObjectStatus.Checkedout;
			if (status.HasFlag(RawDataStatus.Invalid)) return ObjectStatus.Invalid;
			return ObjectStatus.Normal;
		}
	}
}
