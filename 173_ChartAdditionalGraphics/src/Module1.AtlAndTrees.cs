/*
 * Gives managed code raw-pointer access to native objects laid out at fixed byte offsets. It
 * covers copy construction and attach/detach for ATL and COM wrappers such as BSTRs, VARIANTs,
 * handles, registry keys and reference-counted _bstr_t data. It also has a flag-driven stopwatch,
 * GCHandle-backed roots that let native structs hold managed objects, and field accessors,
 * iterators and recursive erasure for several red-black tree instantiations. Pointers are read and
 * stored as 32-bit ints. The handle and registry-key copies move ownership and zero their source.
 * The tree helpers share one layout: the tree keeps its head node pointer at offset 4 and its
 * allocators at offsets 12 and 13, and nodes keep left, parent and right links at 0, 4 and 8 with
 * the value at 12.
 */
using Microsoft.VisualC;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    [SpecialName]
    internal unsafe static ATL.CComBSTR* CComBStrCopyConstruct(ATL.CComBSTR* bstr, ATL.CComBSTR* src)
    {
        // Stays null when the source string is null, so a null source produces a null copy with no
        // allocation and no error.
        char* copy = null;
        char* source = (char*)(*(int*)src);
        if (source != null)
        {
            // Copies by byte length rather than character count, so the exact stored bytes are
            // duplicated, including embedded nulls.
            copy = SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
        }
        *(int*)bstr = (int)copy;
        // Only a failed allocation for a non-null source counts as an error. The destination has
        // already been set to null by this point, so it holds a valid empty value before cmh is
        // reached.
        if (source != null && copy == null)
        {
            cmh(-2147024882);
        }
        return bstr;
    }

    /// <summary>
    /// Returns a new copy that the caller owns, made the same way as in the copy constructor. A
    /// null wrapped string returns null without allocating.
    /// </summary>
    internal unsafe static char* CComBStrCopy(ATL.CComBSTR* bstr)
    {
        char* source = (char*)(*(int*)bstr);
        if (source == null)
        {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }

    /// <summary>
    /// Zeroing the destination's type field first marks it empty. VariantCopy clears its
    /// destination before copying, so it finds nothing to release in the new, uninitialized memory.
    /// </summary>
    [SpecialName]
    internal unsafe static ATL.CComVariant* CComVariantCopyConstruct(ATL.CComVariant* variant, ATL.CComVariant* varSrc)
    {
        *(short*)variant = 0;
        int num = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
        // On failure the destination is rewritten as a type tag plus the failing HRESULT at offset
        // 8 before cmh receives the code. This keeps the object from holding a half-copied value.
        if (num < 0)
        {
            *(short*)variant = 10;
            *(int*)((byte*)variant + 8) = num;
            cmh(num);
        }
        return variant;
    }

    /// <summary>
    /// Unlike the constructor and CComVariantInternalCopy, returns the HRESULT to the caller and
    /// does not rewrite the destination on failure.
    /// </summary>
    internal unsafe static int CComVariantCopy(ATL.CComVariant* variant, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)variant, pSrc);
    }

    /// <summary>
    /// Meant for a destination that already holds a live variant: VariantCopy releases the old
    /// content before copying. A failure is recorded in the same way as in the copy constructor.
    /// </summary>
    internal unsafe static void CComVariantInternalCopy(ATL.CComVariant* variant, tagVARIANT* pSrc)
    {
        int num = VariantCopy((tagVARIANT*)variant, pSrc);
        if (num < 0)
        {
            *(short*)variant = 10;
            *(int*)((byte*)variant + 8) = num;
            cmh(num);
        }
    }

    /// <summary>
    /// The span is one 64-bit value, so a single 8-byte assignment copies it completely.
    /// </summary>
    [SpecialName]
    internal unsafe static ATL.CFileTimeSpan* CFileTimeSpanCopyConstruct(ATL.CFileTimeSpan* span, ATL.CFileTimeSpan* source)
    {
        *(long*)span = *(long*)source;
        return span;
    }

    [SpecialName]
    internal unsafe static CArchive* CArchiveCopyConstruct(CArchive* archive, CArchive* arSrc)
    {
        fcg((ATL.cu*)((byte*)archive + 20));
        return archive;
    }

    [SpecialName]
    internal unsafe static CDumpContext* CDumpContextCopyConstruct(CDumpContext* context, CDumpContext* dcSrc)
    {
        return context;
    }

    /// <summary>
    /// Transfers ownership rather than sharing it. The source is zeroed and the destination takes
    /// the handle, so only one wrapper ends up holding it. Example: if h holds 0x1C, afterwards h
    /// holds 0 and handle holds 0x1C.
    /// </summary>
    [SpecialName]
    internal unsafe static ATL.CHandle* CHandleCopyConstruct(ATL.CHandle* handle, ATL.CHandle* h)
    {
        void* dest = (void*)(*(int*)h);
        *(int*)h = 0;
        *(int*)handle = (int)dest;
        return handle;
    }

    /// <summary>
    /// Overwrites the stored handle without closing any handle held before, so the caller must deal
    /// with the previous one first.
    /// </summary>
    internal unsafe static void CHandleAttach(ATL.CHandle* handle, void* h)
    {
        *(int*)handle = (int)h;
    }

    /// <summary>
    /// Hands the raw handle back to the caller and zeroes the wrapper, so the wrapper no longer
    /// refers to it.
    /// </summary>
    internal unsafe static void* CHandleDetach(ATL.CHandle* handle)
    {
        int detached = *(int*)handle;
        *(int*)handle = 0;
        return (void*)detached;
    }

    internal unsafe static ATL.CAtlReleaseManagedClassFactories* ConstructReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* factories)
    {
        return factories;
    }

    /// <summary>
    /// Registers edd with _atexit_m so that it runs at exit.
    /// </summary>
    internal unsafe static void RegisterReleaseAtExit()
    {
        _atexit_m((delegate*<void>)&edd);
    }

    [SpecialName]
    internal unsafe static ATL.CRegKey* CRegKeyCopyConstruct(ATL.CRegKey* regKey, ATL.CRegKey* key)
    {
        // Ownership moves from key to regKey. The source's key and its two following fields are
        // all cleared. The destination takes only the key value, and its own two trailing fields
        // are reset to zero.
        HKEY__* m_hKey = (HKEY__*)(*(int*)key);
        *(int*)key = 0;
        *(int*)((byte*)key + 4) = 0;
        *(int*)((byte*)key + 8) = 0;
        *(int*)regKey = (int)m_hKey;
        *(int*)((byte*)regKey + 4) = 0;
        *(int*)((byte*)regKey + 8) = 0;
        return regKey;
    }

    /// <summary>
    /// Returns the key and leaves the wrapper fully zeroed, including both trailing fields, so it
    /// no longer refers to the key.
    /// </summary>
    internal unsafe static HKEY__* CRegKeyDetach(ATL.CRegKey* regKey)
    {
        int detached = *(int*)regKey;
        *(int*)regKey = 0;
        *(int*)((byte*)regKey + 4) = 0;
        *(int*)((byte*)regKey + 8) = 0;
        return (HKEY__*)detached;
    }

    /// <summary>
    /// Like CHandleAttach, this replaces the stored key without releasing one already held. It
    /// resets the two trailing fields.
    /// </summary>
    internal unsafe static void CRegKeyAttach(ATL.CRegKey* regKey, HKEY__* hKey)
    {
        *(int*)regKey = (int)hKey;
        *(int*)((byte*)regKey + 4) = 0;
        *(int*)((byte*)regKey + 8) = 0;
    }

    /// <summary>
    /// Only negative HRESULTs are failures. Zero and positive success codes such as S_FALSE return
    /// silently.
    /// </summary>
    internal static void CheckError(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// _bstr_t copies share one data block. The pointer is copied and the block's reference count
    /// at offset 8 is incremented, so both wrappers later release the same block. A null block is
    /// copied as null and no count changes.
    /// </summary>
    [SpecialName]
    internal unsafe static _bstr_t* BStrCopyConstruct(_bstr_t* bstr, _bstr_t* s)
    {
        int num = *(int*)s;
        *(int*)bstr = num;
        if (num != 0)
        {
            // The increment is atomic so that concurrent copies of the same block each add exactly
            // one.
            InterlockedIncrement((int*)(num + 8));
        }
        return bstr;
    }

    internal unsafe static void BStrAddRef(_bstr_t* bstr)
    {
        // Same increment as the copy constructor, applied to an existing wrapper. A wrapper
        // without a data block is left alone.
        uint num = (uint)(*(int*)bstr);
        if (num != 0)
        {
            InterlockedIncrement((int*)(num + 8u));
        }
    }

    /// <summary>
    /// Returns the count read back from offset 8 after the increment. Example: a count of 1 becomes
    /// 2, and 2 is returned.
    /// </summary>
    internal unsafe static uint DataAddRef(_bstr_t.Data_t* data)
    {
        _bstr_t.Data_t* ptr = (_bstr_t.Data_t*)((byte*)data + 8);
        InterlockedIncrement((int*)ptr);
        return (uint)(*(int*)ptr);
    }

    [SpecialName]
    internal unsafe static _variant_t* VariantCopyConstruct(_variant_t* variant, _variant_t* varSrc)
    {
        // VariantInit first makes the destination a valid empty variant, because VariantCopy
        // clears its destination before copying.
        VariantInit((tagVARIANT*)variant);
        int num = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
        // Unlike the CComVariant helpers, a failure is raised through _com_issue_error rather than
        // stored in the variant.
        if (num < 0)
        {
            _com_issue_error(num);
        }
        return variant;
    }

    /// <summary>
    /// The int at offset 0 is 1 while stopped and 0 while running. The double at offset 8 is the
    /// accumulated total. The counter readings at 16 and 24 are the last start and stop. A new
    /// stopwatch starts out stopped with a total of zero.
    /// </summary>
    internal unsafe static CStopwatch* StopwatchConstruct(CStopwatch* stopwatch)
    {
        *(int*)stopwatch = 1;
        *(double*)((byte*)stopwatch + 8) = 0.0;
        return stopwatch;
    }

    internal unsafe static void StopwatchDestruct(CStopwatch* stopwatch)
    {
    }

    internal unsafe static double StopwatchElapsed(CStopwatch* stopwatch)
    {
        // The total is reported only while stopped. A running stopwatch reports 0.0 rather than a
        // partial reading.
        if (*(int*)stopwatch == 1)
        {
            return *(double*)((byte*)stopwatch + 8);
        }
        return 0.0;
    }

    internal unsafe static void StopwatchReset(CStopwatch* stopwatch)
    {
        // A reset is ignored while running, so the interval still running is added on the next
        // Stop.
        if (*(int*)stopwatch == 1)
        {
            *(double*)((byte*)stopwatch + 8) = 0.0;
        }
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StopwatchStart(CStopwatch* stopwatch)
    {
        // Starting is allowed only from the stopped state and keeps the accumulated total, so
        // Start/Stop pairs add up: intervals worth 1.5 and 2.0 leave 3.5 at offset 8. A second
        // Start while running returns false and keeps the first start reading.
        if (*(int*)stopwatch == 1)
        {
            QueryPerformanceCounter((_LARGE_INTEGER*)((byte*)stopwatch + 16));
            *(int*)stopwatch = 0;
            return true;
        }
        return false;
    }

    internal unsafe static CStopwatch* StopwatchStop(CStopwatch* stopwatch)
    {
        // Only a running stopwatch records a stop. The stop reading is stored at offset 24 before
        // eeh is called, and eeh's result is added to the total. Stopping an already stopped
        // stopwatch changes nothing and returns the same pointer.
        if (*(int*)stopwatch == 0)
        {
            QueryPerformanceCounter((_LARGE_INTEGER*)((byte*)stopwatch + 24));
            *(int*)stopwatch = 1;
            *(double*)((byte*)stopwatch + 8) = eeh(stopwatch) + *(double*)((byte*)stopwatch + 8);
            return stopwatch;
        }
        return stopwatch;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StopwatchRestart(CStopwatch* stopwatch)
    {
        // Unlike Start, this clears the total first, so the next Stop reports only the new
        // interval. Like Start, it does nothing and returns false while running.
        if (*(int*)stopwatch == 1)
        {
            *(double*)((byte*)stopwatch + 8) = 0.0;
            QueryPerformanceCounter((_LARGE_INTEGER*)((byte*)stopwatch + 16));
            *(int*)stopwatch = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The id is returned unchanged, retyped as its base part at offset 0.
    /// </summary>
    internal unsafe static Dorveren.ct* StringIdBase(CStringID* id)
    {
        return (Dorveren.ct*)id;
    }

    internal unsafe static StrIDType.EStringIDType StringIdType(CStringID* id)
    {
        // The type tag is stored at offset 36 of the id.
        return (StrIDType.EStringIDType)(*(int*)((byte*)id + 36));
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIdLess(CStringID* left, CStringID* right)
    {
        // Ids are ordered first by type tag and only then by fnk on their base parts. Example:
        // tags 2 and 5 give true without calling fnk, while tags 5 and 5 defer to fnk.
        int num2 = *(int*)((byte*)left + 36);
        int num = *(int*)((byte*)right + 36);
        if (num2 < num)
        {
            return true;
        }
        if (num2 > num)
        {
            return false;
        }
        return fnk((Dorveren.ct*)left, (Dorveren.ct*)right);
    }

    internal static EProjectListType ToProjectListType(Torvodex.Olap.ObjectModel.ListType type)
    {
        // Flag bits are tested in a fixed priority order, and the code of the first bit found set
        // is returned. A value with several of these bits set therefore maps to the earliest one
        // tested: with both 4 and 2 set the result is 2, not 4. A value with none of the six bits
        // gives 0.
        if (((int)type & 33554432) == 33554432)
        {
            return (EProjectListType)1;
        }
        if (((int)type & 4) == 4)
        {
            return (EProjectListType)2;
        }
        if (((int)type & 16777216) == 16777216)
        {
            return (EProjectListType)3;
        }
        if (((int)type & 2) == 2)
        {
            return (EProjectListType)4;
        }
        if (((int)type & 8) == 8)
        {
            return (EProjectListType)5;
        }
        if (((int)type & 16) == 16)
        {
            return (EProjectListType)6;
        }
        return (EProjectListType)0;
    }

    /// <summary>
    /// The base part sits at offset 0, followed by the object id at 4, the parent id at 28 and the
    /// object type at 52. These accessors return addresses into the object, so callers can write
    /// through them.
    /// </summary>
    internal unsafe static ATL.cu* SpreadsheetVariableBase(CSpreadsheetVariableObject* variable)
    {
        return (ATL.cu*)variable;
    }

    internal unsafe static OBJECTCONTEXT_ID* SpreadsheetVariableObjectId(CSpreadsheetVariableObject* variable)
    {
        return (OBJECTCONTEXT_ID*)((byte*)variable + 4);
    }

    internal unsafe static OBJECTCONTEXT_ID* SpreadsheetVariableParentId(CSpreadsheetVariableObject* variable)
    {
        return (OBJECTCONTEXT_ID*)((byte*)variable + 28);
    }

    internal unsafe static CSpreadsheetVariableObject.ESpreadsheetVariableObjectType* SpreadsheetVariableObjectType(CSpreadsheetVariableObject* variable)
    {
        return (CSpreadsheetVariableObject.ESpreadsheetVariableObjectType*)((byte*)variable + 52);
    }

    internal unsafe static void SetSpreadsheetEventsCallback(SpreadsheetEventsCallback* callback, EvroLix.Application.ISpreadsheetEventsCallback events)
    {
        // Stores the managed callback in the GCHandle root at offset 4. That root must already
        // have been set up by GcRootConstruct.
        GcRootAssign((agu*)((byte*)callback + 4), events);
    }

    internal unsafe static void StringIdDestruct(CStringID* id)
    {
        // Destruction is passed on to fcq for the base part at offset 0.
        fcq((Dorveren.ct*)id);
    }

    internal unsafe static void* MapDeletingDestruct(std.agn* map, uint flags)
    {
        // The map's contents are destroyed with egx first. The map's own memory is freed only when
        // bit 0 of flags is set, as in a deleting destructor. The pointer is returned either way.
        egx((std.ags*)map);
        if ((flags & 1u) != 0u)
        {
            delete(map);
        }
        return map;
    }

    internal unsafe static void MapDestruct(std.agn* map)
    {
        egx((std.ags*)map);
    }

    /// <summary>
    /// The container's first field is a GCHandle root, and GcRootValue turns it back into the
    /// managed object.
    /// </summary>
    internal unsafe static ManagedCallbacksContainer GetManagedCallbacks(CManagedCallbacksContainer* container)
    {
        return GcRootValue((ahf*)container);
    }

    internal unsafe static void UIBridgeCallbacksDestruct(CUIBridgeCallbacks* callbacks)
    {
    }

    internal unsafe static void ResetTimeStamp(CUIBridgeCallbacks* callbacks)
    {
        // The first field holds the address of a GCHandle root, or zero when none is attached.
        // Zero is skipped, so no managed call is made.
        uint num = (uint)(*(int*)callbacks);
        if (num != 0)
        {
            GcRootValue((ahf*)num).ResetTimeStamp();
        }
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static agt* GcRootConstruct(agt* root)
    {
        // Allocates a normal GCHandle with no target and stores its value in the first field, so
        // GcRootAssign can fill it later. An assigned target stays alive until GcRootDestruct
        // frees the handle.
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)root = (int)value.ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void GcRootDestruct(agt* root)
    {
        // Rebuilds the GCHandle from the stored int, frees it and zeroes the field. Call it once
        // for each construction.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        gCHandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static agt* GcRootAssign(agt* root, EltaNor.ObjectModel.bridaLor.IReportVariable t)
    {
        // Replaces the target in place. The handle value stored in the root does not change, so
        // other native copies of the root stay valid.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        gCHandle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static agu* GcRootConstruct(agu* root)
    {
        // Same allocation as the other GcRootConstruct overloads, for the root type that holds
        // spreadsheet event callbacks.
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)root = (int)value.ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void GcRootDestruct(agu* root)
    {
        // Frees the handle and zeroes the field, as in the other overloads.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        gCHandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static agu* GcRootAssign(agu* root, EvroLix.Application.ISpreadsheetEventsCallback t)
    {
        // Swaps the target without reallocating, the same as the report-variable overload.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        gCHandle.Target = t;
        return root;
    }

    [SecuritySafeCritical]
    internal unsafe static EvroLix.Application.ISpreadsheetEventsCallback GcRootValue(agu* root)
    {
        // The target is cast to the callback interface, so an unassigned root yields null.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        return (EvroLix.Application.ISpreadsheetEventsCallback)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static EvroLix.Application.ISpreadsheetEventsCallback GcRootPointer(agu* root)
    {
        // Resolves the handle the same way as GcRootValue and returns the same target.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        return (EvroLix.Application.ISpreadsheetEventsCallback)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static ahf* GcRootConstruct(ahf* root)
    {
        // Root for the managed callbacks container, read back later by GetManagedCallbacks and
        // ResetTimeStamp.
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)root = (int)value.ToPointer();
        return root;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void GcRootDestruct(ahf* root)
    {
        // Frees and zeroes the field, so a zeroed field means no handle is held.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        gCHandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ahf* GcRootAssign(ahf* root, ManagedCallbacksContainer t)
    {
        // Replaces the container object the handle points to, leaving the handle value unchanged.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        gCHandle.Target = t;
        return root;
    }

    [SecuritySafeCritical]
    internal unsafe static ManagedCallbacksContainer GcRootValue(ahf* root)
    {
        // Casts the target to ManagedCallbacksContainer, so an unassigned root returns null.
        System.IntPtr value = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)value;
        return (ManagedCallbacksContainer)gCHandle.Target;
    }

    internal unsafe static std.lw* IteratorValue(std.lr* iterator)
    {
        // An iterator holds only a node pointer. The node's value starts 12 bytes in, after the
        // left, parent and right links.
        return (std.lw*)(*(int*)iterator + 12);
    }

    internal unsafe static std.lu* IteratorValue(std.ln* iterator)
    {
        return (std.lu*)(*(int*)iterator + 12);
    }

    internal unsafe static void FreeHeadNode(std.ahp* tree)
    {
        // Returns the head node, whose pointer is at offset 4, to the node allocator at offset 12
        // with a count of one.
        fpd((std.ail*)((byte*)tree + 12), (std.aim._Node*)(*(int*)((byte*)tree + 4)), 1u);
    }

    internal unsafe static std.ln* LowerBound(std.kr* tree, std.ln* where, uint* _Keyval)
    {
        *(int*)where = (int)ejf(tree, _Keyval);
        fbk((std._Iterator_base0*)where, tree);
        return where;
    }

    internal unsafe static std.ahq* Find(std.kr* tree, std.ahq* where, uint* _Keyval)
    {
        // eje fills where directly, and where is returned so the call can be chained.
        eje(tree, where, _Keyval);
        return where;
    }

    internal unsafe static uint* NodeKey(std.lq._Node* _Pnode)
    {
        // The key is the first field of the node value at offset 12.
        return (uint*)((byte*)_Pnode + 12);
    }

    internal unsafe static std.lr* LowerBound(std.ks* tree, std.lr* where, uint* _Keyval)
    {
        *(int*)where = (int)ejh(tree, _Keyval);
        fbk((std._Iterator_base0*)where, tree);
        return where;
    }

    internal unsafe static std.ahr* Find(std.ks* tree, std.ahr* where, uint* _Keyval)
    {
        // eje's counterpart for this tree type fills where in place.
        ejg(tree, where, _Keyval);
        return where;
    }

    internal unsafe static uint* NodeKey(std.lt._Node* _Pnode)
    {
        return (uint*)((byte*)_Pnode + 12);
    }

    internal unsafe static void FreeHeadNode(std.ahy* tree)
    {
        // Frees the head node through this tree's node allocator, with the same offsets as the
        // other FreeHeadNode overloads.
        fpe((std.aiq*)((byte*)tree + 12), (std.air._Node*)(*(int*)((byte*)tree + 4)), 1u);
    }

    internal unsafe static void FreeHeadNode(std.aic* tree)
    {
        fpf((std.ait*)((byte*)tree + 12), (std.aiu._Node*)(*(int*)((byte*)tree + 4)), 1u);
    }

    internal unsafe static void FreeHeadNode(std.aig* tree)
    {
        fpg((std.aiw*)((byte*)tree + 12), (std.aix._Node*)(*(int*)((byte*)tree + 4)), 1u);
    }

    internal unsafe static void FreeHeadNode(std.aik* tree)
    {
        fph((std.aiz*)((byte*)tree + 12), (std.aja._Node*)(*(int*)((byte*)tree + 4)), 1u);
    }

    internal unsafe static void FreeHeadNode(std.rq* tree)
    {
        fjy((std.rr*)((byte*)tree + 12), (std.ro._Node*)(*(int*)((byte*)tree + 4)), 1u);
    }

    /// <summary>
    /// Reads the value address in the same way as IteratorValue. Constness is only expressed
    /// through the name.
    /// </summary>
    internal unsafe static std.lw* ConstIteratorValue(std.lr* iterator)
    {
        return (std.lw*)(*(int*)iterator + 12);
    }

    internal unsafe static std.lu* ConstIteratorValue(std.ln* iterator)
    {
        return (std.lu*)(*(int*)iterator + 12);
    }

    internal unsafe static std.afx* End(std.ags* tree, std.afx* result)
    {
        *(int*)result = *(int*)((byte*)tree + 4);
        fbk((std._Iterator_base0*)result, tree);
        return result;
    }

    internal unsafe static std.aip* End(std.aha* tree, std.aip* result)
    {
        *(int*)result = *(int*)((byte*)tree + 4);
        fbk((std._Iterator_base0*)result, tree);
        return result;
    }

    internal unsafe static std.ais* End(std.ahb* tree, std.ais* result)
    {
        *(int*)result = *(int*)((byte*)tree + 4);
        fbk((std._Iterator_base0*)result, tree);
        return result;
    }

    internal unsafe static std.aiv* End(std.ahd* tree, std.aiv* result)
    {
        *(int*)result = *(int*)((byte*)tree + 4);
        fbk((std._Iterator_base0*)result, tree);
        return result;
    }

    internal unsafe static std.aiy* End(std.ahe* tree, std.aiy* result)
    {
        *(int*)result = *(int*)((byte*)tree + 4);
        fbk((std._Iterator_base0*)result, tree);
        return result;
    }

    internal unsafe static std.rp* End(std.rm* tree, std.rp* result)
    {
        *(int*)result = *(int*)((byte*)tree + 4);
        fbk((std._Iterator_base0*)result, tree);
        return result;
    }

    internal unsafe static std.lw* IteratorValue(std.kh* iterator)
    {
        return (std.lw*)(*(int*)iterator + 12);
    }

    internal unsafe static std.lu* IteratorValue(std.kg* iterator)
    {
        return (std.lu*)(*(int*)iterator + 12);
    }

    internal unsafe static std.aim._Node** LeftMost(std.ags* tree)
    {
        // The head's left link is its first field and holds the leftmost node, so the head pointer
        // itself is the address of that link.
        return (std.aim._Node**)(*(int*)((byte*)tree + 4));
    }

    internal unsafe static sbyte* NodeColor(std.aim._Node* _Pnode)
    {
        // The color and nil marker are single bytes placed after the value. Here the value ends at
        // 16, putting the color at 16 and the nil marker at 17.
        return (sbyte*)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* NodeIsNil(std.aim._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 17);
    }

    internal unsafe static std.aim._Node** NodeLeft(std.aim._Node* _Pnode)
    {
        return (std.aim._Node**)_Pnode;
    }

    internal unsafe static std.aim._Node** NodeParent(std.aim._Node* _Pnode)
    {
        return (std.aim._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.aim._Node** NodeRight(std.aim._Node* _Pnode)
    {
        return (std.aim._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.aim* TreeValConstruct(std.aim* tree, std.cr* _Parg, std.eg* _Al)
    {
        // Builds the node allocator at offset 12 and the value allocator at offset 13 from the
        // same allocator.
        fpz((std.ail*)((byte*)tree + 12), _Al);
        fal((std.eg*)((byte*)tree + 13), _Al);
        return tree;
    }

    internal unsafe static std.air._Node** LeftMost(std.aha* tree)
    {
        return (std.air._Node**)(*(int*)((byte*)tree + 4));
    }

    internal unsafe static sbyte* NodeColor(std.air._Node* _Pnode)
    {
        // A larger value pushes this node type's color and nil bytes to 60 and 61. The links stay
        // at 0, 4 and 8.
        return (sbyte*)((byte*)_Pnode + 60);
    }

    internal unsafe static sbyte* NodeIsNil(std.air._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 61);
    }

    internal unsafe static std.air._Node** NodeLeft(std.air._Node* _Pnode)
    {
        return (std.air._Node**)_Pnode;
    }

    internal unsafe static std.air._Node** NodeParent(std.air._Node* _Pnode)
    {
        return (std.air._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.air._Node** NodeRight(std.air._Node* _Pnode)
    {
        return (std.air._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.air* TreeValConstruct(std.air* tree, std.agc* _Parg, std.ahv* _Al)
    {
        fqc((std.aiq*)((byte*)tree + 12), _Al);
        fov((std.ahv*)((byte*)tree + 13), _Al);
        return tree;
    }

    internal unsafe static std.aip* IteratorConstruct(std.aip* iterator, std.air._Node* _Pnode, std.ahy* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)iterator, _Plist);
        return iterator;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.afy* iterator, std.afy* _Right)
    {
        // Equality compares node pointers only, so two iterators on the same node are equal
        // however they were obtained.
        return *(int*)iterator == *(int*)_Right;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.afy* iterator, std.afy* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    internal unsafe static std.aiu._Node** LeftMost(std.ahb* tree)
    {
        return (std.aiu._Node**)(*(int*)((byte*)tree + 4));
    }

    internal unsafe static sbyte* NodeColor(std.aiu._Node* _Pnode)
    {
        // This node type keeps its color at 92 and its nil marker at 93.
        return (sbyte*)((byte*)_Pnode + 92);
    }

    internal unsafe static sbyte* NodeIsNil(std.aiu._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 93);
    }

    internal unsafe static std.aiu._Node** NodeLeft(std.aiu._Node* _Pnode)
    {
        return (std.aiu._Node**)_Pnode;
    }

    internal unsafe static std.aiu._Node** NodeParent(std.aiu._Node* _Pnode)
    {
        return (std.aiu._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.aiu._Node** NodeRight(std.aiu._Node* _Pnode)
    {
        return (std.aiu._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.aiu* TreeValConstruct(std.aiu* tree, std.agd* _Parg, std.ahz* _Al)
    {
        fqf((std.ait*)((byte*)tree + 12), _Al);
        fow((std.ahz*)((byte*)tree + 13), _Al);
        return tree;
    }

    internal unsafe static std.ais* IteratorConstruct(std.ais* iterator, std.aiu._Node* _Pnode, std.aic* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)iterator, _Plist);
        return iterator;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.afz* iterator, std.afz* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.afz* iterator, std.afz* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    internal unsafe static std.aix._Node** LeftMost(std.ahd* tree)
    {
        return (std.aix._Node**)(*(int*)((byte*)tree + 4));
    }

    internal unsafe static sbyte* NodeColor(std.aix._Node* _Pnode)
    {
        // This node type keeps its color at 40 and its nil marker at 41.
        return (sbyte*)((byte*)_Pnode + 40);
    }

    internal unsafe static sbyte* NodeIsNil(std.aix._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 41);
    }

    internal unsafe static std.aix._Node** NodeLeft(std.aix._Node* _Pnode)
    {
        return (std.aix._Node**)_Pnode;
    }

    internal unsafe static std.aix._Node** NodeParent(std.aix._Node* _Pnode)
    {
        return (std.aix._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.aix._Node** NodeRight(std.aix._Node* _Pnode)
    {
        return (std.aix._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.aix* TreeValConstruct(std.aix* tree, std.agc* _Parg, std.aid* _Al)
    {
        fqi((std.aiw*)((byte*)tree + 12), _Al);
        fox((std.aid*)((byte*)tree + 13), _Al);
        return tree;
    }

    internal unsafe static std.aiv* IteratorConstruct(std.aiv* iterator, std.aix._Node* _Pnode, std.aig* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)iterator, _Plist);
        return iterator;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.aga* iterator, std.aga* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.aga* iterator, std.aga* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    internal unsafe static std.afx* IteratorConstruct(std.afx* iterator, std.aim._Node* _Pnode, std.ahp* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)iterator, _Plist);
        return iterator;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.afx* iterator, std.afx* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.afx* iterator, std.afx* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    internal unsafe static std.aja._Node** LeftMost(std.ahe* tree)
    {
        return (std.aja._Node**)(*(int*)((byte*)tree + 4));
    }

    internal unsafe static sbyte* NodeColor(std.aja._Node* _Pnode)
    {
        // Same 92/93 color and nil offsets as the aiu node.
        return (sbyte*)((byte*)_Pnode + 92);
    }

    internal unsafe static sbyte* NodeIsNil(std.aja._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 93);
    }

    internal unsafe static std.aja._Node** NodeLeft(std.aja._Node* _Pnode)
    {
        return (std.aja._Node**)_Pnode;
    }

    internal unsafe static std.aja._Node** NodeParent(std.aja._Node* _Pnode)
    {
        return (std.aja._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.aja._Node** NodeRight(std.aja._Node* _Pnode)
    {
        return (std.aja._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.aja* TreeValConstruct(std.aja* tree, std.cr* _Parg, std.aih* _Al)
    {
        fql((std.aiz*)((byte*)tree + 12), _Al);
        foy((std.aih*)((byte*)tree + 13), _Al);
        return tree;
    }

    internal unsafe static std.aiy* IteratorConstruct(std.aiy* iterator, std.aja._Node* _Pnode, std.aik* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)iterator, _Plist);
        return iterator;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.agb* iterator, std.agb* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.agb* iterator, std.agb* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    internal unsafe static std.ro* TreeValConstruct(std.ro* tree, std.cr* _Parg, std.rv* _Al)
    {
        fqm((std.rr*)((byte*)tree + 12), _Al);
        foz((std.rv*)((byte*)tree + 13), _Al);
        return tree;
    }

    [return : MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.rs* iterator, std.rs* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    internal unsafe static void Erase(std.ags* tree, std.aim._Node* _Rootnode)
    {
        std.aim._Node* node = _Rootnode;
        // A non-zero nil byte at 17 marks the sentinel, so an empty subtree frees nothing. Each
        // loop turn recurses into the right child, steps to the left child, then destroys the
        // current node. The recursion therefore follows right links, and the left spine is handled
        // by the loop. Example: for R with a leaf left child L, R's nil right returns at once, R
        // is freed, then L is freed and the loop ends on L's nil left link.
        if (*((sbyte*)_Rootnode + 17) == 0)
        {
            std.eg* valueAllocator = (std.eg*)((byte*)tree + 13);
            std.ail* nodeAllocator = (std.ail*)((byte*)tree + 12);
            do
            {
                Erase(tree, (std.aim._Node*)(*(int*)((byte*)node + 8)));
                // The left link must be read before the frees below, because the current node's
                // memory is released two steps later.
                node = (std.aim._Node*)(*(int*)node);
                // Destroys the value at offset 12 through the value allocator, then returns the
                // node itself to the node allocator.
                fpy(valueAllocator, fpr((ATL.cu*)((byte*)_Rootnode + 12)));
                fpd(nodeAllocator, _Rootnode, 1u);
                _Rootnode = node;
            }
            while (*((sbyte*)node + 17) == 0);
        }
    }

    internal unsafe static std.aim._Node** RightMost(std.ags* tree)
    {
        // The rightmost node and the root live in the head's right and parent links, at offsets 8
        // and 4 of the head.
        return (std.aim._Node**)(*(int*)((byte*)tree + 4) + 8);
    }

    internal unsafe static std.aim._Node** Root(std.ags* tree)
    {
        return (std.aim._Node**)(*(int*)((byte*)tree + 4) + 4);
    }

    internal unsafe static ATL.cu* NodeValue(std.aim._Node* _Pnode)
    {
        return (ATL.cu*)((byte*)_Pnode + 12);
    }

    internal unsafe static std.ajb* AllocatorConstruct(std.ajb* allocator, std.cr _Parg)
    {
        // Sets no state and returns the pointer as it is.
        return allocator;
    }

    internal unsafe static void Erase(std.aha* tree, std.air._Node* _Rootnode)
    {
        std.air._Node* node = _Rootnode;
        // Same traversal as the other Erase, reading this node type's nil byte at 61.
        if (*((sbyte*)_Rootnode + 61) == 0)
        {
            std.ahv* valueAllocator = (std.ahv*)((byte*)tree + 13);
            std.aiq* nodeAllocator = (std.aiq*)((byte*)tree + 12);
            do
            {
                Erase(tree, (std.air._Node*)(*(int*)((byte*)node + 8)));
                node = (std.air._Node*)(*(int*)node);
                fqb(valueAllocator, fqa((std.agf*)((byte*)_Rootnode + 12)));
                fpe(nodeAllocator, _Rootnode, 1u);
                _Rootnode = node;
            }
            while (*((sbyte*)node + 61) == 0);
        }
    }

    internal unsafe static std.air._Node** RightMost(std.aha* tree)
    {
        return (std.air._Node**)(*(int*)((byte*)tree + 4) + 8);
    }

    internal unsafe static std.air._Node** Root(std.aha* tree)
    {
        return (std.air._Node**)(*(int*)((byte*)tree + 4) + 4);
    }

    internal unsafe static std.agf* NodeValue(std.air._Node* _Pnode)
    {
        return (std.agf*)((byte*)_Pnode + 12);
    }

    internal unsafe static std.ajc* AllocatorConstruct(std.ajc* allocator, std.agc _Parg)
    {
        return allocator;
    }

    internal unsafe static std.afy* IteratorConstruct(std.afy* iterator, std.air._Node* _Pnode, std.ahy* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)iterator, _Plist);
        return iterator;
    }

    internal unsafe static std.afy* IteratorConstruct(std.afy* iterator)
    {
        // Default construction is passed on to eow, working on the iterator's own storage.
        eow((std.ajd*)iterator);
        return iterator;
    }
}
