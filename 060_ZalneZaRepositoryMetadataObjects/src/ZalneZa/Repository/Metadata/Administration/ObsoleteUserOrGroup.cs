/*
 * Represents an obsolete user or group in the repository and lets it be deleted. Its properties
 * read from the held info, and a null description is shown as empty. Delete removes the entry
 * through the data layer and raises a repository change event for every notification returned.
 */
namespace ZalneZa.Repository.Metadata.Administration
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;

	public class ObsoleteUserOrGroup
	{
		private RepositoryAdministration _administration;
		private ObsoleteUserOrGroupInfo _info;

		internal ObsoleteUserOrGroup(RepositoryAdministration administration, ObsoleteUserOrGroupInfo info)
		{
			_administration = administration;
			_info = info;
			// SsoType is copied once at construction, while the other properties read the info on
			// each access.
			SsoType = info.SsoType;
		}

		public ObjectId Id { get { return _info.Id; } }

		public string Name { get { return _info.Name; } }

		public string Description { get { return _info.Description ?? string.Empty; } }

		public string Identifier { get { return _info.Identifier; } }

		public ObjectDescriptor ObjectType { get { return _info.ObjectTypePacket.Unwrap(); } }

		public string SsoType { get; private set; }

		public void Delete()
		{
			var notifications = _administration.Data.DeleteObsoleteUserOrGroup(_info);
			foreach (var notification in notifications)
			{
				_administration.Repository.OnRepositoryObjectChanged(notification, false);
			}
		}
	}
}
