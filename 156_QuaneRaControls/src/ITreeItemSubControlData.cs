/*
 * Extends ISubControlData with a write-only column id.
 */
namespace QuaneRaControls {

    public interface ITreeItemSubControlData : ISubControlData {
        int ColumnID { set; }
    }
}
