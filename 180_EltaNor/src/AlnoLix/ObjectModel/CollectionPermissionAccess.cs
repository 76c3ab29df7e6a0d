using System;

namespace AlnoLix.ObjectModel
{
    [Flags]
    public enum CollectionPermissionAccess
    {
        /// <summary>
        /// Read is 0, the absence of rights. AllAccess is currently the same value as Insert.
        /// </summary>
        Read = 0,
        Insert = 1,
        AllAccess = Insert,
        // The names the client's panes (193) test the insert right under.
        Add = Insert, Create = Insert
    }
}
