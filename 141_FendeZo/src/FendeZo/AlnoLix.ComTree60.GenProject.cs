/*
 * Creates each object and collection type of the project tree. Every method takes a parent and a
 * read-only flag and passes both unchanged to the matching constructor. Methods for single objects
 * take a DataCollectionBase parent, and methods for collections take a DataObjectBase parent, so
 * objects sit under collections and collections under objects. All creation methods are virtual,
 * so a derived factory can return subclasses in place of these types.
 */
namespace FendeZo
{
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerLibrary;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    internal class ClassFactoryProject
    {
        /// <summary>
        /// The protected internal constructor limits instantiation to this assembly and to derived
        /// factories.
        /// </summary>
        protected internal ClassFactoryProject()
        {
        }

        /// <summary>
        /// Object pattern: the parent is the collection that will hold the new role, and ReadOnly
        /// is forwarded without any check here.
        /// </summary>
        protected internal virtual AleaRole CreateAleaRole(DataCollectionBase Parent, bool ReadOnly)
        {
            return new AleaRole(Parent, ReadOnly);
        }

        protected internal virtual AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
        {
            return new AleaRoleAuthorizationObject(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection pattern: the parent is the data object that owns the new collection of
        /// authorization objects.
        /// </summary>
        protected internal virtual AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            return new AleaRoleAuthorizationObjects(Parent, ReadOnly);
        }

        protected internal virtual AleaRolePermission CreateAleaRolePermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new AleaRolePermission(Parent, ReadOnly);
        }

        protected internal virtual AleaRolePermissions CreateAleaRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new AleaRolePermissions(Parent, ReadOnly);
        }

        protected internal virtual AleaRoles CreateAleaRoles(DataObjectBase Parent, bool ReadOnly)
        {
            return new AleaRoles(Parent, ReadOnly);
        }

        protected internal virtual AuthorizationSettingValue CreateAuthorizationSettingValue(DataCollectionBase Parent, bool ReadOnly)
        {
            return new AuthorizationSettingValue(Parent, ReadOnly);
        }

        protected internal virtual AuthorizationSettingValues CreateAuthorizationSettingValues(DataObjectBase Parent, bool ReadOnly)
        {
            return new AuthorizationSettingValues(Parent, ReadOnly);
        }

        /// <summary>
        /// A Project follows the object pattern, so its parent is a collection such as the one
        /// CreateProjects builds.
        /// </summary>
        protected internal virtual Project CreateProject(DataCollectionBase Parent, bool ReadOnly)
        {
            return new Project(Parent, ReadOnly);
        }

        protected internal virtual ProjectRole CreateProjectRole(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectRole(Parent, ReadOnly);
        }

        protected internal virtual ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectRoleAuthorizationObject(Parent, ReadOnly);
        }

        protected internal virtual ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectRoleAuthorizationObjects(Parent, ReadOnly);
        }

        protected internal virtual ProjectRolePermission CreateProjectRolePermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectRolePermission(Parent, ReadOnly);
        }

        protected internal virtual ProjectRolePermissions CreateProjectRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectRolePermissions(Parent, ReadOnly);
        }

        protected internal virtual ProjectRoles CreateProjectRoles(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectRoles(Parent, ReadOnly);
        }

        /// <summary>
        /// Builds the collection that holds Project objects, with the given data object as its
        /// owner.
        /// </summary>
        protected internal virtual Projects CreateProjects(DataObjectBase Parent, bool ReadOnly)
        {
            return new Projects(Parent, ReadOnly);
        }

        /// <summary>
        /// XMLType and XMLTypes follow the same split: the single type hangs under a collection,
        /// and the collection under a data object.
        /// </summary>
        protected internal virtual XMLType CreateXMLType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new XMLType(Parent, ReadOnly);
        }

        protected internal virtual XMLTypes CreateXMLTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new XMLTypes(Parent, ReadOnly);
        }
    }
}
