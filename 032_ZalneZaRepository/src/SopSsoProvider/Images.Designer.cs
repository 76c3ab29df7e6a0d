namespace ZalneZa.Repository.SopSsoProvider
{
    internal class Images : global::ZalneZa.Repository.SsoProvider.Images
    {
        private Images()
        {
            ProviderIconName     = "Icon16.png";
            ProviderLargeIconName = "Icon32.png";
            GroupIconName        = "DorverenGroup_16.png";
            GroupLargeIconName   = "DorverenGroup_32.png";
            UserIconName         = "DorverenUser_16.png";
            UserLargeIconName    = "DorverenUser_32.png";
        }

        public static void Init()
        {
            if (Instance == null)
            {
                Instance = new Images();
            }
        }
    }
}
