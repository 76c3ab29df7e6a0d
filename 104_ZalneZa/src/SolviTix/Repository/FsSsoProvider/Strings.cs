/*
 * Supplies resource-backed text and icon file names for this provider by extending the shared
 * Strings and Images classes. Each text property looks up its resource key on every access instead
 * of caching it. Images puts its file names into the shared Images.Instance.
 */
namespace SolviTix.Repository.FsSsoProvider
{
    internal class Strings : ZalneZa.Repository.SsoProvider.Strings
    {
        public static string Settings_Group_IFS { get { return Resource.GetString("Settings_Group_IFS"); } }
        public static string Settings_Label_Server { get { return Resource.GetString("Settings_Label_Server"); } }
        public static string Settings_Label_User { get { return Resource.GetString("Settings_Label_User"); } }
        public static string Settings_Label_Password { get { return Resource.GetString("Settings_Label_Password"); } }

        public static string Settings_Error_ServerUrlEmpty { get { return Resource.GetString("Settings_Error_ServerUrlEmpty"); } }
        public static string Settings_Error_UserNameEmpty { get { return Resource.GetString("Settings_Error_UserNameEmpty"); } }
        public static string Settings_Error_NoAdminUser { get { return Resource.GetString("Settings_Error_NoAdminUser"); } }

        public static string Exception_ConfigService { get { return Resource.GetString("Exception_ConfigService"); } }
        public static string Exception_InvalidClaims { get { return Resource.GetString("Exception_InvalidClaims"); } }

        public static string Search_Label_Name { get { return Resource.GetString("Search_Label_Name"); } }

        public static string Warning_SearchNotSupported { get { return Resource.GetString("Warning_SearchNotSupported"); } }
    }

    internal class Images : ZalneZa.Repository.SsoProvider.Images
    {
        /// <summary>
        /// Private, so the only instance is the one Init creates. The base constructor runs first,
        /// then these assignments replace its icon file names.
        /// </summary>
        private Images() : base()
        {
            ProviderIconName = "Icon16.png";
            ProviderLargeIconName = "Icon32.png";
            GroupIconName = "DorverenGroup_16.png";
            GroupLargeIconName = "DorverenGroup_32.png";
            UserIconName = "DorverenUser_16.png";
            UserLargeIconName = "DorverenUser_32.png";
        }

        /// <summary>
        /// Hides the base Init and stores the instance only when no Images instance is set yet, so
        /// whichever Init runs first decides the icons held by the shared Instance.
        /// </summary>
        public static new void Init()
        {
            if (ZalneZa.Repository.SsoProvider.Images.Instance == null)
                ZalneZa.Repository.SsoProvider.Images.Instance = new Images();
        }
    }
}
