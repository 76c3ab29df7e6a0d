/*
 * Turns a list from the OLAP object model into the pane's tree node for it. It reads the list's
 * type flags and picks the matching wrapper class, and only lists marked Global are handled.
 */
using Torvodex.Olap.ObjectModel;
using EltaNor.Panes.DatabasePane.Nodes.List;

namespace EltaNor.Panes.DatabasePane
{

    static class ListFactory
    {
        public static List CreateList(PaneObjectBase parent, IList list)
        {
            // Both flags must be set, so a type with Olap but without Global fails this test.
            // Checks run in this order, and a type carrying two kind flags gets the first match.
            if ((list.Type & (ListType.Olap | ListType.Global)) == (ListType.Olap | ListType.Global))
            {
                return new OlapList(parent, list as IGlobalOlapList);
            }

            if ((list.Type & (ListType.Relational | ListType.Global)) == (ListType.Relational | ListType.Global))
            {
                return new RelationalList(parent, list as IGlobalRelationalList);
            }

            if ((list.Type & (ListType.DataLink | ListType.Global)) == (ListType.DataLink | ListType.Global))
            {
                return new DataLinkList(parent, list as IGlobalDataLinkList);
            }

            if ((list.Type & (ListType.BIS | ListType.Global)) == (ListType.BIS | ListType.Global))
            {
                return new BisList(parent, list as IGlobalBISList);
            }

            // Lists without Global, or with none of the four kind flags, end here.
            throw new System.NotSupportedException();
        }
    }
}
