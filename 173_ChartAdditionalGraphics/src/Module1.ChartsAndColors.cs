internal partial class Module1
{
    /// <summary>
    /// Passes the same object to crf under the std.ly* view and returns the original pointer, so
    /// the call can be chained.
    /// </summary>
    internal static unsafe std.kg* cqj(std.kg* self)
    {
        crf((std.ly*)self);
        return self;
    }

    internal static unsafe std.lq._Node* crb(std.ly* self)
    {
        // Reads the first 32-bit word of the object and reinterprets it as a node address, so this
        // depends on addresses fitting in an int.
        return (std.lq._Node*)*(int*)self;
    }

    internal static unsafe std.kh* crc(std.kh* self, std.lt._Node* _Pnode, std.le* _Plist)
    {
        *(int*)self = (int)_Pnode;
        // The node address is written into the first word before fbk runs with the list pointer;
        // cre and crg below follow the same order for their own types.
        fbk((std._Iterator_base0*)self, _Plist);
        return self;
    }

    internal static unsafe std.kh* cqn(std.kh* self)
    {
        // Passes the same object to crh under the std.lz* view and returns the original pointer.
        crh((std.lz*)self);
        return self;
    }

    internal static unsafe std.lt._Node* crd(std.lz* self)
    {
        // Same read as crb, but the first word is reinterpreted as a std.lt node.
        return (std.lt._Node*)*(int*)self;
    }

    internal static unsafe std.ly* cre(std.ly* self, std.lq._Node* _Pnode, std.ld* _Plist)
    {
        *(int*)self = (int)_Pnode;
        // Same two steps as crc: the node address goes into the first word, then fbk receives the
        // list.
        fbk((std._Iterator_base0*)self, _Plist);
        return self;
    }

    internal static unsafe std.lz* crg(std.lz* self, std.lt._Node* _Pnode, std.le* _Plist)
    {
        *(int*)self = (int)_Pnode;
        // Same two steps as crc and cre, for the std.lz / std.le pair.
        fbk((std._Iterator_base0*)self, _Plist);
        return self;
    }

    internal static unsafe std.lq._Node* crk(std.ld* self)
    {
        // Gets one node from fek, using the sub-object at offset 12 of the list. The node's first
        // three words are then set to the word at offset 4 of the list, and bytes 20 and 21 are
        // cleared. If offset 4 holds address A, the node's words at 0, 4 and 8 all hold A.
        std.lq._Node* node = fek((std.lo*)((nint)(void*)self + 12), (uint)1);
        *(int*)node = *(int*)((nint)(void*)self + 4);
        *(int*)((nint)(void*)node + 4) = *(int*)((nint)(void*)self + 4);
        *(int*)((nint)(void*)node + 8) = *(int*)((nint)(void*)self + 4);
        *((sbyte*)node + 20) = unchecked((sbyte)0);
        *((sbyte*)node + 21) = 0;
        // The returned node's links point back to the list's own word at offset 4, not to other
        // nodes.
        return node;
    }

    internal static unsafe std.lt._Node* crl(std.le* self)
    {
        // Same construction as crk, but the node comes from fel and the sub-object at offset 12 is
        // viewed as std.ls.
        std.lt._Node* node = fel((std.ls*)((nint)(void*)self + 12), (uint)1);
        *(int*)node = *(int*)((nint)(void*)self + 4);
        *(int*)((nint)(void*)node + 4) = *(int*)((nint)(void*)self + 4);
        *(int*)((nint)(void*)node + 8) = *(int*)((nint)(void*)self + 4);
        *((sbyte*)node + 20) = unchecked((sbyte)0);
        *((sbyte*)node + 21) = 0;
        return node;
    }

    /// <summary>
    /// Runs cok on the holder, then frees its memory only when bit 0 of flags is set. With flags 1,
    /// cok runs and the memory is released; with flags 0 or 2, only cok runs.
    /// </summary>
    internal static unsafe void *crm(Charts.CManagedBorderHolder* self, uint flags)
    {
        cok((kw*)self);
        if ((flags & 1) != 0)
        {
            // Self is still returned after delete. A caller that passes bit 0 must treat the
            // returned value as an address only and must not read through it.
            delete(self);
        }

        return self;
    }

    internal static unsafe void crn(Charts.CManagedBorderHolder* self)
    {
        // Runs the same cok step as crm but never frees the holder's memory.
        cok((kw*)self);
    }

    internal static unsafe void crp(std.tr1.mb* self)
    {
        // Hands the object to fcv under the _Ref_count_base view.
        fcv((std.tr1._Ref_count_base*)self);
    }

    internal static unsafe Gdiplus.Status crr(Gdiplus.Graphics* self, uint gstate)
    {
        Gdiplus.Status result;
        // The GDI+ graphics handle is the first 32-bit word of the Graphics object. gstate is a
        // value from an earlier save on the same graphics.
        Gdiplus.Status status = GdipRestoreGraphics(*(int*)self, gstate);
        // A non-zero GDI+ status is a failure. It is stored at offset 4 so the object keeps its
        // last error, and it is also returned. On success 0 is returned and the stored value is
        // left alone.
        if (status != 0)
        {
            *(int*)((nint)(void*)self + 4) = (int)status;
            result = status;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe Gdiplus.Status crs(Gdiplus.Graphics* self, Gdiplus.Status status)
    {
        // Does the same recording as crr for a status the caller already has. A later success does
        // not clear an earlier error at offset 4.
        if (status != 0)
        {
            *(int*)((nint)(void*)self + 4) = (int)status;
            return status;
        }

        return 0;
    }

    internal static unsafe ERoundCorners.ERoundCorners crt(CShape* self)
    {
        // The corner flags are the int at offset 48 of the shape; the double read by cru sits at
        // offset 40.
        return (ERoundCorners.ERoundCorners)(*(int*)((nint)(void*)self + 48));
    }

    internal static unsafe double cru(CShape* self)
    {
        return *(double*)((nint)(void*)self + 40);
    }

    /// <summary>
    /// Each bool accessor on the draw context reads one byte, at offset 0, 1, 2, 3 or 4, and treats
    /// any non-zero value as true. The U1 marshalling keeps the result a one-byte bool at the
    /// native boundary.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crv(Charts.CDrawShapeContext* self)
    {
        return *((sbyte*)self + 1) != 0;
    }

    internal static unsafe CRect* crw(Charts.CDrawShapeContext* self)
    {
        // Returns an address inside the context rather than a copy, so writes through the result
        // change the context's rectangle at offset 8.
        return (CRect*)((nint)(void*)self + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crx(Charts.CDrawShapeContext* self)
    {
        return *(sbyte*)self != 0;
    }

    internal static unsafe double cry(Charts.CDrawShapeContext* self)
    {
        // The double at offset 48 and the ints at offsets 40 and 56 are separate fields that
        // follow the rectangle and the border pointer.
        return *(double*)((nint)(void*)self + 48);
    }

    internal static unsafe int crz(Charts.CDrawShapeContext* self)
    {
        return *(int*)((nint)(void*)self + 56);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool csa(Charts.CDrawShapeContext* self)
    {
        return *((sbyte*)self + 2) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool csb(Charts.CDrawShapeContext* self)
    {
        return *((sbyte*)self + 4) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool csc(Charts.CDrawShapeContext* self)
    {
        return *((sbyte*)self + 3) != 0;
    }

    internal static unsafe Charts.CManagedBorder* csd(Charts.CDrawShapeContext* self)
    {
        // The border is stored as a 32-bit address at offset 24 and is returned without any null
        // check.
        return (Charts.CManagedBorder*)*(int*)((nint)(void*)self + 24);
    }

    internal static unsafe int csf(Charts.CDrawShapeContext* self)
    {
        return *(int*)((nint)(void*)self + 40);
    }

    internal static unsafe Dorveren.CRect* csg(CRectShape* self)
    {
        // Like crw, this returns a pointer into the shape at offset 64, not a copy of the
        // rectangle.
        return (Dorveren.CRect*)((nint)(void*)self + 64);
    }

    internal static unsafe Dorveren.CPoint* csh(CPiePieceShape* self)
    {
        // CPiePieceShape fields sit at fixed offsets: a point at 80, an int at 88, and doubles at
        // 96 and 104.
        return (Dorveren.CPoint*)((nint)(void*)self + 80);
    }

    internal static unsafe int csi(CPiePieceShape* self)
    {
        return *(int*)((nint)(void*)self + 88);
    }

    internal static unsafe double csj(CPiePieceShape* self)
    {
        return *(double*)((nint)(void*)self + 96);
    }

    internal static unsafe double csk(CPiePieceShape* self)
    {
        return *(double*)((nint)(void*)self + 104);
    }

    internal static unsafe int csl(CDoughnutPieceShape* self)
    {
        // The int at offset 120 lies past every offset read from CPiePieceShape.
        return *(int*)((nint)(void*)self + 120);
    }

    internal static unsafe EvroLix.Forms.Chart.Fill csr(Charts.CManagedInteriorHolder* self)
    {
        // The holder's first word is viewed as a kt slot holding a GCHandle to a ShapeFormat, and
        // Fill is read from that format. A null handle target makes the property read throw
        // NullReferenceException.
        return ctx((kt*)self).Fill;
    }

    internal static unsafe EvroLix.Forms.Chart.Shadow css(Charts.CManagedInteriorHolder* self)
    {
        // Reads Shadow from the same ShapeFormat that csr uses.
        return ctx((kt*)self).Shadow;
    }

    internal static unsafe EvroLix.Forms.Chart.ShapeFormat cst(Charts.CManagedInteriorHolder* self)
    {
        // Returns the ShapeFormat itself through ctw; ctx reads the same slot the same way.
        return ctw((kt*)self);
    }

    internal static unsafe EvroLix.Forms.Colors.IColorTable csu(Charts.CManagedInteriorHolder* self)
    {
        // The color table is held in a second handle slot at offset 24 of the holder.
        return cts((ju*)((nint)(void*)self + 24));
    }

    internal static unsafe void csv(Charts.CManagedInteriorHolder* self, EvroLix.Forms.Chart.ShapeFormat format)
    {
        // Replaces the handle's target with the given format. Later csr, css, cul and cum calls
        // then act on the new object.
        ctv((kt*)self, format);
    }

    internal static unsafe EvroLix.Forms.Chart.Renderers.ShapeRenderer csw(Charts.CManagedInteriorHolder* self)
    {
        // The renderer is held in a handle slot at offset 4, between the format slot at 0 and the
        // color table slot at 24.
        return cua((ku*)((nint)(void*)self + 4));
    }

    /// <summary>
    /// Maps the corner flags by checking four bit pairs: 5, 10, 3 and 12. A pair is copied only
    /// when both of its bits are set. For example, 7 keeps pair 5 and pair 3 and gives 7. A single
    /// bit such as 1 completes no pair and gives 0.
    /// </summary>
    internal static EvroLix.Forms.Chart.Shapes.RectangleCorners csx(ERoundCorners.ERoundCorners corners)
    {
        EvroLix.Forms.Chart.Shapes.RectangleCorners result = (EvroLix.Forms.Chart.Shapes.RectangleCorners)0;
        if ((corners & (ERoundCorners.ERoundCorners)5) == (ERoundCorners.ERoundCorners)5)
        {
            // Plain assignment works here because result is still 0; the later steps use |= to add
            // pairs.
            result = (EvroLix.Forms.Chart.Shapes.RectangleCorners)5;
        }

        if ((corners & (ERoundCorners.ERoundCorners)10) == (ERoundCorners.ERoundCorners)10)
        {
            result |= (EvroLix.Forms.Chart.Shapes.RectangleCorners)10;
        }

        if ((corners & (ERoundCorners.ERoundCorners)3) == (ERoundCorners.ERoundCorners)3)
        {
            result |= (EvroLix.Forms.Chart.Shapes.RectangleCorners)3;
        }

        if ((corners & (ERoundCorners.ERoundCorners)12) == (ERoundCorners.ERoundCorners)12)
        {
            result |= (EvroLix.Forms.Chart.Shapes.RectangleCorners)12;
        }

        return result;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ju* clo(ju* self)
    {
        // A Normal GCHandle with a null target is allocated, and its value is stored in the slot's
        // first 32-bit word. The handle stays alive until ctq frees it; every other clo slot
        // helper expects this handle to exist.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void ctq(ju* self)
    {
        // Rebuilds the handle from the stored word, frees it and zeroes the slot. A second call
        // would convert zero back to a GCHandle, which throws InvalidOperationException.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    internal static unsafe ju* ctr(ju* self, ju* r)
    {
        // Only the target object is copied. Self keeps its own handle, and both slots then refer
        // to the same color table.
        EvroLix.Forms.Colors.IColorTable value = cts(r);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = value;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.Forms.Colors.IColorTable cts(ju* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        // A null target returns null; a target of another type throws InvalidCastException at the
        // cast.
        return (EvroLix.Forms.Colors.IColorTable)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe kt* ctt(kt* self)
    {
        // Same allocation pattern as clo, for the kt slot that holds a ShapeFormat. It must be
        // paired with ctu.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void ctu(kt* self)
    {
        // Frees the kt handle and zeroes the slot, so later ctv, ctw or ctx calls on it would fail
        // while converting zero.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe kt* ctv(kt* self, EvroLix.Forms.Chart.ShapeFormat t)
    {
        // Changes only the target of the existing handle. No new handle is allocated, so the slot
        // must already have been set up by ctt.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.Forms.Chart.ShapeFormat ctw(kt* self)
    {
        // ctw and ctx do the same read; each returns whatever object the handle currently targets.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.Forms.Chart.ShapeFormat)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.Forms.Chart.ShapeFormat ctx(kt* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.Forms.Chart.ShapeFormat)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ku* cty(ku* self)
    {
        // Allocates the empty handle for the ku slot that cua reads the renderer from. It must be
        // paired with ctz.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ctz(ku* self)
    {
        // Frees the renderer handle and clears the slot word to 0.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.Forms.Chart.Renderers.ShapeRenderer cua(ku* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.Forms.Chart.Renderers.ShapeRenderer)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe kv* cub(kv* self)
    {
        // Allocates the empty handle for the kv slot that holds an InteriorFactory. It must be
        // paired with cuc.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void cuc(kv* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe kv* cud(kv* self, EvroLix.Forms.Chart.Interiors.InteriorFactory t)
    {
        // Sets the factory as the target of the handle that cub already allocated.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.Forms.Chart.Interiors.InteriorFactory cue(kv* self)
    {
        // Returns the factory, or null if no target has been set since cub.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.Forms.Chart.Interiors.InteriorFactory)gCHandle.Target;
    }

    internal static unsafe void *cuf(Charts.CManagedInteriorHolder* self, uint flags)
    {
        // Runs cug on the interior holder before the optional delete; bit 0 of flags chooses the
        // delete, as in crm.
        cug(self);
        if ((flags & 1) != 0)
        {
            delete(self);
        }

        return self;
    }

    internal static unsafe void cui(std.tr1.ma* self)
    {
        // Hands the object to fcv under the _Ref_count_base view.
        fcv((std.tr1._Ref_count_base*)self);
    }

    internal static unsafe void cul(Charts.CManagedInteriorHolder* self, EvroLix.Forms.Chart.Fill fill)
    {
        // Writes into the ShapeFormat object held by the handle, so any other reference to that
        // same format sees the new Fill.
        ctx((kt*)self).Fill = fill;
    }

    internal static unsafe void cum(Charts.CManagedInteriorHolder* self, EvroLix.Forms.Chart.Shadow shadow)
    {
        // Changes Shadow on the same shared ShapeFormat that cul updates.
        ctx((kt*)self).Shadow = shadow;
    }

    internal static unsafe void cus(ChartForms.CChartFormsWrapper* self)
    {
        // Hands the wrapper to fgd under the std.tr1.nf view.
        fgd((std.tr1.nf*)self);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ChartForms.CChartFormsWrapper* cut(ChartForms.CChartFormsWrapper* self,
        ChartForms.CChartFormsWrapper* other)
    {
        // Assignment-style helper: fgb receives the target and the source, and self is returned
        // for chaining.
        fgb((std.tr1.nf*)self, (std.tr1.nf*)other);
        return self;
    }

    internal static unsafe ChartForms.CChartFormsWrapper* cuu(ChartForms.CChartFormsWrapper* self,
        ChartForms.CChartFormsWrapper* other)
    {
        // Same shape as cut, but the work is done by fvi.
        fvi((std.tr1.nf*)self, (std.tr1.nf*)other);
        return self;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nc* cuy(nc* self)
    {
        // The nc slot starts with a handle to null; the overload below allocates it already
        // pointing at a form. Either way it must be freed once with cuz.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    internal static unsafe nc* cuy(nc* self, EvroLix.SpreadsheetDialogs.ChartForms.FillGradientsForm t)
    {
        // Allocating directly with the form skips a separate target assignment. It still creates a
        // Normal handle, which keeps the form reachable until cuz.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void cuz(nc* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nc* cva(nc* self, EvroLix.SpreadsheetDialogs.ChartForms.FillGradientsForm t)
    {
        // Retargets the existing handle; it does not allocate one, so cuy must have run first.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    internal static unsafe nc* cva(nc* self, nc* r)
    {
        // Reads the form from r and points self's own handle at it, so both slots then refer to
        // one form.
        EvroLix.SpreadsheetDialogs.ChartForms.FillGradientsForm value = cvb(r);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = value;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.ChartForms.FillGradientsForm cvb(nc* self)
    {
        // cvb and cvc return the same target. Each returns null if the handle was allocated empty.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.SpreadsheetDialogs.ChartForms.FillGradientsForm)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.ChartForms.FillGradientsForm cvc(nc* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.SpreadsheetDialogs.ChartForms.FillGradientsForm)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nd* cvd(nd* self)
    {
        // The nd helpers follow the nc pattern for EditBorderForm: allocate empty or with a form,
        // then free once with cve.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    internal static unsafe nd* cvd(nd* self, EvroLix.SpreadsheetDialogs.ChartForms.EditBorderForm t)
    {
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void cve(nd* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        // Freeing zeroes the slot, so a second cve throws on the zero handle.
        gCHandle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe nd* cvf(nd* self, EvroLix.SpreadsheetDialogs.ChartForms.EditBorderForm t)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    internal static unsafe nd* cvf(nd* self, nd* r)
    {
        // Copies the target only; self and r keep separate handles to the same form.
        EvroLix.SpreadsheetDialogs.ChartForms.EditBorderForm value = cvg(r);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = value;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.ChartForms.EditBorderForm cvg(nd* self)
    {
        // cvg and cvh perform the same lookup.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.SpreadsheetDialogs.ChartForms.EditBorderForm)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.ChartForms.EditBorderForm cvh(nd* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.SpreadsheetDialogs.ChartForms.EditBorderForm)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ne* cvi(ne* self)
    {
        // The ne helpers follow the same pattern for EditShadowForm, paired with cvj.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    internal static unsafe ne* cvi(ne* self, EvroLix.SpreadsheetDialogs.ChartForms.EditShadowForm t)
    {
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void cvj(ne* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        // Frees the handle and zeroes the slot, as cuz and cve do.
        gCHandle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ne* cvk(ne* self, EvroLix.SpreadsheetDialogs.ChartForms.EditShadowForm t)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    internal static unsafe ne* cvk(ne* self, ne* r)
    {
        // Copies the form reference from r into self's existing handle.
        EvroLix.SpreadsheetDialogs.ChartForms.EditShadowForm value = cvl(r);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = value;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.ChartForms.EditShadowForm cvl(ne* self)
    {
        // cvl and cvm perform the same lookup.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.SpreadsheetDialogs.ChartForms.EditShadowForm)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.ChartForms.EditShadowForm cvm(ne* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.SpreadsheetDialogs.ChartForms.EditShadowForm)gCHandle.Target;
    }

    internal static unsafe void *cvn(ChartForms.CChartFormsHolder* self, uint flags)
    {
        // Runs cuo on the forms holder, then frees its memory only when bit 0 of flags is set.
        cuo(self);
        if ((flags & 1) != 0)
        {
            delete(self);
        }

        return self;
    }

    internal static unsafe void cvp(std.tr1.nh* self)
    {
        // Hands the object to fcv under the _Ref_count_base view.
        fcv((std.tr1._Ref_count_base*)self);
    }

    internal static unsafe std.dd* cvv(CColorPalette* self)
    {
        // The palette's color list starts at offset 4; every palette helper below reads through
        // this same sub-object.
        return (std.dd*)((nint)(void*)self + 4);
    }

    internal static unsafe uint cvx(CColorPalette* self, uint iColor)
    {
        CColorPalette* colors = (CColorPalette*)((nint)(void*)self + 4);
        uint result;
        // An index at or beyond the count from fag returns 0x00FFFFFF instead of reading the list.
        // For example, with 64 entries, iColor 64 returns 0x00FFFFFF.
        if (iColor < fag((std.dd*)colors))
        {
            result = (uint)(*(int*)fgl((std.dd*)colors, iColor));
        }
        else
        {
            result = 16777215;
        }

        return result;
    }

    internal static unsafe uint cvy(CColorPalette* self)
    {
        return fag((std.dd*)((nint)(void*)self + 4));
    }

    internal static unsafe uint cvz(CColorPalette* self, uint dwCol)
    {
        CColorPalette* colors = (CColorPalette*)((nint)(void*)self + 4);
        // The search runs from the last index down to 1. Index 0 is never compared, and a miss
        // also returns 0. If a color appears twice, the higher index wins: for entries X, Y, X,
        // searching X gives 2.
        uint index = fag((std.dd*)colors) - 1;
        // When the count is 1, index starts at 0, so the loop is skipped and 0 is returned without
        // any comparison.
        if (index > 0)
        {
            while (true)
            {
                uint* ptr = fgl((std.dd*)colors, index);
                if ((int)dwCol == *(int*)ptr)
                {
                    return index;
                }

                // For an unsigned index, "<= 0" only means reaching 0, which ends the scan before
                // index 0 is compared.
                if (--index <= 0)
                {
                    break;
                }
            }
        }

        return 0;
    }

    internal static unsafe uint cwa(CColorPalette* self, uint dwCol)
    {
        // Scans palette indices 63 down to 0 whatever count fag reports. It uses the weighted
        // "redmean" distance: green differences count four times, and red and blue weights shift
        // with the mean red.
        int index = 63;
        int bestDistance = int.MaxValue;
        int bestIndex = -1;
        int red = (int)(dwCol & 0xFF);
        int green = (int)(dwCol >> 8 & 0xFF);
        // Red is the low byte and green the second. Blue is everything from bit 16 up, so it
        // equals the third byte only when the top byte is 0.
        int blue = (int)(dwCol >> 16);
        CColorPalette* colors = (CColorPalette*)((nint)(void*)self + 4);
        do
        {
            uint color = (uint)(*(int*)fgl((std.dd*)colors, (uint)index));
            int colorRed = (int)(color & 0xFF);
            int meanRed = (colorRed + red) / 2;
            int deltaRed = red - colorRed;
            int deltaGreen = green - (int)(color >> 8 & 0xFF);
            int deltaBlue = blue - (int)(color >> 16);
            // Example: the target has red 200 and the entry has red 100, with green and blue both
            // 0. The mean red is 150 and the red delta is 100, so the red term is
            // (150+512)*10000>>8 = 25859. With green and blue equal, that is the whole distance.
            int distance = deltaGreen * deltaGreen * 4
                + (((767 - meanRed) * deltaBlue * deltaBlue >> 8) + ((meanRed + 512) * deltaRed * deltaRed >> 8));
            // The strict comparison keeps the first minimum found. On a tie, the higher index wins
            // because the scan runs downward. With top bytes of 0, each distance stays below
            // 1,000,000, so -1 is never returned.
            if (distance < bestDistance)
            {
                bestIndex = index;
                bestDistance = distance;
            }

            index--;
        }
        while (index >= 0);

        return (uint)bestIndex;
    }

    internal static unsafe void cwj(ColorDialog.CColorDlg* self)
    {
        // The dialog's first word holds the helper's address. A null address skips all cleanup.
        ColorDialog.CDialogHelper* helper = (ColorDialog.CDialogHelper*)*(int*)self;
        if (helper != null)
        {
            // The helper's GC handle is freed through cws before the helper's memory is released.
            cws((nj*)helper);
            delete((ColorDialog.CDialogHelper*)helper);
        }
    }

    internal static unsafe void *cwk(ColorDialog.CDialogHelper* self, uint flags)
    {
        // Frees the helper's handle, then releases the helper itself when bit 0 of flags is set.
        cws((nj*)self);
        if ((flags & 1) != 0)
        {
            delete(self);
        }

        return self;
    }

    internal static unsafe void cwl(ColorDialog.CDialogHelper* self)
    {
        // Frees only the handle and leaves the helper's memory to the caller.
        cws((nj*)self);
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nj* cwr(nj* self)
    {
        // Same empty-handle allocation for the nj slot that holds the color dialog. It must be
        // paired with cws.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void cws(nj* self)
    {
        // After Free, the slot is set to 0, so cwt or cwu on it would then throw while converting.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nj* cwt(nj* self, EvroLix.SpreadsheetDialogs.ColorDialog.ColorDlg t)
    {
        // Points the existing handle at the dialog, which keeps the dialog reachable while the
        // slot lives.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.ColorDialog.ColorDlg cwu(nj* self)
    {
        // Returns the dialog, or null if no target has been set since cwr.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (EvroLix.SpreadsheetDialogs.ColorDialog.ColorDlg)gCHandle.Target;
    }

    /// <summary>
    /// Zeroes both 32-bit coordinates of the point.
    /// </summary>
    internal static unsafe CLPoint* cwy(CLPoint* self)
    {
        *(int*)self = 0;
        *(int*)((nint)(void*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Copies all four 32-bit fields. The order 0, 8, 4, 12 makes no difference because each field
    /// is independent; self is returned for chaining.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CLRect* cwz(CLRect* self, CLRect* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)(void*)self + 8) = *(int*)((nint)(void*)other + 8);
        *(int*)((nint)(void*)self + 4) = *(int*)((nint)(void*)other + 4);
        *(int*)((nint)(void*)self + 12) = *(int*)((nint)(void*)other + 12);
        return self;
    }

    /// <summary>
    /// Does the same four-field copy as cwz but returns nothing.
    /// </summary>
    internal static unsafe void cxa(CLRect* self, CLRect* r)
    {
        *(int*)self = *(int*)r;
        *(int*)((nint)(void*)self + 8) = *(int*)((nint)(void*)r + 8);
        *(int*)((nint)(void*)self + 4) = *(int*)((nint)(void*)r + 4);
        *(int*)((nint)(void*)self + 12) = *(int*)((nint)(void*)r + 12);
    }

    /// <summary>
    /// This cxb overload zeroes both fields; the overload below copies them from another point.
    /// </summary>
    internal static unsafe CSheetPoint* cxb(CSheetPoint* self)
    {
        *(int*)self = 0;
        *(int*)((nint)(void*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Copies both 32-bit fields and returns self for chaining; cxc does the same copy without a
    /// return value.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CSheetPoint* cxb(CSheetPoint* self, CSheetPoint* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)(void*)self + 4) = *(int*)((nint)(void*)other + 4);
        return self;
    }

    internal static unsafe void cxc(CSheetPoint* self, CSheetPoint* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)(void*)self + 4) = *(int*)((nint)(void*)other + 4);
    }

    /// <summary>
    /// Copies field by field: bytes 0, 1 and 2, the int at 4, byte 8 and the int at 12. Bytes 3 and
    /// 9 to 11 are left unchanged.
    /// </summary>
    internal static unsafe SOutputCellSize* cxd(SOutputCellSize* self, SOutputCellSize* other)
    {
        *(sbyte*)self = *(sbyte*)other;
        *((sbyte*)self + 1) = *((sbyte*)other + 1);
        *((sbyte*)self + 2) = *((sbyte*)other + 2);
        *(int*)((nint)(void*)self + 4) = *(int*)((nint)(void*)other + 4);
        *((sbyte*)self + 8) = *((sbyte*)other + 8);
        *(int*)((nint)(void*)self + 12) = *(int*)((nint)(void*)other + 12);
        return self;
    }

    internal static unsafe SOutputCell* cxe(SOutputCell* self, SOutputCell* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)(void*)self + 4) = *(int*)((nint)(void*)other + 4);
        // Three sub-objects, at offsets 8, 44 and 88, are copied with fcp instead of raw word
        // copies.
        fcp((Dorveren.ct*)((nint)(void*)self + 8), (Dorveren.ct*)((nint)(void*)other + 8));
        fcp((Dorveren.ct*)((nint)(void*)self + 44), (Dorveren.ct*)((nint)(void*)other + 44));
        *(int*)((nint)(void*)self + 80) = *(int*)((nint)(void*)other + 80);
        *(int*)((nint)(void*)self + 84) = *(int*)((nint)(void*)other + 84);
        fcp((Dorveren.ct*)((nint)(void*)self + 88), (Dorveren.ct*)((nint)(void*)other + 88));
        *((sbyte*)self + 124) = *((sbyte*)other + 124);
        // The nested size record at offset 128 is copied last, using cxd's field-by-field copy.
        cxd((SOutputCellSize*)((nint)(void*)self + 128), (SOutputCellSize*)((nint)(void*)other + 128));
        return self;
    }

    internal static unsafe CReportImportDefinition* cxj(CReportImportDefinition* self, CReportImportDefinition* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((nint)(void*)self + 4) = *(int*)((nint)(void*)other + 4);
        // After two plain ints, the field at offset 8 is copied through fgx and the one at 24
        // through fcf, each with its own copy routine.
        fgx((std.oa*)((nint)(void*)self + 8), (std.oa*)((nint)(void*)other + 8));
        fcf((ATL.cu*)((nint)(void*)self + 24), (ATL.cu*)((nint)(void*)other + 24));
        return self;
    }
}
