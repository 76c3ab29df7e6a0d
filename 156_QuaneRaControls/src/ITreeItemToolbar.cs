/*
 * Declares the same members as ITreeItemLocalMenu without a shared base; foreach works through
 * GetEnumerator.
 */
using System.Collections;


namespace QuaneRaControls {

    public interface ITreeItemToolbar {
        IEnumerator GetEnumerator();
        int ColumnID { set; }
        bool RouteCommand { get; }
        bool OnCommand(int itemCmd, int position);
    }
}
