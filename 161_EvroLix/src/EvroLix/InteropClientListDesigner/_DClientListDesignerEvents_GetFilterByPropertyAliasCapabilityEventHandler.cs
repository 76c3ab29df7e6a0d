/*
 * Handler for GetFilterByPropertyAliasCapability; the value assigned to CanFilterByProperty is
 * returned to the control.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler(ref bool CanFilterByProperty);
}
