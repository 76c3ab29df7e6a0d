/*
 * Raises ERR_INVALID_PERMISSION and passes the permission name as the only argument of the
 * resource message.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCorePermissionException : DWCoreException
    {
        public DWCorePermissionException(string permission) :
            base((int)Errors.ERR_INVALID_PERMISSION, Strings_Exceptions.Exp_PermissionNotSet, permission)
        {
            
        }
    }
}
