using AlnoLix.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// The permissions a calculation's definition rows ask of the repository object before they
    /// may be edited.
    /// </summary>
    internal static class RdlPermissions
    {
        /// <summary>
        /// Editing a definition needs the right to modify the object.
        /// </summary>
        internal const ObjectPermissionAccess ReadDefinition = ObjectPermissionAccess.Modify;
    }
}
