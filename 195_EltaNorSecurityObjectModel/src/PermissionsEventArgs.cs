/*
 * Event data carrying one permission; it can only be constructed inside this assembly.
 */
using System;

namespace EltaNor.SecurityObjectModel
{
    public class PermissionsEventArgs : EventArgs
    {
        internal PermissionsEventArgs(IPermission permission)
        {
            this.Permission = permission;
        }
        public IPermission Permission { get; private set; }
    }
}
