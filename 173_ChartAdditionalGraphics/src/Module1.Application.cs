/*
 * Connects native MFC/ATL/standard-library structures, handled as raw pointers at fixed byte
 * offsets, to managed .NET objects such as the application, sessions, color tables, dialogs and
 * the script editor. Managed objects are reached through GCHandle values stored as 32-bit integers
 * in the first slot of native holder structures. For each holder, Init allocates a handle with a
 * null target, Set stores the object, Get reads it back, and Free releases the handle and zeroes
 * the slot, so Init must come first and Free last. Application and session calls follow a pointer
 * kept 20 bytes into the native object to reach the managed side. The remaining helpers read bit
 * flags, tree nodes and record fields at fixed offsets, run scalar-delete logic driven by bit 0 of
 * a flags word, or map managed enum values to native ones.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
/// <summary>
/// Turns the integer in the holder's first slot back into a GCHandle and casts its target, so the
/// slot must already hold a handle whose target is a CKPIFormulaDataTabControlEventHandler or the
/// cast throws.
/// </summary>
[System.Security.SecuritySafeCritical]
internal static unsafe CKPIFormulaDataTabControlEventHandler GetEventHandler(ra* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (CKPIFormulaDataTabControlEventHandler)handle.Target;
}

/// <summary>
/// A null new parent is passed to SetParent as a null window handle, which Win32 treats as making
/// the desktop the parent. The returned handle of the previous parent goes through fjb before being
/// returned.
/// </summary>
internal static unsafe CWnd* SetParentWindow(CWnd* window, CWnd* pWndNewParent) {
  HWND__* tmp;
  if (pWndNewParent == null)
   tmp = null;
  else
   tmp = pWndNewParent->m_hWnd;
     return fjb(SetParent(window->m_hWnd, tmp));
}

internal static unsafe void SetOwnerWindow(CWnd* window, CWnd* pOwnerWnd) {
  // Stores only the owner's raw window handle, or null when no owner is given, and makes no Win32
  // call here.
  window->m_hWndOwner = ((pOwnerWnd == null) ? null : pOwnerWnd->m_hWnd);
}

/// <summary>
/// The holder keeps two handle slots: the callbacks handle at offset 0 and the color-table handle
/// at offset 4, which is why 4 bytes are added before the cast.
/// </summary>
internal static unsafe void InvalidateColorTable(ColorTable.CManagedColorTableHolder* holder) {
   GetColorTable((ju*)((byte*)holder + 4)).Invalidate();
}

/// <summary>
/// Notifies the managed callbacks (slot at offset 0) before invalidating the color table (slot at
/// offset 4), so the callbacks learn of the release while the table is still valid.
/// </summary>
internal static unsafe void ReleaseColorTable(ColorTable.CManagedColorTableHolder* holder) {
   GetCallbacks((jt*)holder).UnmanagedWasReleased();
   GetColorTable((ju*)((byte*)holder + 4)).Invalidate();
}

/// <summary>
/// Allocates a normal GCHandle with a null target and writes its value as a 32-bit integer into the
/// holder's first 4 bytes. The matching Set call fills in the object later, and FreeCallbacksHolder
/// must eventually release it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecuritySafeCritical]
internal static unsafe jt* InitCallbacksHolder(jt* holder) {
    System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
    *(int*)holder = ptr.ToInt32();
    return holder;
}

/// <summary>
/// Frees the handle and then zeroes the slot, so a later read of the holder finds 0 rather than the
/// value of a released handle. Calling it before InitCallbacksHolder, or twice, would pass an
/// invalid handle to Free.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeCallbacksHolder(jt* holder) {
  System.IntPtr ptr = new IntPtr(*(int*)holder);
  GCHandle handle = (GCHandle)ptr;
  handle.Free();
  *(int*)holder = 0;
}

/// <summary>
/// Replaces the target of the existing handle instead of allocating a new one, so the handle value
/// in the slot stays the same and Free still releases it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe jt* SetCallbacksHolder(jt* holder, ColorTable.ManagedColorTableCallbacks t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

/// <summary>
/// Same read as GetCallbacks below; both cast the handle target to ManagedColorTableCallbacks.
/// </summary>
[System.Security.SecuritySafeCritical]
internal static unsafe ColorTable.ManagedColorTableCallbacks GetCallbacksValue(jt* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (ColorTable.ManagedColorTableCallbacks)handle.Target;
}

[System.Security.SecuritySafeCritical]
internal static unsafe ColorTable.ManagedColorTableCallbacks GetCallbacks(jt* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (ColorTable.ManagedColorTableCallbacks)handle.Target;
}

/// <summary>
/// Used on the slot at offset 4 of a color-table holder, the one that InvalidateColorTable and
/// ReleaseColorTable read.
/// </summary>
[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ju* SetColorTableHolder(ju* holder, EvroLix.Forms.Colors.IColorTable t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

[System.Security.SecuritySafeCritical]
internal static unsafe EvroLix.Forms.Colors.IColorTable GetColorTable(ju* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (EvroLix.Forms.Colors.IColorTable)handle.Target;
}

/// <summary>
/// Runs dhc on the holder first; memory is freed only when bit 0 of flags is set. For example,
/// flags 1 cleans up and deletes, while flags 0 only cleans up. The same pointer is returned either
/// way.
/// </summary>
internal static unsafe void* DeleteColorTableHolder(ColorTable.CManagedColorTableHolder* holder, uint flags) {
     dhc(holder);
  if ((flags & 1u) != 0)
   delete((void*)holder);
     return (void*)holder;
}

internal static unsafe void DestroyRefCount(std.tr1.re* counter) {
   fcv((std.tr1._Ref_count_base*)counter);
}

internal static unsafe void DestroyApp(CUIBridgeApp* app) {
   fjq(((CWinApp*)app));
}

internal static unsafe int InitInstance(CUIBridgeApp* app) {
     // AfxEnableControlContainer runs before fjo, so the setting is already in place when that
     // call runs and produces the returned result.
     AfxEnableControlContainer(0);
     return fjo(((CWinApp*)app));
}

internal static unsafe int ExitInstance(CUIBridgeApp* app) {
   return fjn(((CWinApp*)app));
}

/// <summary>
/// Ignores the application pointer and returns the same constant 5000 on every call.
/// </summary>
internal static unsafe uint GetDefaultDelay(CWinApp* app) {
   return 5000u;
}

internal static unsafe void* GetDefaultPointer(CWinApp* app) {
   return null;
}

internal static unsafe uint GetDefaultFlags(CWinApp* app) {
   return 0u;
}

/// <summary>
/// Each of the six flag getters reads the same 32-bit word at offset 172 and returns the masked bit
/// itself, not 0 or 1. For example, with the word at 0x2C, GetAppFlag8 returns 8, GetAppFlag4
/// returns 4 and GetAppFlag2 returns 0.
/// </summary>
internal static unsafe int GetAppFlag32(CWinApp* app) {
   return *(int*)((byte*)app + 172) & 32;
}

internal static unsafe int GetAppFlag16(CWinApp* app) {
   return *(int*)((byte*)app + 172) & 16;
}

internal static unsafe int GetAppFlag8(CWinApp* app) {
   return *(int*)((byte*)app + 172) & 8;
}

internal static unsafe int GetAppFlag4(CWinApp* app) {
   return *(int*)((byte*)app + 172) & 4;
}

internal static unsafe int GetAppFlag2(CWinApp* app) {
   return *(int*)((byte*)app + 172) & 2;
}

internal static unsafe int GetAppFlag1(CWinApp* app) {
   return *(int*)((byte*)app + 172) & 1;
}

/// <summary>
/// The container pointer is cast to dk* and passed to dei, whose result supplies both the managed
/// application and the license callback.
/// </summary>
internal static unsafe EvroLix.Application.OVApplication GetApplication(COVApplicationContainer* container) {
   return dei((dk*)container).Application();
}

internal static unsafe ILicenseCallback* GetLicenseCallback(COVApplicationContainer* container) {
   return dei((dk*)container).LicenseCallback();
}

internal static unsafe HWND__* GetMainWindowHandle(COVApplication* application) {
  // The pointer at offset 20 of the native application leads to the managed application, whose
  // context supplies the main window. Its handle is narrowed to 32 bits before being cast back to
  // a native window handle.
  System.IntPtr handle = dei(*(dk**)((byte*)application + 20)).Application().Context.MainWindow.Handle;
   return (HWND__*)handle.ToInt32();
}

internal static unsafe COVApplication.ELicenseMode GetLicenseMode(COVApplication* application) {
   return dei(*(dk**)((byte*)application + 20)).Application().Context.License;
}

internal static unsafe void SetLicenseMode(COVApplication* application, COVApplication.ELicenseMode iMode) {
   dei(*(dk**)((byte*)application + 20)).Application().SetLicense(iMode);
}

internal static unsafe ILicenseCallback* GetApplicationLicenseCallback(COVApplication* application) {
   return dei(*(dk**)((byte*)application + 20)).LicenseCallback();
}

/// <summary>
/// Values 0 and 1 both map to TableOfContents, 2 to Index and 3 to Find. Any other value, such as
/// 7, also falls back to TableOfContents.
/// </summary>
internal static HelpNavigator ConvertHelpCommand(uint iCommand) {
   switch (iCommand) {
    case 0:
    case 1:
        return HelpNavigator.TableOfContents;
    case 2:
        return HelpNavigator.Index;
    case 3:
        return HelpNavigator.Find;
    default:
        return HelpNavigator.TableOfContents;
  }
}

internal static unsafe void ShowMessages(COVApplication* application, [MarshalAs(UnmanagedType.U1)] bool bShow) {
    ((QuateTo.Controls.IMessages)dei(*(dk**)((byte*)application + 20)).Application().Context.Messages).ShowMessages = bShow;
}

internal static unsafe void ShowError(COVApplication* application, ATL.cu* sMessage) {
    ((QuateTo.Controls.IMessages)dei(*(dk**)((byte*)application + 20)).Application().Context.Messages).Error(new string(fcw((ATL.iy*)sMessage)));
}

internal static unsafe void ShowWarning(COVApplication* application, ATL.cu* sMessage) {
    ((QuateTo.Controls.IMessages)dei(*(dk**)((byte*)application + 20)).Application().Context.Messages).Warning(new string(fcw((ATL.iy*)sMessage)));
}

internal static unsafe void ShowInformation(COVApplication* application, ATL.cu* sMessage) {
    ((QuateTo.Controls.IMessages)dei(*(dk**)((byte*)application + 20)).Application().Context.Messages).Information(new string(fcw((ATL.iy*)sMessage)));
}

internal static unsafe IOVApplication.EQuestionResult AskQuestion(COVApplication* application, EQuestionButtons.EQuestionButtons iButtons, ATL.cu* sMessage) {
   // Whatever Question returns is passed straight back, with no remapping of the buttons or the
   // result.
   return ((QuateTo.Controls.IMessages)dei(*(dk**)((byte*)application + 20)).Application().Context.Messages).Question(iButtons, new string(fcw((ATL.iy*)sMessage)));
}

internal static unsafe void ShowSplashScreen(COVApplication* application, int hWnd) {
  // The 32-bit window value is widened into an IntPtr before being handed to the managed splash
  // screen.
  IntPtr nh = new IntPtr(hWnd);
   dei(*(dk**)((byte*)application + 20)).Application().ShowSplashScreen(nh);
}

internal static unsafe void HideSplashScreen(COVApplication* application) {
   dei(*(dk**)((byte*)application + 20)).Application().HideSplashScreen();
}

internal static unsafe void ShowAboutForm(COVApplication* application) {
   dei(*(dk**)((byte*)application + 20)).Application().AboutForm();
}

internal static unsafe void ShowLanguagesForm(COVApplication* application) {
  // The form is built from the application context with a null connection. It is then shown
  // modally with the main window as owner, so this call does not return until the dialog closes.
  EvroLix.Forms.LanguagesForm form = new EvroLix.Forms.LanguagesForm(dei(*(dk**)((byte*)application + 20)).Application().Context, (EvroLix.ObjectModel.OVConnection)null);
  EvroLix.Application.OVApplication ovApplication = dei(*(dk**)((byte*)application + 20)).Application();
   ((Form)form).ShowDialog(ovApplication.Context.MainWindow);
}

/// <summary>
/// Same handle life cycle as the callbacks holder: Init, then SetSessionHolder, then
/// FreeSessionHolder.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecuritySafeCritical]
internal static unsafe dh* InitSessionHolder(dh* holder) {
    System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
    *(int*)holder = ptr.ToInt32();
    return holder;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeSessionHolder(dh* holder) {
  System.IntPtr ptr = new IntPtr(*(int*)holder);
  GCHandle handle = (GCHandle)ptr;
  handle.Free();
  *(int*)holder = 0;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe dh* SetSessionHolder(dh* holder, EvroLix.Application.OVSession t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

[System.Security.SecuritySafeCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe dk* InitApplicationContainerHolder(dk* holder) {
    System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
    *(int*)holder = ptr.ToInt32();
    return holder;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeApplicationContainerHolder(dk* holder) {
  System.IntPtr ptr = new IntPtr(*(int*)holder);
  GCHandle handle = (GCHandle)ptr;
  handle.Free();
  *(int*)holder = 0;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe dk* SetApplicationContainerHolder(dk* holder, OVApplicationContainer t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

internal static unsafe EvroLix.Application.OVApplication GetSessionApplication(COVSessionContainer* container) {
   // The container pointer is cast to dh* and passed to cjd; the Application property of its
   // result is returned.
   return cjd((dh*)container).Application;
}

internal static unsafe void* DeleteSessionContainer(COVSessionContainer* container, uint flags) {
     // The session handle is released before any delete. Bit 0 of flags decides whether the
     // container memory itself is also freed.
     FreeSessionHolder((dh*)container);
  if ((flags & 1u) != 0)
   delete((void*)container);
     return (void*)container;
}

internal static unsafe void* DeleteUIBridgeCallbacks(CUIBridgeCallbacks* callbacks, uint flags) {
     ego(callbacks);
  if ((flags & 1u) != 0)
   delete((void*)callbacks);
     return (void*)callbacks;
}

internal static unsafe void DestroySessionContainer(COVSessionContainer* container) {
   // Releases only the session handle; the container memory is not freed here.
   FreeSessionHolder((dh*)container);
}

internal static unsafe ISpreadsheetEvents* RegisterSpreadsheetCallback(COVSession* session, uint id, ISpreadsheetCallback* pCallback) {
   // Passes the pointer stored 20 bytes into the session, together with the id and callback, to
   // egt. RegisterAdaptPrintCallback below uses the same pointer.
   return egt(*(dz**)((byte*)session + 20), id, pCallback);
}

internal static unsafe void RegisterAdaptPrintCallback(COVSession* session, uint id, IAdaptPrintCallback* pCallback) {
   egr(*(dz**)((byte*)session + 20), id, pCallback);
}

internal static unsafe IOVConnection* GetConnection(COVSession* session) {
   // The connection pointer is kept at offset 16, just before the pointer at offset 20 used for
   // callback registration.
   return *(IOVConnection**)((byte*)session + 16);
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecuritySafeCritical]
internal static unsafe dz* InitConnectionHolder(dz* holder) {
    System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
    *(int*)holder = ptr.ToInt32();
    return holder;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeConnectionHolder(dz* holder) {
  System.IntPtr ptr = new IntPtr(*(int*)holder);
  GCHandle handle = (GCHandle)ptr;
  handle.Free();
  *(int*)holder = 0;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe dz* SetConnectionHolder(dz* holder, EvroLix.ObjectModel.OVConnection t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

internal static unsafe std.rn* InsertResource(std.rm* map, std.rn* result, std.rk* _Val) {
     // dmy receives the map and the value produced by fkb, and its result goes to dly together
     // with the caller's result buffer. The result buffer is returned so calls can be chained.
     dly(map, result, dmy((std.rq*)map, fkb(_Val)), false);
     return result;
}

internal static unsafe std.ro._Node** GetRootNode(std.rm* map) {
   // Reads the head-node pointer stored at offset 4 of the map and returns the address of the
   // head's second link slot (offset 4), which GetParentNode also uses.
   return (std.ro._Node**)(*(byte**)((byte*)map + 4) + 4);
}

/// <summary>
/// Node layout used by these accessors: left link at 0, parent link at 4, right link at 8, stored
/// value at 12, color byte at 20 and nil flag at 21.
/// </summary>
internal static unsafe sbyte* GetNodeIsNil(std.ro._Node* _Pnode) {
   return (sbyte*)((byte*)_Pnode + 21);
}

internal static unsafe ATL.cu* GetNodeKey(std.ro._Node* _Pnode) {
   // The key is the first member of the stored value, so the key and the whole value share offset
   // 12.
   return (ATL.cu*)((byte*)_Pnode + 12);
}

internal static unsafe std.ro._Node** GetLeftNode(std.ro._Node* _Pnode) {
   // The left link sits at offset 0, so the node address itself is the address of that slot.
   return (std.ro._Node**)_Pnode;
}

internal static unsafe std.ro._Node** GetRightNode(std.ro._Node* _Pnode) {
   return (std.ro._Node**)((byte*)_Pnode + 8);
}

internal static unsafe std.rk* GetNodeValue(std.ro._Node* _Pnode) {
   // Same address as GetNodeKey, but typed as the full value rather than just its key.
   return (std.rk*)((byte*)_Pnode + 12);
}

/// <summary>
/// Writes the node pointer into the iterator's first slot and then passes the iterator and owning
/// tree to fbk. Iterators built here are compared by node pointer only.
/// </summary>
internal static unsafe std.rp* ConstructConstIterator(std.rp* iterator, std.ro._Node* _Pnode, std.rq* _Plist) {
     *(std.ro._Node**)iterator = _Pnode;
     fbk((std._Iterator_base0*)iterator, (void*)_Plist);
     return iterator;
}

internal static unsafe std.rp* DestroyConstIterator(std.rp* iterator) {
     dmw(((std.rt*)iterator));
     return iterator;
}

/// <summary>
/// Compares only the stored node pointers, so two iterators on the same node are equal even if fbk
/// bound them to different containers.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IteratorsEqual(std.rs* iterator, std.rs* _Right) {
   return *(std.ro._Node**)iterator == *(std.ro._Node**)_Right;
}

internal static unsafe std.ro._Node* GetIteratorNode(std.rt* iterator) {
   return *(std.ro._Node**)iterator;
}

/// <summary>
/// Strict ordering on the result of fjh: it holds only when the comparison is below zero. Two equal
/// strings give false in both directions, so equal keys are treated as the same key.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsLessThan(ATL.cu* str1, ATL.cu* str2) {
   return fjh(str1, fcw((ATL.iy*)str2)) < 0;
}

internal static unsafe uint GetMapMaxSize(std.rm* map) {
   // Passes the address 13 bytes into the map to fka and returns its count unchanged.
   return fka((std.rv*)((byte*)map + 13));
}

/// <summary>
/// Returns the head pointer itself, read at offset 4 of the map, typed as a link slot, so it
/// addresses the head's first link (offset 0).
/// </summary>
internal static unsafe std.ro._Node** GetHeadNode(std.rm* map) {
   return (std.ro._Node**)*(byte**)((byte*)map + 4);
}

internal static unsafe std.ro._Node** GetRightmostNode(std.rm* map) {
   // Head pointer plus 8, the head's third link slot, matching GetRightNode's offset.
   return (std.ro._Node**)(*(byte**)((byte*)map + 4) + 8);
}

internal static unsafe sbyte* GetNodeColor(std.ro._Node* _Pnode) {
   // Color byte at offset 20, one byte before the nil flag at 21.
   return (sbyte*)((byte*)_Pnode + 20);
}

internal static unsafe std.ro._Node** GetParentNode(std.ro._Node* _Pnode) {
   return (std.ro._Node**)((byte*)_Pnode + 4);
}

internal static unsafe std.rs* ConstructIterator(std.rs* iterator, std.ro._Node* _Pnode, std.rq* _Plist) {
     *(std.ro._Node**)iterator = _Pnode;
     fbk((std._Iterator_base0*)iterator, (void*)_Plist);
     return iterator;
}

internal static unsafe std.rs* DestroyIterator(std.rs* iterator) {
     dmw(((std.rt*)iterator));
     return iterator;
}

internal static unsafe std.rt* ConstructTreeIterator(std.rt* iterator, std.ro._Node* _Pnode, std.rq* _Plist) {
     *(std.ro._Node**)iterator = _Pnode;
     fbk((std._Iterator_base0*)iterator, (void*)_Plist);
     return iterator;
}

internal static unsafe ATL.cu* GetValueKey(std.rk* _Val) {
   return (ATL.cu*)_Val;
}

/// <summary>
/// Allocates one node from the allocator at offset 12 of the tree. The order of steps matters: it
/// points all three links at the node pointer currently stored at tree offset 4, and only then sets
/// the color and nil bytes.
/// </summary>
internal static unsafe std.ro._Node* BuildHeadNode(std.rq* tree) {
  std.ro._Node* _Pnode;
     _Pnode = fkf((std.rr*)((byte*)tree + 12), 1u);
     *(std.ro._Node**)_Pnode = *(std.ro._Node**)((byte*)tree + 4);
     *(std.ro._Node**)((byte*)_Pnode + 4) = *(std.ro._Node**)((byte*)tree + 4);
     *(std.ro._Node**)((byte*)_Pnode + 8) = *(std.ro._Node**)((byte*)tree + 4);
     *(sbyte*)((byte*)_Pnode + 20) = 0;
     *(sbyte*)((byte*)_Pnode + 21) = 0;
     return _Pnode;
}

internal static unsafe CCachedSettingValue* ConstructCachedSettingValue(CCachedSettingValue* value) {
     fcg((ATL.cu*)value);
     return value;
}

internal static unsafe std.fz* GetIteratorValue(std.fq* iterator) {
   // The dictionary node keeps its value 12 bytes after its start, so the value is found by
   // dereferencing the iterator's node pointer and adding 12. GetIteratorValuePtr and
   // GetConstIteratorValue compute the same address.
   return (std.fz*)(*(byte**)iterator + 12);
}

/// <summary>
/// Stores the node that dnr finds for the key, then binds the iterator to the dictionary through
/// fbk before returning the caller's buffer.
/// </summary>
internal static unsafe std.fq* FindKey(std.dj* dictionary, std.fq* result, ATL.cu* _Keyval) {
     *(std.fs._Node**)result = dnr(dictionary, _Keyval);
     fbk((std._Iterator_base0*)result, (void*)dictionary);
     return result;
}

internal static unsafe ATL.cu* GetListNodeKey(std.fs._Node* _Pnode) {
   return (ATL.cu*)((byte*)_Pnode + 12);
}

internal static unsafe std.fz* GetIteratorValuePtr(std.fq* iterator) {
   return (std.fz*)(*(byte**)iterator + 12);
}

internal static unsafe std.fz* GetConstIteratorValue(std.cq* iterator) {
   return (std.fz*)(*(byte**)iterator + 12);
}

internal static unsafe std.se* InsertValue(std.dj* dictionary, std.se* result, std.fz* _Val) {
     // Mirrors InsertResource for the dictionary: dob gets the dictionary and fkm's result, and
     // dnv fills the caller's result buffer.
     dnv(dictionary, result, dob((std.ez*)dictionary, fkm(_Val)), false);
     return result;
}

internal static unsafe ATL.cu* GetEntryKey(std.fz* _Val) {
   return (ATL.cu*)_Val;
}

internal static unsafe std.fq* DestroyValueIterator(std.fq* iterator) {
     doa((std.gc*)iterator);
     return iterator;
}

internal static unsafe uint GetDictionaryMaxSize(std.dj* dictionary) {
   // Same offset-13 lookup as GetMapMaxSize, through fkl.
   return fkl((std.ew*)((byte*)dictionary + 13));
}

internal static unsafe std.cq* DestroyConstValueIterator(std.cq* iterator) {
     doa((std.gc*)iterator);
     return iterator;
}

/// <summary>
/// Returns 0 when no key is open, otherwise the result of RegCloseKey.
/// </summary>
internal static unsafe int CloseRegKey(ATL.CRegKey* key) {
  int result;
  uint hKeyToClose;
   result = 0;
   hKeyToClose = (uint)key->m_hKey;
     if (hKeyToClose != 0) {
      result = RegCloseKey(hKeyToClose);
      // Clearing the handle makes a second call find 0 and skip RegCloseKey.
      key->m_hKey = null;
    }
    // The WOW64 access mask is reset even when no key was open.
    key->m_samWOW64 = 0;
   return result;
}

/// <summary>
/// Same steps as CloseRegKey, but the RegCloseKey result is discarded.
/// </summary>
internal static unsafe void DestroyRegKey(ATL.CRegKey* key) {
  uint hKeyToClose;
   hKeyToClose = (uint)key->m_hKey;
     if (hKeyToClose != 0) {
      RegCloseKey(hKeyToClose);
      key->m_hKey = null;
    }
    key->m_samWOW64 = 0;
}

internal static unsafe ATL.CRegKey* ConstructRegKey(ATL.CRegKey* key, ATL.CAtlTransactionManager* pTM) {
     // Starts with no open key and no WOW64 mask; the transaction manager pointer is stored as
     // given, including null.
     key->m_hKey = null;
  key->m_samWOW64 = 0;
     key->m_pTM = pTM;
     return key;
}

internal static unsafe CRCInfoFormWrapper* CopyRCInfoFormWrapper(CRCInfoFormWrapper* target, CRCInfoFormWrapper* source) {
  *(int*)((byte*)target + 8) = *(int*)((byte*)source + 8);
   return target;
}

internal static unsafe void* DeleteRCInfoFormWrapper(CRCInfoFormWrapper* wrapper, uint flags) {
     dpc(wrapper);
  if ((flags & 1u) != 0)
   delete((void*)wrapper);
     return (void*)wrapper;
}

internal static unsafe IRowInfo* AssignRowInfo(IRowInfo* target, IRowInfo* source) {
     return target;
}

internal static unsafe IColumnInfo* AssignColumnInfo(IColumnInfo* target, IColumnInfo* source) {
     return target;
}

internal static unsafe IRCInfo* AssignRCInfo(IRCInfo* target, IRCInfo* source) {
     return target;
}

internal static unsafe void* DeleteRCInfoFormHelper(CRCInfoFormHelper* helper, uint flags) {
     // Releases the managed handle at the start of the helper, then frees the memory only when bit
     // 0 of flags is set.
     FreeRCInfoHolder((sg*)helper);
  if ((flags & 1u) != 0)
   delete((void*)helper);
     return (void*)helper;
}

internal static unsafe void DestroyRCInfoFormHelper(CRCInfoFormHelper* helper) {
   FreeRCInfoHolder((sg*)helper);
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecuritySafeCritical]
internal static unsafe sg* InitRCInfoHolder(sg* holder) {
    System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
    *(int*)holder = ptr.ToInt32();
    return holder;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeRCInfoHolder(sg* holder) {
  System.IntPtr ptr = new IntPtr(*(int*)holder);
  GCHandle handle = (GCHandle)ptr;
  handle.Free();
  *(int*)holder = 0;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe sg* SetRCInfoHolder(sg* holder, EvroLix.SpreadsheetDialogs.PropertyDialogs.IRCInfo t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

[System.Security.SecuritySafeCritical]
internal static unsafe EvroLix.SpreadsheetDialogs.PropertyDialogs.IRCInfo GetRCInfoValue(sg* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (EvroLix.SpreadsheetDialogs.PropertyDialogs.IRCInfo)handle.Target;
}

[System.Security.SecuritySafeCritical]
internal static unsafe EvroLix.SpreadsheetDialogs.PropertyDialogs.IRCInfo GetRCInfo(sg* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (EvroLix.SpreadsheetDialogs.PropertyDialogs.IRCInfo)handle.Target;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CreateScriptEditor(CScriptEditorContainer* container, CWnd* pParent, uint dwStyle, CRect* rect, int nID) {
     // The managed script editor container's handle slot sits at offset 116. Its editor is passed
     // to drw with the style, rectangle, parent and id. Success is reported only when drw returns
     // exactly 1.
     return drw((Microsoft.VisualC.MFC.si*)container, GetScriptEditorContainer((sj*)((byte*)container + 116)).GetEditor(), dwStyle, (tagRECT*)rect, pParent, nID) == 1;
}

internal static unsafe EvroLix.ScriptingEditor.ScriptEditor GetScriptEditor(CScriptEditorContainer* container) {
   // Reads the editor through the same handle slot at offset 116 as CreateScriptEditor.
   return GetScriptEditorContainer((sj*)((byte*)container + 116)).GetEditor();
}

internal static unsafe Microsoft.VisualC.MFC.si* GetWindowWrapper(CScriptEditorContainer* container) {
   // The container's own address is reused as the window wrapper pointer; no separate object is
   // involved.
   return (Microsoft.VisualC.MFC.si*)container;
}

internal static unsafe void DestroyWindowWrapper(Microsoft.VisualC.MFC.si* wrapper) {
   fjd(((CWnd*)wrapper));
}

internal static unsafe void* DeleteScriptEditorContainer(CScriptEditorContainer* container, uint flags) {
   // Runs dqo before the optional delete, which is selected by bit 0 of flags as in the other
   // delete helpers.
   dqo(container);
  if ((flags & 1u) != 0)
   delete((void*)container);
     return (void*)container;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecuritySafeCritical]
internal static unsafe sj* InitScriptEditorHolder(sj* holder) {
    System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
    *(int*)holder = ptr.ToInt32();
    return holder;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeScriptEditorHolder(sj* holder) {
  System.IntPtr ptr = new IntPtr(*(int*)holder);
  GCHandle handle = (GCHandle)ptr;
  handle.Free();
  *(int*)holder = 0;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe sj* SetScriptEditorHolder(sj* holder, EvroLix.ScriptingEditor.ScriptEditorContainer t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

[System.Security.SecuritySafeCritical]
internal static unsafe EvroLix.ScriptingEditor.ScriptEditorContainer GetScriptEditorContainerValue(sj* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (EvroLix.ScriptingEditor.ScriptEditorContainer)handle.Target;
}

[System.Security.SecuritySafeCritical]
internal static unsafe EvroLix.ScriptingEditor.ScriptEditorContainer GetScriptEditorContainer(sj* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (EvroLix.ScriptingEditor.ScriptEditorContainer)handle.Target;
}

/// <summary>
/// The find/replace flags word at offset 160 follows the common-dialog layout: bit 0 search down,
/// bit 1 whole word, bit 2 match case, bit 4 replace, bit 5 replace all, bit 6 dialog closing. Each
/// getter returns 0 or 1. For example, with 0x25, MatchCase, SearchDown and ReplaceAll return 1,
/// and MatchWholeWord returns 0.
/// </summary>
internal static unsafe int MatchCase(CFindReplaceDialog* dialog) {
     return (int)((uint)*(int*)((byte*)dialog + 160) >> 2) & 1;
}

internal static unsafe int MatchWholeWord(CFindReplaceDialog* dialog) {
     return (int)((uint)*(int*)((byte*)dialog + 160) >> 1) & 1;
}

internal static unsafe int SearchDown(CFindReplaceDialog* dialog) {
     return *(int*)((byte*)dialog + 160) & 1;
}

internal static unsafe int ReplaceAll(CFindReplaceDialog* dialog) {
     return (int)((uint)*(int*)((byte*)dialog + 160) >> 5) & 1;
}

internal static unsafe int ReplaceCurrent(CFindReplaceDialog* dialog) {
     return (int)((uint)*(int*)((byte*)dialog + 160) >> 4) & 1;
}

/// <summary>
/// Bit 6 is set when the dialog is closing, in which case the other bits need not describe a search
/// request.
/// </summary>
internal static unsafe int IsTerminating(CFindReplaceDialog* dialog) {
     return (int)((uint)*(int*)((byte*)dialog + 160) >> 6) & 1;
}

internal static unsafe SDrawObjectWrapper* AssignDrawObjectWrapper(SDrawObjectWrapper* target, SDrawObjectWrapper* source) {
     return target;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool ShowSelectMemberDialog(SelectMemberDialog.CSelectMemberHolder* holder, ATL.cu* sXMLListDefinition, std.dl* sSelections, ATL.cu* sColumnCaptionName) {
   // Both native strings are copied into managed strings, and the current selections are converted
   // through dsx before the dialog opens. dsy writes back to sSelections only when ShowDialog
   // returns true; otherwise sSelections is not touched here and false is returned.
   if (GetSelectMemberDialog((sn*)holder).ShowDialog(new string(fcw((ATL.iy*)sXMLListDefinition)), dsx(holder, sSelections), new string(fcw((ATL.iy*)sColumnCaptionName)))) {
      dsy(holder, sSelections);
      return true;
   }
   return false;
}

[System.Security.SecuritySafeCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe sn* InitSelectMemberHolder(sn* holder) {
    System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
    *(int*)holder = ptr.ToInt32();
    return holder;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeSelectMemberHolder(sn* holder) {
  System.IntPtr ptr = new IntPtr(*(int*)holder);
  GCHandle handle = (GCHandle)ptr;
  handle.Free();
  *(int*)holder = 0;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe sn* SetSelectMemberHolder(sn* holder, EltaNor.Forms.SelectMemberDialog t) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    handle.Target = t;  return holder;
}

[System.Security.SecuritySafeCritical]
internal static unsafe EltaNor.Forms.SelectMemberDialog GetSelectMemberDialogValue(sn* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (EltaNor.Forms.SelectMemberDialog)handle.Target;
}

[System.Security.SecuritySafeCritical]
internal static unsafe EltaNor.Forms.SelectMemberDialog GetSelectMemberDialog(sn* holder) {
    System.IntPtr ptr = new System.IntPtr(*(int*)holder);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
    return (EltaNor.Forms.SelectMemberDialog)handle.Target;
}

internal static EAxisType.EAxisType ConvertAxisType(EvroLix.SpreadsheetDialogs.Sparklines.Model.AxisType axisType) {
   // Unknown axis values fall through to the COMMON result after the switch.
   switch (axisType) {
    case EvroLix.SpreadsheetDialogs.Sparklines.Model.AxisType.COMMON: 
    return EAxisType.EAxisType.COMMON;
    case EvroLix.SpreadsheetDialogs.Sparklines.Model.AxisType.INDIVIDUAL: 
    return EAxisType.EAxisType.INDIVIDUAL;
    case EvroLix.SpreadsheetDialogs.Sparklines.Model.AxisType.CUSTOM: 
    return EAxisType.EAxisType.CUSTOM;
  default:
  break;
 }
 return EAxisType.EAxisType.COMMON;
}

internal static EGroupingDirection.EGroupingDirection ConvertGroupingDirection(EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection groupingDirection) {
   // Unknown grouping values fall through to BY_ROWS after the switch.
   switch (groupingDirection) {
    case EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection.BY_ROWS: 
    return EGroupingDirection.EGroupingDirection.BY_ROWS;
    case EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection.BY_COLUMNS: 
    return EGroupingDirection.EGroupingDirection.BY_COLUMNS;
    case EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection.MIXED_ROWS_PREVAIL: 
    return EGroupingDirection.EGroupingDirection.MIXED_ROWS_PREVAIL;
    case EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection.MIXED_COLUMNS_PREVAIL: 
    return EGroupingDirection.EGroupingDirection.MIXED_COLUMNS_PREVAIL;
  default:
  break;
 }
 return EGroupingDirection.EGroupingDirection.BY_ROWS;
}

internal static unsafe CSheetPoint* ConstructSheetPoint(CSheetPoint* point, int lX, int lY) {
     *(int*)point = lX;
     *(int*)((byte*)point + 4) = lY;
     return point;
}

internal static unsafe int GetSparklineType(Sparklines.CSparklineDefinition* definition) {
   // The sparkline type is read at offset 24, right after the 8-byte location at offsets 16
   // through 23.
   return *(int*)((byte*)definition + 24);
}

internal static unsafe CSheetPoint* GetLocation(Sparklines.CSparklineDefinition* definition) {
   // Returns a pointer into the definition itself, so writes through it change the definition.
   return (CSheetPoint*)((byte*)definition + 16);
}

internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Model.ISparklineDataSource* GetDataSource(Sparklines.CSparklineDefinition* definition) {
   // The definition is treated as the sequence container at its start, and the data source is its
   // element 0, reached through fla.
   return fla(((std.dl*)definition), 0u);
}

internal static unsafe void SetDataSource(Sparklines.CSparklineDefinition* definition, EvroLix.SpreadsheetDialogs.Sparklines.Model.ISparklineDataSource* dataSource) {
     // fvl gives element 0 of that same container, and fcp assigns the new data source into it.
     fcp(fvl(((std.dl*)definition), 0u), dataSource);
}
}
