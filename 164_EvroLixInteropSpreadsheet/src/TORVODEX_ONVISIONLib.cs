/*
 * Exposes spreadsheet action codes and two COM action classes to .NET. Enum members hold the exact
 * integers the COM side uses, so renumbering one breaks interop. The classes have no managed
 * bodies: the runtime routes each extern method through COM interop to the member with its DispId.
 */
namespace EvroLix.InteropSpreadsheet {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// FHidden hides this type in type-library browsers. The results are not zero-based: negative
    /// one reports an error, and zero means no action was defined.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum ActionExecutionResult
    {
        // Fields
        aerBatchPrint = 4,
        aerCloseDialog = 7,
        aerError = -1,
        aerExportReport = 5,
        aerFinished = 1,
        aerMultipleAvailable = 2,
        aerNoActionDefined = 0,
        aerOpenDialog = 6,
        aerSelectMember = 3
    }

    /// <summary>
    /// Apart from ahUndefined, the holders occupy the consecutive block 0x443 to 0x447, though
    /// ahScript and ahReport are listed out of numeric order.
    /// </summary>
    public enum ActionHolder
    {
        // Fields
        ahButton = 0x444,
        ahCell = 0x443,
        ahListview = 0x445,
        ahScript = 0x447,
        ahUndefined = 0,
        ahReport = 0x446
    }
    
    public enum ActionMode
    {
        // Fields
        amButtonClick = 0x40f,
        amCellEdited = 0x40b,
        amDrag = 0x40c,
        amDrop = 0x40d,
        amHyperlink = 0x407,
        amHyperlinkRPopup = 0x409,
        amLPopup = 0x408,
        amOnReportLoaded = 0x40e,
        amRPopup = 0x40a,
        amSelChange = 0x410,
        amUndefined = 0
    }

    public enum ActionType
    {
        // Fields
        atJump = 0x3f3,
        atRecalcReport = 0x3f5,
        atSelectElement = 0x3f6,
        atSetParameters = 0x3f4,
        atUndefined = 0
    }

    #region "Coclasses"

    /// <summary>
    /// Parameter(Index) calls dispatch member 6 and returns the result as a COM interface pointer
    /// marshaled to ActionParameter.
    /// </summary>
    [Guid("AECBFABF-07FE-4E14-A998-8F834CC3AECC")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class ActionClass : IAction, Action
    {
        // Methods
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ActionParameter Parameter(int Index);
    }

    /// <summary>
    /// Action(Index) calls dispatch member 4 and returns one Action from the collection as a
    /// marshaled COM interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("FA9D5B18-159D-4E80-BB32-639F98B470F7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class ActionsClass : IActions, Actions
    {
        // Methods
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Action Action(int Index);
    }
    #endregion
}
