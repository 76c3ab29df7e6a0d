namespace Dorveren.Configuration
{
    /// <summary>
    /// The wizard button that moved it last (DorverenConfiguration.CurrentAction and LastAction).
    /// </summary>
    public enum ProgressAction
    {
        Next,
        Back,
        Skip
    }
}
