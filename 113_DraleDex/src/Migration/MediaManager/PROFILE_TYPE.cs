namespace DraleDex.Migration.MediaManager
{
    /// <summary>
    /// The kinds of picture that get thumbnails; their names key MediaManager.ProfileList.
    /// </summary>
    public enum PROFILE_TYPE
    {
        USER_PROFILE_PICTURE,
        GROUP_PROFILE_PICTURE,
        SHARE_IMAGE
    }
}
