/*
 * Wraps a failure from deleting an administrator permission, keeping the cause as the inner
 * exception and using a fixed resource message.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreDeleteAdminPermissionException : DWCoreException
    {
        public DWCoreDeleteAdminPermissionException(Exception inner) :
            base((int)(Errors.ERR_DWCORE_DELETEADMINPERMISSIONEXCEPTION), inner,
                Strings_Exceptions.Exp_DWCoreDeleteAdminPermissionException)
        { }
    }
}
