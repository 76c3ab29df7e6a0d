namespace QuaneRaControls;

/// <summary>
/// Interface to provide shared control items for use with columns and nodes
/// </summary>
public interface ISubControl : ISubControlData
{
    /// <summary>
    /// Only write.
    /// </summary>
    int NodeID { set; }

    /// <summary>
    /// Only write.
    /// </summary>
    int ColumnID { set; }
}
