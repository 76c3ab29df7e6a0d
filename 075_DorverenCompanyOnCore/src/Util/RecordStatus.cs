namespace Dorveren.CompanyOn.Core.Util
{
    /// <summary>
    /// Provides a set of constants that specify the status of a record.
    /// </summary>
    public enum RecordStatus
    {
        UserCreated = 0,
        CreatedInDeployment = 1
    }
}
