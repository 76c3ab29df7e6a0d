namespace ZalneZa.Service.Common.Profiles
{
	/// <summary>
	/// Represents a collection of cloud profiles.
	/// </summary>
	public sealed class CloudConnectionProfiles : ConnectionProfiles<CloudConnectionProfile>
	{
		/// <summary>
		/// Gets the profiles element root name.
		/// </summary>
		protected override string ProfilesElementName
		{
			get { return "CloudConnectionProfiles"; }
		}

		/// <summary>
		/// Creates a profile.
		/// </summary>
		/// <returns>Profile instance.</returns>
		protected override CloudConnectionProfile CreateProfile()
		{
			// Instances are created empty and filled by Load.
			return new CloudConnectionProfile();
		}
	}
}
