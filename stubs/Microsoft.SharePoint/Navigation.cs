// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespace
// Microsoft.SharePoint.Navigation): a web's top navigation bar and quick launch, kept in memory.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint.Navigation
{
    public class SPNavigation
    {
        internal SPNavigation(SPWeb web)
        {
            TopNavigationBar = new SPNavigationNodeCollection();
        }

        public SPNavigationNodeCollection TopNavigationBar { get; private set; }
        public bool UseShared { get; set; }
    }

    public class SPNavigationNode
    {
        private static int lastId = 1000;

        public SPNavigationNode(string title, string url, bool isExternal)
        {
            Title = title;
            Url = url;
            IsExternal = isExternal;
        }

        public int Id { get; internal set; }
        public bool IsExternal { get; private set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public SPUserResource TitleResource { get; } = new SPUserResource();

        internal static int NextId()
        {
            return ++lastId;
        }

        /// <summary>
        /// Does nothing in this stub, since edits to the node take effect on the in-memory object
        /// at once; in SharePoint, Update writes the node's changed title and URL back to the
        /// content database.
        /// </summary>
        public void Update()
        {
        }
    }

    public class SPNavigationNodeCollection : IEnumerable
    {
        private readonly List<SPNavigationNode> nodes = new List<SPNavigationNode>();

        public int Count => nodes.Count;

        public SPNavigationNode AddAsLast(SPNavigationNode node)
        {
            node.Id = SPNavigationNode.NextId();
            nodes.Add(node);
            return node;
        }

        public void Delete(SPNavigationNode node)
        {
            nodes.Remove(node);
        }

        public IEnumerator GetEnumerator()
        {
            return nodes.ToList().GetEnumerator();
        }
    }
}
