using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.VFPump
{
    /// <summary>
    /// Builds one visual framework in a project from an XML configuration; the loaders read their
    /// icon files from its media path.
    /// </summary>
    class Configurator
    {
        private readonly string _xml;
        private readonly Project _project;
        private readonly string _visualFrameworkName;

        public Configurator(string xml, Project project, string vfname)
        {
            _xml = xml;
            _project = project;
            _visualFrameworkName = vfname;
            MediaPath = ".";
        }

        /// <summary>
        /// The folder the configuration's icon files are read from.
        /// </summary>
        public string MediaPath { get; private set; }
    }
}
