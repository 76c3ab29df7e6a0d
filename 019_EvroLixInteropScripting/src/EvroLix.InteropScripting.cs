/*
 * Declares the managed view of a scripting host's COM automation surface, so .NET code can drive
 * the host and receive its events. Every interface is a ComImport dispatch interface. Each call
 * goes through IDispatch using the member's DispId, so the names and the order of declaration do
 * not decide what is invoked. IApplication is the entry object. Its factory and getter methods
 * return further objects, some as the typed interfaces declared here and others as bare IDispatch.
 * IApplicationEvents and the four delegates describe the callbacks the host can raise.
 */
namespace EvroLix.InteropScripting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Every member is called late-bound by DispId, so ids here may jump and repeat no order.
    /// Changing a DispId silently rebinds the call to a different host member. The Guid has to
    /// match the host's interface id, or the cast to this interface fails.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("FB0B74B9-7607-437B-ABCD-298DBEBAAD34")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IApplication
    {
        
        /// <summary>
        /// Unlike most factories here, the result is marshaled as a typed interface pointer of
        /// InputDialog. CreateFileDialog at DispId 12 returns a plain IDispatch object that callers
        /// must cast or bind late.
        /// </summary>
        [PreserveSig()]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        InputDialog CreateInputDialog();
        
        /// <summary>
        /// The result comes back as a late-bound IDispatch wrapper. ReleaseAleaAPI at DispId 36 is
        /// the matching parameterless call with no return value.
        /// </summary>
        [PreserveSig()]
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetAleaAPI();
        
        /// <summary>
        /// TypeLibFunc FHidden only hides the member from type-library browsers. It stays callable
        /// through its DispId like any other.
        /// </summary>
        [PreserveSig()]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(25)]
        sbyte ExecuteMDXStatement([MarshalAs(UnmanagedType.BStr)] string DBName, [MarshalAs(UnmanagedType.BStr)] string MDX);
        
        [PreserveSig()]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(30)]
        sbyte ExportList([MarshalAs(UnmanagedType.BStr)] string ListName, [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// Unlike ExportList, which returns sbyte, this returns a BSTR. ListName goes over as a
        /// VARIANT, so any automation-compatible value can be passed, not only a string.
        /// </summary>
        [PreserveSig()]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ImportList([MarshalAs(UnmanagedType.BStr)] string FileName, [MarshalAs(UnmanagedType.Struct)] object ListName);
        
        /// <summary>
        /// RGBColor is an int here, the same type RGBColor at DispId 33 returns, so that method's
        /// result can be passed straight in. The two bool flags carry no MarshalAs and use the
        /// interop default for COM booleans.
        /// </summary>
        [PreserveSig()]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(32)]
        sbyte SetReportWatermark([MarshalAs(UnmanagedType.BStr)] string Text, [MarshalAs(UnmanagedType.BStr)] string FontName, short FontSize, int RGBColor, int X, int Y, bool PrintOnly, bool EveryPage);
        
        [PreserveSig()]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(34)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetADOConnection([MarshalAs(UnmanagedType.BStr)] string DBName);
        
        [PreserveSig()]
        [DispId(36)]
        void ReleaseAleaAPI();
        
        /// <summary>
        /// AXObject is passed as IDispatch, so any late-bindable object fits. The host receives
        /// only the pointer and the symbolic name string.
        /// </summary>
        [PreserveSig()]
        [DispId(4)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        sbyte ConnectEvents([MarshalAs(UnmanagedType.BStr)] string SymbolicName, [MarshalAs(UnmanagedType.IDispatch)] object AXObject);
        
        /// <summary>
        /// The Ext variants at DispIds 8–10 have the same parameter lists as ShowError, ShowInfo
        /// and ShowQuestion but are separate host members with their own ids.
        /// </summary>
        [PreserveSig()]
        [DispId(5)]
        void ShowError([MarshalAs(UnmanagedType.BStr)] string ErrorText);
        
        [PreserveSig()]
        [DispId(6)]
        void ShowInfo([MarshalAs(UnmanagedType.BStr)] string InfoText);
        
        /// <summary>
        /// vaButtons is a VARIANT marked Optional, so COM callers may leave it out. The sbyte
        /// result is returned as is, because PreserveSig stops any HRESULT-to-exception mapping.
        /// </summary>
        [PreserveSig()]
        [DispId(7)]
        sbyte ShowQuestion([MarshalAs(UnmanagedType.BStr)] string QuestionText, [MarshalAs(UnmanagedType.Struct)] [Optional()] object vaButtons);
        
        [PreserveSig()]
        [DispId(8)]
        void ShowErrorExt([MarshalAs(UnmanagedType.BStr)] string ErrorText);
        
        [PreserveSig()]
        [DispId(9)]
        void ShowInfoExt([MarshalAs(UnmanagedType.BStr)] string InfoText);
        
        [PreserveSig()]
        [DispId(10)]
        sbyte ShowQuestionExt([MarshalAs(UnmanagedType.BStr)] string QuestionText, [MarshalAs(UnmanagedType.Struct)] [Optional()] object vaButtons);
        
        [PreserveSig()]
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateFileDialog();
        
        [PreserveSig()]
        [DispId(13)]
        sbyte SetGlobalVariable([MarshalAs(UnmanagedType.BStr)] string VariableName, [MarshalAs(UnmanagedType.BStr)] string NewValue);
        
        /// <summary>
        /// SetGlobalVariable only takes strings, but the value is read back as a VARIANT. Callers
        /// therefore have to check the runtime type of the returned object.
        /// </summary>
        [PreserveSig()]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetGlobalVariable([MarshalAs(UnmanagedType.BStr)] string VariableName);
        
        [PreserveSig()]
        [DispId(15)]
        sbyte SetGlobalListSelection([MarshalAs(UnmanagedType.BStr)] string ListName, [MarshalAs(UnmanagedType.BStr)] string NewSelection);
        
        /// <summary>
        /// Shared variables are read and written as BSTRs on both sides, unlike global variables.
        /// FreeSharedVar also returns a BSTR instead of the sbyte that SetSharedVar and IsShared
        /// return.
        /// </summary>
        [PreserveSig()]
        [DispId(16)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSharedVar([MarshalAs(UnmanagedType.BStr)] string VarName);
        
        [PreserveSig()]
        [DispId(17)]
        sbyte SetSharedVar([MarshalAs(UnmanagedType.BStr)] string VarName, [MarshalAs(UnmanagedType.BStr)] string Value);
        
        [PreserveSig()]
        [DispId(18)]
        sbyte IsShared([MarshalAs(UnmanagedType.BStr)] string VarName);
        
        [PreserveSig()]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FreeSharedVar([MarshalAs(UnmanagedType.BStr)] string VarName);
        
        /// <summary>
        /// The AleaObjectType argument chooses which host object comes back. The result is always
        /// an untyped IDispatch wrapper.
        /// </summary>
        [PreserveSig()]
        [DispId(21)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetAleaObject(AleaObjectType ObjectType);
        
        /// <summary>
        /// TimerID is a short, the same type that IApplicationEvents.OnTimer receives. That lets a
        /// handler compare the event's id with the one passed here.
        /// </summary>
        [PreserveSig()]
        [DispId(22)]
        sbyte SetTimer(short TimerID, int Interval, int RepCount);
        
        [PreserveSig()]
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetListDefinition([MarshalAs(UnmanagedType.BStr)] string ListName);
        
        [PreserveSig()]
        [DispId(24)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SetListDefinition([MarshalAs(UnmanagedType.BStr)] string ListName, [MarshalAs(UnmanagedType.BStr)] string Definition, bool Save);
        
        [PreserveSig()]
        [DispId(26)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetStoredObject([MarshalAs(UnmanagedType.BStr)] string ObjectName);
        
        [PreserveSig()]
        [DispId(27)]
        sbyte StoreObject([MarshalAs(UnmanagedType.BStr)] string ObjectName, [MarshalAs(UnmanagedType.IDispatch)] object ObjectRef);
        
        [PreserveSig()]
        [DispId(28)]
        void FreeStoredObject([MarshalAs(UnmanagedType.BStr)] string ObjectName);
        
        [PreserveSig()]
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExecuteXMLStatement([MarshalAs(UnmanagedType.BStr)] string xmlIn);
        
        /// <summary>
        /// Each channel is a byte, so every component is limited to 0–255 before the host combines
        /// them into one int.
        /// </summary>
        [PreserveSig()]
        [DispId(33)]
        int RGBColor(byte RedChannel, byte GreenChannel, byte BlueChannel);
        
        [PreserveSig()]
        [DispId(35)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetListMDX([MarshalAs(UnmanagedType.BStr)] string ListName, MDXType Type);
        
        /// <summary>
        /// The member collection goes out and comes back as a VARIANT, so the same kind of value
        /// read here can be handed back to SetPickListMembers.
        /// </summary>
        [PreserveSig()]
        [DispId(37)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPickListMembers([MarshalAs(UnmanagedType.BStr)] string ListName);
        
        [PreserveSig()]
        [DispId(38)]
        sbyte SetPickListMembers([MarshalAs(UnmanagedType.BStr)] string ListName, [MarshalAs(UnmanagedType.Struct)] object Members);
        
        [PreserveSig()]
        [DispId(39)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGlobalListSelection([MarshalAs(UnmanagedType.BStr)] string ListName);
        
        [PreserveSig()]
        [DispId(40)]
        sbyte SetReportVariable([MarshalAs(UnmanagedType.BStr)] string VariableName, [MarshalAs(UnmanagedType.BStr)] string NewValue);
        
        [PreserveSig()]
        [DispId(41)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetReportVariable([MarshalAs(UnmanagedType.BStr)] string VariableName);
        
        [PreserveSig()]
        [DispId(42)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDatasourceInfo([MarshalAs(UnmanagedType.BStr)] string DatasourceName);
    }
    
    /// <summary>
    /// Only Show is declared here, at DispId 6. Other host members of the dialog can still be
    /// reached only by late binding.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("EA7A2D64-8061-4655-AACB-719301934E84")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IInputDlg
    {
        
        [PreserveSig()]
        [DispId(6)]
        sbyte Show();
    }
    
    /// <summary>
    /// Show has DispId 10 here but DispId 6 on IInputDlg. The two interfaces cannot stand in for
    /// each other, even though the signatures match.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("4FD56A0B-EEB1-4988-99BA-91096FD97C53")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOpenSaveDialog
    {
        
        [DispId(10)]
        [PreserveSig()]
        sbyte Show();
    }
    
    /// <summary>
    /// Unlike the other interfaces, this one lacks FHidden, so it shows in type-library browsers.
    /// It holds no state. Each call gets the whole XML definition as a string and returns a string,
    /// and the list-returning members join their items with the given Separator.
    /// </summary>
    [Guid("6F0A3067-A7D5-4B58-BBB5-FD3CBAA09F52")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IPropertyHelper
    {
        
        [PreserveSig()]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SetProperty([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Property, [MarshalAs(UnmanagedType.BStr)] string Value);
        
        [PreserveSig()]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Property);
        
        [PreserveSig()]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetKeys([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Separator);
        
        [PreserveSig()]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperties([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Separator);
        
        [DispId(5)]
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetKeyValues([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Separator);
        
        [DispId(6)]
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropertyValues([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Property, [MarshalAs(UnmanagedType.BStr)] string Separator);
        
        /// <summary>
        /// Takes two complete definitions and returns one string. Neither input is changed on the
        /// host side, since both go in as BSTR values.
        /// </summary>
        [DispId(7)]
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MergeProperties([MarshalAs(UnmanagedType.BStr)] string XmlDefinition1, [MarshalAs(UnmanagedType.BStr)] string XmlDefinition2);
    }
    
    /// <summary>
    /// These are the callbacks the host invokes. An implementation must keep these DispIds, because
    /// the host dispatches events by id, not by name.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("EE87B51A-7240-4EAE-8712-F0297CEA8DED")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IApplicationEvents
    {
        
        [PreserveSig()]
        [DispId(1)]
        void OnScriptStart();
        
        [DispId(2)]
        [PreserveSig()]
        void OnScriptStop();
        
        [PreserveSig()]
        [DispId(3)]
        void OnTimer(short TimerID);
        
        /// <summary>
        /// The spreadsheet and point-of-view references arrive as IDispatch objects, so handlers
        /// use them through late binding.
        /// </summary>
        [PreserveSig()]
        [DispId(4)]
        void OnReportLoaded(ReportMode CurrentMode, [MarshalAs(UnmanagedType.IDispatch)] object SpreadsheetRef, [MarshalAs(UnmanagedType.IDispatch)] object PointOfViewRef);
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM. Each one mirrors the parameter list of
    /// the IApplicationEvents method with the matching name.
    /// </summary>
    [ComVisible(false)]
    public delegate void IApplicationEvents_OnScriptStartEventHandler();
    
    [ComVisible(false)]
    public delegate void IApplicationEvents_OnScriptStopEventHandler();
    
    [ComVisible(false)]
    public delegate void IApplicationEvents_OnTimerEventHandler(short TimerID);
    
    /// <summary>
    /// The parameters keep the same IDispatch MarshalAs attributes as OnReportLoaded, so the two
    /// signatures stay identical.
    /// </summary>
    [ComVisible(false)]
    public delegate void IApplicationEvents_OnReportLoadedEventHandler(ReportMode CurrentMode, [MarshalAs(UnmanagedType.IDispatch)] object SpreadsheetRef, [MarshalAs(UnmanagedType.IDispatch)] object PointOfViewRef);
}
