using AlnoLix.Tree;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// Makes a connection's tree build its projects as ProjectsEx/ProjectEx, which know the
    /// connection they belong to.
    /// </summary>
    public class ClassFactoryProjectEx : ClassFactoryProject
    {
        private readonly ICOSConnection connection;

        public ClassFactoryProjectEx(ICOSConnection cos)
        {
            connection = cos;
        }

        protected override Project CreateProject(DataCollectionBase parent, bool readOnly)
        {
            return new ProjectEx(parent, connection);
        }

        protected override Projects CreateProjects(DataObjectBase parent, bool readOnly)
        {
            return new ProjectsEx(parent, connection);
        }
    }
}
