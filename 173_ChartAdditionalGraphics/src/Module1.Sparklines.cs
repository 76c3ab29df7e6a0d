/*
 * Bridges native sparkline structures to the managed sparkline model. The holders handled here
 * keep a GCHandle as an int in their first four bytes. Their accessors cast that int back to a
 * GCHandle and read or replace its Target. Group-model methods first fetch their holder from byte
 * offset 4 with fln, then work on the SparklineGroup behind its handle, so a handle must be
 * allocated (dwa, dxy, dyd, dzg, eau) before any accessor runs and freed exactly once afterwards
 * (dwb, dxz, dye, dzh, eav). The remaining methods read fixed-offset fields of render data, image
 * stream, wizard and definition structures, and dxc derives an axis base from render data.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Casts the definition to std.dl* and returns what fla yields for index 1; dts below writes
    /// through fvl with the same index 1, so the two form a getter/setter pair on one slot number.
    /// </summary>
    internal static unsafe Dorveren.ct* dtr(Sparklines.CSparklineDefinition* self)
    {
        return fla((std.dl*)self, 1u);
    }

    /// <summary>
    /// fvl is asked for index 1 of the definition and its result is passed to fcp together with
    /// benchmarkValue.
    /// </summary>
    internal static unsafe void dts(Sparklines.CSparklineDefinition* self, Dorveren.ct* benchmarkValue)
    {
        fcp(fvl((std.dl*)self, 1u), benchmarkValue);
    }

    /// <summary>
    /// Replaces the Target of the holder's existing handle with a freshly created line sparkline
    /// group; the handle value itself is untouched, and the previous group loses this reference.
    /// dtw, dtx and dty do the same with column, win/loss and benchmark groups.
    /// </summary>
    internal static unsafe void dtv(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        dwc((sr*)self, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateLineSparkline());
    }

    internal static unsafe void dtw(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        dwc((sr*)self, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateColumnSparkline());
    }

    internal static unsafe void dtx(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        dwc((sr*)self, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateWinLossSparkline());
    }

    internal static unsafe void dty(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        dwc((sr*)self, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateBenchmarkSparkline());
    }

    /// <summary>
    /// dwe casts handle.Target to SparklineGroup, so if the handle still holds null (as the
    /// one-argument dwa leaves it), this and every other dwe-based accessor throws
    /// NullReferenceException.
    /// </summary>
    internal static unsafe void dtz(Sparklines.CManagedSparklineGroupModelHolder* self, int groupID)
    {
        dwe((sr*)self).ID = groupID;
    }

    internal static unsafe int dua(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        return dwe((sr*)self).ID;
    }

    /// <summary>
    /// Goes through ActiveSparkline, so the group must already have an active sparkline object;
    /// only its SparklineID is assigned.
    /// </summary>
    internal static unsafe void dub(Sparklines.CManagedSparklineGroupModelHolder* self, int sparklineID)
    {
        dwe((sr*)self).ActiveSparkline.SparklineID = sparklineID;
    }

    /// <summary>
    /// Stores the index with no range check against the Sparklines list; dud reads the same
    /// property back.
    /// </summary>
    internal static unsafe void duc(Sparklines.CManagedSparklineGroupModelHolder* self, int index)
    {
        dwe((sr*)self).ActiveSparklineIndex = index;
    }

    internal static unsafe int dud(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        return dwe((sr*)self).ActiveSparklineIndex;
    }

    /// <summary>
    /// Maps the managed GroupingDirection to the native enum by adding one: 0 gives 1, 1 gives 2, 2
    /// gives 3, 3 gives 4. Any other value falls back to 1, the same as 0, so native 0 is never
    /// returned.
    /// </summary>
    internal static unsafe EGroupingDirection.EGroupingDirection due(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        EGroupingDirection.EGroupingDirection direction;
        switch (dwe((sr*)self).Direction)
        {
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)0:
                direction = (EGroupingDirection.EGroupingDirection)1;
                break;
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)1:
                direction = (EGroupingDirection.EGroupingDirection)2;
                break;
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)2:
                direction = (EGroupingDirection.EGroupingDirection)3;
                break;
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)3:
                direction = (EGroupingDirection.EGroupingDirection)4;
                break;
            default:
                direction = (EGroupingDirection.EGroupingDirection)1;
                break;
        }
        return direction;
    }

    /// <summary>
    /// Returns AxisMaximum.Value with no check on whether a maximum is set; dui does the same for
    /// AxisMinimum.
    /// </summary>
    internal static unsafe double duh(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        return dwe((sr*)self).Style.AxisMaximum.Value;
    }

    internal static unsafe double dui(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        return dwe((sr*)self).Style.AxisMinimum.Value;
    }

    /// <summary>
    /// The U1 return marshalling hands native callers a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool duj(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        return dwe((sr*)self).Style.LocalMinMax;
    }

    /// <summary>
    /// The byte round trip only turns the comparison into the one-byte bool marshalled back; the
    /// result is true only when DisplayEmptyDataAs equals enum value 2.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool duk(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        return (byte)((dwe((sr*)self).Style.DisplayEmptyDataAs == (EvroLix.SpreadsheetDialogs.Sparklines.Model.DisplayEmptyCellsAs)2) ? 1 : 0) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dul(Sparklines.CManagedSparklineGroupModelHolder* self)
    {
        return dwe((sr*)self).Style.DisplayHidden;
    }

    /// <summary>
    /// Calls dur on the holder before anything else, then makes a managed string from the text fch
    /// yields and retargets the handle to the deserialized group. If Deserialize throws, dwc is
    /// never reached, so the handle's Target is not replaced here.
    /// </summary>
    internal static unsafe void dun(Sparklines.CManagedSparklineGroupModelHolder* self, Dorveren.ct* xmlDefinition)
    {
        dur(self);
        string text = new string(fch(xmlDefinition));
        dwc((sr*)self, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.Deserialize(text));
    }

    /// <summary>
    /// Find-or-create lookup by SparklineID: returns the first list entry with that ID, otherwise
    /// appends a new one. With IDs {3, 7} and a request for 5, the list becomes {3, 7, 5} and the
    /// new entry is returned; a second call for 5 then finds it. If the list already holds
    /// duplicate IDs, the earliest one wins.
    /// </summary>
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Model.Sparkline duq(Sparklines.CManagedSparklineGroupModelHolder* self, int sparklineID)
    {
        EvroLix.SpreadsheetDialogs.Sparklines.Model.Sparkline sparkline;
        // The using block disposes the List enumerator even when the loop returns early with a
        // match.
        using (System.Collections.Generic.List<EvroLix.SpreadsheetDialogs.Sparklines.Model.Sparkline>.Enumerator enumerator = dwe((sr*)self).Sparklines.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                EvroLix.SpreadsheetDialogs.Sparklines.Model.Sparkline current = enumerator.Current;
                if (current.SparklineID == sparklineID)
                {
                    return current;
                }
            }
        }
        // Reached only when no entry matched, including when the list is empty.
        sparkline = new EvroLix.SpreadsheetDialogs.Sparklines.Model.Sparkline();
        sparkline.SparklineID = sparklineID;
        dwe((sr*)self).Sparklines.Add(sparkline);
        return sparkline;
    }

    /// <summary>
    /// Makes the same fky call that dwk makes before its optional delete, but never frees the
    /// definition itself.
    /// </summary>
    internal static unsafe void dus(Sparklines.CSparklineDefinition* self)
    {
        fky((std.dl*)self);
    }

    /// <summary>
    /// Assignment-style copy: fvm receives the offset-4 fields of both models, the same field fln
    /// reads in the accessors below, and self is returned so assignments can chain.
    /// </summary>
    internal static unsafe Sparklines.CSparklineGroupModel* duw(Sparklines.CSparklineGroupModel* self, Sparklines.CSparklineGroupModel* other)
    {
        fvm((std.tr1.sp*)((byte*)self + 4), (std.tr1.sp*)((byte*)other + 4));
        return self;
    }

    /// <summary>
    /// Ignores other entirely and returns self unchanged.
    /// </summary>
    internal static unsafe Sparklines.ISparklineGroupModel* duz(Sparklines.ISparklineGroupModel* self, Sparklines.ISparklineGroupModel* other)
    {
        return self;
    }

    /// <summary>
    /// From here through dvz, each group-model method resolves its holder from offset 4 with fln
    /// and then does what the matching holder method above does.
    /// </summary>
    internal static unsafe void dve(Sparklines.CSparklineGroupModel* self, int groupID)
    {
        dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).ID = groupID;
    }

    internal static unsafe int dvf(Sparklines.CSparklineGroupModel* self)
    {
        return dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).ID;
    }

    internal static unsafe void dvg(Sparklines.CSparklineGroupModel* self, int sparklineID)
    {
        dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).ActiveSparkline.SparklineID = sparklineID;
    }

    internal static unsafe void dvh(Sparklines.CSparklineGroupModel* self, int index)
    {
        dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).ActiveSparklineIndex = index;
    }

    internal static unsafe int dvi(Sparklines.CSparklineGroupModel* self)
    {
        return dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).ActiveSparklineIndex;
    }

    /// <summary>
    /// Same direction mapping as due: managed 0 to 3 become native 1 to 4, and any other value
    /// becomes 1.
    /// </summary>
    internal static unsafe EGroupingDirection.EGroupingDirection dvj(Sparklines.CSparklineGroupModel* self)
    {
        EGroupingDirection.EGroupingDirection direction;
        switch (dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).Direction)
        {
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)0:
                direction = (EGroupingDirection.EGroupingDirection)1;
                break;
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)1:
                direction = (EGroupingDirection.EGroupingDirection)2;
                break;
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)2:
                direction = (EGroupingDirection.EGroupingDirection)3;
                break;
            case (EvroLix.SpreadsheetDialogs.Sparklines.Model.GroupingDirection)3:
                direction = (EGroupingDirection.EGroupingDirection)4;
                break;
            default:
                direction = (EGroupingDirection.EGroupingDirection)1;
                break;
        }
        return direction;
    }

    /// <summary>
    /// Like duh and dui, no check is made on whether the axis bound is set before reading Value.
    /// </summary>
    internal static unsafe double dvm(Sparklines.CSparklineGroupModel* self)
    {
        return dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).Style.AxisMaximum.Value;
    }

    internal static unsafe double dvn(Sparklines.CSparklineGroupModel* self)
    {
        return dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).Style.AxisMinimum.Value;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dvo(Sparklines.CSparklineGroupModel* self)
    {
        return dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).Style.LocalMinMax;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dvp(Sparklines.CSparklineGroupModel* self)
    {
        return (byte)((dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).Style.DisplayEmptyDataAs == (EvroLix.SpreadsheetDialogs.Sparklines.Model.DisplayEmptyCellsAs)2) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Fetches the holder once and uses that same pointer for both dur and the retarget, mirroring
    /// dun.
    /// </summary>
    internal static unsafe void dvr(Sparklines.CSparklineGroupModel* self, Dorveren.ct* xmlDefinition)
    {
        Sparklines.CManagedSparklineGroupModelHolder* holder = fln((std.tr1.sp*)((byte*)self + 4));
        dur(holder);
        string text = new string(fch(xmlDefinition));
        dwc((sr*)holder, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.Deserialize(text));
    }

    /// <summary>
    /// Forwards the definitions to dup on the resolved holder.
    /// </summary>
    internal static unsafe void dvu(Sparklines.CSparklineGroupModel* self, std.so* sparklineDefinitions)
    {
        dup(fln((std.tr1.sp*)((byte*)self + 4)), sparklineDefinitions);
    }

    /// <summary>
    /// Each of these four replaces the group behind the resolved holder's handle with a new default
    /// group of one sparkline kind.
    /// </summary>
    internal static unsafe void dvv(Sparklines.CSparklineGroupModel* self)
    {
        dwc((sr*)fln((std.tr1.sp*)((byte*)self + 4)), EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateLineSparkline());
    }

    internal static unsafe void dvw(Sparklines.CSparklineGroupModel* self)
    {
        dwc((sr*)fln((std.tr1.sp*)((byte*)self + 4)), EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateColumnSparkline());
    }

    internal static unsafe void dvx(Sparklines.CSparklineGroupModel* self)
    {
        dwc((sr*)fln((std.tr1.sp*)((byte*)self + 4)), EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateWinLossSparkline());
    }

    internal static unsafe void dvy(Sparklines.CSparklineGroupModel* self)
    {
        dwc((sr*)fln((std.tr1.sp*)((byte*)self + 4)), EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup.CreateBenchmarkSparkline());
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dvz(Sparklines.CSparklineGroupModel* self)
    {
        return dwe((sr*)fln((std.tr1.sp*)((byte*)self + 4))).Style.DisplayHidden;
    }

    /// <summary>
    /// Allocates a handle whose Target is null and stores it as an int at offset 0. Every
    /// allocation must be balanced by exactly one dwb, or the handle is never released. The Target
    /// must be set through dwc before any dwe-based accessor runs.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe sr* dwa(sr* self)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    /// <summary>
    /// Allocates a new handle that already targets t, so no separate dwc is needed.
    /// </summary>
    internal static unsafe sr* dwa(sr* self, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup t)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    /// <summary>
    /// Copy construction: allocates a separate handle targeting the same group object as r. The two
    /// holders then share one SparklineGroup, but each owns its own handle and must free it with
    /// its own dwb.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe sr* dwa(sr* self, sr* r)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)r);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        System.IntPtr copyPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(handle.Target);
        *(int*)self = (int)copyPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the stored int. Converting a zero IntPtr to GCHandle throws
    /// InvalidOperationException, so a second dwb, or any accessor after this call, fails in the
    /// cast.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void dwb(sr* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Retargets the handle already stored in self instead of allocating a new one, so the int at
    /// offset 0 keeps its value.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe sr* dwc(sr* self, EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup t)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Assignment from another holder: reads r's group through dwd and points self's own handle at
    /// it, so both handles then reference the same object, while each keeps its own handle.
    /// </summary>
    internal static unsafe sr* dwc(sr* self, sr* r)
    {
        EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup t = dwd(r);
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// dwd and dwe have identical bodies: each reads Target and casts it to SparklineGroup. A
    /// Target of another type would make the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup dwd(sr* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup dwe(sr* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup)handle.Target;
    }

    /// <summary>
    /// Casts to _Ref_count_base and passes to fcv; dwj, dyl, dym and dzn repeat the same call for
    /// their own types.
    /// </summary>
    internal static unsafe void dwi(std.tr1.sz* self)
    {
        fcv((std.tr1._Ref_count_base*)self);
    }

    internal static unsafe void dwj(std.tr1.ta* self)
    {
        fcv((std.tr1._Ref_count_base*)self);
    }

    /// <summary>
    /// Always runs fky first, then calls delete on the object only when bit 0 of flags is set. For
    /// example, flags 1 runs fky and frees the object, while flags 0 only runs fky. The pointer is
    /// returned in both cases.
    /// </summary>
    internal static unsafe void* dwk(Sparklines.CSparklineDefinition* self, uint flags)
    {
        fky((std.dl*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Reads the double at byte offset 80. The fields before it are a 16-byte value at each of
    /// offsets 0, 16, 32 and 48, exposed by dwn to dwq, and a field at 64 exposed by dwr.
    /// </summary>
    internal static unsafe double dwm(Sparklines.CRenderData* self)
    {
        return *(double*)((byte*)self + 80);
    }

    /// <summary>
    /// dwn through dwr return interior pointers, not copies, so a write through one changes the
    /// render data in place.
    /// </summary>
    internal static unsafe te* dwn(Sparklines.CRenderData* self)
    {
        return (te*)self;
    }

    internal static unsafe te* dwo(Sparklines.CRenderData* self)
    {
        return (te*)((byte*)self + 16);
    }

    internal static unsafe te* dwp(Sparklines.CRenderData* self)
    {
        return (te*)((byte*)self + 32);
    }

    internal static unsafe te* dwq(Sparklines.CRenderData* self)
    {
        return (te*)((byte*)self + 48);
    }

    internal static unsafe std.tf* dwr(Sparklines.CRenderData* self)
    {
        return (std.tf*)((byte*)self + 64);
    }

    internal static unsafe Sparklines.CSparklineRendererBridge* dwu(Sparklines.CSparklineRendererBridge* self, Sparklines.CSparklineRendererBridge* other)
    {
        fvn((std.tr1.tj*)((byte*)self + 4), (std.tr1.tj*)((byte*)other + 4));
        return self;
    }

    internal static unsafe Sparklines.ISparklineRenderer* dwx(Sparklines.ISparklineRenderer* self, Sparklines.ISparklineRenderer* other)
    {
        return self;
    }

    /// <summary>
    /// Returns 0.0 unless the flag bytes at offsets 0 and 16 are both set. The minimum is the
    /// double at 8 and the maximum the double at 24, the same flag-then-double layout dxw and dxv
    /// read. A positive minimum pads below itself by 1% of the range: min 20, max 120 gives 20 -
    /// 100/100 = 19.
    /// </summary>
    internal static unsafe double dxc(Sparklines.CRenderData* renderData)
    {
        if (*(byte*)renderData == 0)
        {
            return 0.0;
        }
        if (*(byte*)((byte*)renderData + 16) == 0)
        {
            return 0.0;
        }
        double minimum = *(double*)((byte*)renderData + 8);
        double maximum = *(double*)((byte*)renderData + 24);
        double range = maximum - minimum;
        if (minimum > 0.0)
        {
            return minimum - range / 100.0;
        }
        // An all-negative range pads above the maximum, e.g. min -50, max -10 gives -10 + 40/100 =
        // -9.6. A range that spans zero, or one with a bound exactly 0, keeps 0.0 as the base.
        if (minimum < 0.0 && maximum < 0.0)
        {
            return maximum + range / 100.0;
        }
        return 0.0;
    }

    /// <summary>
    /// The stream keeps a buffer pointer at offset 0 and its size at offset 4. A buffer already
    /// held is passed to fcr and both fields are zeroed before pStream and size are stored.
    /// </summary>
    internal static unsafe void dxe(CImageByteStream* self, byte* pStream, uint size)
    {
        uint buffer = *(uint*)self;
        if (buffer != 0u)
        {
            fcr(buffer);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
        }
        *(int*)self = (int)pStream;
        *(int*)((byte*)self + 4) = (int)size;
    }

    /// <summary>
    /// Tests only the buffer pointer; the size field at offset 4 is not consulted.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dxf(CImageByteStream* self)
    {
        return *(int*)self == 0;
    }

    /// <summary>
    /// Same release step as dxe without storing a new buffer; on a stream whose pointer is already
    /// 0 it does nothing.
    /// </summary>
    internal static unsafe void dxg(CImageByteStream* self)
    {
        uint buffer = *(uint*)self;
        if (buffer != 0u)
        {
            fcr(buffer);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
        }
    }

    /// <summary>
    /// Clears only the flag byte at offset 0 and leaves the double at offset 8 as it was, so
    /// callers should test dxw before trusting dxv.
    /// </summary>
    internal static unsafe te* dxu(te* self)
    {
        *(sbyte*)self = 0;
        return self;
    }

    internal static unsafe double dxv(te* self)
    {
        return *(double*)((byte*)self + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dxw(te* self)
    {
        return *(byte*)self != 0;
    }

    /// <summary>
    /// Copies the flag byte and the double at offset 8. Bytes 1 to 7 between them are not copied.
    /// </summary>
    internal static unsafe te* dxx(te* self, te* other)
    {
        *(byte*)self = *(byte*)other;
        *(double*)((byte*)self + 8) = *(double*)((byte*)other + 8);
        return self;
    }

    /// <summary>
    /// Same handle pattern as dwa, here for RenderData. The Target starts as null and must be set
    /// with dya before dyb or dyc is used. Each allocation is released once through dxz.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe tg* dxy(tg* self)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    /// <summary>
    /// Copy construction allocates a second handle to the same RenderData object, so each copy
    /// frees its own handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe tg* dxy(tg* self, tg* r)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)r);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        System.IntPtr copyPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(handle.Target);
        *(int*)self = (int)copyPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// As with dwb, zeroing the slot makes any later accessor or second free throw in the GCHandle
    /// cast.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void dxz(tg* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe tg* dya(tg* self, EvroLix.SpreadsheetDialogs.Sparklines.RenderData.RenderData t)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.RenderData.RenderData dyb(tg* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (EvroLix.SpreadsheetDialogs.Sparklines.RenderData.RenderData)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.RenderData.RenderData dyc(tg* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (EvroLix.SpreadsheetDialogs.Sparklines.RenderData.RenderData)handle.Target;
    }

    /// <summary>
    /// Handle pattern for SparklineRenderer. dyd allocates the handle with null or with t, dyf
    /// retargets it, dyg and dyh read it back, and dye frees it.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe tk* dyd(tk* self)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    internal static unsafe tk* dyd(tk* self, EvroLix.SpreadsheetDialogs.Sparklines.Renderer.SparklineRenderer t)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void dye(tk* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe tk* dyf(tk* self, EvroLix.SpreadsheetDialogs.Sparklines.Renderer.SparklineRenderer t)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Reads r's renderer through dyg and retargets self's existing handle to it, so both handles
    /// reference the same renderer.
    /// </summary>
    internal static unsafe tk* dyf(tk* self, tk* r)
    {
        EvroLix.SpreadsheetDialogs.Sparklines.Renderer.SparklineRenderer t = dyg(r);
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Renderer.SparklineRenderer dyg(tk* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (EvroLix.SpreadsheetDialogs.Sparklines.Renderer.SparklineRenderer)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Renderer.SparklineRenderer dyh(tk* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (EvroLix.SpreadsheetDialogs.Sparklines.Renderer.SparklineRenderer)handle.Target;
    }

    internal static unsafe void dyl(std.tr1.tr* self)
    {
        fcv((std.tr1._Ref_count_base*)self);
    }

    internal static unsafe void dym(std.tr1.ts* self)
    {
        fcv((std.tr1._Ref_count_base*)self);
    }

    /// <summary>
    /// Stores the engine id as four bytes at offset 0 and the page id as one byte at offset 4.
    /// </summary>
    internal static unsafe CEngineContextID* dyn(CEngineContextID* self, uint _engineid, byte _pageid)
    {
        *(int*)self = (int)_engineid;
        *(byte*)((byte*)self + 4) = _pageid;
        return self;
    }

    /// <summary>
    /// Like duz, this ignores other and returns self unchanged.
    /// </summary>
    internal static unsafe SpreadsheetToolbar.CSpreadsheetToolbar* dyp(SpreadsheetToolbar.CSpreadsheetToolbar* self, SpreadsheetToolbar.CSpreadsheetToolbar* other)
    {
        return self;
    }

    /// <summary>
    /// Copies the offset-4 field with fvp and returns self for chaining.
    /// </summary>
    internal static unsafe Sparklines.CSparklineToolbar* dyr(Sparklines.CSparklineToolbar* self, Sparklines.CSparklineToolbar* other)
    {
        fvp((std.tr1.tu*)((byte*)self + 4), (std.tr1.tu*)((byte*)other + 4));
        return self;
    }

    /// <summary>
    /// The wizard holds pointers at offsets 8 and 12, read by dyu and dyv. dyw returns the wizard
    /// itself as its CEngineContextID, whose four-byte id and one-byte page id written by dyn fit
    /// before offset 8.
    /// </summary>
    internal static unsafe COVSession* dyu(CSparklineWizard* self)
    {
        return *(COVSession**)((byte*)self + 8);
    }

    internal static unsafe CSparklineWizardCallbacksHolder* dyv(CSparklineWizard* self)
    {
        return *(CSparklineWizardCallbacksHolder**)((byte*)self + 12);
    }

    internal static unsafe CEngineContextID* dyw(CSparklineWizard* self)
    {
        return (CEngineContextID*)self;
    }

    /// <summary>
    /// Reads the SparklineHelper from the handle at offset 4 and returns the toolbar its getToolbar
    /// call gives. dzb returns the same helper object typed as ToolbarHelper.
    /// </summary>
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.SparklineToolbar dza(Sparklines.CSparklineToolbarHelper* self)
    {
        return dzk((tv*)((byte*)self + 4)).getToolbar();
    }

    internal static unsafe SpreadsheetToolbar.ToolbarHelper dzb(Sparklines.CSparklineToolbarHelper* self)
    {
        return dzj((tv*)((byte*)self + 4));
    }

    /// <summary>
    /// Casts what fmp gives for the offset-4 field to CSpreadsheetToolbarHelper*.
    /// </summary>
    internal static unsafe SpreadsheetToolbar.CSpreadsheetToolbarHelper* dzf(Sparklines.CSparklineToolbar* self)
    {
        return (SpreadsheetToolbar.CSpreadsheetToolbarHelper*)fmp((std.tr1.tu*)((byte*)self + 4));
    }

    /// <summary>
    /// Handle pattern for SparklineHelper. dzg allocates the handle with null, dzi sets the Target,
    /// dzj and dzk read it, and dzh frees it.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe tv* dzg(tv* self)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void dzh(tv* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe tv* dzi(tv* self, Sparklines.SparklineHelper t)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sparklines.SparklineHelper dzj(tv* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (Sparklines.SparklineHelper)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sparklines.SparklineHelper dzk(tv* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (Sparklines.SparklineHelper)handle.Target;
    }

    internal static unsafe void dzn(std.tr1.tx* self)
    {
        fcv((std.tr1._Ref_count_base*)self);
    }

    /// <summary>
    /// Passes the int at byte offset 32 of the window object to BringWindowToTop, so that field
    /// must hold a valid window handle when this runs.
    /// </summary>
    internal static unsafe void dzq(CWnd* self)
    {
        BringWindowToTop(*(int*)((byte*)self + 32));
    }

    /// <summary>
    /// Returns the definition pointer itself as a ct*, since that field sits at offset 0.
    /// </summary>
    internal static unsafe Dorveren.ct* dzt(Sparklines.CHierarchyDefinition* self)
    {
        return (Dorveren.ct*)self;
    }

    /// <summary>
    /// Both definition types store one Dorveren.ct at offset 0 and a second field at offset 36.
    /// </summary>
    internal static unsafe Dorveren.ct* dzu(Sparklines.CHierarchyDefinition* self)
    {
        return (Dorveren.ct*)((byte*)self + 36);
    }

    internal static unsafe Dorveren.ct* dzv(Sparklines.CDimensionDefinition* self)
    {
        return (Dorveren.ct*)self;
    }

    /// <summary>
    /// Unlike the hierarchy definition, the field at offset 36 here is typed std.ud.
    /// </summary>
    internal static unsafe std.ud* dzw(Sparklines.CDimensionDefinition* self)
    {
        return (std.ud*)((byte*)self + 36);
    }

    /// <summary>
    /// The info provider places fields 36 bytes apart, at offsets 0, 36 and 72; the first two are
    /// ct and the third std.ue.
    /// </summary>
    internal static unsafe Dorveren.ct* dzx(Sparklines.CSparklineWizardInfoProvider* self)
    {
        return (Dorveren.ct*)self;
    }

    internal static unsafe Dorveren.ct* dzy(Sparklines.CSparklineWizardInfoProvider* self)
    {
        return (Dorveren.ct*)((byte*)self + 36);
    }

    internal static unsafe std.ue* dzz(Sparklines.CSparklineWizardInfoProvider* self)
    {
        return (std.ue*)((byte*)self + 72);
    }

    /// <summary>
    /// Takes the text at offset 36 of the hierarchy definition, the field dzu exposes, turns it
    /// into a managed string, and wraps it in a new ElementDefinitionFormula returned as an
    /// ElementDefinition.
    /// </summary>
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinition eac(Sparklines.CHierarchyDefinition* pHierarchyDefinition)
    {
        return new EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinitionFormula(new string(fch((Dorveren.ct*)((byte*)pHierarchyDefinition + 36))));
    }

    /// <summary>
    /// Reads the SparklineWizardCallbacks held by the holder's handle and returns it through the
    /// ISparklineWizardCallbacks interface.
    /// </summary>
    internal static unsafe EvroLix.SpreadsheetDialogs.Sparklines.Wizard.ISparklineWizardCallbacks eag(CSparklineWizardCallbacksHolder* self)
    {
        return eax((uk*)self);
    }

    /// <summary>
    /// Stores the raw wizard pointer in the holder's first four bytes. The holder takes no
    /// ownership, because eai, its counterpart, does nothing.
    /// </summary>
    internal static unsafe CSparklineWizardHolder* eah(CSparklineWizardHolder* self, CSparklineWizard* sparklineWizard)
    {
        *(int*)self = (int)sparklineWizard;
        return self;
    }

    internal static unsafe void eai(CSparklineWizardHolder* self)
    {
    }

    /// <summary>
    /// Handle pattern for SparklineWizardCallbacks. eau allocates the handle with null, eaw sets
    /// the Target, eax reads it, and eav frees it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe uk* eau(uk* self)
    {
        System.IntPtr ptr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void eav(uk* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe uk* eaw(uk* self, SparklineWizardCallbacks t)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        handle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SparklineWizardCallbacks eax(uk* self)
    {
        System.IntPtr ptr = (System.IntPtr)(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
        return (SparklineWizardCallbacks)handle.Target;
    }

    /// <summary>
    /// Same pattern as dwk: fnc always runs, and delete frees the object only when bit 0 of flags
    /// is set.
    /// </summary>
    internal static unsafe void* eay(std.tr1.uf* self, uint flags)
    {
        fnc(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Calls DeleteCriticalSection and always returns 0. After this the section must not be entered
    /// or deleted again.
    /// </summary>
    internal static unsafe int ebf(ATL.CComCriticalSection* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
}
