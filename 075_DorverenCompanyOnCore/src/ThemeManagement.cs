namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Theme names kept in the user information list's Theme field: "Theme" followed by the color.
    /// </summary>
    public static class ThemeManagement
    {
        public const string ColorBlue = "ThemeBlue";
    }
}
