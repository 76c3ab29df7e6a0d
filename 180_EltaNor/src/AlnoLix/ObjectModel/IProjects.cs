namespace AlnoLix.ObjectModel
{
    // Represents the collection of projects available in a COS. As an
    // IEnumerable instance this collection contains all of the projects
    // and supports the enumeration. It also supports editing of the
    // collection by the users.
    public interface IProjects : INamedRepositoryObjects<IProject, ProjectEventArgs>
    {
        /// <summary>
        /// Projects are scoped to the logon that produced this collection.
        /// </summary>
        ICOSConnection Parent { get; }
    }
}
