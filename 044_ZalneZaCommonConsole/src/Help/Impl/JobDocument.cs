namespace ZalneZa.Common.Console.Help.Impl
{
    using System.Collections.Generic;
    using System.Linq;
    using ConsoleTools;
    using ConsoleTools.Help;

    internal class JobDocument : Document, IJobDocument
    {
        private readonly JobId _id;
        private readonly GroupId _group;
        private readonly ArgumentDocuments _arguments = new ArgumentDocuments();

        internal JobDocument(JobId id, GroupId group, string description)
            : base(string.IsNullOrEmpty(description) ? null : new TextUnits(description))
        {
            _id = id;
            _group = group;
        }

        public JobId Id
        {
            get { return _id; }
        }

        public GroupId Group
        {
            get { return _group; }
        }

        public IArgumentDocuments Arguments
        {
            get { return _arguments; }
        }

        private class ArgumentDocuments : List<IArgumentDocument>, IArgumentDocuments
        {
            public bool TryGet(ArgId id, out IArgumentDocument argument)
            {
                argument = this.FirstOrDefault(doc => doc.Id.Equals(id));
                return argument != null;
            }
        }
    }
}
