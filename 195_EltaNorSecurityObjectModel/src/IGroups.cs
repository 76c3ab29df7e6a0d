namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// A group from the security store.
    /// </summary>
    public interface IGroup : IAuthorizationObject
    {
    }

    /// <summary>
    /// The active groups of the security store.
    /// </summary>
    public interface IGroups : IAuthorizationObjects<IGroup>
    {
    }

    /// <summary>
    /// The active users of the security store.
    /// </summary>
    public interface IUsers : IAuthorizationObjects<IUser>
    {
    }
}
