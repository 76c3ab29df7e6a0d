/*
 * Declares the handler signatures for five IAdaptEvents events: worksheet activated and
 * deactivated, scripting suspended, recalculation started and status changed. Each handler takes
 * the raising object and an argument object of the matching event type.
 */
namespace AxEvroLix.InteropSpreadsheet {
    using System.Windows.Forms;

	#region "State Change Deleagates"

    public delegate void IAdaptEvents_WorksheetActivatedEventHandler(object sender, IAdaptEvents_WorksheetActivatedEvent e);
    public delegate void IAdaptEvents_WorksheetDeactivatedEventHandler(object sender, IAdaptEvents_WorksheetDeactivatedEvent e);
    public delegate void IAdaptEvents_SuspendScriptingEventHandler(object sender, IAdaptEvents_SuspendScriptingEvent e);
    public delegate void IAdaptEvents_StartRecalcEventHandler(object sender, IAdaptEvents_StartRecalcEvent e);
    public delegate void IAdaptEvents_StatusChangeEventHandler(object sender, IAdaptEvents_StatusChangeEvent e);


	#endregion
}
