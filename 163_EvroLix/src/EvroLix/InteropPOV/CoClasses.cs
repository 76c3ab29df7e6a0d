namespace EvroLix.InteropPOV
{
    using System.Runtime.InteropServices;

    // The coclass interfaces and the event interface that tlbimp writes beside the classes of the point of
    // view control's type library; the control itself is the native client's ActiveX control, which is not here.

    [ComImport, Guid("F466B6F8-5A17-498C-97F5-3D630D79B6B5"), CoClass(typeof(PointOfViewControlClass))]
    public interface PointOfViewControl : _DPov, _DPovEvents_Event
    {
    }

    [ComImport, Guid("21612919-D47C-4A7B-9EF3-27E1E7C0BF24"), CoClass(typeof(DataPointsClass))]
    public interface DataPoints : IDataPoints
    {
    }

    [ComImport, Guid("A3D3C474-3106-4729-9781-A039435FBE3F")]
    public interface DataPoint : IDataPoint
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _DPovEvents_Event
    {
        event _DPovEvents_BeginLayoutEventHandler BeginLayout;
        event _DPovEvents_ClickEventHandler Click;
        event _DPovEvents_DeleteDataPointEventHandler DeleteDataPoint;
        event _DPovEvents_EndLayoutEventHandler EndLayout;
        event _DPovEvents_MouseMoveEventHandler MouseMove;
        event _DPovEvents_PasteOlapListEventHandler PasteOlapList;
        event _DPovEvents_PostSelectionChangeEventHandler PostSelectionChange;
        event _DPovEvents_PovSelectionChangeEventHandler PovSelectionChange;
        event _DPovEvents_UpdateSizeEventHandler UpdateSize;
    }
}
