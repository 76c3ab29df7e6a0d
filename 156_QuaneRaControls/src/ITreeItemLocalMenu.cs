/*
 * Declares a menu source that foreach can walk through GetEnumerator alone, plus command handling.
 */
using System.Collections;


namespace QuaneRaControls {

    public interface ITreeItemLocalMenu {
        IEnumerator GetEnumerator();
        int ColumnID { set; }
        bool RouteCommand { get; }
        bool OnCommand(int itemCmd, int position);
    }
}
