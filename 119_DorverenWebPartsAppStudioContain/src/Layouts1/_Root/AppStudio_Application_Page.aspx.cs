namespace Dorveren.WebParts.AppStudioContainer.Layouts1._Root
{
    public partial class AppStudio_Application_Page
    {
    }
}
