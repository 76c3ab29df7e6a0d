/*
 * Declares the interop types that the spreadsheet control's objects are used through: one
 * interface per creatable object, each tying its GUID and member interface to a coclass, plus the
 * control's event interface and the provider that implements its events. Because each interface
 * carries CoClass, C# lets code write new Range() and get an instance of RangeClass typed as the
 * interface. A handler added to IAdaptEvents_Event on a Spreadsheet reference goes, through
 * ComEventInterface, to IAdaptEvents_EventProvider, whose accessors forward it to add_ and remove_
 * methods. The provider holds the connection point and the sink helpers with their cookies, which
 * Finalize unadvises and releases under a lock.
 */
namespace EvroLix.InteropSpreadsheet
{
    using System.Runtime.InteropServices;

    // The coclass interfaces and the event interface that tlbimp writes beside the classes of the spreadsheet
    // control's type library; the control itself is the native client's ActiveX control, which is not here.

    [ComImport, Guid("21B83D49-7BA7-422D-9A6F-F8F8860E959E"), CoClass(typeof(ActionClass))]
    public interface Action : IAction
    {
    }

    /// <summary>
    /// ComImport marks the type as defined by COM, so the runtime never builds its layout from C#.
    /// The Guid is the identity used when the object is queried for the interface, and CoClass
    /// names the class that new Actions() instantiates. Like every interface here, it adds no
    /// members of its own, so everything callable comes from IActions.
    /// </summary>
    [ComImport, Guid("17234DF7-770C-4759-98D4-0A40DC2AF786"), CoClass(typeof(ActionsClass))]
    public interface Actions : IActions
    {
    }

    [ComImport, Guid("8ED212D7-E20D-4D0F-9BA3-B85662BAB66C"), CoClass(typeof(ActiveXControlClass))]
    public interface ActiveXControl : IActiveXControl
    {
    }

    [ComImport, Guid("A7DCF0A4-8DE2-4D02-A9EC-AFFDA78FD78B"), CoClass(typeof(ActiveXControlsClass))]
    public interface ActiveXControls : IActiveXControls
    {
    }

    /// <summary>
    /// This is the type that GetOlap on the spreadsheet host returns. Calls on it go to the members
    /// of IAdaptOlap.
    /// </summary>
    [ComImport, Guid("DC481C0C-AD3F-4BDA-83A4-0938F682681C"), CoClass(typeof(AdaptOlapClass))]
    public interface AdaptOlap : IAdaptOlap
    {
    }

    [ComImport, Guid("18B9E2AA-73B8-4F71-B760-15C94E5A1A87"), CoClass(typeof(ArcClass))]
    public interface Arc : IArc
    {
    }

    [ComImport, Guid("E25781D9-1498-450F-8275-FE715ADDB10A"), CoClass(typeof(ArcsClass))]
    public interface Arcs : IArcs
    {
    }

    [ComImport, Guid("34FE2BDE-5765-4410-91D2-C81DB1C28EC1"), CoClass(typeof(ButtonObjectClass))]
    public interface ButtonObject : IButtonObject
    {
    }

    [ComImport, Guid("F06925C3-F311-4F33-9E08-ACBAE6E1D138"), CoClass(typeof(ButtonObjectsClass))]
    public interface ButtonObjects : IButtonObjects
    {
    }

    [ComImport, Guid("7CD06919-4EE5-48A9-B817-F7E4991B792C"), CoClass(typeof(CharactersClass))]
    public interface Characters : ICharacters
    {
    }

    [ComImport, Guid("6D1515FB-E4A0-423B-B77B-C13512D96703"), CoClass(typeof(ChartObjectClass))]
    public interface ChartObject : IChartObject
    {
    }

    [ComImport, Guid("331B36CB-2F99-4436-AF50-0DC16974E688"), CoClass(typeof(ChartObjectsClass))]
    public interface ChartObjects : IChartObjects
    {
    }

    /// <summary>
    /// The Dialog interfaces follow one pattern. Each pairs with the coclass of the same name plus
    /// Class and takes all of its members from the I-prefixed interface of the same name.
    /// </summary>
    [ComImport, Guid("650ADBB8-4549-4B4A-8C70-082FA5CBC5C2"), CoClass(typeof(DialogAutoFillClass))]
    public interface DialogAutoFill : IDialogAutoFill
    {
    }

    [ComImport, Guid("CAE322CC-F372-4E2A-AB86-F24FE33D97BE"), CoClass(typeof(DialogAutoFormatClass))]
    public interface DialogAutoFormat : IDialogAutoFormat
    {
    }

    [ComImport, Guid("E38D276B-8B7B-407C-A228-36A6A72A6630"), CoClass(typeof(DialogCellsClass))]
    public interface DialogCells : IDialogCells
    {
    }

    [ComImport, Guid("B99F4D3F-902F-4535-8EC5-0F9481BDF147"), CoClass(typeof(DialogColumnsClass))]
    public interface DialogColumns : IDialogColumns
    {
    }

    [ComImport, Guid("221DD0A1-CBB4-4475-B5A1-3D4DDFE042A1"), CoClass(typeof(DialogDeleteCellsClass))]
    public interface DialogDeleteCells : IDialogDeleteCells
    {
    }

    [ComImport, Guid("3D80BF49-2A86-4F7B-8A0C-D9A9C2FAAFB4"), CoClass(typeof(DialogDeleteContentsClass))]
    public interface DialogDeleteContents : IDialogDeleteContents
    {
    }

    [ComImport, Guid("AB6AEF49-1C8E-406E-A8DF-5F09C6CC54C0"), CoClass(typeof(DialogDrawingObjectsClass))]
    public interface DialogDrawingObjects : IDialogDrawingObjects
    {
    }

    [ComImport, Guid("67383661-3A5C-4C11-B68A-5C3ED2B15852"), CoClass(typeof(DialogInsertCellsClass))]
    public interface DialogInsertCells : IDialogInsertCells
    {
    }

    [ComImport, Guid("DE51B1B6-F190-475A-98FA-0EF4C0791B66"), CoClass(typeof(DialogInsertFunctionClass))]
    public interface DialogInsertFunction : IDialogInsertFunction
    {
    }

    [ComImport, Guid("D377BAE7-5365-4033-A16F-C37F9EEA0B3C"), CoClass(typeof(DialogInsertNoteClass))]
    public interface DialogInsertNote : IDialogInsertNote
    {
    }

    [ComImport, Guid("B3AE8B3D-D646-4B4E-927F-1253015FDA75"), CoClass(typeof(DialogRowsClass))]
    public interface DialogRows : IDialogRows
    {
    }

    [ComImport, Guid("264E0BFB-2F81-4D49-A53A-1F27EE3D46A1"), CoClass(typeof(DialogSheetClass))]
    public interface DialogSheet : IDialogSheet
    {
    }

    [ComImport, Guid("3BB0F666-EEC7-4EAB-86EC-0B74902512B6"), CoClass(typeof(DialogZoomClass))]
    public interface DialogZoom : IDialogZoom
    {
    }

    [ComImport, Guid("919C6DB1-2FC4-4983-B1BF-0E96F21BDDF8"), CoClass(typeof(DrawObjectClass))]
    public interface DrawObject : IDrawObject
    {
    }

    [ComImport, Guid("F30AD27E-3257-4ADF-A2AE-998272DACEB8"), CoClass(typeof(DrawObjectsClass))]
    public interface DrawObjects : IDrawObjects
    {
    }

    [ComImport, Guid("7B82FB42-8DFD-4D3D-B54F-E0E90F312BF2"), CoClass(typeof(DrawingObjectsClass))]
    public interface DrawingObjects : IDrawingObjects
    {
    }

    [ComImport, Guid("87E738F8-428A-4AD0-8698-69B95797F6F6"), CoClass(typeof(EditorPictureClass))]
    public interface EditorPicture : IEditorPicture
    {
    }

    /// <summary>
    /// Its members come from IPictures, not from an interface named after EditorPictures. The
    /// coclass that new EditorPictures() creates is EditorPicturesClass.
    /// </summary>
    [ComImport, Guid("935D83FA-1F21-4376-A432-4CDD9E1E040B"), CoClass(typeof(EditorPicturesClass))]
    public interface EditorPictures : IPictures
    {
    }

    [ComImport, Guid("3815C986-4D9B-4FE8-B5EF-C6FFE78972B8"), CoClass(typeof(GroupObjectClass))]
    public interface GroupObject : IGroupObject
    {
    }

    [ComImport, Guid("3549B13C-11B2-442F-8A33-6730C03D49A1"), CoClass(typeof(GroupObjectsClass))]
    public interface GroupObjects : IGroupObjects
    {
    }

    /// <summary>
    /// Built on IOlapBlock, and HyperBlocks below is built on IOlapBlocks. The names differ from
    /// the interfaces they expose, so a HyperBlock reference offers exactly the IOlapBlock members.
    /// </summary>
    [ComImport, Guid("D7A38057-5AA8-4035-AB88-205CE72FA17C"), CoClass(typeof(HyperBlockClass))]
    public interface HyperBlock : IOlapBlock
    {
    }

    [ComImport, Guid("CE88213B-F467-44BB-B7BF-BC818F63CBE6"), CoClass(typeof(HyperBlocksClass))]
    public interface HyperBlocks : IOlapBlocks
    {
    }

    [ComImport, Guid("21B83D49-7BA7-422D-9A6F-F8F8860D949D"), CoClass(typeof(JumpClass))]
    public interface Jump : IJump
    {
    }

    [ComImport, Guid("83F124D1-4182-4881-BA51-D8CDB98286C1"), CoClass(typeof(LineClass))]
    public interface Line : ILine
    {
    }

    [ComImport, Guid("85A2C26C-4A5C-414D-9EC2-CAB60B4CAF0E"), CoClass(typeof(LinesClass))]
    public interface Lines : ILines
    {
    }

    [ComImport, Guid("9565F895-336B-4D27-B13A-C56767C2DBE6"), CoClass(typeof(ListViewObjectClass))]
    public interface ListViewObject : IListViewObject
    {
    }

    [ComImport, Guid("E8A2C0E1-4C1D-4832-A0BC-8F5E862B2B80"), CoClass(typeof(ListViewObjectsClass))]
    public interface ListViewObjects : IListViewObjects
    {
    }

    [ComImport, Guid("408B3992-5EF0-4807-9F44-C26EB10FE33B"), CoClass(typeof(OLEObjectsClass))]
    public interface OLEObjects : IOLEObjects
    {
    }

    [ComImport, Guid("8B76B202-547B-4D35-9893-2F45E9AEF851"), CoClass(typeof(OlapPageClass))]
    public interface OlapPage : IOlapPage
    {
    }

    [ComImport, Guid("207D51FA-D9C1-48BB-AEF8-961FB968D0FB"), CoClass(typeof(OutlineClass))]
    public interface Outline : IOutline
    {
    }

    [ComImport, Guid("121A7481-1744-4BDE-AEC0-56B6840901F5"), CoClass(typeof(OvalClass))]
    public interface Oval : IOval
    {
    }

    [ComImport, Guid("6524ADF3-CE19-477D-B4B6-43036F987400"), CoClass(typeof(OvalsClass))]
    public interface Ovals : IOvals
    {
    }

    [ComImport, Guid("A352F05E-91F5-4BB6-AD5C-F8DA2F232D7E"), CoClass(typeof(PageSetupClass))]
    public interface PageSetup : IPageSetup
    {
    }

    [ComImport, Guid("1F2AA3AE-CEF6-4292-B122-A4B96626F8F8"), CoClass(typeof(PaneClass))]
    public interface Pane : IPane
    {
    }

    [ComImport, Guid("36EE7AC5-C6AF-4357-B17A-05141B84FBBD"), CoClass(typeof(PanesClass))]
    public interface Panes : IPanes
    {
    }

    [ComImport, Guid("5D499BA5-32A9-48DE-931C-E273E233575E"), CoClass(typeof(PolygonClass))]
    public interface Polygon : IPolygon
    {
    }

    [ComImport, Guid("6BD17E42-47E7-4153-ACA2-B62EDBA48C04"), CoClass(typeof(PolygonsClass))]
    public interface Polygons : IPolygons
    {
    }

    [ComImport, Guid("05EF9D3D-D7CD-4B33-ACAC-41195D3CA18D"), CoClass(typeof(PrintSetupClass))]
    public interface PrintSetup : IPrintSetup
    {
    }

    [ComImport, Guid("C321B7F7-339B-44CC-A49B-1A325D8B0E77"), CoClass(typeof(RangeClass))]
    public interface Range : IRange
    {
    }

    /// <summary>
    /// Exposes IAreas, so the members available on a Ranges reference are those of IAreas.
    /// </summary>
    [ComImport, Guid("BB0093A1-D74D-4768-82F8-80FC447F3D33"), CoClass(typeof(RangesClass))]
    public interface Ranges : IAreas
    {
    }

    [ComImport, Guid("50592210-46D5-4DED-9CD8-A68F1AA627D3"), CoClass(typeof(RectangleClass))]
    public interface Rectangle : IRectangle
    {
    }

    [ComImport, Guid("779F9DD0-1D7F-4C65-B7CB-A71DDBE59365"), CoClass(typeof(RectanglesClass))]
    public interface Rectangles : IRectangles
    {
    }

    [ComImport, Guid("0C1F313C-E21C-4094-B625-7BA371FC123D"), CoClass(typeof(SelectElementClass))]
    public interface SelectElement : ISelectElement
    {
    }

    /// <summary>
    /// Combines the method interface IAdapt with the event interface IAdaptEvents_Event, so one
    /// reference can both call the control and subscribe to its events. The spreadsheet host casts
    /// the running control to IAdapt alone and receives events through its own connection point
    /// instead.
    /// </summary>
    [ComImport, Guid("586587AE-33D2-4586-B5DB-9AE43131F3EC"), CoClass(typeof(SpreadsheetClass))]
    public interface Spreadsheet : IAdapt, IAdaptEvents_Event
    {
    }

    [ComImport, Guid("E91EC9CB-43F8-4D10-8FF9-7A70F937B97D"), CoClass(typeof(StyleClass))]
    public interface Style : IStyle
    {
    }

    [ComImport, Guid("796DB7C7-9B69-4C8D-ADCD-47D56AC6A022"), CoClass(typeof(StylesClass))]
    public interface Styles : IStyles
    {
    }

    [ComImport, Guid("108BAB77-8B74-4C0D-86BB-2335DC127F8B"), CoClass(typeof(TextBoxClass))]
    public interface TextBox : ITextBox
    {
    }

    [ComImport, Guid("84055793-3209-4697-BD41-953E1CEB22D0"), CoClass(typeof(TextBoxesClass))]
    public interface TextBoxes : ITextBoxes
    {
    }

    /// <summary>
    /// IWorksheet, which this interface extends, is the type that the host's ActiveWorksheet
    /// property returns.
    /// </summary>
    [ComImport, Guid("210A8649-7F55-4EE4-B1B4-D5384C9B2C47"), CoClass(typeof(WorksheetClass))]
    public interface Worksheet : IWorksheet
    {
    }

    [ComImport, Guid("85D63BB9-8AC9-4864-8570-A2EBAB3F19B0"), CoClass(typeof(WorksheetsClass))]
    public interface Worksheets : IWorksheets
    {
    }

    // Border and ActionParameter are returned by the objects above; their own interfaces are not in these files.
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Border
    {
    }

    /// <summary>
    /// Declared as a dispatch-only interface with no members, as Border is above. A reference of
    /// this type exposes nothing through early binding, and the object behind it can be reached
    /// only by name, the way InvokeMember reaches the host's properties.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ActionParameter
    {
    }

    /// <summary>
    /// Links these managed events to the COM source interface IAdaptEvents and names
    /// IAdaptEvents_EventProvider as the class that implements them, so adding a handler on a
    /// Spreadsheet reference runs the provider's accessors. FHidden hides the interface from
    /// type-library browsers, and ComVisible(false) keeps it out of COM export.
    /// </summary>
    [ComEventInterface(typeof(IAdaptEvents), typeof(IAdaptEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface IAdaptEvents_Event
    {
        /// <summary>
        /// The events follow the order of the source interface, and each has a handler type of its
        /// own. The spreadsheet host re-exposes the ones without arguments, such as RecalcObjects,
        /// as plain EventHandler.
        /// </summary>
        event IAdaptEvents_RecalcObjectsEventHandler RecalcObjects;
        event IAdaptEvents_ChangeReportEventHandler ChangeReport;
        event IAdaptEvents_OnCalcErrorEventHandler OnCalcError;
        event IAdaptEvents_OnChangeObjectNameEventHandler OnChangeObjectName;
        event IAdaptEvents_ObjectUndeleteEventHandler ObjectUndelete;
        event IAdaptEvents_ObjectPastedEventHandler ObjectPasted;
        event IAdaptEvents_StartDrillDownEventHandler StartDrillDown;
        event IAdaptEvents_EndDrillDownEventHandler EndDrillDown;
        event IAdaptEvents_PrePageSetupEventHandler PrePageSetup;
        event IAdaptEvents_GridClickEventHandler GridClick;
        event IAdaptEvents_ListObjectSelectEventHandler ListObjectSelect;
        event IAdaptEvents_ListObjectDeSelectEventHandler ListObjectDeSelect;
        event IAdaptEvents_ActionExecutingEventHandler ActionExecuting;
        event IAdaptEvents_OnScrollEventHandler OnScroll;
        event IAdaptEvents_OnPickListSelectionChangeEventHandler OnPickListSelectionChange;
        event IAdaptEvents_ActionExecutedEventHandler ActionExecuted;
        event IAdaptEvents_PreWriteBackEventHandler PreWriteBack;
        event IAdaptEvents_PostWriteBackEventHandler PostWriteBack;
        event IAdaptEvents_GetHtmlExportEventHandler GetHtmlExport;
        event IAdaptEvents_BeforePrintEventHandler BeforePrint;
        event IAdaptEvents_OpenDialogEventHandler OpenDialog;
        event IAdaptEvents_CloseDialogEventHandler CloseDialog;
        event IAdaptEvents_PrepareOpenDialogEventHandler PrepareOpenDialog;
        /// <summary>
        /// The provider implements this event explicitly as IAdaptEvents_Event.ModfiedChanged and
        /// forwards it to add_ModfiedChanged, so a rename must change all three names together.
        /// </summary>
        event IAdaptEvents_ModfiedChangedEventHandler ModfiedChanged;
        event IAdaptEvents_GetPdfExportEventHandler GetPdfExport;
        event IAdaptEvents_JumpExecutingEventHandler JumpExecuting;
        event IAdaptEvents_SuspendScriptingEventHandler SuspendScripting;
        /// <summary>
        /// Click, KeyDown, KeyUp and the mouse events keep their plain names here, because this
        /// interface inherits nothing they could clash with. The host, which derives from Control,
        /// renames them with an Event suffix.
        /// </summary>
        event IAdaptEvents_ClickEventHandler Click;
        event IAdaptEvents_DblClickEventHandler DblClick;
        event IAdaptEvents_KeyDownEventHandler KeyDown;
        event IAdaptEvents_KeyUpEventHandler KeyUp;
        event IAdaptEvents_MouseDownEventHandler MouseDown;
        event IAdaptEvents_MouseMoveEventHandler MouseMove;
        event IAdaptEvents_MouseUpEventHandler MouseUp;
        event IAdaptEvents_ReadyStateChangeEventHandler ReadyStateChange;
        event IAdaptEvents_CancelEditEventHandler CancelEdit;
        event IAdaptEvents_StartEditEventHandler StartEdit;
        event IAdaptEvents_EndEditEventHandler EndEdit;
        event IAdaptEvents_SelectionChangeEventHandler SelectionChange;
        event IAdaptEvents_StartRecalcEventHandler StartRecalc;
        event IAdaptEvents_EndRecalcEventHandler EndRecalc;
        event IAdaptEvents_DeleteEventHandler Delete;
        event IAdaptEvents_PreCellChangeFromEditEventHandler PreCellChangeFromEdit;
        event IAdaptEvents_PostCellChangeFromEditEventHandler PostCellChangeFromEdit;
        event IAdaptEvents_WorksheetActivatedEventHandler WorksheetActivated;
        event IAdaptEvents_WorksheetDeactivatedEventHandler WorksheetDeactivated;
        event IAdaptEvents_StatusChangeEventHandler StatusChange;
        event IAdaptEvents_ObjectDeleteEventHandler ObjectDelete;
        event IAdaptEvents_ObjectCreateEventHandler ObjectCreate;
        event IAdaptEvents_ObjectEventEventHandler ObjectEvent;
        event IAdaptEvents_ObjectCopyEventHandler ObjectCopy;
        event IAdaptEvents_ObjectLoadEventHandler ObjectLoad;
        event IAdaptEvents_ObjectPropertyChangedEventHandler ObjectPropertyChanged;
        event IAdaptEvents_StartPreviewEventHandler StartPreview;
        event IAdaptEvents_EndPreviewEventHandler EndPreview;
    }

    internal sealed partial class IAdaptEvents_EventProvider
    {
        /// <summary>
        /// This is an explicit implementation, reachable only through an IAdaptEvents_Event
        /// reference, which is how the runtime routes handlers added on the control's interface. C#
        /// requires both add and remove accessors for an explicit event; each one forwards the
        /// delegate unchanged to the add_ or remove_ method of the same name.
        /// </summary>
        event IAdaptEvents_RecalcObjectsEventHandler IAdaptEvents_Event.RecalcObjects
        {
            add { add_RecalcObjects(value); }
            remove { remove_RecalcObjects(value); }
        }

        event IAdaptEvents_ChangeReportEventHandler IAdaptEvents_Event.ChangeReport
        {
            add { add_ChangeReport(value); }
            remove { remove_ChangeReport(value); }
        }

        event IAdaptEvents_OnCalcErrorEventHandler IAdaptEvents_Event.OnCalcError
        {
            add { add_OnCalcError(value); }
            remove { remove_OnCalcError(value); }
        }

        event IAdaptEvents_OnChangeObjectNameEventHandler IAdaptEvents_Event.OnChangeObjectName
        {
            add { add_OnChangeObjectName(value); }
            remove { remove_OnChangeObjectName(value); }
        }

        event IAdaptEvents_ObjectUndeleteEventHandler IAdaptEvents_Event.ObjectUndelete
        {
            add { add_ObjectUndelete(value); }
            remove { remove_ObjectUndelete(value); }
        }

        event IAdaptEvents_ObjectPastedEventHandler IAdaptEvents_Event.ObjectPasted
        {
            add { add_ObjectPasted(value); }
            remove { remove_ObjectPasted(value); }
        }

        event IAdaptEvents_StartDrillDownEventHandler IAdaptEvents_Event.StartDrillDown
        {
            add { add_StartDrillDown(value); }
            remove { remove_StartDrillDown(value); }
        }

        event IAdaptEvents_EndDrillDownEventHandler IAdaptEvents_Event.EndDrillDown
        {
            add { add_EndDrillDown(value); }
            remove { remove_EndDrillDown(value); }
        }

        event IAdaptEvents_PrePageSetupEventHandler IAdaptEvents_Event.PrePageSetup
        {
            add { add_PrePageSetup(value); }
            remove { remove_PrePageSetup(value); }
        }

        event IAdaptEvents_GridClickEventHandler IAdaptEvents_Event.GridClick
        {
            add { add_GridClick(value); }
            remove { remove_GridClick(value); }
        }

        event IAdaptEvents_ListObjectSelectEventHandler IAdaptEvents_Event.ListObjectSelect
        {
            add { add_ListObjectSelect(value); }
            remove { remove_ListObjectSelect(value); }
        }

        event IAdaptEvents_ListObjectDeSelectEventHandler IAdaptEvents_Event.ListObjectDeSelect
        {
            add { add_ListObjectDeSelect(value); }
            remove { remove_ListObjectDeSelect(value); }
        }

        event IAdaptEvents_ActionExecutingEventHandler IAdaptEvents_Event.ActionExecuting
        {
            add { add_ActionExecuting(value); }
            remove { remove_ActionExecuting(value); }
        }

        event IAdaptEvents_OnScrollEventHandler IAdaptEvents_Event.OnScroll
        {
            add { add_OnScroll(value); }
            remove { remove_OnScroll(value); }
        }

        event IAdaptEvents_OnPickListSelectionChangeEventHandler IAdaptEvents_Event.OnPickListSelectionChange
        {
            add { add_OnPickListSelectionChange(value); }
            remove { remove_OnPickListSelectionChange(value); }
        }

        event IAdaptEvents_ActionExecutedEventHandler IAdaptEvents_Event.ActionExecuted
        {
            add { add_ActionExecuted(value); }
            remove { remove_ActionExecuted(value); }
        }

        event IAdaptEvents_PreWriteBackEventHandler IAdaptEvents_Event.PreWriteBack
        {
            add { add_PreWriteBack(value); }
            remove { remove_PreWriteBack(value); }
        }

        event IAdaptEvents_PostWriteBackEventHandler IAdaptEvents_Event.PostWriteBack
        {
            add { add_PostWriteBack(value); }
            remove { remove_PostWriteBack(value); }
        }

        event IAdaptEvents_GetHtmlExportEventHandler IAdaptEvents_Event.GetHtmlExport
        {
            add { add_GetHtmlExport(value); }
            remove { remove_GetHtmlExport(value); }
        }

        event IAdaptEvents_BeforePrintEventHandler IAdaptEvents_Event.BeforePrint
        {
            add { add_BeforePrint(value); }
            remove { remove_BeforePrint(value); }
        }

        event IAdaptEvents_OpenDialogEventHandler IAdaptEvents_Event.OpenDialog
        {
            add { add_OpenDialog(value); }
            remove { remove_OpenDialog(value); }
        }

        event IAdaptEvents_CloseDialogEventHandler IAdaptEvents_Event.CloseDialog
        {
            add { add_CloseDialog(value); }
            remove { remove_CloseDialog(value); }
        }

        event IAdaptEvents_PrepareOpenDialogEventHandler IAdaptEvents_Event.PrepareOpenDialog
        {
            add { add_PrepareOpenDialog(value); }
            remove { remove_PrepareOpenDialog(value); }
        }

        event IAdaptEvents_ModfiedChangedEventHandler IAdaptEvents_Event.ModfiedChanged
        {
            add { add_ModfiedChanged(value); }
            remove { remove_ModfiedChanged(value); }
        }

        event IAdaptEvents_GetPdfExportEventHandler IAdaptEvents_Event.GetPdfExport
        {
            add { add_GetPdfExport(value); }
            remove { remove_GetPdfExport(value); }
        }

        event IAdaptEvents_JumpExecutingEventHandler IAdaptEvents_Event.JumpExecuting
        {
            add { add_JumpExecuting(value); }
            remove { remove_JumpExecuting(value); }
        }

        event IAdaptEvents_SuspendScriptingEventHandler IAdaptEvents_Event.SuspendScripting
        {
            add { add_SuspendScripting(value); }
            remove { remove_SuspendScripting(value); }
        }

        /// <summary>
        /// These accessors implement the interface's Click, the event that the spreadsheet host
        /// surfaces as ClickEvent.
        /// </summary>
        event IAdaptEvents_ClickEventHandler IAdaptEvents_Event.Click
        {
            add { add_Click(value); }
            remove { remove_Click(value); }
        }

        event IAdaptEvents_DblClickEventHandler IAdaptEvents_Event.DblClick
        {
            add { add_DblClick(value); }
            remove { remove_DblClick(value); }
        }

        event IAdaptEvents_KeyDownEventHandler IAdaptEvents_Event.KeyDown
        {
            add { add_KeyDown(value); }
            remove { remove_KeyDown(value); }
        }

        event IAdaptEvents_KeyUpEventHandler IAdaptEvents_Event.KeyUp
        {
            add { add_KeyUp(value); }
            remove { remove_KeyUp(value); }
        }

        event IAdaptEvents_MouseDownEventHandler IAdaptEvents_Event.MouseDown
        {
            add { add_MouseDown(value); }
            remove { remove_MouseDown(value); }
        }

        event IAdaptEvents_MouseMoveEventHandler IAdaptEvents_Event.MouseMove
        {
            add { add_MouseMove(value); }
            remove { remove_MouseMove(value); }
        }

        event IAdaptEvents_MouseUpEventHandler IAdaptEvents_Event.MouseUp
        {
            add { add_MouseUp(value); }
            remove { remove_MouseUp(value); }
        }

        event IAdaptEvents_ReadyStateChangeEventHandler IAdaptEvents_Event.ReadyStateChange
        {
            add { add_ReadyStateChange(value); }
            remove { remove_ReadyStateChange(value); }
        }

        event IAdaptEvents_CancelEditEventHandler IAdaptEvents_Event.CancelEdit
        {
            add { add_CancelEdit(value); }
            remove { remove_CancelEdit(value); }
        }

        event IAdaptEvents_StartEditEventHandler IAdaptEvents_Event.StartEdit
        {
            add { add_StartEdit(value); }
            remove { remove_StartEdit(value); }
        }

        event IAdaptEvents_EndEditEventHandler IAdaptEvents_Event.EndEdit
        {
            add { add_EndEdit(value); }
            remove { remove_EndEdit(value); }
        }

        event IAdaptEvents_SelectionChangeEventHandler IAdaptEvents_Event.SelectionChange
        {
            add { add_SelectionChange(value); }
            remove { remove_SelectionChange(value); }
        }

        event IAdaptEvents_StartRecalcEventHandler IAdaptEvents_Event.StartRecalc
        {
            add { add_StartRecalc(value); }
            remove { remove_StartRecalc(value); }
        }

        event IAdaptEvents_EndRecalcEventHandler IAdaptEvents_Event.EndRecalc
        {
            add { add_EndRecalc(value); }
            remove { remove_EndRecalc(value); }
        }

        event IAdaptEvents_DeleteEventHandler IAdaptEvents_Event.Delete
        {
            add { add_Delete(value); }
            remove { remove_Delete(value); }
        }

        event IAdaptEvents_PreCellChangeFromEditEventHandler IAdaptEvents_Event.PreCellChangeFromEdit
        {
            add { add_PreCellChangeFromEdit(value); }
            remove { remove_PreCellChangeFromEdit(value); }
        }

        event IAdaptEvents_PostCellChangeFromEditEventHandler IAdaptEvents_Event.PostCellChangeFromEdit
        {
            add { add_PostCellChangeFromEdit(value); }
            remove { remove_PostCellChangeFromEdit(value); }
        }

        event IAdaptEvents_WorksheetActivatedEventHandler IAdaptEvents_Event.WorksheetActivated
        {
            add { add_WorksheetActivated(value); }
            remove { remove_WorksheetActivated(value); }
        }

        event IAdaptEvents_WorksheetDeactivatedEventHandler IAdaptEvents_Event.WorksheetDeactivated
        {
            add { add_WorksheetDeactivated(value); }
            remove { remove_WorksheetDeactivated(value); }
        }

        event IAdaptEvents_StatusChangeEventHandler IAdaptEvents_Event.StatusChange
        {
            add { add_StatusChange(value); }
            remove { remove_StatusChange(value); }
        }

        event IAdaptEvents_ObjectDeleteEventHandler IAdaptEvents_Event.ObjectDelete
        {
            add { add_ObjectDelete(value); }
            remove { remove_ObjectDelete(value); }
        }

        event IAdaptEvents_ObjectCreateEventHandler IAdaptEvents_Event.ObjectCreate
        {
            add { add_ObjectCreate(value); }
            remove { remove_ObjectCreate(value); }
        }

        event IAdaptEvents_ObjectEventEventHandler IAdaptEvents_Event.ObjectEvent
        {
            add { add_ObjectEvent(value); }
            remove { remove_ObjectEvent(value); }
        }

        event IAdaptEvents_ObjectCopyEventHandler IAdaptEvents_Event.ObjectCopy
        {
            add { add_ObjectCopy(value); }
            remove { remove_ObjectCopy(value); }
        }

        event IAdaptEvents_ObjectLoadEventHandler IAdaptEvents_Event.ObjectLoad
        {
            add { add_ObjectLoad(value); }
            remove { remove_ObjectLoad(value); }
        }

        event IAdaptEvents_ObjectPropertyChangedEventHandler IAdaptEvents_Event.ObjectPropertyChanged
        {
            add { add_ObjectPropertyChanged(value); }
            remove { remove_ObjectPropertyChanged(value); }
        }

        event IAdaptEvents_StartPreviewEventHandler IAdaptEvents_Event.StartPreview
        {
            add { add_StartPreview(value); }
            remove { remove_StartPreview(value); }
        }

        /// <summary>
        /// Like every pair before it, this one passes value straight through. No accessor here
        /// stores a delegate, so subscription state lives in whatever add_EndPreview keeps.
        /// </summary>
        event IAdaptEvents_EndPreviewEventHandler IAdaptEvents_Event.EndPreview
        {
            add { add_EndPreview(value); }
            remove { remove_EndPreview(value); }
        }

        // Unadvises every sink and releases the connection point (Dispose calls it).
        private void Finalize()
        {
            // Locks on the provider instance so that two concurrent calls cannot both walk the
            // sink list and release the connection point. The second call finds m_ConnectionPoint
            // already null and returns without doing anything.
            lock (this)
            {
                // Repeat calls do nothing, because the first call clears the connection point at
                // its end and drops the sink list with it.
                if (m_ConnectionPoint != null)
                {
                    // Each sink helper holds the cookie that its advise returned. Every one is
                    // unadvised on this connection point before the point itself is released,
                    // since the cookies are valid only against it. With three helpers subscribed,
                    // three Unadvise calls run, followed by one release.
                    foreach (IAdaptEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    // ReleaseComObject drops the runtime wrapper's reference to the connection
                    // point. Clearing the field next means this provider never uses the released
                    // wrapper again.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    // The sink list is cleared too, so the helpers and the handlers they hold are
                    // no longer reachable from the provider.
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
