namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    /// <summary>
    /// Status of the user account as per the Identity service
    /// </summary>
    public enum RecordStatus
    {
        /// <summary>
        /// Record has been created by the user in the current deployment. 
        /// </summary>
        UserCreated = 0,

        /// <summary>
        /// User has been created in the deployment.
        /// </summary>
        CreatedInDeployment
    }
}
