/*
 * Handler for GetSortByPropertyAliasCapability; the value assigned to CanSortByProperty is
 * returned to the control.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler(ref bool CanSortByProperty);
}
