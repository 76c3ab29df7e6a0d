/*
 * Lets an object be told that its permissions have changed.
 */
namespace AlnoLix.ObjectModel
{
    public interface IObjectSecurity
    {
        void PermissionsChanged();
    }
}
