/*
 * Connects native chart-dialog structures to managed chart objects by reading and writing raw
 * structure pointers at fixed byte offsets. Managed objects (FieldInfo, UIBridgeDataHolder, the
 * data-events object, Border and InteriorFactory) are reached from native memory through
 * GCHandles, whose handle value sits as a 32-bit int in the first four bytes of a root. A root
 * must be created before it is set or read, and freed exactly once. The border accessors take
 * either a border holder or a CManagedBorder, turn the latter into a holder through fec, and then
 * read or change the Border found through that holder's root. The other helpers handle BSTRs,
 * rectangles, GUID comparison and the node layout of std tree-based sets and maps.
 */
using System;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

using EDashStyle = Charts.EDashStyle.EDashStyle;
using EBorderInteriorStyle = Charts.EBorderInteriorStyle.EBorderInteriorStyle;
using UIBridgeDataHolder = EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.UIBridgeDataHolder;
using InteriorFactory = EvroLix.Forms.Chart.Interiors.InteriorFactory;

internal partial class Module1
{
    ////////////////////////////////////////////////////////////////////////////
    // CDisplayData

    internal static unsafe ChartAdditionalGraphics.CDisplayData* InitDisplayData(ChartAdditionalGraphics.CDisplayData* data)
    {
        *(int*)data = 0;
        *(int*)((byte*)data + 4) = -1;
        *(double*)((byte*)data + 16) = 0.0;
        *(double*)((byte*)data + 8) = 0.0;
        *(int*)((byte*)data + 24) = 0;
        *(int*)((byte*)data + 28) = 0;
        // Resets the display data in place: ints at offsets 0, 24 and 28 and doubles at 8 and 16
        // become zero, and the int at offset 4 becomes -1, not zero. The same pointer is returned
        // so the call can be chained.
        return data;
    }

    ////////////////////////////////////////////////////////////////////////////
    // Color table

    internal static unsafe ColorTable.CManagedColorTable* AssignColorTable(ColorTable.CManagedColorTable* target, ColorTable.CManagedColorTable* source)
    {
        // Only the part starting at byte offset 4 is copied, through fdc. The first four bytes of
        // the target are left as they were.
        fdc((std.tr1.jp*)((byte*)target + 4), (std.tr1.jp*)((byte*)source + 4));
        return target;
    }

    /// <summary>
    /// Runs dhf on the table first. Bit 0 of flags then decides whether the memory itself is
    /// released, so one routine covers both destroying in place and deleting from the heap.
    /// </summary>
    internal static unsafe void* DestroyColorTable(ColorTable.CManagedColorTable* table, uint flags)
    {
        dhf(table);
        // When bit 0 is set, the returned pointer no longer refers to live memory and must not be
        // dereferenced. With flags 0 the object is destroyed but its storage stays with the
        // caller.
        if ((flags & 1u) != 0u) {
            @delete((void*)table);
        }
        return (void*)table;
    }

    internal static unsafe ColorTable.IManagedColorTable* AssignColorTableInterface(ColorTable.IManagedColorTable* target, ColorTable.IManagedColorTable* source)
    {
        return target;
    }

    /// <summary>
    /// Follows the same flag rule as DestroyColorTable: ckh always runs, and the storage is deleted
    /// only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyAdditionalGraphics(ChartAdditionalGraphics.CManagedAdditionalGraphics* graphics, uint flags)
    {
        ckh(graphics);
        if ((flags & 1u) != 0u) {
            @delete((void*)graphics);
        }
        return (void*)graphics;
    }

    ////////////////////////////////////////////////////////////////////////////
    // Managed roots

    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe js* CreateFieldInfoRoot(js* root)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        // The new handle starts with a null target, so reading the root returns null until
        // SetFieldInfoRoot stores a FieldInfo. The handle is truncated to 32 bits when stored,
        // which means this layout assumes a 32-bit process.
        return root;
    }

    /// <summary>
    /// Must be called exactly once for each created root. It zeroes the stored value afterwards,
    /// and converting that 0 back into a GCHandle fails, so the root cannot be used again until it
    /// is recreated.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe void FreeFieldInfoRoot(js* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Reuses the handle already in the root and only changes its target, so the root must have
    /// been created first and no new handle is allocated.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe js* SetFieldInfoRoot(js* root, FieldInfo field)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Target = field;
        return root;
    }

    /// <summary>
    /// The cast throws if the handle holds an object that is not a FieldInfo. A null target comes
    /// back as null.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe FieldInfo GetFieldInfoRoot(js* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (FieldInfo)_gch.Target;
    }

    /// <summary>
    /// Does the same thing as GetFieldInfoRoot. It is a separate entry point for callers that hold
    /// the root as read-only.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe FieldInfo GetFieldInfoRootConst(js* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (FieldInfo)_gch.Target;
    }

    /// <summary>
    /// Allocates a second, independent handle to the same object, so the source and the copy can
    /// each be freed on their own. Any handle already stored in the root is overwritten without
    /// being freed, so the root is expected to be uninitialised.
    /// </summary>
    internal static unsafe ju* CopyRoot(ju* root, ju* source)
    {
        GCHandle sourceHandle = (GCHandle)(new IntPtr(*(int*)source));
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(sourceHandle.Target)).ToPointer();
        return root;
    }

    /// <summary>
    /// Creates a handle with a null target. The overload below fills the handle with a holder in
    /// one step.
    /// </summary>
    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static unsafe jv* CreateDataHolderRoot(jv* root)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return root;
    }

    internal static unsafe jv* CreateDataHolderRoot(jv* root, UIBridgeDataHolder holder)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(holder)).ToPointer();
        return root;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. A second free, or any Get or Set after this, fails
    /// when 0 is converted back into a handle.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe void FreeDataHolderRoot(jv* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Retargets the existing handle. The root must already hold a live handle from
    /// CreateDataHolderRoot.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe jv* SetDataHolderRoot(jv* root, UIBridgeDataHolder holder)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Target = holder;
        return root;
    }

    /// <summary>
    /// Gives assignment semantics: both roots keep their own handles, but afterwards they point at
    /// the same UIBridgeDataHolder instance. The object itself is not copied.
    /// </summary>
    internal static unsafe jv* SetDataHolderRoot(jv* root, jv* source)
    {
        UIBridgeDataHolder holder = GetDataHolderRoot(source);
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Target = holder;
        return root;
    }

    /// <summary>
    /// Casting throws if the target is not a UIBridgeDataHolder. A root created without a holder
    /// returns null.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe UIBridgeDataHolder GetDataHolderRoot(jv* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (UIBridgeDataHolder)_gch.Target;
    }

    [SecuritySafeCritical()]
    internal static unsafe UIBridgeDataHolder GetDataHolderRootConst(jv* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (UIBridgeDataHolder)_gch.Target;
    }

    /// <summary>
    /// The data-events roots below follow the same lifecycle as the data-holder roots: create,
    /// optionally set, read, then free once.
    /// </summary>
    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static unsafe jw* CreateDataEventsRoot(jw* root)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return root;
    }

    /// <summary>
    /// Creates the root and pins the events object to it in one step, so no separate
    /// SetDataEventsRoot call is needed.
    /// </summary>
    internal static unsafe jw* CreateDataEventsRoot(jw* root, ChartAdditionalGraphics.CChartGraphicsDataEvents events)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(events)).ToPointer();
        return root;
    }

    /// <summary>
    /// Zeroes the slot after freeing, so a stale root fails when it is next used.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeDataEventsRoot(jw* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe jw* SetDataEventsRoot(jw* root, ChartAdditionalGraphics.CChartGraphicsDataEvents events)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Target = events;
        return root;
    }

    /// <summary>
    /// Copies the target reference from source into this root's existing handle. Neither handle is
    /// reallocated or freed.
    /// </summary>
    internal static unsafe jw* SetDataEventsRoot(jw* root, jw* source)
    {
        ChartAdditionalGraphics.CChartGraphicsDataEvents events = GetDataEventsRoot(source);
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Target = events;
        return root;
    }

    /// <summary>
    /// Returns null if nothing has been stored yet, and throws if the stored object has another
    /// type.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe ChartAdditionalGraphics.CChartGraphicsDataEvents GetDataEventsRoot(jw* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (ChartAdditionalGraphics.CChartGraphicsDataEvents)_gch.Target;
    }

    ////////////////////////////////////////////////////////////////////////////
    // Rectangles, strings and GUIDs

    internal static unsafe int GetRectWidth(CRect* rect)
    {
        // The rectangle is four ints: left at 0, top at 4, right at 8 and bottom at 12. Width is
        // right minus left, so left 10 and right 110 give 100. A reversed rectangle gives a
        // negative width.
        return *(int*)((byte*)rect + 8) - *(int*)rect;
    }

    internal static unsafe int GetRectHeight(CRect* rect)
    {
        // Height is bottom (offset 12) minus top (offset 4). Top 20 and bottom 5 give -15.
        return *(int*)((byte*)rect + 12) - *(int*)((byte*)rect + 4);
    }

    internal static unsafe char* GetBstr(ATL.CComBSTR* bstr)
    {
        // Returns the raw character pointer stored in the first field. It is not copied, and it
        // stays owned by the CComBSTR.
        return (char*)*(int*)bstr;
    }

    /// <summary>
    /// Tests only whether the pointer is null. An allocated string of length zero counts as not
    /// empty here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBstrEmpty(ATL.CComBSTR* bstr)
    {
        return *(int*)bstr == 0;
    }

    internal static unsafe ATL.CComBSTR* InitBstr(ATL.CComBSTR* bstr, char* pSrc)
    {
        // A null source is stored as a null BSTR, and nothing is allocated.
        if (pSrc == null) {
            *(int*)bstr = 0;
        }
        else {
            // The result is written into the BSTR before it is checked, so the field is already
            // zero if the allocation fails and the throw below is raised.
            char* allocated = SysAllocString(pSrc);
            *(int*)bstr = (int)allocated;
            if (allocated == null) {
                // This HRESULT is the one that ThrowHResult turns into a memory exception.
                ThrowHResult(-2147024882);
            }
        }
        return bstr;
    }

    internal static unsafe void FreeBstr(ATL.CComBSTR* bstr)
    {
        // Releases the string but leaves the old pointer in the field. The structure must be
        // reinitialised or discarded afterwards.
        SysFreeString((char*)*(int*)bstr);
    }

    internal static void ThrowHResult(int hr)
    {
        // The HRESULT checked by InitBstr is raised as a memory exception. Every other value goes
        // to the OLE exception path.
        if (hr == -2147024882) {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        // Compares the 16-byte GUIDs as four 32-bit words and returns 1 or 0 instead of a bool.
        // The first word that differs ends the comparison.
        if (*(int*)rguid1 == *(int*)rguid2
            && *(int*)((byte*)rguid1 + 4) == *(int*)((byte*)rguid2 + 4)
            && *(int*)((byte*)rguid1 + 8) == *(int*)((byte*)rguid2 + 8)
            && *(int*)((byte*)rguid1 + 12) == *(int*)((byte*)rguid2 + 12)) {
            return 1;
        }
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GuidEquals(CGuid* guid, CGuid* other)
    {
        // The GUID inside a CGuid starts at byte offset 4, so words 4, 8, 12 and 16 are compared
        // and the first four bytes are ignored.
        return *(int*)((byte*)guid + 4) == *(int*)((byte*)other + 4)
            && *(int*)((byte*)guid + 8) == *(int*)((byte*)other + 8)
            && *(int*)((byte*)guid + 12) == *(int*)((byte*)other + 12)
            && *(int*)((byte*)guid + 16) == *(int*)((byte*)other + 16);
    }

    ////////////////////////////////////////////////////////////////////////////
    // CManagedInterior

    internal static unsafe Charts.CManagedInterior* AssignInterior(Charts.CManagedInterior* target, Charts.CManagedInterior* source)
    {
        // Passes the whole interior to fdv, because the interior starts at offset 0 of the
        // structure.
        fdv((std.tr1.kk*)(target), ((std.tr1.kk*)(source)));
        return target;
    }

    ////////////////////////////////////////////////////////////////////////////
    // CManagedBorder

    internal static unsafe Charts.CManagedBorder* AssignBorder(Charts.CManagedBorder* target, Charts.CManagedBorder* source)
    {
        // Same pattern as AssignInterior, but uses fdy for the border structure.
        fdy((std.tr1.kl*)(target), ((std.tr1.kl*)(source)));
        return target;
    }

    ////////////////////////////////////////////////////////////////////////////
    // CUIBridgeCallbacks

    internal static unsafe void SetDialogCallback(CUIBridgeCallbacks* callbacks, IDialogCallback* pCallback)
    {
        *(int*)((byte*)callbacks + 36) = (int)pCallback;
    }

    /// <summary>
    /// The dialog callback pointer is stored as a raw 32-bit value at offset 36. SetDialogCallback
    /// writes the same slot, and nothing here counts references.
    /// </summary>
    internal static unsafe IDialogCallback* GetDialogCallback(CUIBridgeCallbacks* callbacks)
    {
        return (IDialogCallback*)*(int*)((byte*)callbacks + 36);
    }

    /// <summary>
    /// Copies field by field. The int at 0 and the callback pointer at 36 are copied directly. The
    /// members at 4 and 20 use coo and cos, the same helpers that AssignSet and AssignMap use, so
    /// their contents are assigned rather than having their pointers shared.
    /// </summary>
    internal static unsafe CUIBridgeCallbacks* AssignCallbacks(CUIBridgeCallbacks* target, CUIBridgeCallbacks* source)
    {
        *(int*)target = *(int*)(source);
        coo((std.kr*)((byte*)target + 4), (std.kr*)((byte*)source + 4));
        cos((std.ks*)((byte*)target + 20), (std.ks*)((byte*)source + 20));
        *(int*)((byte*)target + 36) = *(int*)((byte*)source + 36);
        return target;
    }

    ////////////////////////////////////////////////////////////////////////////
    // CManagedInteriorHolder / CManagedBorderHolder

    internal static unsafe InteriorFactory GetInteriorFactory(Charts.CManagedInteriorHolder* holder)
    {
        // The InteriorFactory root lives at offset 8 of the interior holder.
        return Module1.GetInteriorFactoryRoot((kv*)((byte*)holder + 8));
    }

    /// <summary>
    /// A border holder starts with its Border root, so the holder pointer can be used as the root
    /// directly.
    /// </summary>
    internal static unsafe Border GetHolderBorder(Charts.CManagedBorderHolder* holder)
    {
        return Module1.GetBorderRoot((kw*)(holder));
    }

    internal static unsafe void SetHolderBorder(Charts.CManagedBorderHolder* holder, Border border)
    {
        Module1.SetBorderRoot((kw*)(holder), border);
    }

    /// <summary>
    /// The width and radius accessors below go straight to the Border's properties, with no
    /// conversion.
    /// </summary>
    internal static unsafe float GetHolderBorderWidth(Charts.CManagedBorderHolder* holder)
    {
        return Module1.GetBorderRootConst((kw*)(holder)).Width;
    }

    internal static unsafe void SetHolderBorderWidth(Charts.CManagedBorderHolder* holder, float nWidth)
    {
        Module1.GetBorderRootConst((kw*)(holder)).Width = nWidth;
    }

    internal static unsafe int GetHolderBorderRadius(Charts.CManagedBorderHolder* holder)
    {
        return Module1.GetBorderRootConst((kw*)(holder)).Radius;
    }

    internal static unsafe void SetHolderBorderRadius(Charts.CManagedBorderHolder* holder, int nRadius)
    {
        Module1.GetBorderRootConst((kw*)(holder)).Radius = nRadius;
    }

    /// <summary>
    /// Gives a palette index only when the border's interior is a solid colour that holds an index.
    /// Any other interior, or a colour stored in another form, gives -1.
    /// </summary>
    internal static unsafe int GetHolderBorderColorIndex(Charts.CManagedBorderHolder* holder)
    {
        ISolidColorInterior solidColorInterior = Module1.GetBorderRootConst((kw*)(holder)).Interior as ISolidColorInterior;
        if (solidColorInterior != null) {
            ColorIndex colorIndex = solidColorInterior.Color;
            if (colorIndex.IsIndex) {
                return colorIndex.Index;
            }
            return -1;
        }
        return -1;
    }

    /// <summary>
    /// Has no effect when the interior is not a solid colour. The index is written without checking
    /// its range.
    /// </summary>
    internal static unsafe void SetHolderBorderColorIndex(Charts.CManagedBorderHolder* holder, int nIndex)
    {
        ISolidColorInterior solidColorInterior = Module1.GetBorderRootConst((kw*)(holder)).Interior as ISolidColorInterior;
        if (solidColorInterior != null) {
            solidColorInterior.Color.Index = nIndex;
        }
    }

    /// <summary>
    /// Converts the 0–1 float into a whole percentage, truncating toward zero: 0.255 becomes 25.
    /// Returns -1 when the interior is not a solid colour, the same as the colour-index getter.
    /// </summary>
    internal static unsafe int GetHolderBorderTransparency(Charts.CManagedBorderHolder* holder)
    {
        ISolidColorInterior solidColorInterior = Module1.GetBorderRootConst((kw*)(holder)).Interior as ISolidColorInterior;
        if (solidColorInterior != null) {
            return (int)(solidColorInterior.Color.Transparency*100.0);
        }
        return -1;
    }

    /// <summary>
    /// Converts a percentage back to a fraction, so 40 becomes 0.4. The value is not clamped, so
    /// 150 would store 1.5.
    /// </summary>
    internal static unsafe void SetHolderBorderTransparency(Charts.CManagedBorderHolder* holder, int nTransp)
    {
        ISolidColorInterior solidColorInterior = Module1.GetBorderRootConst((kw*)(holder)).Interior as ISolidColorInterior;
        if (solidColorInterior != null) {
            solidColorInterior.Color.Transparency = (float)(((float)(nTransp)/100.0));
        }
    }

    /// <summary>
    /// Converts System.Drawing.Drawing2D.DashStyle to the native enum one value at a time. Any
    /// value not listed falls back to Solid.
    /// </summary>
    internal static unsafe EDashStyle GetHolderBorderDashStyle(Charts.CManagedBorderHolder* holder)
    {
        switch (Module1.GetBorderRootConst((kw*)(holder)).DashStyle) {
            case DashStyle.Solid:
                return EDashStyle.Solid;
            case DashStyle.Dash:
                return EDashStyle.Dash;
            case DashStyle.Dot:
                return EDashStyle.Dot;
            case DashStyle.DashDot:
                return EDashStyle.DashDot;
            case DashStyle.DashDotDot:
                return EDashStyle.DashDotDot;
            case DashStyle.Custom:
                return EDashStyle.Custom;
            default:
                return EDashStyle.Solid;
        }
    }

    /// <summary>
    /// The reverse mapping, with the same fallback: an unrecognised native value sets the border to
    /// Solid.
    /// </summary>
    internal static unsafe void SetHolderBorderDashStyle(Charts.CManagedBorderHolder* holder, EDashStyle eDashStyle)
    {
        switch (eDashStyle) {
            case EDashStyle.Solid:
                Module1.GetBorderRootConst((kw*)(holder)).DashStyle = DashStyle.Solid;
                return;
            case EDashStyle.Dash:
                Module1.GetBorderRootConst((kw*)(holder)).DashStyle = DashStyle.Dash;
                return;
            case EDashStyle.Dot:
                Module1.GetBorderRootConst((kw*)(holder)).DashStyle = DashStyle.Dot;
                return;
            case EDashStyle.DashDot:
                Module1.GetBorderRootConst((kw*)(holder)).DashStyle = DashStyle.DashDot;
                return;
            case EDashStyle.DashDotDot:
                Module1.GetBorderRootConst((kw*)(holder)).DashStyle = DashStyle.DashDotDot;
                return;
            case EDashStyle.Custom:
                Module1.GetBorderRootConst((kw*)(holder)).DashStyle = DashStyle.Custom;
                return;
            default:
                Module1.GetBorderRootConst((kw*)(holder)).DashStyle = DashStyle.Solid;
                return;
        }
    }

    /// <summary>
    /// fec turns the CManagedBorder into the holder pointer used by the holder accessors. All the
    /// CManagedBorder methods below reach their Border through that result.
    /// </summary>
    internal static unsafe EBorderInteriorStyle GetBorderInteriorStyle(Charts.CManagedBorder* border)
    {
        return cna(fec((std.tr1.kl*)(border)));
    }

    /// <summary>
    /// Width, radius and transparency for a CManagedBorder behave exactly like the holder versions,
    /// once fec has resolved the holder.
    /// </summary>
    internal static unsafe float GetBorderWidth(Charts.CManagedBorder* border)
    {
        return Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).Width;
    }

    internal static unsafe void SetBorderWidth(Charts.CManagedBorder* border, float nWidth)
    {
        Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).Width = nWidth;
    }

    internal static unsafe int GetBorderRadius(Charts.CManagedBorder* border)
    {
        return Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).Radius;
    }

    internal static unsafe void SetBorderRadius(Charts.CManagedBorder* border, int nRadius)
    {
        Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).Radius = nRadius;
    }

    /// <summary>
    /// Delegates to the holder version, so it follows the same -1 rules.
    /// </summary>
    internal static unsafe int GetBorderColorIndex(Charts.CManagedBorder* border)
    {
        return Module1.GetHolderBorderColorIndex(fec((std.tr1.kl*)(border)));
    }

    /// <summary>
    /// Like the holder version, it does nothing unless the interior is a solid colour.
    /// </summary>
    internal static unsafe void SetBorderColorIndex(Charts.CManagedBorder* border, int nIndex)
    {
        ISolidColorInterior solidColorInterior = Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).Interior as ISolidColorInterior;
        if (solidColorInterior != null) {
            solidColorInterior.Color.Index = nIndex;
        }
    }

    /// <summary>
    /// Returns -1 for an interior that is not a solid colour. Otherwise it gives the truncated
    /// percentage.
    /// </summary>
    internal static unsafe int GetBorderTransparency(Charts.CManagedBorder* border)
    {
        ISolidColorInterior solidColorInterior = Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).Interior as ISolidColorInterior;
        if (solidColorInterior != null) {
            return (int)(solidColorInterior.Color.Transparency*100.0);
        }
        return -1;
    }

    internal static unsafe void SetBorderTransparency(Charts.CManagedBorder* border, int nTransp)
    {
        ISolidColorInterior solidColorInterior = Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).Interior as ISolidColorInterior;
        if (solidColorInterior != null) {
            solidColorInterior.Color.Transparency = (float)(((float)(nTransp)/100.0));
        }
    }

    /// <summary>
    /// Falls back to Solid for any DashStyle that is not listed, matching GetHolderBorderDashStyle.
    /// </summary>
    internal static unsafe EDashStyle GetBorderDashStyle(Charts.CManagedBorder* border)
    {
        switch (Module1.GetBorderRootConst((kw*)(fec((std.tr1.kl*)(border)))).DashStyle) {
            case DashStyle.Solid:
                return EDashStyle.Solid;
            case DashStyle.Dash:
                return EDashStyle.Dash;
            case DashStyle.Dot:
                return EDashStyle.Dot;
            case DashStyle.DashDot:
                return EDashStyle.DashDot;
            case DashStyle.DashDotDot:
                return EDashStyle.DashDotDot;
            case DashStyle.Custom:
                return EDashStyle.Custom;
            default:
                return EDashStyle.Solid;
        }
    }

    /// <summary>
    /// Reuses the holder setter, so unknown values become Solid here as well.
    /// </summary>
    internal static unsafe void SetBorderDashStyle(Charts.CManagedBorder* border, EDashStyle eDashStyle)
    {
        Module1.SetHolderBorderDashStyle(fec((std.tr1.kl*)(border)), eDashStyle);
    }

    ////////////////////////////////////////////////////////////////////////////
    // Containers

    internal static unsafe std.km* AssignSet(std.km* target, std.km* _Right)
    {
        // Assign and copy use different helpers; AssignSet's helper is what the callbacks
        // assignment uses for its set.
        coo((std.kr*)(target), ((std.kr*)(_Right)));
        return target;
    }

    /// <summary>
    /// Uses cop, which differs from coo in AssignSet, for building a set from another one.
    /// </summary>
    internal static unsafe std.km* CopySet(std.km* target, std.km* _Right)
    {
        cop((std.kr*)(target), ((std.kr*)(_Right)));
        return target;
    }

    /// <summary>
    /// AssignMap and CopyMap follow the set pair, with cos for assignment and cot for copying.
    /// </summary>
    internal static unsafe std.kn* AssignMap(std.kn* target, std.kn* _Right)
    {
        cos((std.ks*)(target), ((std.ks*)(_Right)));
        return target;
    }

    internal static unsafe std.kn* CopyMap(std.kn* target, std.kn* _Right)
    {
        cot((std.ks*)(target), ((std.ks*)(_Right)));
        return target;
    }

    ////////////////////////////////////////////////////////////////////////////
    // InteriorFactory root

    [SecuritySafeCritical()]
    internal static unsafe InteriorFactory GetInteriorFactoryRoot(kv* root)
    {
        // Returns null if nothing has been stored in the handle, and throws if the target is not
        // an InteriorFactory.
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (InteriorFactory)_gch.Target;
    }

    ////////////////////////////////////////////////////////////////////////////
    // Border root

    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe kw* CreateBorderRoot(kw* root)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        // The Border roots below follow the same lifecycle as the other roots. A border holder's
        // accessors need this root to be created and set before they are used.
        return root;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeBorderRoot(kw* root)
    {
        // Must run once per root. After it runs, any border accessor that reads this holder fails.
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe kw* SetBorderRoot(kw* root, Border border)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        _gch.Target = border;
        return root;
    }

    [SecuritySafeCritical()]
    internal static unsafe Border GetBorderRoot(kw* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (Border)_gch.Target;
    }

    [SecuritySafeCritical()]
    internal static unsafe Border GetBorderRootConst(kw* root)
    {
        GCHandle _gch = (GCHandle)(new IntPtr(*(int*)root));
        return (Border)_gch.Target;
    }

    ////////////////////////////////////////////////////////////////////////////
    // Tree helpers

    internal static unsafe void FreeSetHeadNode(std.ld* tree)
    {
        // The container's head pointer is at offset 4 and its node allocator is the byte at offset
        // 12. One node is released through feh.
        feh((std.lo*)((byte*)tree + 12), (std.lq._Node*)*(int*)((byte*)tree + 4), 1u);
    }

    internal static unsafe void FreeMapHeadNode(std.le* tree)
    {
        // The map version of FreeSetHeadNode, with the same offsets and fej instead of feh.
        fej((std.ls*)((byte*)tree + 12), (std.lt._Node*)*(int*)((byte*)tree + 4), 1u);
    }

    internal static unsafe std.ln* GetSetEnd(std.kr* set, std.ln* iterator)
    {
        *(int*)iterator = *(int*)((byte*)set + 4);
        // The end position is the head node itself (offset 4 of the container), so end never
        // refers to a real element.
        fbk((std._Iterator_base0*)iterator, (void*)(set));
        return iterator;
    }

    internal static unsafe std.ki* GetSetComparer(std.kr* set, std.ki* comparer)
    {
        return comparer;
    }

    internal static unsafe std.lr* GetMapEnd(std.ks* map, std.lr* iterator)
    {
        *(int*)iterator = *(int*)((byte*)map + 4);
        fbk((std._Iterator_base0*)iterator, (void*)(map));
        return iterator;
    }

    internal static unsafe std.ki* GetMapComparer(std.ks* map, std.ki* comparer)
    {
        return comparer;
    }

    /// <summary>
    /// The element count is stored as a signed int at offset 8 and returned as uint.
    /// </summary>
    internal static unsafe uint GetSetSize(std.kr* set)
    {
        return (uint)(*(int*)((byte*)set + 8));
    }

    /// <summary>
    /// The head node's left field (offset 0) points to the leftmost node, which is why the head
    /// pointer itself serves as that slot.
    /// </summary>
    internal static unsafe std.lq._Node** GetSetLeftmostSlot(std.kr* set)
    {
        return (std.lq._Node**)(*(int*)((byte*)set + 4));
    }

    /// <summary>
    /// The head node's right field at offset 8 holds the rightmost node.
    /// </summary>
    internal static unsafe std.lq._Node** GetSetRightmostSlot(std.kr* set)
    {
        return (std.lq._Node**)(*(int*)((byte*)set + 4) + 8);
    }

    /// <summary>
    /// The head node's parent field at offset 4 holds the tree's root. An empty tree points back at
    /// the head.
    /// </summary>
    internal static unsafe std.lq._Node** GetSetRootSlot(std.kr* set)
    {
        return (std.lq._Node**)(*(int*)((byte*)set + 4) + 4);
    }

    /// <summary>
    /// Node layout: left at 0, parent at 4, right at 8, value from 12, then the colour byte at 20
    /// and the nil flag at 21.
    /// </summary>
    internal static unsafe sbyte* GetSetNodeColor(std.lq._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }

    /// <summary>
    /// A nonzero byte at 21 marks the head or a sentinel. The erase loops stop on it.
    /// </summary>
    internal static unsafe sbyte* GetSetNodeIsNil(std.lq._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    internal static unsafe std.lq._Node** GetSetNodeLeft(std.lq._Node* _Pnode)
    {
        return ((std.lq._Node**)(_Pnode));
    }

    internal static unsafe std.lq._Node** GetSetNodeParent(std.lq._Node* _Pnode)
    {
        return ((std.lq._Node**)((byte*)_Pnode + 4));
    }

    internal static unsafe std.lq._Node** GetSetNodeRight(std.lq._Node* _Pnode)
    {
        return ((std.lq._Node**)((byte*)_Pnode + 8));
    }

    /// <summary>
    /// The two allocator bytes sit at offsets 12 and 13 and are both initialised from the same
    /// allocator argument.
    /// </summary>
    internal static unsafe std.lq* InitSetAllocators(std.lq* tree, std.ki* _Parg, std.lg* _Al)
    {
        fep((std.lo*)((byte*)tree + 12), _Al);
        feg((std.lg*)((byte*)tree + 13), _Al);
        return tree;
    }

    /// <summary>
    /// The map helpers below use the same head, count and node offsets as the set helpers.
    /// </summary>
    internal static unsafe uint GetMapSize(std.ks* map)
    {
        return (uint)(*(int*)((byte*)map + 8));
    }

    internal static unsafe std.lt._Node** GetMapLeftmostSlot(std.ks* map)
    {
        return (std.lt._Node**)(*(int*)((byte*)map + 4));
    }

    internal static unsafe std.lt._Node** GetMapRightmostSlot(std.ks* map)
    {
        return (std.lt._Node**)(*(int*)((byte*)map + 4) + 8);
    }

    internal static unsafe std.lt._Node** GetMapRootSlot(std.ks* map)
    {
        return (std.lt._Node**)(*(int*)((byte*)map + 4) + 4);
    }

    internal static unsafe sbyte* GetMapNodeColor(std.lt._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }

    internal static unsafe sbyte* GetMapNodeIsNil(std.lt._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    internal static unsafe std.lt._Node** GetMapNodeLeft(std.lt._Node* _Pnode)
    {
        return ((std.lt._Node**)(_Pnode));
    }

    internal static unsafe std.lt._Node** GetMapNodeParent(std.lt._Node* _Pnode)
    {
        return ((std.lt._Node**)((byte*)_Pnode + 4));
    }

    internal static unsafe std.lt._Node** GetMapNodeRight(std.lt._Node* _Pnode)
    {
        return ((std.lt._Node**)((byte*)_Pnode + 8));
    }

    internal static unsafe std.lt* InitMapAllocators(std.lt* tree, std.ki* _Parg, std.lj* _Al)
    {
        fes((std.ls*)((byte*)tree + 12), _Al);
        fei((std.lj*)((byte*)tree + 13), _Al);
        return tree;
    }

    /// <summary>
    /// Stores the node pointer, then passes the owning container to fbk along with the iterator.
    /// </summary>
    internal static unsafe std.ln* InitSetIterator(std.ln* iterator, std.lq._Node* _Pnode, std.ld* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)(iterator), (void*)(_Plist));
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetIteratorEquals(std.kg* iterator, std.kg* _Right)
    {
        // Only the node pointers are compared. Iterators from different containers compare equal
        // if they hold the same node.
        return *(int*)(iterator) == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetIteratorNotEquals(std.kg* iterator, std.kg* _Right)
    {
        return !(*(int*)(iterator) == *(int*)_Right);
    }

    /// <summary>
    /// Works the same way as InitSetIterator, but for map nodes.
    /// </summary>
    internal static unsafe std.lr* InitMapIterator(std.lr* iterator, std.lt._Node* _Pnode, std.le* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)(iterator), (void*)(_Plist));
        return iterator;
    }

    /// <summary>
    /// Like the set version, this compares only the stored node pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapIteratorEquals(std.kh* iterator, std.kh* _Right)
    {
        return *(int*)(iterator) == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapIteratorNotEquals(std.kh* iterator, std.kh* _Right)
    {
        return !(*(int*)(iterator) == *(int*)_Right);
    }

    /// <summary>
    /// Erases a whole subtree. It recurses into each right child and walks left children in a loop,
    /// so the recursion depth depends on how deep the right branches go.
    /// </summary>
    internal static unsafe void EraseSetNodes(std.kr* set, std.lq._Node* _Rootnode)
    {
        std.lq._Node* _Pnode = _Rootnode;
        // A nil starting node, such as the head of an empty tree, means there is nothing to erase.
        if (*(sbyte*)((byte*)_Rootnode + 21) == 0) {
            std.kr* valueAllocator = (std.kr*)((byte*)set + 13);
            std.kr* nodeAllocator = (std.kr*)((byte*)set + 12);
            do {
                // The right subtree is cleared completely before the current node is released.
                EraseSetNodes(set, (std.lq._Node*)*(int*)((byte*)_Pnode + 8));
                // The left child must be read now, because the node is about to be released and
                // its fields cannot be used afterwards.
                _Pnode = (std.lq._Node*)*(int*)(_Pnode);
                // The node's value at offset 12 goes through fen, and the result goes to feo with
                // the allocator at offset 13. Then feh releases the node with the allocator at
                // offset 12, the same call that FreeSetHeadNode uses.
                feo((std.lg*)(valueAllocator), fen((std.lu*)((byte*)_Rootnode + 12)));
                feh((std.lo*)(nodeAllocator), _Rootnode, 1u);
                _Rootnode = _Pnode;
            }
            while (*(sbyte*)((byte*)_Pnode + 21) == 0);
        }
    }

    internal static unsafe std.lu* GetSetNodeValue(std.lq._Node* _Pnode)
    {
        return (std.lu*)((byte*)_Pnode + 12);
    }

    internal static unsafe std.lv* InitSetValue(std.lv* value, std.ki _Parg)
    {
        return value;
    }

    /// <summary>
    /// The map version of EraseSetNodes, with the same order: right subtree first, left child
    /// saved, then the value and the node are released.
    /// </summary>
    internal static unsafe void EraseMapNodes(std.ks* map, std.lt._Node* _Rootnode)
    {
        std.lt._Node* _Pnode = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 21) == 0) {
            std.ks* valueAllocator = (std.ks*)((byte*)map + 13);
            std.ks* nodeAllocator = (std.ks*)((byte*)map + 12);
            do {
                // Recursion on the right child finishes before the loop moves left, so no child is
                // reached after its parent is gone.
                EraseMapNodes(map, (std.lt._Node*)*(int*)((byte*)_Pnode + 8));
                _Pnode = (std.lt._Node*)*(int*)(_Pnode);
                fer((std.lj*)(valueAllocator), feq((std.lw*)((byte*)_Rootnode + 12)));
                fej((std.ls*)(nodeAllocator), _Rootnode, 1u);
                _Rootnode = _Pnode;
            }
            while (*(sbyte*)((byte*)_Pnode + 21) == 0);
        }
    }

    /// <summary>
    /// A map node's key and value pair starts at offset 12, the same place as a set node's value.
    /// </summary>
    internal static unsafe std.lw* GetMapNodeValue(std.lt._Node* _Pnode)
    {
        return (std.lw*)((byte*)_Pnode + 12);
    }

    internal static unsafe std.lx* InitMapValue(std.lx* value, std.ki _Parg)
    {
        return value;
    }

    /// <summary>
    /// Builds a read-only set iterator the same way as InitSetIterator: the node pointer is stored
    /// first, then fbk is called with the container.
    /// </summary>
    internal static unsafe std.kg* InitSetConstIterator(std.kg* iterator, std.lq._Node* _Pnode, std.ld* _Plist)
    {
        *(int*)iterator = (int)_Pnode;
        fbk((std._Iterator_base0*)(iterator), (void*)(_Plist));
        return iterator;
    }
}
