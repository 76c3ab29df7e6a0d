namespace ZalneZa.Service.Common.Profiles
{
	/// <summary>
	/// Represents a collection of farm profiles.
	/// </summary>
	public sealed class FarmConnectionProfiles : ConnectionProfiles<FarmConnectionProfile>
	{
		/// <summary>
		/// Gets the profiles element root name.
		/// </summary>
		protected override string ProfilesElementName
		{
			get { return "FarmConnectionProfiles"; }
		}

		/// <summary>
		/// Creates a profile.
		/// </summary>
		/// <returns>Profile instance.</returns>
		protected override FarmConnectionProfile CreateProfile()
		{
			// Instances are created empty and filled by Load.
			return new FarmConnectionProfile();
		}
	}
}
