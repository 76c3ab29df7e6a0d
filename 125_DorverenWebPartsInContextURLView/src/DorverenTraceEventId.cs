namespace Dorveren.WebParts.InContextURLViewer
{
    /// <summary>
    /// Event ids of the developer trace: the page and the user control log under the part's logging event id.
    /// </summary>
    public enum DorverenTraceEventId
    {
        Page = 1012
    }
}
