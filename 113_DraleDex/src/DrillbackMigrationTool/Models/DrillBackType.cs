namespace DraleDex.DrillbackMigrationTool.Models
{
    /// <summary>
    /// What a message link points at: an application drillback (?logical...), an external http link, or a favorite.
    /// </summary>
    public enum DrillBackType
    {
        DrillBack,
        External,
        Favorite
    }
}
