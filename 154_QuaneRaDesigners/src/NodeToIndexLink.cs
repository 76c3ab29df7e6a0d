/*
 * Holds a node together with an integer index; both are set once in the constructor and are only
 * readable outside the class.
 */
namespace QuaneRa.Designers
{
    using QuaneRaControls;

    internal class NodeToIndexLink
    {
        #region Construction

        public NodeToIndexLink(INode node, int idx)
        {
            Node = node;
            Idx = idx;
        }
        #endregion

        #region Public methods and properties

        public INode Node { get; private set; }
        public int Idx { get; private set; }
        #endregion
    }
}
