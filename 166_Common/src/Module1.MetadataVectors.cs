/*
 * Copies login and alias structures field by field, reads pointers out of connection objects, and
 * manages six vectors of 8-byte shared-pointer slots for cubes, dimensions, hierarchies, levels,
 * elements and properties, all through raw 32-bit addresses. Each vector is read as three 32-bit
 * words: first slot at offset 0, one past the last used slot at 4, and end of storage at 8. Its
 * allocator sits at offset 12. Each slot holds an info pointer at offset 0 and a reference-count
 * pointer at offset 4. The Insert methods append one slot and advance the word at offset 4 by 8,
 * while Count, Capacity and NewCapacity work out sizes from the same three words by shifting byte
 * distances right by 3. Iterators are a single 32-bit address, so Begin, End, Init and the
 * equality tests only copy or compare that word.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Copies an SDBLoginData field by field at fixed byte offsets instead of as one block: a byte
    /// at 0, an int at 4, NativeElement values at 8, 48, 88 and 124 through CopyNativeElement,
    /// bytes at 44 and 84, and an int at 160. The NativeElement offsets are 36 bytes apart, so each
    /// ends where the next byte or element field begins. Bytes between the listed offsets, such as
    /// 1 to 3, are not written in target.
    /// </summary>
    internal static unsafe void CopyLoginData(SDBLoginData* target, SDBLoginData* other)
    {
        *(sbyte*)target = *(sbyte*)other;
        *(int*)((long)target + 4) = *(int*)((long)other + 4);
        // Element fields go through CopyNativeElement rather than an int copy, so each of the four
        // is copied however that method copies a NativeElement.
        CopyNativeElement((Dorveren.NativeElement*)((long)target + 8), (Dorveren.NativeElement*)((long)other + 8));
        *(sbyte*)((long)target + 44) = *(sbyte*)((long)other + 44);
        CopyNativeElement((Dorveren.NativeElement*)((long)target + 48), (Dorveren.NativeElement*)((long)other + 48));
        *(sbyte*)((long)target + 84) = *(sbyte*)((long)other + 84);
        CopyNativeElement((Dorveren.NativeElement*)((long)target + 88), (Dorveren.NativeElement*)((long)other + 88));
        // The elements at 88 and 124 are adjacent, with no byte field between them; the trailing
        // int at 160 follows the second directly.
        CopyNativeElement((Dorveren.NativeElement*)((long)target + 124), (Dorveren.NativeElement*)((long)other + 124));
        *(int*)((long)target + 160) = *(int*)((long)other + 160);
    }

    /// <summary>
    /// Copies the leading SDBAliasData part with dml, then the SDBLoginData block that starts at
    /// byte 332 of each definition through CopyLoginData.
    /// </summary>
    internal static unsafe void CopyAliasLoginDefinition(SDBAliasLoginDefinition* target, SDBAliasLoginDefinition* other)
    {
        dml((SDBAliasData*)target, (SDBAliasData*)other);
        CopyLoginData((SDBLoginData*)((long)target + 332), (SDBLoginData*)((long)other + 332));
    }

    /// <summary>
    /// Returns the pointer held as a 32-bit value at byte offset 24 of the connection; the
    /// connection itself is only read.
    /// </summary>
    internal static unsafe IOlapSubSystem* GetOlapSubSystem(COVConnection* connection)
    {
        return (IOlapSubSystem*)(*(int*)((long)connection + 24));
    }

    /// <summary>
    /// Returns the pointer held as a 32-bit value at byte offset 8 of the connection, in the same
    /// way GetOlapSubSystem reads offset 24.
    /// </summary>
    internal static unsafe COVConnectionContainer* GetConnectionContainer(COVConnection* connection)
    {
        return (COVConnectionContainer*)(*(int*)((long)connection + 8));
    }

    /// <summary>
    /// Appends one cube slot at last and then advances last by 8. When _Val points into the
    /// vector's own used range, the value is moved with MoveAssignCubeSlot. Otherwise the slot at
    /// last is filled by swapping its words with _Val inside a try/finally. On both paths, when
    /// last equals the end-of-storage word, dob is called with 1 before the slot is written.
    /// </summary>
    internal static unsafe void InsertCubePtr(std.AllocatorBaseY* vector, std.tr1.CubePtr* _Val)
    {
        // last is captured once, so the range test and the first full check both use the value
        // read before dob runs.
        uint last = (uint)(*(int*)((long)vector + 4));
        // Half-open test on unsigned 32-bit addresses, done before any call to dob: _Val is inside
        // when first <= _Val < last.
        if ((uint)_Val < last && (uint)(*(int*)vector) <= (uint)_Val)
        {
            // Remembers _Val as a slot index instead of an address: with first 0x1000 and _Val
            // 0x1010 the index is 0x10 >> 3 = 2. The source is found again later as first + index
            // * 8, reading first after dob has run.
            uint index = (uint)((int)_Val - *(int*)vector >> 3);
            if (last == (uint)(*(int*)((long)vector + 8)))
            {
                dob(vector, 1u);
            }

            // Moves the element at the recomputed source into the slot at last, using the
            // allocator at offset 12. last and first are both read again here rather than taken
            // from locals, so the values after dob are used.
            MoveAssignCubeSlot((std.CubeAllocator*)((long)vector + 12), (std.tr1.CubePtr*)(*(int*)((long)vector + 4)), (std.tr1.CubePtr*)((int)(index * 8u) + *(int*)vector));
            *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
            return;
        }

        // The outside-the-vector path makes the same full check against the end-of-storage word
        // before writing the slot at last.
        if (last == (uint)(*(int*)((long)vector + 8)))
        {
            dob(vector, 1u);
        }

        std.tr1.CubePtr* slotCopy;
        // slot and slotCopy both hold the address of the first unused slot; slotCopy is the one
        // the finally block hands to delete.
        std.tr1.CubePtr* slot = slotCopy = (std.tr1.CubePtr*)(*(int*)((long)vector + 4));
        // constructed is set on every path that completes without an exception, so the finally
        // block calls delete only when an exception leaves the try early.
        bool constructed = false;
        try
        {
            // A null slot address counts as done without writing anything, but last is still
            // advanced by 8 afterwards.
            bool isNull = slot == null;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                *(int*)slot = 0;
                // Both words of the new slot are cleared first (info at 0, reference count at 4),
                // so the swap below leaves _Val holding zeros.
                std.tr1.CubePtr* refCountSlot;
                *(int*)(refCountSlot = (std.tr1.CubePtr*)((long)slot + 4L)) = 0;
                // The slot can equal _Val only when _Val is exactly last, which the range test
                // excludes from the first path. In that case the slot stays zeroed and no swap is
                // done.
                bool isSelf = slot == _Val;
                if (isSelf)
                {
                    constructed = true;
                }
                else
                {
                    // Swaps the reference-count words, then the info words, of the new slot and
                    // _Val. Trace: _Val = {A, R} and slot = {0, 0} give slot = {A, R} and _Val =
                    // {0, 0}, so the reference moves into the vector without any reference-count
                    // call.
                    std.tr1._Ref_count_base** refCount = (std.tr1._Ref_count_base**)refCountSlot;
                    std.tr1._Ref_count_base* oldRefCount = (std.tr1._Ref_count_base*)(*(int*)refCount);
                    *(int*)refCount = *(int*)((long)_Val + 4L);
                    *(int*)((long)_Val + 4L) = (int)oldRefCount;
                    CCubeInfo* oldInfo = (CCubeInfo*)(*(int*)slot);
                    *(int*)slot = *(int*)_Val;
                    *(int*)_Val = (int)oldInfo;
                    constructed = true;
                }
            }
        }
        finally
        {
            if (!constructed)
            {
                // Reached only when an exception left constructed false; the slot address is
                // passed to delete.
                delete(slotCopy, slot);
            }
        }

        *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
    }

    /// <summary>
    /// Reinterprets the cube slot as a CubeInfoRef and passes it to dod; nothing else is done here.
    /// </summary>
    internal static unsafe void DestroyCubePtr(std.tr1.CubePtr* pointer)
    {
        dod((std.tr1.CubeInfoRef*)pointer);
    }

    /// <summary>
    /// Same two-path append as InsertCubePtr, for dimension slots. doi is called with 1 when last
    /// equals the end-of-storage word, and MoveAssignDimensionSlot handles a source inside the
    /// vector.
    /// </summary>
    internal static unsafe void InsertDimensionPtr(std.AllocatorBaseZ* vector, std.tr1.DimensionPtr* _Val)
    {
        uint last = (uint)(*(int*)((long)vector + 4));
        if ((uint)_Val < last && (uint)(*(int*)vector) <= (uint)_Val)
        {
            // Index trace: first 0x2000 and _Val 0x2018 give 0x18 >> 3 = 3, and the source is
            // reread as first + 24 after doi.
            uint index = (uint)((int)_Val - *(int*)vector >> 3);
            if (last == (uint)(*(int*)((long)vector + 8)))
            {
                doi(vector, 1u);
            }

            // Target is the slot at the current last; the allocator passed is the one at offset 12
            // of this vector.
            MoveAssignDimensionSlot((std.DimensionAllocator*)((long)vector + 12), (std.tr1.DimensionPtr*)(*(int*)((long)vector + 4)), (std.tr1.DimensionPtr*)((int)(index * 8u) + *(int*)vector));
            *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
            return;
        }

        if (last == (uint)(*(int*)((long)vector + 8)))
        {
            doi(vector, 1u);
        }

        std.tr1.DimensionPtr* slotCopy;
        std.tr1.DimensionPtr* slot = slotCopy = (std.tr1.DimensionPtr*)(*(int*)((long)vector + 4));
        bool constructed = false;
        try
        {
            bool isNull = slot == null;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                *(int*)slot = 0;
                std.tr1.DimensionPtr* refCountSlot;
                *(int*)(refCountSlot = (std.tr1.DimensionPtr*)((long)slot + 4L)) = 0;
                bool isSelf = slot == _Val;
                if (isSelf)
                {
                    constructed = true;
                }
                else
                {
                    // The swap moves _Val's info and reference-count words into the zeroed slot
                    // and leaves _Val as {0, 0}.
                    std.tr1._Ref_count_base** refCount = (std.tr1._Ref_count_base**)refCountSlot;
                    std.tr1._Ref_count_base* oldRefCount = (std.tr1._Ref_count_base*)(*(int*)refCount);
                    *(int*)refCount = *(int*)((long)_Val + 4L);
                    *(int*)((long)_Val + 4L) = (int)oldRefCount;
                    CDimensionInfo* oldInfo = (CDimensionInfo*)(*(int*)slot);
                    *(int*)slot = *(int*)_Val;
                    *(int*)_Val = (int)oldInfo;
                    constructed = true;
                }
            }
        }
        finally
        {
            if (!constructed)
            {
                // Runs only if an exception escaped before constructed was set.
                delete(slotCopy, slot);
            }
        }

        *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
    }

    /// <summary>
    /// Passes the dimension slot to dok as a DimensionInfoRef.
    /// </summary>
    internal static unsafe void DestroyDimensionPtr(std.tr1.DimensionPtr* pointer)
    {
        dok((std.tr1.DimensionInfoRef*)pointer);
    }

    /// <summary>
    /// Same two-path append for hierarchy slots: dop is called with 1 when full, and
    /// MoveAssignHierarchySlot moves a source that lies inside the vector.
    /// </summary>
    internal static unsafe void InsertHierarchyPtr(std.AllocatorA* vector, std.tr1.HierarchyPtr* _Val)
    {
        uint last = (uint)(*(int*)((long)vector + 4));
        if ((uint)_Val < last && (uint)(*(int*)vector) <= (uint)_Val)
        {
            // Index taken before dop so the source can be located again from first afterwards; 8
            // bytes per slot.
            uint index = (uint)((int)_Val - *(int*)vector >> 3);
            if (last == (uint)(*(int*)((long)vector + 8)))
            {
                dop(vector, 1u);
            }

            // Copies from the recomputed source into the slot at last through the allocator at
            // offset 12.
            MoveAssignHierarchySlot((std.HierarchyAllocator*)((long)vector + 12), (std.tr1.HierarchyPtr*)(*(int*)((long)vector + 4)), (std.tr1.HierarchyPtr*)((int)(index * 8u) + *(int*)vector));
            *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
            return;
        }

        if (last == (uint)(*(int*)((long)vector + 8)))
        {
            dop(vector, 1u);
        }

        std.tr1.HierarchyPtr* slotCopy;
        std.tr1.HierarchyPtr* slot = slotCopy = (std.tr1.HierarchyPtr*)(*(int*)((long)vector + 4));
        bool constructed = false;
        try
        {
            bool isNull = slot == null;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                *(int*)slot = 0;
                std.tr1.HierarchyPtr* refCountSlot;
                *(int*)(refCountSlot = (std.tr1.HierarchyPtr*)((long)slot + 4L)) = 0;
                bool isSelf = slot == _Val;
                if (isSelf)
                {
                    constructed = true;
                }
                else
                {
                    std.tr1._Ref_count_base** refCount = (std.tr1._Ref_count_base**)refCountSlot;
                    std.tr1._Ref_count_base* oldRefCount = (std.tr1._Ref_count_base*)(*(int*)refCount);
                    *(int*)refCount = *(int*)((long)_Val + 4L);
                    *(int*)((long)_Val + 4L) = (int)oldRefCount;
                    // Swaps the info words after the reference-count words, leaving the new slot
                    // with _Val's values and _Val zeroed.
                    CHierarchyInfo* oldInfo = (CHierarchyInfo*)(*(int*)slot);
                    *(int*)slot = *(int*)_Val;
                    *(int*)_Val = (int)oldInfo;
                    constructed = true;
                }
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(slotCopy, slot);
            }
        }

        *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
    }

    /// <summary>
    /// Passes the hierarchy slot to dor as a HierarchyInfoRef.
    /// </summary>
    internal static unsafe void DestroyHierarchyPtr(std.tr1.HierarchyPtr* pointer)
    {
        dor((std.tr1.HierarchyInfoRef*)pointer);
    }

    /// <summary>
    /// Same two-path append for level slots: dow is called with 1 when full, and
    /// MoveAssignLevelSlot handles a source inside the vector.
    /// </summary>
    internal static unsafe void InsertLevelPtr(std.AllocatorB* vector, std.tr1.LevelPtr* _Val)
    {
        uint last = (uint)(*(int*)((long)vector + 4));
        if ((uint)_Val < last && (uint)(*(int*)vector) <= (uint)_Val)
        {
            // Index trace: first 0x3000 and _Val 0x3008 give index 1, reread as first + 8 after
            // dow.
            uint index = (uint)((int)_Val - *(int*)vector >> 3);
            if (last == (uint)(*(int*)((long)vector + 8)))
            {
                dow(vector, 1u);
            }

            // Writes into the slot at the current last, then last moves forward by one slot.
            MoveAssignLevelSlot((std.LevelAllocator*)((long)vector + 12), (std.tr1.LevelPtr*)(*(int*)((long)vector + 4)), (std.tr1.LevelPtr*)((int)(index * 8u) + *(int*)vector));
            *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
            return;
        }

        if (last == (uint)(*(int*)((long)vector + 8)))
        {
            dow(vector, 1u);
        }

        std.tr1.LevelPtr* slotCopy;
        std.tr1.LevelPtr* slot = slotCopy = (std.tr1.LevelPtr*)(*(int*)((long)vector + 4));
        bool constructed = false;
        try
        {
            bool isNull = slot == null;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                *(int*)slot = 0;
                std.tr1.LevelPtr* refCountSlot;
                *(int*)(refCountSlot = (std.tr1.LevelPtr*)((long)slot + 4L)) = 0;
                bool isSelf = slot == _Val;
                if (isSelf)
                {
                    constructed = true;
                }
                else
                {
                    std.tr1._Ref_count_base** refCount = (std.tr1._Ref_count_base**)refCountSlot;
                    std.tr1._Ref_count_base* oldRefCount = (std.tr1._Ref_count_base*)(*(int*)refCount);
                    *(int*)refCount = *(int*)((long)_Val + 4L);
                    *(int*)((long)_Val + 4L) = (int)oldRefCount;
                    // The swap leaves the new slot with _Val's info and reference-count words and
                    // _Val as {0, 0}.
                    CLevelInfo* oldInfo = (CLevelInfo*)(*(int*)slot);
                    *(int*)slot = *(int*)_Val;
                    *(int*)_Val = (int)oldInfo;
                    constructed = true;
                }
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(slotCopy, slot);
            }
        }

        *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
    }

    /// <summary>
    /// Passes the level slot to doy as a LevelInfoRef.
    /// </summary>
    internal static unsafe void DestroyLevelPtr(std.tr1.LevelPtr* pointer)
    {
        doy((std.tr1.LevelInfoRef*)pointer);
    }

    /// <summary>
    /// Same two-path append for element slots: dpd is called with 1 when full, and
    /// MoveAssignElementSlot handles a source inside the vector.
    /// </summary>
    internal static unsafe void InsertElementPtr(std.AllocatorC* vector, std.tr1.ElementPtr* _Val)
    {
        uint last = (uint)(*(int*)((long)vector + 4));
        if ((uint)_Val < last && (uint)(*(int*)vector) <= (uint)_Val)
        {
            uint index = (uint)((int)_Val - *(int*)vector >> 3);
            if (last == (uint)(*(int*)((long)vector + 8)))
            {
                dpd(vector, 1u);
            }

            // The allocator at offset 12 is typed ElementAllocator2 for this vector.
            MoveAssignElementSlot((std.ElementAllocator2*)((long)vector + 12), (std.tr1.ElementPtr*)(*(int*)((long)vector + 4)), (std.tr1.ElementPtr*)((int)(index * 8u) + *(int*)vector));
            *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
            return;
        }

        if (last == (uint)(*(int*)((long)vector + 8)))
        {
            dpd(vector, 1u);
        }

        std.tr1.ElementPtr* slotCopy;
        std.tr1.ElementPtr* slot = slotCopy = (std.tr1.ElementPtr*)(*(int*)((long)vector + 4));
        bool constructed = false;
        try
        {
            bool isNull = slot == null;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                *(int*)slot = 0;
                std.tr1.ElementPtr* refCountSlot;
                *(int*)(refCountSlot = (std.tr1.ElementPtr*)((long)slot + 4L)) = 0;
                bool isSelf = slot == _Val;
                if (isSelf)
                {
                    constructed = true;
                }
                else
                {
                    std.tr1._Ref_count_base** refCount = (std.tr1._Ref_count_base**)refCountSlot;
                    std.tr1._Ref_count_base* oldRefCount = (std.tr1._Ref_count_base*)(*(int*)refCount);
                    *(int*)refCount = *(int*)((long)_Val + 4L);
                    *(int*)((long)_Val + 4L) = (int)oldRefCount;
                    // Completes the swap of info words, so the vector now holds what _Val held.
                    CElementInfo* oldInfo = (CElementInfo*)(*(int*)slot);
                    *(int*)slot = *(int*)_Val;
                    *(int*)_Val = (int)oldInfo;
                    constructed = true;
                }
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(slotCopy, slot);
            }
        }

        *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
    }

    /// <summary>
    /// Passes the element slot to dpf as an ElementInfoRef.
    /// </summary>
    internal static unsafe void DestroyElementPtr(std.tr1.ElementPtr* pointer)
    {
        dpf((std.tr1.ElementInfoRef*)pointer);
    }

    /// <summary>
    /// Same two-path append for property slots: dpk is called with 1 when full, and
    /// MoveAssignPropSlot handles a source inside the vector.
    /// </summary>
    internal static unsafe void InsertPropPtr(std.AllocatorD* vector, std.tr1.PropPtr* _Val)
    {
        uint last = (uint)(*(int*)((long)vector + 4));
        if ((uint)_Val < last && (uint)(*(int*)vector) <= (uint)_Val)
        {
            uint index = (uint)((int)_Val - *(int*)vector >> 3);
            if (last == (uint)(*(int*)((long)vector + 8)))
            {
                dpk(vector, 1u);
            }

            // Source is first + index * 8, read after dpk; target is the slot at last.
            MoveAssignPropSlot((std.PropAllocator*)((long)vector + 12), (std.tr1.PropPtr*)(*(int*)((long)vector + 4)), (std.tr1.PropPtr*)((int)(index * 8u) + *(int*)vector));
            *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
            return;
        }

        if (last == (uint)(*(int*)((long)vector + 8)))
        {
            dpk(vector, 1u);
        }

        std.tr1.PropPtr* slotCopy;
        std.tr1.PropPtr* slot = slotCopy = (std.tr1.PropPtr*)(*(int*)((long)vector + 4));
        bool constructed = false;
        try
        {
            bool isNull = slot == null;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                *(int*)slot = 0;
                std.tr1.PropPtr* refCountSlot;
                *(int*)(refCountSlot = (std.tr1.PropPtr*)((long)slot + 4L)) = 0;
                bool isSelf = slot == _Val;
                if (isSelf)
                {
                    constructed = true;
                }
                else
                {
                    std.tr1._Ref_count_base** refCount = (std.tr1._Ref_count_base**)refCountSlot;
                    std.tr1._Ref_count_base* oldRefCount = (std.tr1._Ref_count_base*)(*(int*)refCount);
                    *(int*)refCount = *(int*)((long)_Val + 4L);
                    *(int*)((long)_Val + 4L) = (int)oldRefCount;
                    // The swap ends with _Val holding zeros in both words.
                    CPropInfo* oldInfo = (CPropInfo*)(*(int*)slot);
                    *(int*)slot = *(int*)_Val;
                    *(int*)_Val = (int)oldInfo;
                    constructed = true;
                }
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(slotCopy, slot);
            }
        }

        *(int*)((long)vector + 4) = *(int*)((long)vector + 4) + 8;
    }

    /// <summary>
    /// Passes the property slot to dpm as a PropInfoRef.
    /// </summary>
    internal static unsafe void DestroyPropPtr(std.tr1.PropPtr* pointer)
    {
        dpm((std.tr1.PropInfoRef*)pointer);
    }

    /// <summary>
    /// Writes first into the caller's iterator and returns the same iterator pointer, so the call
    /// can be nested in an expression. For an empty vector, first equals last, so CubeBegin and
    /// CubeEnd give equal iterators.
    /// </summary>
    internal static unsafe std.CubePtrIterator* CubeBegin(std.AllocatorBaseY* vector, std.CubePtrIterator* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Writes last, one past the final used slot, not the end of storage at offset 8.
    /// </summary>
    internal static unsafe std.CubePtrIterator* CubeEnd(std.AllocatorBaseY* vector, std.CubePtrIterator* result)
    {
        *(int*)result = *(int*)((long)vector + 4);
        return result;
    }

    /// <summary>
    /// MarshalAs U1 marshals the bool result as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CubeIsInRange(std.AllocatorBaseY* vector, std.tr1.CubePtr* _Ptr)
    {
        // With first 0x1000 and last 0x1018, address 0x1010 is inside and 0x1018 is not; when
        // first equals last, no address is inside.
        return (uint)_Ptr < (uint)(*(int*)((long)vector + 4)) && (uint)(*(int*)vector) <= (uint)_Ptr;
    }

    internal static unsafe void ClearCubeRange(std.AllocatorBaseY* vector, std.tr1.CubePtr* first, std.tr1.CubePtr* last)
    {
    }

    /// <summary>
    /// Copies first into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.DimensionPtrIterator* DimensionBegin(std.AllocatorBaseZ* vector, std.DimensionPtrIterator* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies last, not the end of storage, into the iterator word.
    /// </summary>
    internal static unsafe std.DimensionPtrIterator* DimensionEnd(std.AllocatorBaseZ* vector, std.DimensionPtrIterator* result)
    {
        *(int*)result = *(int*)((long)vector + 4);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DimensionIsInRange(std.AllocatorBaseZ* vector, std.tr1.DimensionPtr* _Ptr)
    {
        // Same half-open first <= _Ptr < last test as CubeIsInRange.
        return (uint)_Ptr < (uint)(*(int*)((long)vector + 4)) && (uint)(*(int*)vector) <= (uint)_Ptr;
    }

    internal static unsafe void ClearDimensionRange(std.AllocatorBaseZ* vector, std.tr1.DimensionPtr* first, std.tr1.DimensionPtr* last)
    {
    }

    /// <summary>
    /// Copies first into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.HierarchyPtrIterator* HierarchyBegin(std.AllocatorA* vector, std.HierarchyPtrIterator* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies last into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.HierarchyPtrIterator* HierarchyEnd(std.AllocatorA* vector, std.HierarchyPtrIterator* result)
    {
        *(int*)result = *(int*)((long)vector + 4);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HierarchyIsInRange(std.AllocatorA* vector, std.tr1.HierarchyPtr* _Ptr)
    {
        // True only for addresses from first up to but not including last.
        return (uint)_Ptr < (uint)(*(int*)((long)vector + 4)) && (uint)(*(int*)vector) <= (uint)_Ptr;
    }

    internal static unsafe void ClearHierarchyRange(std.AllocatorA* vector, std.tr1.HierarchyPtr* first, std.tr1.HierarchyPtr* last)
    {
    }

    /// <summary>
    /// Copies first into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.LevelPtrIterator* LevelBegin(std.AllocatorB* vector, std.LevelPtrIterator* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies last into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.LevelPtrIterator* LevelEnd(std.AllocatorB* vector, std.LevelPtrIterator* result)
    {
        *(int*)result = *(int*)((long)vector + 4);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LevelIsInRange(std.AllocatorB* vector, std.tr1.LevelPtr* _Ptr)
    {
        // Half-open range test on unsigned addresses, as for cubes.
        return (uint)_Ptr < (uint)(*(int*)((long)vector + 4)) && (uint)(*(int*)vector) <= (uint)_Ptr;
    }

    internal static unsafe void ClearLevelRange(std.AllocatorB* vector, std.tr1.LevelPtr* first, std.tr1.LevelPtr* last)
    {
    }

    /// <summary>
    /// Copies first into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.ElementPtrIterator* ElementBegin(std.AllocatorC* vector, std.ElementPtrIterator* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies last into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.ElementPtrIterator* ElementEnd(std.AllocatorC* vector, std.ElementPtrIterator* result)
    {
        *(int*)result = *(int*)((long)vector + 4);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ElementIsInRange(std.AllocatorC* vector, std.tr1.ElementPtr* _Ptr)
    {
        // Half-open range test on unsigned addresses, as for cubes.
        return (uint)_Ptr < (uint)(*(int*)((long)vector + 4)) && (uint)(*(int*)vector) <= (uint)_Ptr;
    }

    internal static unsafe void ClearElementRange(std.AllocatorC* vector, std.tr1.ElementPtr* first, std.tr1.ElementPtr* last)
    {
    }

    /// <summary>
    /// Copies first into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.PropPtrIterator* PropBegin(std.AllocatorD* vector, std.PropPtrIterator* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies last into the iterator word and returns the iterator.
    /// </summary>
    internal static unsafe std.PropPtrIterator* PropEnd(std.AllocatorD* vector, std.PropPtrIterator* result)
    {
        *(int*)result = *(int*)((long)vector + 4);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PropIsInRange(std.AllocatorD* vector, std.tr1.PropPtr* _Ptr)
    {
        // Half-open range test on unsigned addresses, as for cubes.
        return (uint)_Ptr < (uint)(*(int*)((long)vector + 4)) && (uint)(*(int*)vector) <= (uint)_Ptr;
    }

    internal static unsafe void ClearPropRange(std.AllocatorD* vector, std.tr1.PropPtr* first, std.tr1.PropPtr* last)
    {
    }

    /// <summary>
    /// Slots the storage can hold, as (end - first) &gt;&gt; 3 because each slot is 8 bytes: first
    /// 0x1000 and end 0x1040 give 8.
    /// </summary>
    internal static unsafe uint CubeCapacity(std.AllocatorBaseY* vector)
    {
        return (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Used slots, as (last - first) &gt;&gt; 3: first 0x1000 and last 0x1018 give 3.
    /// </summary>
    internal static unsafe uint CubeCount(std.AllocatorBaseY* vector)
    {
        return (uint)(*(int*)((long)vector + 4) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Largest slot count whose byte size fits in 32 bits: uint.MaxValue &gt;&gt; 3 = 536870911.
    /// The vector argument is not read.
    /// </summary>
    internal static unsafe uint CubeMaxSize(std.AllocatorBaseY* vector)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Passes the range from _First to _Last, the allocator at offset 12 and an iterator tag to
    /// DestroyCubeRange. The vector's first, last and end words are not changed here.
    /// </summary>
    internal static unsafe void AppendCubeRange(std.AllocatorBaseY* vector, std.tr1.CubePtr* _First, std.tr1.CubePtr* _Last)
    {
        std._Nonscalar_ptr_iterator_tag tag, otherTag;
        DestroyCubeRange(_First, _Last, (std.CubeAllocator*)((long)vector + 12), tag = otherTag);
    }

    /// <summary>
    /// Grows capacity by half and returns the larger of that and _Count. Trace: capacity 10 gives
    /// half 5 and grown 15, so _Count 12 yields 15 and _Count 20 yields 20. Capacity 0 gives grown
    /// 0, so _Count 1 yields 1.
    /// </summary>
    internal static unsafe uint CubeNewCapacity(std.AllocatorBaseY* vector, uint _Count)
    {
        uint capacity = (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
        uint half = capacity >> 1;
        // If adding half would pass the 536870911-slot maximum, grown is 0 and the result becomes
        // _Count. That result is 0 only when _Count is also 0.
        uint grown = ((uint.MaxValue >> 3) - half < capacity) ? 0u : (half + capacity);
        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// (end - first) &gt;&gt; 3, the slot capacity of the dimension storage.
    /// </summary>
    internal static unsafe uint DimensionCapacity(std.AllocatorBaseZ* vector)
    {
        return (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
    }

    /// <summary>
    /// (last - first) &gt;&gt; 3, the number of dimension slots in use.
    /// </summary>
    internal static unsafe uint DimensionCount(std.AllocatorBaseZ* vector)
    {
        return (uint)(*(int*)((long)vector + 4) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Same 536870911 limit as CubeMaxSize; the vector is not read.
    /// </summary>
    internal static unsafe uint DimensionMaxSize(std.AllocatorBaseZ* vector)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Hands the range, the allocator at offset 12 and a tag to DestroyDimensionRange; the vector
    /// words stay as they are.
    /// </summary>
    internal static unsafe void AppendDimensionRange(std.AllocatorBaseZ* vector, std.tr1.DimensionPtr* _First, std.tr1.DimensionPtr* _Last)
    {
        std._Nonscalar_ptr_iterator_tag tag, otherTag;
        DestroyDimensionRange(_First, _Last, (std.DimensionAllocator*)((long)vector + 12), tag = otherTag);
    }

    /// <summary>
    /// Same half-again growth as CubeNewCapacity: capacity 4 gives 6, and a larger _Count such as 9
    /// wins.
    /// </summary>
    internal static unsafe uint DimensionNewCapacity(std.AllocatorBaseZ* vector, uint _Count)
    {
        uint capacity = (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
        uint half = capacity >> 1;
        uint grown = ((uint.MaxValue >> 3) - half < capacity) ? 0u : (half + capacity);
        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Capacity in 8-byte hierarchy slots from the end and first words.
    /// </summary>
    internal static unsafe uint HierarchyCapacity(std.AllocatorA* vector)
    {
        return (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Used hierarchy slots from the last and first words.
    /// </summary>
    internal static unsafe uint HierarchyCount(std.AllocatorA* vector)
    {
        return (uint)(*(int*)((long)vector + 4) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Fixed maximum of uint.MaxValue &gt;&gt; 3 slots.
    /// </summary>
    internal static unsafe uint HierarchyMaxSize(std.AllocatorA* vector)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Hands the range, the allocator at offset 12 and a tag to DestroyHierarchyRange.
    /// </summary>
    internal static unsafe void AppendHierarchyRange(std.AllocatorA* vector, std.tr1.HierarchyPtr* _First, std.tr1.HierarchyPtr* _Last)
    {
        std._Nonscalar_ptr_iterator_tag tag, otherTag;
        DestroyHierarchyRange(_First, _Last, (std.HierarchyAllocator*)((long)vector + 12), tag = otherTag);
    }

    /// <summary>
    /// Half-again growth with the same overflow guard; capacity 1 gives half 0, so grown stays 1
    /// unless _Count is larger.
    /// </summary>
    internal static unsafe uint HierarchyNewCapacity(std.AllocatorA* vector, uint _Count)
    {
        uint capacity = (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
        uint half = capacity >> 1;
        uint grown = ((uint.MaxValue >> 3) - half < capacity) ? 0u : (half + capacity);
        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Capacity in 8-byte level slots.
    /// </summary>
    internal static unsafe uint LevelCapacity(std.AllocatorB* vector)
    {
        return (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Used level slots.
    /// </summary>
    internal static unsafe uint LevelCount(std.AllocatorB* vector)
    {
        return (uint)(*(int*)((long)vector + 4) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Fixed maximum of uint.MaxValue &gt;&gt; 3 slots.
    /// </summary>
    internal static unsafe uint LevelMaxSize(std.AllocatorB* vector)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Hands the range, the allocator at offset 12 and a tag to DestroyLevelRange.
    /// </summary>
    internal static unsafe void AppendLevelRange(std.AllocatorB* vector, std.tr1.LevelPtr* _First, std.tr1.LevelPtr* _Last)
    {
        std._Nonscalar_ptr_iterator_tag tag, otherTag;
        DestroyLevelRange(_First, _Last, (std.LevelAllocator*)((long)vector + 12), tag = otherTag);
    }

    /// <summary>
    /// Half-again growth, bounded below by _Count; capacity 6 gives 9.
    /// </summary>
    internal static unsafe uint LevelNewCapacity(std.AllocatorB* vector, uint _Count)
    {
        uint capacity = (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
        uint half = capacity >> 1;
        uint grown = ((uint.MaxValue >> 3) - half < capacity) ? 0u : (half + capacity);
        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Capacity in 8-byte element slots.
    /// </summary>
    internal static unsafe uint ElementCapacity(std.AllocatorC* vector)
    {
        return (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Used element slots.
    /// </summary>
    internal static unsafe uint ElementCount(std.AllocatorC* vector)
    {
        return (uint)(*(int*)((long)vector + 4) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Fixed maximum of uint.MaxValue &gt;&gt; 3 slots.
    /// </summary>
    internal static unsafe uint ElementMaxSize(std.AllocatorC* vector)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Hands the range, the ElementAllocator2 at offset 12 and a tag to DestroyElementRange.
    /// </summary>
    internal static unsafe void AppendElementRange(std.AllocatorC* vector, std.tr1.ElementPtr* _First, std.tr1.ElementPtr* _Last)
    {
        std._Nonscalar_ptr_iterator_tag tag, otherTag;
        DestroyElementRange(_First, _Last, (std.ElementAllocator2*)((long)vector + 12), tag = otherTag);
    }

    /// <summary>
    /// Half-again growth, bounded below by _Count; capacity 2 gives 3.
    /// </summary>
    internal static unsafe uint ElementNewCapacity(std.AllocatorC* vector, uint _Count)
    {
        uint capacity = (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
        uint half = capacity >> 1;
        uint grown = ((uint.MaxValue >> 3) - half < capacity) ? 0u : (half + capacity);
        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Capacity in 8-byte property slots.
    /// </summary>
    internal static unsafe uint PropCapacity(std.AllocatorD* vector)
    {
        return (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Used property slots.
    /// </summary>
    internal static unsafe uint PropCount(std.AllocatorD* vector)
    {
        return (uint)(*(int*)((long)vector + 4) - *(int*)vector >> 3);
    }

    /// <summary>
    /// Fixed maximum of uint.MaxValue &gt;&gt; 3 slots.
    /// </summary>
    internal static unsafe uint PropMaxSize(std.AllocatorD* vector)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Hands the range, the allocator at offset 12 and a tag to DestroyPropRange.
    /// </summary>
    internal static unsafe void AppendPropRange(std.AllocatorD* vector, std.tr1.PropPtr* _First, std.tr1.PropPtr* _Last)
    {
        std._Nonscalar_ptr_iterator_tag tag, otherTag;
        DestroyPropRange(_First, _Last, (std.PropAllocator*)((long)vector + 12), tag = otherTag);
    }

    /// <summary>
    /// Half-again growth, bounded below by _Count; capacity 8 gives 12.
    /// </summary>
    internal static unsafe uint PropNewCapacity(std.AllocatorD* vector, uint _Count)
    {
        uint capacity = (uint)(*(int*)((long)vector + 8) - *(int*)vector >> 3);
        uint half = capacity >> 1;
        uint grown = ((uint.MaxValue >> 3) - half < capacity) ? 0u : (half + capacity);
        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }

        return result;
    }

    /// <summary>
    /// Stores _Parg as the iterator's single 32-bit word and returns the iterator; _Pvector is not
    /// read.
    /// </summary>
    internal static unsafe std.CubePtrIterator* CubeIteratorInit(std.CubePtrIterator* iterator, std.tr1.CubePtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// Compares only the stored addresses, so two iterators over different vectors that hold the
    /// same address count as equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CubeConstIteratorNotEquals(std.CubeConstIterator* iterator, std.CubeConstIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the iterator word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.DimensionPtrIterator* DimensionIteratorInit(std.DimensionPtrIterator* iterator, std.tr1.DimensionPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// True when the two stored addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DimensionConstIteratorNotEquals(std.DimensionConstIterator* iterator, std.DimensionConstIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the iterator word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.HierarchyPtrIterator* HierarchyIteratorInit(std.HierarchyPtrIterator* iterator, std.tr1.HierarchyPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// True when the two stored addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HierarchyConstIteratorNotEquals(std.HierarchyConstIterator* iterator, std.HierarchyConstIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the iterator word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.LevelPtrIterator* LevelIteratorInit(std.LevelPtrIterator* iterator, std.tr1.LevelPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// True when the two stored addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LevelConstIteratorNotEquals(std.LevelConstIterator* iterator, std.LevelConstIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the iterator word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.ElementPtrIterator* ElementIteratorInit(std.ElementPtrIterator* iterator, std.tr1.ElementPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// True when the two stored addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ElementConstIteratorNotEquals(std.ElementConstIterator* iterator, std.ElementConstIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the iterator word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.PropPtrIterator* PropIteratorInit(std.PropPtrIterator* iterator, std.tr1.PropPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// True when the two stored addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PropConstIteratorNotEquals(std.PropConstIterator* iterator, std.PropConstIterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// Calls delete on _Ptr; the allocator and count arguments are not read.
    /// </summary>
    internal static unsafe void DeallocateCube(std.CubeAllocator* allocator, std.tr1.CubePtr* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns what duv gives for _Count with a second argument of 0; the allocator is not read.
    /// </summary>
    internal static unsafe std.tr1.CubePtr* AllocateCube(std.CubeAllocator* allocator, uint _Count)
    {
        return duv(_Count, 0);
    }

    /// <summary>
    /// Same 536870911-slot limit as CubeMaxSize.
    /// </summary>
    internal static unsafe uint CubeMaxAllocation(std.CubeAllocator* allocator)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Calls delete on _Ptr; the allocator and count are not read.
    /// </summary>
    internal static unsafe void DeallocateDimension(std.DimensionAllocator* allocator, std.tr1.DimensionPtr* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns what duw gives for _Count with a second argument of 0.
    /// </summary>
    internal static unsafe std.tr1.DimensionPtr* AllocateDimension(std.DimensionAllocator* allocator, uint _Count)
    {
        return duw(_Count, 0);
    }

    /// <summary>
    /// Same 536870911-slot limit.
    /// </summary>
    internal static unsafe uint DimensionMaxAllocation(std.DimensionAllocator* allocator)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Calls delete on _Ptr; the allocator and count are not read.
    /// </summary>
    internal static unsafe void DeallocateHierarchy(std.HierarchyAllocator* allocator, std.tr1.HierarchyPtr* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns what dux gives for _Count with a second argument of 0.
    /// </summary>
    internal static unsafe std.tr1.HierarchyPtr* AllocateHierarchy(std.HierarchyAllocator* allocator, uint _Count)
    {
        return dux(_Count, 0);
    }

    /// <summary>
    /// Same 536870911-slot limit.
    /// </summary>
    internal static unsafe uint HierarchyMaxAllocation(std.HierarchyAllocator* allocator)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Calls delete on _Ptr; the allocator and count are not read.
    /// </summary>
    internal static unsafe void DeallocateLevel(std.LevelAllocator* allocator, std.tr1.LevelPtr* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns what duy gives for _Count with a second argument of 0.
    /// </summary>
    internal static unsafe std.tr1.LevelPtr* AllocateLevel(std.LevelAllocator* allocator, uint _Count)
    {
        return duy(_Count, 0);
    }

    /// <summary>
    /// Same 536870911-slot limit.
    /// </summary>
    internal static unsafe uint LevelMaxAllocation(std.LevelAllocator* allocator)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Calls delete on _Ptr; the allocator and count are not read.
    /// </summary>
    internal static unsafe void DeallocateElement(std.ElementAllocator2* allocator, std.tr1.ElementPtr* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns what duz gives for _Count with a second argument of 0.
    /// </summary>
    internal static unsafe std.tr1.ElementPtr* AllocateElement(std.ElementAllocator2* allocator, uint _Count)
    {
        return duz(_Count, 0);
    }

    /// <summary>
    /// Same 536870911-slot limit.
    /// </summary>
    internal static unsafe uint ElementMaxAllocation(std.ElementAllocator2* allocator)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Calls delete on _Ptr; the allocator and count are not read.
    /// </summary>
    internal static unsafe void DeallocateProp(std.PropAllocator* allocator, std.tr1.PropPtr* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns what dva gives for _Count with a second argument of 0.
    /// </summary>
    internal static unsafe std.tr1.PropPtr* AllocateProp(std.PropAllocator* allocator, uint _Count)
    {
        return dva(_Count, 0);
    }

    /// <summary>
    /// Same 536870911-slot limit.
    /// </summary>
    internal static unsafe uint PropMaxAllocation(std.PropAllocator* allocator)
    {
        return uint.MaxValue >> 3;
    }

    /// <summary>
    /// Const iterator holds the same single address word as the mutable one; _Pvector is not read.
    /// </summary>
    internal static unsafe std.CubeConstIterator* CubeConstIteratorInit(std.CubeConstIterator* iterator, std.tr1.CubePtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// Equal when both stored addresses match, the inverse of CubeConstIteratorNotEquals.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CubeConstIteratorEquals(std.CubeConstIterator* iterator, std.CubeConstIterator* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the const iterator word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.DimensionConstIterator* DimensionConstIteratorInit(std.DimensionConstIterator* iterator, std.tr1.DimensionPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// Equal when both stored addresses match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DimensionConstIteratorEquals(std.DimensionConstIterator* iterator, std.DimensionConstIterator* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the const iterator word; _Pvector is not read.
    /// </summary>
    internal static unsafe std.HierarchyConstIterator* HierarchyConstIteratorInit(std.HierarchyConstIterator* iterator, std.tr1.HierarchyPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }

    /// <summary>
    /// Equal when both stored addresses match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HierarchyConstIteratorEquals(std.HierarchyConstIterator* iterator, std.HierarchyConstIterator* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    /// <summary>
    /// Stores _Parg as the const iterator word and returns the iterator; _Pvector is not read.
    /// </summary>
    internal static unsafe std.LevelConstIterator* LevelConstIteratorInit(std.LevelConstIterator* iterator, std.tr1.LevelPtr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }
}
