/*
 * Unsafe helpers for native metadata handles and a few small wrappers around native objects. Each
 * cube, dimension, hierarchy, level, element and property handle is two pointers: the object at
 * offset 0 and its std.tr1._Ref_count_base control block at offset 4. The helpers swap, move,
 * copy-construct, forward and destroy these handles one at a time or across ranges, reaching the
 * fields only by byte offsets. Handles and Ptr types are cast to each other, so both must keep
 * that same two-field layout. The rest are thin wrappers: destructors that free only when asked, a
 * provider wrapper that forwards calls to an interface at offset 4, typed-string assignment,
 * list-type flag mapping, SAX handler stubs, serializer and property-model helpers, and
 * client-cache teardown.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Move-assigns a property handle by clearing self's object and control-block pointers and then
    /// swapping with _Right. Afterwards self holds _Right's former pair and _Right holds the two
    /// nulls. When both arguments are the same address, the swap is skipped and the handle stays
    /// null. Returns self so calls can be chained.
    /// </summary>
    internal static unsafe PropInfoRef* MoveAssignPropInfoRef(PropInfoRef* self, PropInfoRef* _Right)
    {
        *(CPropInfo**)self = null;
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = null;
        // The identity check skips the exchange when self and _Right are one handle. Swapping a
        // handle with itself through a temporary would leave it unchanged anyway.
        if (self != _Right)
        {
            // Exchanges the control-block pointers at offset 4 first, then the object pointers at
            // offset 0. The two exchanges are independent, so their order does not change the
            // result, but both must happen or a handle would pair one object with another object's
            // count.
            std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
            *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
            *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
            CPropInfo* oldPtr = *(CPropInfo**)self;
            *(CPropInfo**)self = *(CPropInfo**)_Right;
            *(CPropInfo**)_Right = oldPtr;
        }
        // Returning self lets the caller use the result the way an assignment expression is used.
        return self;
    }

    /// <summary>
    /// Exchanges the object and control-block pointers of two cube handles in place. No reference
    /// count is read or changed, because each count still has the same number of owners after the
    /// swap.
    /// </summary>
    internal static unsafe void SwapCubeInfoRef(CubeInfoRef* self, CubeInfoRef* _Right)
    {
        // Same-address calls return without touching memory.
        if (self != _Right)
        {
            std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
            *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
            *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
            CCubeInfo* oldPtr = *(CCubeInfo**)self;
            *(CCubeInfo**)self = *(CCubeInfo**)_Right;
            *(CCubeInfo**)_Right = oldPtr;
        }
    }

    /// <summary>
    /// Dimension version of the checked swap. It exchanges offset 4 then offset 0 between the two
    /// handles, and does nothing when both point to one handle.
    /// </summary>
    internal static unsafe void SwapDimensionInfoRef(DimensionInfoRef* self, DimensionInfoRef* _Right)
    {
        if (self != _Right)
        {
            std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
            *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
            *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
            CDimensionInfo* oldPtr = *(CDimensionInfo**)self;
            *(CDimensionInfo**)self = *(CDimensionInfo**)_Right;
            *(CDimensionInfo**)_Right = oldPtr;
        }
    }

    /// <summary>
    /// Hierarchy version of the checked swap. It keeps each object paired with its own control
    /// block while exchanging owners.
    /// </summary>
    internal static unsafe void SwapHierarchyInfoRef(HierarchyInfoRef* self, HierarchyInfoRef* _Right)
    {
        if (self != _Right)
        {
            std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
            *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
            *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
            CHierarchyInfo* oldPtr = *(CHierarchyInfo**)self;
            *(CHierarchyInfo**)self = *(CHierarchyInfo**)_Right;
            *(CHierarchyInfo**)_Right = oldPtr;
        }
    }

    /// <summary>
    /// Level version of the checked swap, with the same two-pointer exchange and the same-address
    /// skip.
    /// </summary>
    internal static unsafe void SwapLevelInfoRef(LevelInfoRef* self, LevelInfoRef* _Right)
    {
        if (self != _Right)
        {
            std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
            *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
            *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
            CLevelInfo* oldPtr = *(CLevelInfo**)self;
            *(CLevelInfo**)self = *(CLevelInfo**)_Right;
            *(CLevelInfo**)_Right = oldPtr;
        }
    }

    /// <summary>
    /// Element version of the checked swap. Reference counts are left as they are.
    /// </summary>
    internal static unsafe void SwapElementInfoRef(ElementInfoRef* self, ElementInfoRef* _Right)
    {
        if (self != _Right)
        {
            std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
            *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
            *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
            CElementInfo* oldPtr = *(CElementInfo**)self;
            *(CElementInfo**)self = *(CElementInfo**)_Right;
            *(CElementInfo**)_Right = oldPtr;
        }
    }

    /// <summary>
    /// Property version of the checked swap. MoveAssignPropInfoRef uses the same exchange after
    /// first nulling self.
    /// </summary>
    internal static unsafe void SwapPropInfoRef(PropInfoRef* self, PropInfoRef* _Right)
    {
        if (self != _Right)
        {
            std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
            *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
            *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
            CPropInfo* oldPtr = *(CPropInfo**)self;
            *(CPropInfo**)self = *(CPropInfo**)_Right;
            *(CPropInfo**)_Right = oldPtr;
        }
    }

    /// <summary>
    /// Swaps two cube handles with no same-address check. Passing one handle twice is harmless:
    /// each exchange reads the value into a temporary, writes it back, and leaves the handle as it
    /// was.
    /// </summary>
    internal static unsafe void SwapCubeInfoRefUnchecked(CubeInfoRef* self, CubeInfoRef* _Right)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
        CCubeInfo* oldPtr = *(CCubeInfo**)self;
        *(CCubeInfo**)self = *(CCubeInfo**)_Right;
        *(CCubeInfo**)_Right = oldPtr;
    }

    /// <summary>
    /// Unchecked dimension swap. It exchanges the control-block pointer at offset 4 and the object
    /// pointer at offset 0.
    /// </summary>
    internal static unsafe void SwapDimensionInfoRefUnchecked(DimensionInfoRef* self, DimensionInfoRef* _Right)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
        CDimensionInfo* oldPtr = *(CDimensionInfo**)self;
        *(CDimensionInfo**)self = *(CDimensionInfo**)_Right;
        *(CDimensionInfo**)_Right = oldPtr;
    }

    /// <summary>
    /// Unchecked hierarchy swap, the same as the checked form without the identity test.
    /// </summary>
    internal static unsafe void SwapHierarchyInfoRefUnchecked(HierarchyInfoRef* self, HierarchyInfoRef* _Right)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
        CHierarchyInfo* oldPtr = *(CHierarchyInfo**)self;
        *(CHierarchyInfo**)self = *(CHierarchyInfo**)_Right;
        *(CHierarchyInfo**)_Right = oldPtr;
    }

    /// <summary>
    /// Unchecked level swap. Both arguments must point at valid handles, since they are read and
    /// written through without any test.
    /// </summary>
    internal static unsafe void SwapLevelInfoRefUnchecked(LevelInfoRef* self, LevelInfoRef* _Right)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
        CLevelInfo* oldPtr = *(CLevelInfo**)self;
        *(CLevelInfo**)self = *(CLevelInfo**)_Right;
        *(CLevelInfo**)_Right = oldPtr;
    }

    /// <summary>
    /// Unchecked element swap. The two handles trade owners and no counts change.
    /// </summary>
    internal static unsafe void SwapElementInfoRefUnchecked(ElementInfoRef* self, ElementInfoRef* _Right)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
        CElementInfo* oldPtr = *(CElementInfo**)self;
        *(CElementInfo**)self = *(CElementInfo**)_Right;
        *(CElementInfo**)_Right = oldPtr;
    }

    /// <summary>
    /// Unchecked property swap, with the same two-field exchange as the others.
    /// </summary>
    internal static unsafe void SwapPropInfoRefUnchecked(PropInfoRef* self, PropInfoRef* _Right)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Right + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Right + 4) = oldRep;
        CPropInfo* oldPtr = *(CPropInfo**)self;
        *(CPropInfo**)self = *(CPropInfo**)_Right;
        *(CPropInfo**)_Right = oldPtr;
    }

    /// <summary>
    /// Returns a fresh nonscalar-pointer iterator tag for a cube range. The pointers themselves are
    /// not inspected; the tag only chooses which copy overload is called.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag MakeCubeIteratorTag(CubePtr* _First, CubePtr* _Last)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Copy-constructs each cube handle in [_First, _Last) into raw storage starting at _Dest, in
    /// order. Returns the slot one past the last one written. For a range of 3 handles and _Dest at
    /// slot 10, slots 10 to 12 are filled and slot 13 is returned.
    /// </summary>
    internal static unsafe CubePtr* CopyCubeRange(CubePtr* _First, CubePtr* _Last, CubePtr* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        // An empty range (_First equal to _Last) writes nothing and returns _Dest unchanged. _Last
        // must be reachable from _First by stepping forward, or the loop runs past the source.
        while (_First != _Last)
        {
            // ConstructCubeCopy builds a new handle in the destination slot rather than assigning
            // over one. The destination must therefore be uninitialized storage, or an existing
            // handle there would be overwritten without being released.
            ConstructCubeCopy(_Dest, _First);
            _Dest++;
            _First++;
        }
        // The returned end pointer lets a caller continue appending or destroy exactly the slots
        // that were built.
        return _Dest;
    }

    /// <summary>
    /// Produces the iterator tag for dimension ranges, used to pick CopyDimensionRange.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag MakeDimensionIteratorTag(DimensionPtr* _First, DimensionPtr* _Last)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Dimension copy loop. It constructs a copy of each source handle into consecutive raw
    /// destination slots and returns the new end, which is _Dest when the range is empty.
    /// </summary>
    internal static unsafe DimensionPtr* CopyDimensionRange(DimensionPtr* _First, DimensionPtr* _Last, DimensionPtr* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ConstructDimensionCopy(_Dest, _First);
            _Dest++;
            _First++;
        }
        return _Dest;
    }

    /// <summary>
    /// Produces the iterator tag for hierarchy ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag MakeHierarchyIteratorTag(HierarchyPtr* _First, HierarchyPtr* _Last)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Hierarchy copy loop. Source order is kept, and the pointer returned is _Dest advanced by the
    /// number of handles copied.
    /// </summary>
    internal static unsafe HierarchyPtr* CopyHierarchyRange(HierarchyPtr* _First, HierarchyPtr* _Last, HierarchyPtr* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ConstructHierarchyCopy(_Dest, _First);
            _Dest++;
            _First++;
        }
        return _Dest;
    }

    /// <summary>
    /// Produces the iterator tag for level ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag MakeLevelIteratorTag(LevelPtr* _First, LevelPtr* _Last)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Level copy loop. Each destination slot is constructed by ConstructLevelCopy and must hold no
    /// live handle beforehand.
    /// </summary>
    internal static unsafe LevelPtr* CopyLevelRange(LevelPtr* _First, LevelPtr* _Last, LevelPtr* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ConstructLevelCopy(_Dest, _First);
            _Dest++;
            _First++;
        }
        return _Dest;
    }

    /// <summary>
    /// Produces the iterator tag for element ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag MakeElementIteratorTag(ElementPtr* _First, ElementPtr* _Last)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Element copy loop. It walks source and destination together and returns the destination end.
    /// </summary>
    internal static unsafe ElementPtr* CopyElementRange(ElementPtr* _First, ElementPtr* _Last, ElementPtr* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ConstructElementCopy(_Dest, _First);
            _Dest++;
            _First++;
        }
        return _Dest;
    }

    /// <summary>
    /// Produces the iterator tag for property ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag MakePropIteratorTag(PropPtr* _First, PropPtr* _Last)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Property copy loop. It returns _Dest plus the element count of [_First, _Last).
    /// </summary>
    internal static unsafe PropPtr* CopyPropRange(PropPtr* _First, PropPtr* _Last, PropPtr* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ConstructPropCopy(_Dest, _First);
            _Dest++;
            _First++;
        }
        return _Dest;
    }

    /// <summary>
    /// Copies a cube range into uninitialized storage that belongs to _Al. It builds the nonscalar
    /// tag itself so callers don't have to.
    /// </summary>
    internal static unsafe CubePtr* CopyCubeRangeAllocated(CubePtr* _First, CubePtr* _Last, CubePtr* _Dest, CubeAllocator* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        // UninitializedCopyCubeRange does the element-by-element construction; its result is
        // returned as the new end of the destination.
        return UninitializedCopyCubeRange(_First, _Last, _Dest, _Al, 0, tag);
    }

    /// <summary>
    /// Dimension version: it builds the tag and passes the range, destination and allocator on to
    /// UninitializedCopyDimensionRange.
    /// </summary>
    internal static unsafe DimensionPtr* CopyDimensionRangeAllocated(DimensionPtr* _First, DimensionPtr* _Last, DimensionPtr* _Dest, DimensionAllocator* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return UninitializedCopyDimensionRange(_First, _Last, _Dest, _Al, 0, tag);
    }

    /// <summary>
    /// Hierarchy version of the allocator-aware uninitialized copy.
    /// </summary>
    internal static unsafe HierarchyPtr* CopyHierarchyRangeAllocated(HierarchyPtr* _First, HierarchyPtr* _Last, HierarchyPtr* _Dest, HierarchyAllocator* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return UninitializedCopyHierarchyRange(_First, _Last, _Dest, _Al, 0, tag);
    }

    /// <summary>
    /// Level version of the allocator-aware uninitialized copy.
    /// </summary>
    internal static unsafe LevelPtr* CopyLevelRangeAllocated(LevelPtr* _First, LevelPtr* _Last, LevelPtr* _Dest, LevelAllocator* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return UninitializedCopyLevelRange(_First, _Last, _Dest, _Al, 0, tag);
    }

    /// <summary>
    /// Element version. It takes an ElementAllocator2 and passes it through unchanged.
    /// </summary>
    internal static unsafe ElementPtr* CopyElementRangeAllocated(ElementPtr* _First, ElementPtr* _Last, ElementPtr* _Dest, ElementAllocator2* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return UninitializedCopyElementRange(_First, _Last, _Dest, _Al, 0, tag);
    }

    /// <summary>
    /// Property version of the allocator-aware uninitialized copy.
    /// </summary>
    internal static unsafe PropPtr* CopyPropRangeAllocated(PropPtr* _First, PropPtr* _Last, PropPtr* _Dest, PropAllocator* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return UninitializedCopyPropRange(_First, _Last, _Dest, _Al, 0, tag);
    }

    /// <summary>
    /// Identity forwarders: each returns the handle pointer it was given, so a caller can pass a
    /// handle on without copying it.
    /// </summary>
    internal static unsafe CubeInfoRef* ForwardCubeInfoRef(CubeInfoRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe DimensionInfoRef* ForwardDimensionInfoRef(DimensionInfoRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe HierarchyInfoRef* ForwardHierarchyInfoRef(HierarchyInfoRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe LevelInfoRef* ForwardLevelInfoRef(LevelInfoRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ElementInfoRef* ForwardElementInfoRef(ElementInfoRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe PropInfoRef* ForwardPropInfoRef(PropInfoRef* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchanges two raw cube-info pointers through a temporary. No control block is involved, so
    /// only the addresses trade places.
    /// </summary>
    internal static unsafe void SwapCubeInfoPointers(CCubeInfo** _Left, CCubeInfo** _Right)
    {
        CCubeInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Raw pointer exchange for dimension info.
    /// </summary>
    internal static unsafe void SwapDimensionInfoPointers(CDimensionInfo** _Left, CDimensionInfo** _Right)
    {
        CDimensionInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Raw pointer exchange for hierarchy info.
    /// </summary>
    internal static unsafe void SwapHierarchyInfoPointers(CHierarchyInfo** _Left, CHierarchyInfo** _Right)
    {
        CHierarchyInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Raw pointer exchange for level info.
    /// </summary>
    internal static unsafe void SwapLevelInfoPointers(CLevelInfo** _Left, CLevelInfo** _Right)
    {
        CLevelInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Raw pointer exchange for element info.
    /// </summary>
    internal static unsafe void SwapElementInfoPointers(CElementInfo** _Left, CElementInfo** _Right)
    {
        CElementInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Raw pointer exchange for property info.
    /// </summary>
    internal static unsafe void SwapPropInfoPointers(CPropInfo** _Left, CPropInfo** _Right)
    {
        CPropInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Destroys a dimension info object and, when asked, frees its memory. The destructor always
    /// runs; the storage is released only when bit 0 of flags is set. For example, flags 1 or 3
    /// free it, while flags 0 or 2 leave the memory for the caller.
    /// </summary>
    internal static unsafe void* DeleteDimensionInfo(CDimensionInfo* self, uint flags)
    {
        DestructDimensionInfo(self);
        // Only the low bit is tested; any other bits in flags have no effect here.
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        // The same address is returned whether or not it was freed. After a free it must not be
        // dereferenced.
        return self;
    }

    /// <summary>
    /// Hierarchy version of the destroy-then-maybe-free pattern, controlled by bit 0 of flags.
    /// </summary>
    internal static unsafe void* DeleteHierarchyInfo(CHierarchyInfo* self, uint flags)
    {
        DestructHierarchyInfo(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Element version of the destroy-then-maybe-free pattern.
    /// </summary>
    internal static unsafe void* DeleteElementInfo(CElementInfo* self, uint flags)
    {
        DestructElementInfo(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Tears down the dimension info owned by a holder. The pointer lives at offset 12 of the
    /// holder.
    /// </summary>
    internal static unsafe void ReleaseDimensionHolder(DimensionHolder* self)
    {
        // The field is read but not cleared, so calling this twice on the same holder would
        // destruct and free the same object twice.
        CDimensionInfo* info = *(CDimensionInfo**)((byte*)self + 12);
        // A null pointer means the holder owns nothing, and the call then does nothing.
        if (info != null)
        {
            // Destruction comes before delete so the object's own cleanup runs while its memory is
            // still valid.
            DestructDimensionInfo(info);
            delete(info);
        }
    }

    /// <summary>
    /// Hierarchy holder teardown. It reads the pointer at offset 12, then destructs and frees it
    /// when it is not null.
    /// </summary>
    internal static unsafe void ReleaseHierarchyHolder(HierarchyHolder* self)
    {
        CHierarchyInfo* info = *(CHierarchyInfo**)((byte*)self + 12);
        if (info != null)
        {
            DestructHierarchyInfo(info);
            delete(info);
        }
    }

    /// <summary>
    /// Element holder teardown, with the same offset, the same null skip and the same order.
    /// </summary>
    internal static unsafe void ReleaseElementHolder(ElementHolder* self)
    {
        CElementInfo* info = *(CElementInfo**)((byte*)self + 12);
        if (info != null)
        {
            DestructElementInfo(info);
            delete(info);
        }
    }

    /// <summary>
    /// Swaps two cube Ptr values field by field, exactly like the unchecked handle swap, with
    /// offset 4 as the control block and offset 0 as the object.
    /// </summary>
    internal static unsafe void SwapCubeIterators(CubePtr* self, CubePtr* _Other)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Other + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Other + 4) = oldRep;
        CCubeInfo* oldPtr = *(CCubeInfo**)self;
        *(CCubeInfo**)self = *(CCubeInfo**)_Other;
        *(CCubeInfo**)_Other = oldPtr;
    }

    /// <summary>
    /// Dimension Ptr swap, with no same-address test.
    /// </summary>
    internal static unsafe void SwapDimensionIterators(DimensionPtr* self, DimensionPtr* _Other)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Other + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Other + 4) = oldRep;
        CDimensionInfo* oldPtr = *(CDimensionInfo**)self;
        *(CDimensionInfo**)self = *(CDimensionInfo**)_Other;
        *(CDimensionInfo**)_Other = oldPtr;
    }

    /// <summary>
    /// Hierarchy Ptr swap.
    /// </summary>
    internal static unsafe void SwapHierarchyIterators(HierarchyPtr* self, HierarchyPtr* _Other)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Other + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Other + 4) = oldRep;
        CHierarchyInfo* oldPtr = *(CHierarchyInfo**)self;
        *(CHierarchyInfo**)self = *(CHierarchyInfo**)_Other;
        *(CHierarchyInfo**)_Other = oldPtr;
    }

    /// <summary>
    /// Level Ptr swap.
    /// </summary>
    internal static unsafe void SwapLevelIterators(LevelPtr* self, LevelPtr* _Other)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Other + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Other + 4) = oldRep;
        CLevelInfo* oldPtr = *(CLevelInfo**)self;
        *(CLevelInfo**)self = *(CLevelInfo**)_Other;
        *(CLevelInfo**)_Other = oldPtr;
    }

    /// <summary>
    /// Element Ptr swap.
    /// </summary>
    internal static unsafe void SwapElementIterators(ElementPtr* self, ElementPtr* _Other)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Other + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Other + 4) = oldRep;
        CElementInfo* oldPtr = *(CElementInfo**)self;
        *(CElementInfo**)self = *(CElementInfo**)_Other;
        *(CElementInfo**)_Other = oldPtr;
    }

    /// <summary>
    /// Property Ptr swap.
    /// </summary>
    internal static unsafe void SwapPropIterators(PropPtr* self, PropPtr* _Other)
    {
        std.tr1._Ref_count_base* oldRep = *(std.tr1._Ref_count_base**)((byte*)self + 4);
        *(std.tr1._Ref_count_base**)((byte*)self + 4) = *(std.tr1._Ref_count_base**)((byte*)_Other + 4);
        *(std.tr1._Ref_count_base**)((byte*)_Other + 4) = oldRep;
        CPropInfo* oldPtr = *(CPropInfo**)self;
        *(CPropInfo**)self = *(CPropInfo**)_Other;
        *(CPropInfo**)_Other = oldPtr;
    }

    /// <summary>
    /// Initializes a cube Ptr from an object pointer and its control block. It treats the Ptr as a
    /// CubeInfoRef, which works only while the two types share a layout.
    /// </summary>
    internal static unsafe void ConstructCubeRef(CubePtr* self, CCubeInfo* _Px, std.tr1._Ref_count_base* _Rx)
    {
        // ResetCubeInfoRef stores _Px and _Rx into the handle; any reference counting is done
        // there.
        ResetCubeInfoRef((CubeInfoRef*)self, _Px, _Rx);
    }

    /// <summary>
    /// Dimension version: it resets the reinterpreted handle to the given object and control block.
    /// </summary>
    internal static unsafe void ConstructDimensionRef(DimensionPtr* self, CDimensionInfo* _Px, std.tr1._Ref_count_base* _Rx)
    {
        ResetDimensionInfoRef((DimensionInfoRef*)self, _Px, _Rx);
    }

    /// <summary>
    /// Hierarchy version of the Ptr initialization.
    /// </summary>
    internal static unsafe void ConstructHierarchyRef(HierarchyPtr* self, CHierarchyInfo* _Px, std.tr1._Ref_count_base* _Rx)
    {
        ResetHierarchyInfoRef((HierarchyInfoRef*)self, _Px, _Rx);
    }

    /// <summary>
    /// Level version of the Ptr initialization.
    /// </summary>
    internal static unsafe void ConstructLevelRef(LevelPtr* self, CLevelInfo* _Px, std.tr1._Ref_count_base* _Rx)
    {
        ResetLevelInfoRef((LevelInfoRef*)self, _Px, _Rx);
    }

    /// <summary>
    /// Element version of the Ptr initialization.
    /// </summary>
    internal static unsafe void ConstructElementRef(ElementPtr* self, CElementInfo* _Px, std.tr1._Ref_count_base* _Rx)
    {
        ResetElementInfoRef((ElementInfoRef*)self, _Px, _Rx);
    }

    /// <summary>
    /// Property version of the Ptr initialization.
    /// </summary>
    internal static unsafe void ConstructPropRef(PropPtr* self, CPropInfo* _Px, std.tr1._Ref_count_base* _Rx)
    {
        ResetPropInfoRef((PropInfoRef*)self, _Px, _Rx);
    }

    /// <summary>
    /// Identity forwarders for Ptr values: each returns its argument unchanged.
    /// </summary>
    internal static unsafe CubePtr* ForwardCubeIterator(CubePtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe DimensionPtr* ForwardDimensionIterator(DimensionPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe HierarchyPtr* ForwardHierarchyIterator(HierarchyPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe LevelPtr* ForwardLevelIterator(LevelPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ElementPtr* ForwardElementIterator(ElementPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe PropPtr* ForwardPropIterator(PropPtr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Always returns null and ignores self.
    /// </summary>
    internal static unsafe CubePtr* NullCubeIterator(CubePtr* self)
    {
        return null;
    }

    /// <summary>
    /// Destroys the cube handle at _Pdest in place by treating it as a CubeInfoRef. The allocator
    /// argument plays no part in the call.
    /// </summary>
    internal static unsafe void DestroyCubeAt(CubeAllocator* _Alval, CubePtr* _Pdest)
    {
        DestroyCubeInfoRef((CubeInfoRef*)_Pdest);
    }

    /// <summary>
    /// Always returns null for dimension Ptr values.
    /// </summary>
    internal static unsafe DimensionPtr* NullDimensionIterator(DimensionPtr* self)
    {
        return null;
    }

    /// <summary>
    /// Destroys the dimension handle at _Pdest through DestroyDimensionInfoRef.
    /// </summary>
    internal static unsafe void DestroyDimensionAt(DimensionAllocator* _Alval, DimensionPtr* _Pdest)
    {
        DestroyDimensionInfoRef((DimensionInfoRef*)_Pdest);
    }

    /// <summary>
    /// Always returns null for hierarchy Ptr values.
    /// </summary>
    internal static unsafe HierarchyPtr* NullHierarchyIterator(HierarchyPtr* self)
    {
        return null;
    }

    /// <summary>
    /// Destroys the hierarchy handle at _Pdest in place.
    /// </summary>
    internal static unsafe void DestroyHierarchyAt(HierarchyAllocator* _Alval, HierarchyPtr* _Pdest)
    {
        DestroyHierarchyInfoRef((HierarchyInfoRef*)_Pdest);
    }

    /// <summary>
    /// Always returns null for level Ptr values.
    /// </summary>
    internal static unsafe LevelPtr* NullLevelIterator(LevelPtr* self)
    {
        return null;
    }

    /// <summary>
    /// Destroys the level handle at _Pdest in place.
    /// </summary>
    internal static unsafe void DestroyLevelAt(LevelAllocator* _Alval, LevelPtr* _Pdest)
    {
        DestroyLevelInfoRef((LevelInfoRef*)_Pdest);
    }

    /// <summary>
    /// Always returns null for element Ptr values.
    /// </summary>
    internal static unsafe ElementPtr* NullElementIterator(ElementPtr* self)
    {
        return null;
    }

    /// <summary>
    /// Destroys the element handle at _Pdest in place.
    /// </summary>
    internal static unsafe void DestroyElementAt(ElementAllocator2* _Alval, ElementPtr* _Pdest)
    {
        DestroyElementInfoRef((ElementInfoRef*)_Pdest);
    }

    /// <summary>
    /// Always returns null for property Ptr values.
    /// </summary>
    internal static unsafe PropPtr* NullPropIterator(PropPtr* self)
    {
        return null;
    }

    /// <summary>
    /// Destroys the property handle at _Pdest in place.
    /// </summary>
    internal static unsafe void DestroyPropAt(PropAllocator* _Alval, PropPtr* _Pdest)
    {
        DestroyPropInfoRef((PropInfoRef*)_Pdest);
    }

    /// <summary>
    /// Identity forwarders for pointer-to-pointer arguments: each returns the same address it
    /// received.
    /// </summary>
    internal static unsafe CCubeInfo** ForwardCubeInfoPointer(CCubeInfo** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CDimensionInfo** ForwardDimensionInfoPointer(CDimensionInfo** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CHierarchyInfo** ForwardHierarchyInfoPointer(CHierarchyInfo** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CLevelInfo** ForwardLevelInfoPointer(CLevelInfo** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CElementInfo** ForwardElementInfoPointer(CElementInfo** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CPropInfo** ForwardPropInfoPointer(CPropInfo** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Second entry point for destroying a cube handle in place. It behaves the same as
    /// DestroyCubeAt.
    /// </summary>
    internal static unsafe void DestroyCubeAtAlias(CubeAllocator* allocator, CubePtr* _Ptr)
    {
        DestroyCubeInfoRef((CubeInfoRef*)_Ptr);
    }

    /// <summary>
    /// Destroys a dimension handle in place through the shared InfoRef destroy routine.
    /// </summary>
    internal static unsafe void DestroyDimensionAtRef(DimensionAllocator* allocator, DimensionPtr* _Ptr)
    {
        DestroyDimensionInfoRef((DimensionInfoRef*)_Ptr);
    }

    /// <summary>
    /// Destroys a hierarchy handle in place.
    /// </summary>
    internal static unsafe void DestroyHierarchyAtRef(HierarchyAllocator* allocator, HierarchyPtr* _Ptr)
    {
        DestroyHierarchyInfoRef((HierarchyInfoRef*)_Ptr);
    }

    /// <summary>
    /// Destroys a level handle in place.
    /// </summary>
    internal static unsafe void DestroyLevelAtRef(LevelAllocator* allocator, LevelPtr* _Ptr)
    {
        DestroyLevelInfoRef((LevelInfoRef*)_Ptr);
    }

    /// <summary>
    /// Destroys an element handle in place.
    /// </summary>
    internal static unsafe void DestroyElementAtRef(ElementAllocator2* allocator, ElementPtr* _Ptr)
    {
        DestroyElementInfoRef((ElementInfoRef*)_Ptr);
    }

    /// <summary>
    /// Destroys a property handle in place.
    /// </summary>
    internal static unsafe void DestroyPropAtRef(PropAllocator* allocator, PropPtr* _Ptr)
    {
        DestroyPropInfoRef((PropInfoRef*)_Ptr);
    }

    /// <summary>
    /// Allocator-free destroy of a cube Ptr, routed to the same CubeInfoRef destroy routine.
    /// </summary>
    internal static unsafe void DestroyCubePtr2(CubePtr* _Ptr)
    {
        DestroyCubeInfoRef((CubeInfoRef*)_Ptr);
    }

    /// <summary>
    /// Allocator-free destroy of a dimension Ptr.
    /// </summary>
    internal static unsafe void DestroyDimensionPtr2(DimensionPtr* _Ptr)
    {
        DestroyDimensionInfoRef((DimensionInfoRef*)_Ptr);
    }

    /// <summary>
    /// Allocator-free destroy of a hierarchy Ptr.
    /// </summary>
    internal static unsafe void DestroyHierarchyPtr2(HierarchyPtr* _Ptr)
    {
        DestroyHierarchyInfoRef((HierarchyInfoRef*)_Ptr);
    }

    /// <summary>
    /// Allocator-free destroy of a level Ptr.
    /// </summary>
    internal static unsafe void DestroyLevelPtr2(LevelPtr* _Ptr)
    {
        DestroyLevelInfoRef((LevelInfoRef*)_Ptr);
    }

    /// <summary>
    /// Allocator-free destroy of an element Ptr.
    /// </summary>
    internal static unsafe void DestroyElementPtr2(ElementPtr* _Ptr)
    {
        DestroyElementInfoRef((ElementInfoRef*)_Ptr);
    }

    /// <summary>
    /// Allocator-free destroy of a property Ptr.
    /// </summary>
    internal static unsafe void DestroyPropPtr2(PropPtr* _Ptr)
    {
        DestroyPropInfoRef((PropInfoRef*)_Ptr);
    }

    /// <summary>
    /// Destroys a heap-held cube Ptr, then frees the Ptr itself only when bit 0 of flags is set.
    /// Either way it returns the original address.
    /// </summary>
    internal static unsafe void* DeleteCubeIterator(CubePtr* self, uint flags)
    {
        DestroyCubeInfoRef((CubeInfoRef*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Dimension Ptr version of destroy-then-maybe-free.
    /// </summary>
    internal static unsafe void* DeleteDimensionIterator(DimensionPtr* self, uint flags)
    {
        DestroyDimensionInfoRef((DimensionInfoRef*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Hierarchy Ptr version of destroy-then-maybe-free.
    /// </summary>
    internal static unsafe void* DeleteHierarchyIterator(HierarchyPtr* self, uint flags)
    {
        DestroyHierarchyInfoRef((HierarchyInfoRef*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Level Ptr version of destroy-then-maybe-free.
    /// </summary>
    internal static unsafe void* DeleteLevelIterator(LevelPtr* self, uint flags)
    {
        DestroyLevelInfoRef((LevelInfoRef*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Element Ptr version of destroy-then-maybe-free.
    /// </summary>
    internal static unsafe void* DeleteElementIterator(ElementPtr* self, uint flags)
    {
        DestroyElementInfoRef((ElementInfoRef*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Property Ptr version of destroy-then-maybe-free.
    /// </summary>
    internal static unsafe void* DeletePropIterator(PropPtr* self, uint flags)
    {
        DestroyPropInfoRef((PropInfoRef*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Returns the control-block pointer address it was given.
    /// </summary>
    internal static unsafe std.tr1._Ref_count_base** ForwardRefCountBasePointer(std.tr1._Ref_count_base** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchanges two control-block pointers without changing either count. Callers must swap the
    /// matching object pointers too, or each object ends up paired with the wrong count.
    /// </summary>
    internal static unsafe void SwapRefCountBasePointers(std.tr1._Ref_count_base** _Left, std.tr1._Ref_count_base** _Right)
    {
        std.tr1._Ref_count_base* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Copies only the provider interface pointer at offset 4 from other into self. No method is
    /// called on the interface, so the two wrappers then share one provider and nothing adds a
    /// reference.
    /// </summary>
    internal static unsafe COlapMetadataProvider* AssignProviderCount(COlapMetadataProvider* self, COlapMetadataProvider* other)
    {
        *(IOlapMetadataProvider**)((byte*)self + 4) = *(IOlapMetadataProvider**)((byte*)other + 4);
        return self;
    }

    /// <summary>
    /// Returns self and ignores other.
    /// </summary>
    internal static unsafe IOlapMetadataProvider* ForwardMetadataProvider(IOlapMetadataProvider* self, IOlapMetadataProvider* other)
    {
        return self;
    }

    /// <summary>
    /// Runs the container's destructor, then frees the container when bit 0 of flags is set. The
    /// original address is returned.
    /// </summary>
    internal static unsafe void* DeleteMetadataProviderContainer(COlapMetadataProviderContainer* self, uint flags)
    {
        DestructMetadataProviderContainer(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// U1 marshals the result as a single byte, 1 for true and 0 for false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ContainsCubes(COlapMetadataProvider* self, AllocatorBaseY* cubesInfo)
    {
        // The wrapper holds no logic of its own: the query goes to the interface stored at offset
        // 4, so that pointer must be set before this is called.
        return QueryContainsCubes(*(IOlapMetadataProvider**)((byte*)self + 4), cubesInfo);
    }

    /// <summary>
    /// Returns the server version reported by the wrapped provider at offset 4.
    /// </summary>
    internal static unsafe EDBServerVersion GetServerVersion(COlapMetadataProvider* self)
    {
        return QueryServerVersion(*(IOlapMetadataProvider**)((byte*)self + 4));
    }

    /// <summary>
    /// Returns the callback interface pointer stored at offset 12, without adding a reference.
    /// </summary>
    internal static unsafe IOlapSSCallback* GetCallbacksHandle(CMTBridgeCallbacks* self)
    {
        return *(IOlapSSCallback**)((byte*)self + 12);
    }

    /// <summary>
    /// Assigns one typed string to another: an int type field at offset 4 and the ATL string handle
    /// at offset 0.
    /// </summary>
    internal static unsafe CTypedString* AssignTypedString(CTypedString* self, CTypedString* other)
    {
        // Self-assignment returns early, so the string is never copied onto itself.
        if (self == other)
        {
            return self;
        }
        *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
        // The string handle is the first field, which is why the object address itself is passed
        // as the AtlHandle.
        CopyAtlString((AtlHandle*)self, (AtlHandle*)other);
        return self;
    }

    /// <summary>
    /// Releases the ATL string at offset 0. The type field at offset 4 is left as it is.
    /// </summary>
    internal static unsafe void ClearTypedString(CTypedString* self)
    {
        ReleaseAtlString((AtlHandle*)self);
    }

    /// <summary>
    /// Maps list-type flags to one project list type by fixed precedence: Named, then Dynamic,
    /// Shared, Static, Filter, then Sort, else None. For example, Named combined with Filter yields
    /// Named, and Filter combined with Sort yields Filter.
    /// </summary>
    internal static EProjectListType MapListTypeToProjectListType(Torvodex.Olap.ObjectModel.ListType type)
    {
        // Each test needs every bit of the flag to be present in type, not just some of them.
        if ((type & Torvodex.Olap.ObjectModel.ListType.Named) == Torvodex.Olap.ObjectModel.ListType.Named)
        {
            return EProjectListType.Named;
        }
        if ((type & Torvodex.Olap.ObjectModel.ListType.Dynamic) == Torvodex.Olap.ObjectModel.ListType.Dynamic)
        {
            return EProjectListType.Dynamic;
        }
        if ((type & Torvodex.Olap.ObjectModel.ListType.Shared) == Torvodex.Olap.ObjectModel.ListType.Shared)
        {
            return EProjectListType.Shared;
        }
        if ((type & Torvodex.Olap.ObjectModel.ListType.Static) == Torvodex.Olap.ObjectModel.ListType.Static)
        {
            return EProjectListType.Static;
        }
        if ((type & Torvodex.Olap.ObjectModel.ListType.Filter) == Torvodex.Olap.ObjectModel.ListType.Filter)
        {
            return EProjectListType.Filter;
        }
        // None is returned when none of the six flags match.
        return (type & Torvodex.Olap.ObjectModel.ListType.Sort) == Torvodex.Olap.ObjectModel.ListType.Sort
            ? EProjectListType.Sort
            : EProjectListType.None;
    }

    /// <summary>
    /// Less-than predicate for ordering strings without regard to case. It returns true only when
    /// CompareNoCase reports a negative result, so equal strings compare false in both directions,
    /// as a strict ordering requires.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessCaseInsensitive(CStringCaseInsensitiveComparer* self, NativeElement* _Left, NativeElement* _Right)
    {
        return CompareNoCase(_Left, _Right) < 0;
    }

    /// <summary>
    /// Adds a COM-style reference to the error handler and returns the new count.
    /// </summary>
    internal static unsafe uint AddRefErrorHandler(SAXErrorHandlerImpl* self)
    {
        // The counter sits at offset 8 and is raised atomically, so concurrent AddRef calls never
        // lose an increment. A count of 1 comes back as 2.
        return (uint)InterlockedIncrement((int*)((byte*)self + 8));
    }

    // SAXErrorHandler
    internal static unsafe int ReportParseError(SAXErrorHandlerImpl* self, MISXML.ISAXLocator* pLocator, ushort* pwchErrorMessage, int errCode)
    {
        // Returns 0 (S_OK) without inspecting the locator, message or code, so parse errors are
        // reported as handled with no action.
        return 0;
    }

    /// <summary>
    /// AddRef for the content handler. Its counter is at offset 4, unlike the error handler's
    /// counter at offset 8.
    /// </summary>
    internal static unsafe uint AddRefContentHandler(SAXContentHandlerImpl* self)
    {
        // Atomic increment; the value after the increment is returned as unsigned.
        return (uint)InterlockedIncrement((int*)((byte*)self + 4));
    }

    // SAXContentHandler methods
    internal static unsafe int SetDocumentLocator(SAXContentHandlerImpl* self, MISXML.ISAXLocator* pLocator)
    {
        // Returns 0 and keeps no locator.
        return 0;
    }

    internal static unsafe int StartPrefixMapping(SAXContentHandlerImpl* self, ushort* pwchPrefix, int cchPrefix, ushort* pwchUri, int cchUri)
    {
        // Returns 0; prefix mappings are not recorded.
        return 0;
    }

    internal static unsafe int EndPrefixMapping(SAXContentHandlerImpl* self, ushort* pwchPrefix, int cchPrefix)
    {
        // Returns 0; ending a prefix mapping needs no work.
        return 0;
    }

    internal static unsafe int Characters(SAXContentHandlerImpl* self, ushort* pwchChars, int cchChars)
    {
        // Returns 0; character data is not collected.
        return 0;
    }

    internal static unsafe int IgnorableWhitespace(SAXContentHandlerImpl* self, ushort* pwchChars, int cchChars)
    {
        // Returns 0; ignorable whitespace is dropped.
        return 0;
    }

    internal static unsafe int ProcessingInstruction(SAXContentHandlerImpl* self, ushort* pwchTarget, int cchTarget, ushort* pwchData, int cchData)
    {
        // Returns 0; processing instructions are ignored.
        return 0;
    }

    internal static unsafe int SkippedEntity(SAXContentHandlerImpl* self, ushort* pwchName, int cchName)
    {
        // Returns 0; skipped entities are ignored.
        return 0;
    }

    // nothing to do here
    internal static unsafe void InitializeSaxHandler(CPropertyModelSaxHandler* self)
    {
    }

    /// <summary>
    /// Sets the one-byte flag at offset 76 to 1. Nothing shown here clears it again.
    /// </summary>
    internal static unsafe void SetSaxHandlerFlag(CPropertyModelSaxHandler* self)
    {
        *((byte*)self + 76) = 1;
    }

    /// <summary>
    /// Destroys the model through its base, reading the ModelRef as a ModelBase at the same
    /// address.
    /// </summary>
    internal static unsafe void DestroyModelRef(ModelRef* self)
    {
        DestroyModelBase((ModelBase*)self);
    }

    /// <summary>
    /// The same cast-and-destroy for the alternate model type.
    /// </summary>
    internal static unsafe void DestroyModelRefAlt(ModelRefAlt* self)
    {
        DestroyModelBaseAlt((ModelBaseAlt*)self);
    }

    /// <summary>
    /// Clears the one-byte flag at offset 36; IsElementInfoFlagSet reads the same byte.
    /// </summary>
    internal static unsafe void ClearElementInfoFlag(CXmlSerializer.CElementInfo* self)
    {
        *((byte*)self + 36) = 0;
    }

    /// <summary>
    /// Treats the start of the element info as its NativeElement, which requires that element to be
    /// at offset 0.
    /// </summary>
    internal static unsafe NativeElement* ForwardElementInfoAsChars(CXmlSerializer.CElementInfo* self)
    {
        return (NativeElement*)self;
    }

    /// <summary>
    /// U1 marshals the flag as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsElementInfoFlagSet(CXmlSerializer.CElementInfo* self)
    {
        // Any nonzero byte at offset 36 counts as set, not just 1.
        return *((byte*)self + 36) != 0;
    }

    /// <summary>
    /// Treats the start of the serializer as a NativeElement, which places that element at offset
    /// 0.
    /// </summary>
    internal static unsafe NativeElement* ForwardSerializerChars(CXmlSerializer* self)
    {
        return (NativeElement*)self;
    }

    /// <summary>
    /// Writes the name and value pair as an attribute through WriteAttributeCore.
    /// </summary>
    internal static unsafe void WriteAttribute(CXmlSerializer* self, NativeElement* attName, NativeElement* attValue)
    {
        WriteAttributeCore(self, attName, attValue);
    }

    /// <summary>
    /// Releases the NativeElement stored at offset 0 of the element info.
    /// </summary>
    internal static unsafe void ReleaseElementChars(CXmlSerializer.CElementInfo* self)
    {
        ReleaseNativeElement((NativeElement*)self);
    }

    /// <summary>
    /// Stores the model pointer at offset 0, then constructs the embedded serializer at offset 4,
    /// and returns self.
    /// </summary>
    internal static unsafe CPropertyModelSelrializeHelper* InitializeSerializeHelper(CPropertyModelSelrializeHelper* self, ModelRef* model)
    {
        *(ModelRef**)self = model;
        // The serializer is built in place, so ReleaseSerializeHelper must run later to destruct
        // it.
        ConstructXmlSerializer((CXmlSerializer*)((byte*)self + 4));
        return self;
    }

    /// <summary>
    /// Destructs only the embedded serializer. The model pointer at offset 0 is left untouched and
    /// is not released.
    /// </summary>
    internal static unsafe void ReleaseSerializeHelper(CPropertyModelSelrializeHelper* self)
    {
        DestructXmlSerializer((CXmlSerializer*)((byte*)self + 4));
    }

    /// <summary>
    /// Stores a value for key and property, then runs the empty-value hook when the new value is
    /// empty.
    /// </summary>
    internal static unsafe void SetPropertyValue(CPropertyModel* self, NativeElement* key, NativeElement* property, NativeElement* value)
    {
        StorePropertyValue(self, key, property, value);
        // The test runs after the store, so OnEmptyPropertyValue already sees the empty value in
        // the model.
        if (IsNativeElementEmpty(value))
        {
            OnEmptyPropertyValue(self);
        }
    }

    /// <summary>
    /// Releases the subsystem handle at offset 4, then frees the cache when bit 0 of flags is set.
    /// The original address is returned.
    /// </summary>
    internal static unsafe void* DeleteClientCache(CClientCache* self, uint flags)
    {
        // The handle is freed before any delete, so the release never touches memory that has
        // already been returned.
        FreeSubSystemHandle((ClientCacheHandle*)((byte*)self + 4));
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }
}
