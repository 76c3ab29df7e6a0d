/*
 * Exception with fixed text, reporting an add through a read-only list collection; only this
 * assembly can construct it.
 */
namespace Torvodex.Olap.ObjectModel
{
    public class ReadOnlyListCollection : System.ApplicationException
    {
        internal ReadOnlyListCollection
            () : base()
        { }

        public override string Message
        {
            get
            {
                return "This list collection is read-only. No list can be added through this collection.";
            }
        }
    }
}
