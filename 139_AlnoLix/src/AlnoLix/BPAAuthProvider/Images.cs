namespace AlnoLix.BPAAuthProvider
{
    /// <summary>
    /// The provider's images: the names of its embedded icons for the shared image base.
    /// </summary>
    internal class Images : ZalneZa.Repository.SsoProvider.Images
    {
        private Images()
        {
            ProviderIconName = "Connection_16.png";
            ProviderLargeIconName = "Connection_32.png";
            GroupIconName = "BpaGroup_16.png";
            GroupLargeIconName = "BpaGroup_32.png";
            UserIconName = "BpaUser_16.png";
            UserLargeIconName = "BpaUser_32.png";
        }

        /// <summary>
        /// Registers the provider's image names once, before any image is read.
        /// </summary>
        public static void Init()
        {
            if (Instance == null)
                Instance = new Images();
        }
    }
}
