/*
 * Helpers that work directly on the raw 32-bit memory layout of native standard-library
 * containers: reference-counted handles, three-pointer vectors, red-black tree nodes, iterators
 * and stateless allocators. Every shared handle is two 4-byte words, with the object pointer at
 * offset 0 and the control block at offset 4. Init methods zero both words, Assign methods move
 * the pair from the right operand, Swap methods exchange pairs, and Get methods read word 0.
 * Vectors keep first, last and end-of-storage pointers at offsets 0, 4 and 8, and the Tidy and
 * Free methods release the buffer and then zero all three words. Tree helpers reach a head node
 * through offset 4 of the container and read node links and payload at fixed offsets.
 */
#pragma warning disable 1591
internal partial class Module1
{
    /// <summary>
    /// Releases a vector of CDBValue elements laid out as first at offset 0, last at 4 and end of
    /// storage at 8. If first is zero there is no buffer, so only the three-word reset runs.
    /// Otherwise ijf, faf and delete run in that order before the reset, leaving an empty vector
    /// that can be reused. TidyValueVector has the same body.
    /// </summary>
    internal static unsafe void FreeValueVector(std.ValueVector* vector)
    {
        // A nonzero first word is the only sign that a buffer exists; reading it as an int relies
        // on pointers being 4 bytes.
        if (*(int*)vector != 0)
        {
            // Runs on the vector viewed as its container base, before any element or buffer work.
            ijf((std._Container_base0*)vector);
            // faf gets the vector and the [first, last) element range. It must run before the
            // delete below, because those elements sit inside the buffer being freed.
            faf(vector, *(CDBValue**)vector, *(CDBValue**)((byte*)vector + 4));
            // Only the block addressed by first is freed; last and end point into that same block
            // and need no separate release.
            delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// Copies the bounds' first word (offset 0) into the caller's iterator and returns that same
    /// iterator pointer so the call can be used inside an expression. Nothing is allocated.
    /// </summary>
    internal static unsafe std.VectorIterator* GetBoundsBegin(std.VectorBounds* bounds, std.VectorIterator* result)
    {
        *(int*)result = *(int*)bounds;
        return result;
    }

    /// <summary>
    /// Like GetBoundsBegin, but it reads offset 4, the one-past-last position. For an empty range,
    /// both calls write equal words.
    /// </summary>
    internal static unsafe std.VectorIterator* GetBoundsEnd(std.VectorBounds* bounds, std.VectorIterator* result)
    {
        *(int*)result = *(int*)((byte*)bounds + 4);
        return result;
    }

    /// <summary>
    /// Moves a two-word CRollingListData handle into handle. Both of handle's words are zeroed
    /// first, and then the object pointer and the control block are each exchanged with right. When
    /// the two addresses differ, handle ends up with right's pair and right keeps the zeros. The
    /// pair is transferred rather than copied, so no reference count is changed.
    /// </summary>
    internal static unsafe std.tr1.NodeHandle* AssignNodeHandle(std.tr1.NodeHandle* handle, std.tr1.NodeHandle* right)
    {
        *(int*)handle = 0;
        *(int*)((byte*)handle + 4) = 0;
        if (handle != right)
        {
            // The control block at offset 4 is exchanged first and the object pointer at offset 0
            // second. The two exchanges are independent, so their order does not change the
            // result.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
            *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // After this exchange, right holds the null pointer that handle was given above.
            // Example: right {P, C} becomes handle {P, C} and right {0, 0}.
            CRollingListData* tmp = *(CRollingListData**)handle;
            *(CRollingListData**)handle = *(CRollingListData**)right;
            *(CRollingListData**)right = tmp;
        }
        // Returns the destination so calls can be chained, in the style of an assignment operator.
        return handle;
    }

    // Source signature std::shared_ptr<CRollingListData>::swap (std::shared_ptr<CRollingListData>
    // & _Other)
    internal static unsafe void SwapNodeHandle(std.tr1.NodeHandle* handle, std.tr1.NodeHandle* other)
    {
        // Unlike the Assign methods, nothing is cleared here. Example: handle {A, cA} and other
        // {B, cB} become {B, cB} and {A, cA}. Counts stay the same because each object still has
        // exactly one holder among the two.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Finishes the exchange with the CRollingListData object pointer at offset 0.
        CRollingListData* tmp = *(CRollingListData**)handle;
        *(CRollingListData**)handle = *(CRollingListData**)other;
        *(CRollingListData**)other = tmp;
    }

    // Source signature std::shared_ptr<CRollingListData>::shared_ptr<CRollingListData> (std::nullptr_t
    // _Nl)
    internal static unsafe std.tr1.SharedRollingList* InitSharedRollingList(std.tr1.SharedRollingList* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Both words are now zero, which is the empty state. A Get call on it returns null, and
        // the zeroed control block means there is no reference to release.
        return shared;
    }

    // Source signature std::shared_ptr<CRollingListData>::get () const
    internal static unsafe CRollingListData* GetRollingList(std.tr1.SharedRollingList* shared)
    {
        // Only word 0 is read. The control block is not checked, so an empty handle gives null and
        // the caller must test for it.
        return *(CRollingListData**)shared;
    }

    /// <summary>
    /// Same move as AssignNodeHandle, for CStructureFilterData. Both of handle's words are zeroed,
    /// then exchanged with right's words, so right is left empty and handle owns right's former
    /// object and count.
    /// </summary>
    internal static unsafe std.tr1.StructureHandle* AssignStructureHandle(std.tr1.StructureHandle* handle, std.tr1.StructureHandle* right)
    {
        *(int*)handle = 0;
        *(int*)((byte*)handle + 4) = 0;
        // Only when the operands are distinct objects does the exchange run.
        if (handle != right)
        {
            // Moves the control block first; the object pointer follows.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
            *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            CStructureFilterData* tmp = *(CStructureFilterData**)handle;
            *(CStructureFilterData**)handle = *(CStructureFilterData**)right;
            *(CStructureFilterData**)right = tmp;
        }
        // Returns the destination for chaining.
        return handle;
    }

    // Source signature std::shared_ptr<CStructureFilterData>::swap (std::shared_ptr<CStructureFilterData>
    // & _Other)
    internal static unsafe void SwapStructureHandle(std.tr1.StructureHandle* handle, std.tr1.StructureHandle* other)
    {
        // Exchanges the CStructureFilterData pairs in full without touching any count. Each side
        // keeps one reference, so ownership is preserved.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Object pointer exchange at offset 0; it completes the swap started with the control
        // block at offset 4.
        CStructureFilterData* tmp = *(CStructureFilterData**)handle;
        *(CStructureFilterData**)handle = *(CStructureFilterData**)other;
        *(CStructureFilterData**)other = tmp;
    }

    // Source signature std::shared_ptr<CStructureFilterData>::shared_ptr<CStructureFilterData>
    // (std::nullptr_t _Nl)
    internal static unsafe std.tr1.SharedStructureFilter* InitSharedStructureFilter(std.tr1.SharedStructureFilter* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // The two zero words mark a handle with no object and no control block.
        return shared;
    }

    // Source signature std::shared_ptr<CStructureFilterData>::get () const
    internal static unsafe CStructureFilterData* GetStructureFilter(std.tr1.SharedStructureFilter* shared)
    {
        // Returns the raw object pointer at word 0; null for a handle that was only initialised.
        return *(CStructureFilterData**)shared;
    }

    /// <summary>
    /// Move assignment for CORTextFilterData handles, following the same pattern as the other
    /// Assign methods: clear the destination, then exchange both words with right.
    /// </summary>
    internal static unsafe std.tr1.TextHandle* AssignTextHandle(std.tr1.TextHandle* handle, std.tr1.TextHandle* right)
    {
        *(int*)handle = 0;
        *(int*)((byte*)handle + 4) = 0;
        // Distinct operands only; the clearing above has already happened either way.
        if (handle != right)
        {
            // The control block pointer at offset 4 goes to handle; right receives handle's zeroed
            // word.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
            *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            CORTextFilterData* tmp = *(CORTextFilterData**)handle;
            *(CORTextFilterData**)handle = *(CORTextFilterData**)right;
            *(CORTextFilterData**)right = tmp;
        }
        // Returns handle so callers can chain the result.
        return handle;
    }

    // Source signature std::shared_ptr<CORTextFilterData>::swap (std::shared_ptr<CORTextFilterData>
    // & _Other)
    internal static unsafe void SwapTextHandle(std.tr1.TextHandle* handle, std.tr1.TextHandle* other)
    {
        // Swaps two CORTextFilterData handles word by word. Example: {T1, c1} and {T2, c2} become
        // {T2, c2} and {T1, c1}.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Second half of the swap: the object pointers.
        CORTextFilterData* tmp = *(CORTextFilterData**)handle;
        *(CORTextFilterData**)handle = *(CORTextFilterData**)other;
        *(CORTextFilterData**)other = tmp;
    }

    // Source signature std::shared_ptr<CORTextFilterData>::shared_ptr<CORTextFilterData>
    // (std::nullptr_t _Nl)
    internal static unsafe std.tr1.SharedOrTextFilter* InitSharedOrTextFilter(std.tr1.SharedOrTextFilter* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Zeroed pair; this is the null-handle state used before a first assignment.
        return shared;
    }

    // Source signature std::shared_ptr<CORTextFilterData>::get () const
    internal static unsafe CORTextFilterData* GetOrTextFilter(std.tr1.SharedOrTextFilter* shared)
    {
        // Reads the object pointer only; the control block is ignored.
        return *(CORTextFilterData**)shared;
    }

    // Source signature std::shared_ptr<CMemberPropsData>::swap (std::shared_ptr<CMemberPropsData>
    // & _Other)
    internal static unsafe void SwapMemberHandle(std.tr1.MemberHandle* handle, std.tr1.MemberHandle* other)
    {
        // Swaps CMemberPropsData handles. Counts are unchanged because each object still has one
        // holder among the two handles.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Exchanges the object pointers after the control blocks.
        CMemberPropsData* tmp = *(CMemberPropsData**)handle;
        *(CMemberPropsData**)handle = *(CMemberPropsData**)other;
        *(CMemberPropsData**)other = tmp;
    }

    // Source signature std::shared_ptr<CMemberPropsData>::shared_ptr<CMemberPropsData>
    // (std::nullptr_t _Nl)
    internal static unsafe std.tr1.SharedMemberProps* InitSharedMemberProps(std.tr1.SharedMemberProps* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Both words zero: no CMemberPropsData object and no control block.
        return shared;
    }

    /// <summary>
    /// Moves right's CMemberPropsData pair into shared and leaves right zeroed, as the other Assign
    /// methods do.
    /// </summary>
    internal static unsafe std.tr1.SharedMemberProps* AssignSharedMemberProps(std.tr1.SharedMemberProps* shared, std.tr1.SharedMemberProps* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // The exchange block runs only for two different handles.
        if (shared != right)
        {
            // Control block first, stored at offset 4 in both handles.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer second, at offset 0.
            CMemberPropsData* tmp = *(CMemberPropsData**)shared;
            *(CMemberPropsData**)shared = *(CMemberPropsData**)right;
            *(CMemberPropsData**)right = tmp;
        }
        // Returns shared for chaining.
        return shared;
    }

    // Source signature std::shared_ptr<CMemberPropsData>::get () const
    internal static unsafe CMemberPropsData* GetMemberProps(std.tr1.SharedMemberProps* shared)
    {
        // Returns word 0, which is null for an empty handle.
        return *(CMemberPropsData**)shared;
    }

    // Source signature std::shared_ptr<CFiltersData>::swap (std::shared_ptr<CFiltersData>
    // & _Other)
    internal static unsafe void SwapFiltersHandle(std.tr1.FiltersHandle* handle, std.tr1.FiltersHandle* other)
    {
        // Swap of CFiltersData handles. Neither side is cleared and no count changes.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Exchanges the object pointers at offset 0.
        CFiltersData* tmp = *(CFiltersData**)handle;
        *(CFiltersData**)handle = *(CFiltersData**)other;
        *(CFiltersData**)other = tmp;
    }

    // Source signature std::shared_ptr<CFiltersData>::shared_ptr<CFiltersData> (std::nullptr_t
    // _Nl)
    internal static unsafe std.tr1.SharedFilters* InitSharedFilters(std.tr1.SharedFilters* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Empty CFiltersData handle: two zero words.
        return shared;
    }

    /// <summary>
    /// Move assignment of a CFiltersData handle. Shared takes over right's object and control
    /// block, and right is left as an empty handle.
    /// </summary>
    internal static unsafe std.tr1.SharedFilters* AssignSharedFilters(std.tr1.SharedFilters* shared, std.tr1.SharedFilters* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Guards the exchange against the operands being the same object.
        if (shared != right)
        {
            // Transfers the control block pointer.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Transfers the object pointer; right's slot receives the zero written above.
            CFiltersData* tmp = *(CFiltersData**)shared;
            *(CFiltersData**)shared = *(CFiltersData**)right;
            *(CFiltersData**)right = tmp;
        }
        // Returns shared.
        return shared;
    }

    // Source signature std::shared_ptr<CFiltersData>::get () const
    internal static unsafe CFiltersData* GetFilters(std.tr1.SharedFilters* shared)
    {
        // Object pointer at offset 0; null if the handle is empty.
        return *(CFiltersData**)shared;
    }

    // Source signature std::shared_ptr<CTextFilterData>::shared_ptr<CTextFilterData> (std::nullptr_t
    // _Nl)
    internal static unsafe std.tr1.SharedTextFilter* InitSharedTextFilter(std.tr1.SharedTextFilter* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Both words zero; this is the state that AssignSharedTextFilter's destination is reset to
        // before it takes right's pair.
        return shared;
    }

    /// <summary>
    /// Moves a CTextFilterData handle from right into shared and leaves right empty; no count is
    /// incremented or decremented.
    /// </summary>
    internal static unsafe std.tr1.SharedTextFilter* AssignSharedTextFilter(std.tr1.SharedTextFilter* shared, std.tr1.SharedTextFilter* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Exchange only for distinct handles.
        if (shared != right)
        {
            // Control block pointer moved through a temporary.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer moved through a temporary.
            CTextFilterData* tmp = *(CTextFilterData**)shared;
            *(CTextFilterData**)shared = *(CTextFilterData**)right;
            *(CTextFilterData**)right = tmp;
        }
        // Returns the destination.
        return shared;
    }

    // Source signature std::shared_ptr<CTextFilterData>::get () const
    internal static unsafe CTextFilterData* GetTextFilter(std.tr1.SharedTextFilter* shared)
    {
        // Reads the CTextFilterData pointer from word 0.
        return *(CTextFilterData**)shared;
    }

    // Source signature std::shared_ptr<CANDTextFilterData>::shared_ptr<CANDTextFilterData>
    // (std::nullptr_t _Nl)
    internal static unsafe std.tr1.SharedAndTextFilter* InitSharedAndTextFilter(std.tr1.SharedAndTextFilter* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Both words are set to zero, giving an empty CANDTextFilterData handle.
        return shared;
    }

    /// <summary>
    /// Move assignment for CANDTextFilterData handles; right is zeroed and shared receives its
    /// object and control block.
    /// </summary>
    internal static unsafe std.tr1.SharedAndTextFilter* AssignSharedAndTextFilter(std.tr1.SharedAndTextFilter* shared, std.tr1.SharedAndTextFilter* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Distinct-operand check before the exchange.
        if (shared != right)
        {
            // Control block word exchanged first.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Then the object word.
            CANDTextFilterData* tmp = *(CANDTextFilterData**)shared;
            *(CANDTextFilterData**)shared = *(CANDTextFilterData**)right;
            *(CANDTextFilterData**)right = tmp;
        }
        // Returns shared for chaining.
        return shared;
    }

    // Source signature std::shared_ptr<CANDTextFilterData>::get () const
    internal static unsafe CANDTextFilterData* GetAndTextFilter(std.tr1.SharedAndTextFilter* shared)
    {
        // Returns the stored CANDTextFilterData pointer, which may be null.
        return *(CANDTextFilterData**)shared;
    }

    // Source signature std::shared_ptr<CDataFilterData>::shared_ptr<CDataFilterData> (std::nullptr_t
    // _Nl)
    internal static unsafe std.tr1.SharedDataFilter* InitSharedDataFilter(std.tr1.SharedDataFilter* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Empty CDataFilterData handle.
        return shared;
    }

    /// <summary>
    /// Moves right's CDataFilterData pair into shared. Example: right {D, cD} becomes shared {D,
    /// cD} and right {0, 0}.
    /// </summary>
    internal static unsafe std.tr1.SharedDataFilter* AssignSharedDataFilter(std.tr1.SharedDataFilter* shared, std.tr1.SharedDataFilter* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Exchange only when the operands differ.
        if (shared != right)
        {
            // Control block transfer.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer transfer.
            CDataFilterData* tmp = *(CDataFilterData**)shared;
            *(CDataFilterData**)shared = *(CDataFilterData**)right;
            *(CDataFilterData**)right = tmp;
        }
        // Returns shared.
        return shared;
    }

    // Source signature std::shared_ptr<CDataFilterData>::get () const
    internal static unsafe CDataFilterData* GetDataFilter(std.tr1.SharedDataFilter* shared)
    {
        // Reads word 0 only.
        return *(CDataFilterData**)shared;
    }

    // Source signature std::shared_ptr<CDataHierarchyData>::swap (std::shared_ptr<CDataHierarchyData>
    // & _Other)
    internal static unsafe void SwapHierarchyHandle(std.tr1.HierarchyHandle* handle, std.tr1.HierarchyHandle* other)
    {
        // Swaps CDataHierarchyData handles in place; the reference counts stay the same.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Object pointer exchange completes the swap.
        CDataHierarchyData* tmp = *(CDataHierarchyData**)handle;
        *(CDataHierarchyData**)handle = *(CDataHierarchyData**)other;
        *(CDataHierarchyData**)other = tmp;
    }

    // Source signature std::shared_ptr<CDataHierarchyData>::shared_ptr<CDataHierarchyData>
    // (std::nullptr_t _Nl)
    internal static unsafe std.tr1.SharedDataHierarchy* InitSharedDataHierarchy(std.tr1.SharedDataHierarchy* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Zeroed CDataHierarchyData handle.
        return shared;
    }

    /// <summary>
    /// Move assignment: shared takes right's CDataHierarchyData object and count, and right becomes
    /// empty.
    /// </summary>
    internal static unsafe std.tr1.SharedDataHierarchy* AssignSharedDataHierarchy(std.tr1.SharedDataHierarchy* shared, std.tr1.SharedDataHierarchy* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Skips the exchange for identical operands.
        if (shared != right)
        {
            // Control block moved at offset 4.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer moved at offset 0.
            CDataHierarchyData* tmp = *(CDataHierarchyData**)shared;
            *(CDataHierarchyData**)shared = *(CDataHierarchyData**)right;
            *(CDataHierarchyData**)right = tmp;
        }
        // Returns shared for chaining.
        return shared;
    }

    // Source signature std::shared_ptr<CDataHierarchyData>::get () const
    internal static unsafe CDataHierarchyData* GetDataHierarchy(std.tr1.SharedDataHierarchy* shared)
    {
        // Returns the CDataHierarchyData pointer; null for an empty handle.
        return *(CDataHierarchyData**)shared;
    }

    // Source signature std::shared_ptr<CManualElemData>::swap (std::shared_ptr<CManualElemData>
    // & _Other)
    internal static unsafe void SwapElemHandle(std.tr1.ElemHandle* handle, std.tr1.ElemHandle* other)
    {
        // Swaps CManualElemData handles word by word without changing counts.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Exchanges the object pointers.
        CManualElemData* tmp = *(CManualElemData**)handle;
        *(CManualElemData**)handle = *(CManualElemData**)other;
        *(CManualElemData**)other = tmp;
    }

    // Source signature std::shared_ptr<CManualElemData>::shared_ptr<CManualElemData>
    // (std::nullptr_t _Nl)
    internal static unsafe std.tr1.SharedManualElem* InitSharedManualElem(std.tr1.SharedManualElem* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Zero words: empty CManualElemData handle.
        return shared;
    }

    /// <summary>
    /// Move assignment for CManualElemData handles, using the same clear-then-exchange pattern.
    /// </summary>
    internal static unsafe std.tr1.SharedManualElem* AssignSharedManualElem(std.tr1.SharedManualElem* shared, std.tr1.SharedManualElem* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Distinct operands only.
        if (shared != right)
        {
            // Control block first.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer second.
            CManualElemData* tmp = *(CManualElemData**)shared;
            *(CManualElemData**)shared = *(CManualElemData**)right;
            *(CManualElemData**)right = tmp;
        }
        // Returns shared.
        return shared;
    }

    // Source signature std::shared_ptr<CManualElemData>::get () const
    internal static unsafe CManualElemData* GetManualElem(std.tr1.SharedManualElem* shared)
    {
        // Reads the CManualElemData pointer at word 0.
        return *(CManualElemData**)shared;
    }

    /// <summary>
    /// Builds an iterator from a key lookup. The node pointer returned by exe for the key is
    /// written into the iterator's only word, and the same result pointer is returned.
    /// </summary>
    internal static unsafe std.TreeIterator* FindTreeNode(std.ModelBase* model, std.TreeIterator* result, Dorveren.NativeElement* key)
    {
        *(std.TreeNodeSpace._Node**)result = exe(model, key);
        return result;
    }

    /// <summary>
    /// Offset 4 of the model holds the head node. Casting that pointer to a node-pointer address
    /// gives the head's left link at offset 0, which in this tree layout holds the leftmost node.
    /// </summary>
    internal static unsafe std.TreeNodeSpace._Node** GetTreeLeftmost(std.ModelBase* model)
    {
        // Example: with the head at 0x3000, the leftmost slot is 0x3000, the root slot 0x3004 and
        // the rightmost slot 0x3008.
        return (std.TreeNodeSpace._Node**)*(byte**)((byte*)model + 4);
    }

    /// <summary>
    /// Returns the address of the head's right link (head + 8), which holds the rightmost node.
    /// </summary>
    internal static unsafe std.TreeNodeSpace._Node** GetTreeRightmost(std.ModelBase* model)
    {
        return (std.TreeNodeSpace._Node**)(*(byte**)((byte*)model + 4) + 8);
    }

    /// <summary>
    /// Returns the address of the head's parent link (head + 4), which holds the root node.
    /// </summary>
    internal static unsafe std.TreeNodeSpace._Node** GetTreeRoot(std.ModelBase* model)
    {
        return (std.TreeNodeSpace._Node**)(*(byte**)((byte*)model + 4) + 4);
    }

    /// <summary>
    /// Frees only the head node stored at offset 4 of the list; no other node is visited here.
    /// </summary>
    internal static unsafe void FreeTreeHead(std.TreeNodeList* list)
    {
        delete(*(void**)((byte*)list + 4));
    }

    /// <summary>
    /// Tree nodes keep left, parent and right links at offsets 0, 4 and 8 and the payload from
    /// offset 12. The color byte follows the payload at offset 64, so the payload spans 52 bytes.
    /// </summary>
    internal static unsafe sbyte* GetTreeNodeColor(std.TreeNodeSpace._Node* node)
    {
        return (sbyte*)((byte*)node + 64);
    }

    /// <summary>
    /// The is-nil flag sits right after the color byte, at offset 65; it marks the head node.
    /// </summary>
    internal static unsafe sbyte* GetTreeNodeIsNil(std.TreeNodeSpace._Node* node)
    {
        return (sbyte*)((byte*)node + 65);
    }

    /// <summary>
    /// The key and the value share offset 12 because the value is a pair whose first member is the
    /// key.
    /// </summary>
    internal static unsafe Dorveren.NativeElement* GetTreeNodeKey(std.TreeNodeSpace._Node* node)
    {
        return (Dorveren.NativeElement*)((byte*)node + 12);
    }

    /// <summary>
    /// The left link is the first word of the node, so the node address itself is the slot address.
    /// </summary>
    internal static unsafe std.TreeNodeSpace._Node** GetTreeNodeLeft(std.TreeNodeSpace._Node* node)
    {
        return (std.TreeNodeSpace._Node**)node;
    }

    /// <summary>
    /// Parent link slot at node + 4.
    /// </summary>
    internal static unsafe std.TreeNodeSpace._Node** GetTreeNodeParent(std.TreeNodeSpace._Node* node)
    {
        return (std.TreeNodeSpace._Node**)((byte*)node + 4);
    }

    /// <summary>
    /// Right link slot at node + 8.
    /// </summary>
    internal static unsafe std.TreeNodeSpace._Node** GetTreeNodeRight(std.TreeNodeSpace._Node* node)
    {
        return (std.TreeNodeSpace._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Same address as the key: the stored pair starts at offset 12.
    /// </summary>
    internal static unsafe std.MapValuePtr* GetTreeNodeValue(std.TreeNodeSpace._Node* node)
    {
        return (std.MapValuePtr*)((byte*)node + 12);
    }

    /// <summary>
    /// The allocator has no state to set up, so the pointer is returned unchanged.
    /// </summary>
    internal static unsafe std.AllocatorRef* InitAllocator(std.AllocatorRef* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// The count and allocator arguments are not read; the single node is released with delete.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(std.TreeAllocator* allocator, std.TreeNodeSpace._Node* node, uint count)
    {
        delete(node);
    }

    /// <summary>
    /// Delegates the copy to exg and returns the destination so the call can be chained.
    /// </summary>
    internal static unsafe std.ModelBaseAlt* CopyModelBaseAlt(std.ModelBaseAlt* model, std.ModelBaseAlt* right)
    {
        exg(model, right);
        return model;
    }

    /// <summary>
    /// Same pattern as FindTreeNode for the set variant: the node returned by exj for the key
    /// becomes the iterator's only word.
    /// </summary>
    internal static unsafe std.TreeSetIterator* FindSetNode(std.ModelBaseAlt* model, std.TreeSetIterator* result, Dorveren.NativeElement* key)
    {
        *(std.SetNodeSpace._Node**)result = exj(model, key);
        return result;
    }

    /// <summary>
    /// The set container also keeps its head at offset 4; this returns the head's left-link slot,
    /// which holds the leftmost node.
    /// </summary>
    internal static unsafe std.SetNodeSpace._Node** GetSetLeftmost(std.ModelBaseAlt* model)
    {
        return (std.SetNodeSpace._Node**)*(byte**)((byte*)model + 4);
    }

    /// <summary>
    /// Rightmost slot at head + 8.
    /// </summary>
    internal static unsafe std.SetNodeSpace._Node** GetSetRightmost(std.ModelBaseAlt* model)
    {
        return (std.SetNodeSpace._Node**)(*(byte**)((byte*)model + 4) + 8);
    }

    /// <summary>
    /// Root slot at head + 4.
    /// </summary>
    internal static unsafe std.SetNodeSpace._Node** GetSetRoot(std.ModelBaseAlt* model)
    {
        return (std.SetNodeSpace._Node**)(*(byte**)((byte*)model + 4) + 4);
    }

    /// <summary>
    /// Frees the set's head node at offset 4 only.
    /// </summary>
    internal static unsafe void FreeSetHead(std.SetNodeList* list)
    {
        delete(*(void**)((byte*)list + 4));
    }

    /// <summary>
    /// Set nodes have a larger payload than tree nodes. The color byte is at 84, so the payload
    /// covers offsets 12 to 83, which is 72 bytes.
    /// </summary>
    internal static unsafe sbyte* GetSetNodeColor(std.SetNodeSpace._Node* node)
    {
        return (sbyte*)((byte*)node + 84);
    }

    /// <summary>
    /// Is-nil flag at offset 85, right after the color byte.
    /// </summary>
    internal static unsafe sbyte* GetSetNodeIsNil(std.SetNodeSpace._Node* node)
    {
        return (sbyte*)((byte*)node + 85);
    }

    /// <summary>
    /// The key starts the stored value at offset 12.
    /// </summary>
    internal static unsafe Dorveren.NativeElement* GetSetNodeKey(std.SetNodeSpace._Node* node)
    {
        return (Dorveren.NativeElement*)((byte*)node + 12);
    }

    /// <summary>
    /// Left link at offset 0, the node address itself.
    /// </summary>
    internal static unsafe std.SetNodeSpace._Node** GetSetNodeLeft(std.SetNodeSpace._Node* node)
    {
        return (std.SetNodeSpace._Node**)node;
    }

    /// <summary>
    /// Parent link at node + 4.
    /// </summary>
    internal static unsafe std.SetNodeSpace._Node** GetSetNodeParent(std.SetNodeSpace._Node* node)
    {
        return (std.SetNodeSpace._Node**)((byte*)node + 4);
    }

    /// <summary>
    /// Right link at node + 8.
    /// </summary>
    internal static unsafe std.SetNodeSpace._Node** GetSetNodeRight(std.SetNodeSpace._Node* node)
    {
        return (std.SetNodeSpace._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Value pointer at node + 12, the same address as the key.
    /// </summary>
    internal static unsafe std.SetValuePtr* GetSetNodeValue(std.SetNodeSpace._Node* node)
    {
        return (std.SetValuePtr*)((byte*)node + 12);
    }

    /// <summary>
    /// Stateless ordering key; nothing is initialised and the pointer is returned.
    /// </summary>
    internal static unsafe std.NativeOrderKey* InitOrderKey(std.NativeOrderKey* key)
    {
        return key;
    }

    /// <summary>
    /// Releases one set node with delete; the count and allocator are not read.
    /// </summary>
    internal static unsafe void DeallocateSetNode(std.SetAllocator* allocator, std.SetNodeSpace._Node* node, uint count)
    {
        delete(node);
    }

    /// <summary>
    /// The iterator is a single node pointer. The list argument is not stored, so the iterator
    /// keeps no link to its container.
    /// </summary>
    internal static unsafe std.TreeIterator* InitTreeIterator(std.TreeIterator* iterator, std.TreeNodeSpace._Node* node, std.TreeNodeList* list)
    {
        *(std.TreeNodeSpace._Node**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Reads the node pointer from the iterator and adds 12 to reach the stored pair.
    /// </summary>
    internal static unsafe std.MapValuePtr* GetTreeIteratorValue(std.TreeIterator* iterator)
    {
        return (std.MapValuePtr*)(*(byte**)iterator + 12);
    }

    /// <summary>
    /// A default list iterator holds a null node pointer.
    /// </summary>
    internal static unsafe std.ListIterator* InitListIterator(std.ListIterator* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Stores the node pointer; the list argument is unused.
    /// </summary>
    internal static unsafe std.ListIterator* InitListIterator(std.ListIterator* iterator, std.TreeNodeSpace._Node* node, std.TreeNodeList* list)
    {
        *(std.TreeNodeSpace._Node**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// The pair reference holds a node pointer; the value lives at that node + 12.
    /// </summary>
    internal static unsafe std.MapValuePtr* GetMapPairValue(std.MapPairRef* pair)
    {
        return (std.MapValuePtr*)(*(byte**)pair + 12);
    }

    /// <summary>
    /// Returns the node pointer itself rather than its payload.
    /// </summary>
    internal static unsafe std.TreeNodeSpace._Node* GetMapPairNode(std.MapPairRef* pair)
    {
        return *(std.TreeNodeSpace._Node**)pair;
    }

    /// <summary>
    /// The element count is a 32-bit word at offset 16 of the container info.
    /// </summary>
    internal static unsafe uint GetContainerSize(std.ContainerInfo* info)
    {
        return *(uint*)((byte*)info + 16);
    }

    /// <summary>
    /// Reads the same offset-16 word as GetContainerSize; the container is empty exactly when that
    /// count is zero.
    /// </summary>
    internal static unsafe bool IsContainerEmpty(std.ContainerInfo* info)
    {
        return *(int*)((byte*)info + 16) == 0;
    }

    internal static unsafe std.SetIteratorRef* InitSetIteratorRef(std.SetIteratorRef* iterator, std.SetNodeSpace._Node* node, std.SetNodeList* list)
    {
        *(std.SetNodeSpace._Node**)iterator = node;
        return iterator;
    }

    internal static unsafe std.SetValuePtr* GetSetNodeRefValue(std.SetNodeRef* reference)
    {
        return (std.SetValuePtr*)(*(byte**)reference + 12);
    }

    internal static unsafe std.SetNodeSpace._Node* GetSetNodeRefNode(std.SetNodeRef* reference)
    {
        return *(std.SetNodeSpace._Node**)reference;
    }

    /// <summary>
    /// Swaps CPropertyModelSerializer handles: the control blocks and then the object pointers,
    /// with no count changes.
    /// </summary>
    internal static unsafe void SwapPropertyModelHandle(std.tr1.PropertyModelHandle* handle, std.tr1.PropertyModelHandle* other)
    {
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Object pointer exchange at offset 0.
        CPropertyModelSerializer* tmp = *(CPropertyModelSerializer**)handle;
        *(CPropertyModelSerializer**)handle = *(CPropertyModelSerializer**)other;
        *(CPropertyModelSerializer**)other = tmp;
    }

    /// <summary>
    /// Sets both words to zero, giving an empty CPropertyModelSerializer handle.
    /// </summary>
    internal static unsafe std.tr1.SharedPropertyModelSerializer* InitSharedPropertyModelSerializer(std.tr1.SharedPropertyModelSerializer* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Returned pointer is the same handle, now empty.
        return shared;
    }

    /// <summary>
    /// Reads word 0; null until a pair is moved or swapped in.
    /// </summary>
    internal static unsafe CPropertyModelSerializer* GetPropertyModelSerializer(std.tr1.SharedPropertyModelSerializer* shared)
    {
        return *(CPropertyModelSerializer**)shared;
    }

    /// <summary>
    /// Move assignment for CLastUsedKey handles. The destination is cleared and then exchanged with
    /// right, which ends up with two zero words.
    /// </summary>
    internal static unsafe std.tr1.LastUsedKeyHandle* AssignLastUsedKeyHandle(std.tr1.LastUsedKeyHandle* handle, std.tr1.LastUsedKeyHandle* right)
    {
        *(int*)handle = 0;
        *(int*)((byte*)handle + 4) = 0;
        // Exchange only for distinct operands.
        if (handle != right)
        {
            // Control block transfer at offset 4.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
            *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer transfer at offset 0.
            CPropertyModel.CLastUsedKey* tmp = *(CPropertyModel.CLastUsedKey**)handle;
            *(CPropertyModel.CLastUsedKey**)handle = *(CPropertyModel.CLastUsedKey**)right;
            *(CPropertyModel.CLastUsedKey**)right = tmp;
        }
        // Returns handle for chaining.
        return handle;
    }

    /// <summary>
    /// Full swap of two CLastUsedKey handles; both keep a valid pair afterwards.
    /// </summary>
    internal static unsafe void SwapLastUsedKeyHandle(std.tr1.LastUsedKeyHandle* handle, std.tr1.LastUsedKeyHandle* other)
    {
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)handle + 4);
        *(std.tr1._Ref_count_base**)((byte*)handle + 4) = *(std.tr1._Ref_count_base**)((byte*)other + 4);
        *(std.tr1._Ref_count_base**)((byte*)other + 4) = rep;
        // Completes the swap with the object pointers.
        CPropertyModel.CLastUsedKey* tmp = *(CPropertyModel.CLastUsedKey**)handle;
        *(CPropertyModel.CLastUsedKey**)handle = *(CPropertyModel.CLastUsedKey**)other;
        *(CPropertyModel.CLastUsedKey**)other = tmp;
    }

    /// <summary>
    /// Empty CLastUsedKey handle, both words zero.
    /// </summary>
    internal static unsafe std.tr1.SharedLastUsedKey* InitSharedLastUsedKey(std.tr1.SharedLastUsedKey* shared)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Returns the zeroed handle.
        return shared;
    }

    /// <summary>
    /// Reads the CLastUsedKey pointer only.
    /// </summary>
    internal static unsafe CPropertyModel.CLastUsedKey* GetLastUsedKey(std.tr1.SharedLastUsedKey* shared)
    {
        return *(CPropertyModel.CLastUsedKey**)shared;
    }

    /// <summary>
    /// Move assignment for CPropertyModel handles, following the same clear-then-exchange sequence
    /// as the other Assign methods.
    /// </summary>
    internal static unsafe std.tr1.SharedPropertyModel* AssignSharedPropertyModel(std.tr1.SharedPropertyModel* shared, std.tr1.SharedPropertyModel* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Distinct operands only.
        if (shared != right)
        {
            // Control block exchanged via a temporary.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer exchanged via a temporary.
            CPropertyModel* tmp = *(CPropertyModel**)shared;
            *(CPropertyModel**)shared = *(CPropertyModel**)right;
            *(CPropertyModel**)right = tmp;
        }
        // Returns shared.
        return shared;
    }

    internal static unsafe CPropertyModel* GetPropertyModel(std.tr1.SharedPropertyModel* shared)
    {
        // Returns word 0 as the CPropertyModel pointer.
        return *(CPropertyModel**)shared;
    }

    /// <summary>
    /// Tests whether item's address lies in [first, last), with first at offset 0 and last at
    /// offset 4.
    /// </summary>
    internal static unsafe bool IsInsideIndexVector(std.IndexVector* vector, std.TreeIterator* item)
    {
        // The upper bound is strict because last is one past the final element. Example: first
        // 0x1000, last 0x1030; item 0x1020 is inside and item 0x1030 is not.
        return (byte*)item < *(byte**)((byte*)vector + 4) && *(byte**)vector <= (byte*)item;
    }

    /// <summary>
    /// Releases the index vector's buffer when first is nonzero. Unlike TidyValueVector, there is
    /// no per-element call before delete; only ijf runs, and then the buffer is freed.
    /// </summary>
    internal static unsafe void TidyIndexVector(std.IndexVector* vector)
    {
        // A zero first word means there is no buffer; only the reset below runs.
        if (*(int*)vector != 0)
        {
            // Called before the delete while the buffer is still allocated.
            ijf((std._Container_base0*)vector);
            // Frees the block addressed by first.
            delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// The body is empty, so the range arguments are never read.
    /// </summary>
    internal static unsafe void DestroyIndexRange(std.IndexVector* vector, std.TreeIterator* first, std.TreeIterator* last)
    {
    }

    /// <summary>
    /// Zeroes first, last and end, giving a vector with no buffer, the state the Tidy methods treat
    /// as empty. The allocator argument is not read.
    /// </summary>
    internal static unsafe std.IndexAllocatorBase* InitIndexAllocatorBase(std.IndexAllocatorBase* allocatorBase, std.IndexAllocator* allocator)
    {
        *(int*)allocatorBase = 0;
        *(int*)((byte*)allocatorBase + 4) = 0;
        *(int*)((byte*)allocatorBase + 8) = 0;
        // Returns the zeroed base.
        return allocatorBase;
    }

    /// <summary>
    /// Does no work.
    /// </summary>
    internal static unsafe void DestroyIndexAllocatorBase(std.IndexAllocatorBase* allocatorBase)
    {
    }

    /// <summary>
    /// Stateless allocator; returned unchanged.
    /// </summary>
    internal static unsafe std.IndexAllocator* InitIndexAllocator(std.IndexAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Assignment between stateless allocators copies nothing and returns the left operand.
    /// </summary>
    internal static unsafe std.IndexAllocator* AssignIndexAllocator(std.IndexAllocator* allocator, std.IndexAllocator* right)
    {
        return allocator;
    }

    /// <summary>
    /// Equality compares only the first 32-bit word of each handle.
    /// </summary>
    internal static unsafe bool IndexHandlesEqual(std.IndexHandle* handle, std.IndexHandle* right)
    {
        return *(int*)handle == *(int*)right;
    }

    /// <summary>
    /// The cursor stores the element pointer in its first word; the vector argument is unused.
    /// </summary>
    internal static unsafe std.VectorCursor* InitVectorCursor(std.VectorCursor* cursor, std.TreeIterator* item, std._Container_base0* vector)
    {
        *(std.TreeIterator**)cursor = item;
        return cursor;
    }

    /// <summary>
    /// Single-word set iterator holding a node pointer; the list argument is ignored.
    /// </summary>
    internal static unsafe std.TreeSetIterator* InitTreeSetIterator(std.TreeSetIterator* iterator, std.SetNodeSpace._Node* node, std.SetNodeList* list)
    {
        *(std.SetNodeSpace._Node**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Node pointer plus 12 gives the set value.
    /// </summary>
    internal static unsafe std.SetValuePtr* GetTreeSetIteratorValue(std.TreeSetIterator* iterator)
    {
        return (std.SetValuePtr*)(*(byte**)iterator + 12);
    }

    /// <summary>
    /// Half-open bounds check [first, last) on the tree-set vector, using the same offsets as
    /// IsInsideIndexVector.
    /// </summary>
    internal static unsafe bool IsInsideTreeSetVector(std.TreeSetVector* vector, std.TreeSetIterator* item)
    {
        // Equal to last counts as outside, since last marks one past the end.
        return (byte*)item < *(byte**)((byte*)vector + 4) && *(byte**)vector <= (byte*)item;
    }

    /// <summary>
    /// Same release sequence as TidyIndexVector: ijf, delete of the buffer, then all three words
    /// zeroed.
    /// </summary>
    internal static unsafe void TidyTreeSetVector(std.TreeSetVector* vector)
    {
        // Skips the release when first is zero.
        if (*(int*)vector != 0)
        {
            // Runs on the container base before the buffer is freed.
            ijf((std._Container_base0*)vector);
            // Frees the element block.
            delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// The body is empty; the range is not read.
    /// </summary>
    internal static unsafe void DestroyTreeSetRange(std.TreeSetVector* vector, std.TreeSetIterator* first, std.TreeSetIterator* last)
    {
    }

    /// <summary>
    /// Zeroes the three pointer words, giving an empty vector with no buffer.
    /// </summary>
    internal static unsafe std.TreeSetAllocatorBase* InitTreeSetAllocatorBase(std.TreeSetAllocatorBase* allocatorBase, std.TreeSetAllocator* allocator)
    {
        *(int*)allocatorBase = 0;
        *(int*)((byte*)allocatorBase + 4) = 0;
        *(int*)((byte*)allocatorBase + 8) = 0;
        // Returns the zeroed base.
        return allocatorBase;
    }

    /// <summary>
    /// Does no work.
    /// </summary>
    internal static unsafe void DestroyTreeSetAllocatorBase(std.TreeSetAllocatorBase* allocatorBase)
    {
    }

    /// <summary>
    /// Stateless allocator; nothing to initialise.
    /// </summary>
    internal static unsafe std.TreeSetAllocator* InitTreeSetAllocator(std.TreeSetAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Returns the left operand without copying anything.
    /// </summary>
    internal static unsafe std.TreeSetAllocator* AssignTreeSetAllocator(std.TreeSetAllocator* allocator, std.TreeSetAllocator* right)
    {
        return allocator;
    }

    /// <summary>
    /// Equal when the first words match.
    /// </summary>
    internal static unsafe bool TreeHandlesEqual(std.TreeHandle* handle, std.TreeHandle* right)
    {
        return *(int*)handle == *(int*)right;
    }

    /// <summary>
    /// Stores the element pointer; the vector argument is unused.
    /// </summary>
    internal static unsafe std.TreeCursor* InitTreeCursor(std.TreeCursor* cursor, std.TreeSetIterator* item, std._Container_base0* vector)
    {
        *(std.TreeSetIterator**)cursor = item;
        return cursor;
    }

    /// <summary>
    /// Half-open address check: the item is inside when first &lt;= item &lt; last.
    /// </summary>
    internal static unsafe bool IsInsideLoginVector(std.LoginRangeVector* vector, SDBAliasLoginDefinition* item)
    {
        return (byte*)item < *(byte**)((byte*)vector + 4) && *(byte**)vector <= (byte*)item;
    }

    /// <summary>
    /// The body is empty; the range is not read.
    /// </summary>
    internal static unsafe void DestroyLoginRange(std.LoginRangeVector* vector, SDBAliasLoginDefinition* first, SDBAliasLoginDefinition* last)
    {
    }

    /// <summary>
    /// Reads the word at offset 4 of the tree, which holds its head node.
    /// </summary>
    internal static unsafe std.ProjectTreeNodeSpace._Node** GetProjectTreeHead(std.ProjectTreeRef* tree)
    {
        return *(std.ProjectTreeNodeSpace._Node***)((byte*)tree + 4);
    }

    /// <summary>
    /// Stores the node pointer; the list argument is not kept.
    /// </summary>
    internal static unsafe std.NodeIterator* InitNodeIterator(std.NodeIterator* iterator, std.ProjectTreeNodeSpace._Node* node, std.NodeListRef* list)
    {
        *(std.ProjectTreeNodeSpace._Node**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Two iterators are equal when they hold the same node pointer.
    /// </summary>
    internal static unsafe bool NodeIteratorsEqual(std.NodeIterator* iterator, std.NodeIterator* right)
    {
        return *(int*)iterator == *(int*)right;
    }

    /// <summary>
    /// Value at node + 12, reached through the iterator's node pointer.
    /// </summary>
    internal static unsafe std.NodeValuePtr* GetNodeIteratorValue(std.NodeIteratorRef* iterator)
    {
        return (std.NodeValuePtr*)(*(byte**)iterator + 12);
    }

    /// <summary>
    /// Same [first, last) test for the project vector.
    /// </summary>
    internal static unsafe bool IsInsideProjectVector(std.ProjectVector* vector, CProjectList* item)
    {
        return (byte*)item < *(byte**)((byte*)vector + 4) && *(byte**)vector <= (byte*)item;
    }

    /// <summary>
    /// The body is empty; the range is not read.
    /// </summary>
    internal static unsafe void DestroyProjectRange(std.ProjectVector* vector, CProjectList* first, CProjectList* last)
    {
    }

    /// <summary>
    /// Reads the head node from offset 4 of the project container.
    /// </summary>
    internal static unsafe std.ProjectNodeSpace._Node** GetProjectHead(std.ProjectRef* project)
    {
        return *(std.ProjectNodeSpace._Node***)((byte*)project + 4);
    }

    /// <summary>
    /// The key is at offset 12, where the stored pair begins.
    /// </summary>
    internal static unsafe Dorveren.NativeElement* GetProjectNodeKey(std.ProjectNodeSpace._Node* node)
    {
        return (Dorveren.NativeElement*)((byte*)node + 12);
    }

    /// <summary>
    /// Stores the node pointer; the list argument is unused.
    /// </summary>
    internal static unsafe std.ProjectIterator* InitProjectIterator(std.ProjectIterator* iterator, std.ProjectNodeSpace._Node* node, std.ProjectListRef* list)
    {
        *(std.ProjectNodeSpace._Node**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// The default iterator is set up by ezp, which receives the iterator viewed as a container
    /// wrapper.
    /// </summary>
    internal static unsafe std.ProjectIterator* InitProjectIterator(std.ProjectIterator* iterator)
    {
        ezp((std.ContainerWrapper*)iterator);
        return iterator;
    }

    /// <summary>
    /// Compares only the first word.
    /// </summary>
    internal static unsafe bool ProjectIteratorsEqual(std.ProjectIterator* iterator, std.ProjectIterator* right)
    {
        return *(int*)iterator == *(int*)right;
    }

    /// <summary>
    /// The cursor holds the element pointer; the vector argument is ignored.
    /// </summary>
    internal static unsafe std.MemberInfoCursor* InitMemberInfoCursor(std.MemberInfoCursor* cursor, CMemberInfo* item, std._Container_base0* vector)
    {
        *(CMemberInfo**)cursor = item;
        return cursor;
    }

    /// <summary>
    /// The iterator's word is the element pointer itself.
    /// </summary>
    internal static unsafe CMemberInfo* GetMemberInfo(std.MemberInfoIterator* iterator)
    {
        return *(CMemberInfo**)iterator;
    }

    /// <summary>
    /// Steps forward by one CMemberInfo element of 76 bytes. Example: 0x2000 becomes 0x204C.
    /// </summary>
    internal static unsafe std.MemberInfoIterator* AdvanceMemberInfoIterator(std.MemberInfoIterator* iterator)
    {
        *(byte**)iterator = *(byte**)iterator + 76;
        return iterator;
    }

    /// <summary>
    /// Equal when both iterators point at the same element address.
    /// </summary>
    internal static unsafe bool MemberInfoIteratorsEqual(std.MemberInfoIterator* iterator, std.MemberInfoIterator* right)
    {
        return *(int*)iterator == *(int*)right;
    }

    /// <summary>
    /// Copies first (offset 0) into result.
    /// </summary>
    internal static unsafe std.FieldRef* GetFieldBegin(std.FirstSecondVector* vector, std.FieldRef* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies last (offset 4), the one-past-end position, into result.
    /// </summary>
    internal static unsafe std.FieldRef* GetFieldEnd(std.FirstSecondVector* vector, std.FieldRef* result)
    {
        *(int*)result = *(int*)((byte*)vector + 4);
        return result;
    }

    /// <summary>
    /// Checks an element address against [first, last).
    /// </summary>
    internal static unsafe bool IsInsideFirstSecondVector(std.FirstSecondVector* vector, std.ValueVector* item)
    {
        return (byte*)item < *(byte**)((byte*)vector + 4) && *(byte**)vector <= (byte*)item;
    }

    /// <summary>
    /// The body is empty; the range is not read.
    /// </summary>
    internal static unsafe void DestroyValueVectorRange(std.FirstSecondVector* vector, std.ValueVector* first, std.ValueVector* last)
    {
    }

    /// <summary>
    /// Copies the vector's first pointer into result.
    /// </summary>
    internal static unsafe std.ValueRef* GetValueBegin(std.ValueVector* vector, std.ValueRef* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies the last pointer into result; it equals begin when the vector is empty.
    /// </summary>
    internal static unsafe std.ValueRef* GetValueEnd(std.ValueVector* vector, std.ValueRef* result)
    {
        *(int*)result = *(int*)((byte*)vector + 4);
        return result;
    }

    /// <summary>
    /// The item is inside when first &lt;= item &lt; last; an item equal to last is outside.
    /// </summary>
    internal static unsafe bool IsInsideValueVector(std.ValueVector* vector, CDBValue* item)
    {
        return (byte*)item < *(byte**)((byte*)vector + 4) && *(byte**)vector <= (byte*)item;
    }

    /// <summary>
    /// Same steps as FreeValueVector: ijf, faf over [first, last), delete the buffer, then zero the
    /// three words.
    /// </summary>
    internal static unsafe void TidyValueVector(std.ValueVector* vector)
    {
        // Zero first means there is no buffer; only the reset runs.
        if (*(int*)vector != 0)
        {
            ijf((std._Container_base0*)vector);
            // Elements are handed to faf while the buffer still exists.
            faf(vector, *(CDBValue**)vector, *(CDBValue**)((byte*)vector + 4));
            // Buffer freed last.
            delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
    }

    /// <summary>
    /// The body is empty; the range is not read.
    /// </summary>
    internal static unsafe void DestroyValueRange(std.ValueVector* vector, CDBValue* first, CDBValue* last)
    {
    }

    /// <summary>
    /// Zeroes first, last and end, so the segment vector starts with no buffer. The allocator
    /// argument is not read.
    /// </summary>
    internal static unsafe std.SegmentVector* InitSegmentVector(std.SegmentVector* vector, std.SegmentAllocator* allocator)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        // Returns the empty vector.
        return vector;
    }

    /// <summary>
    /// Does no work.
    /// </summary>
    internal static unsafe void DestroySegmentVector(std.SegmentVector* vector)
    {
    }

    /// <summary>
    /// Stateless allocator; returned as is.
    /// </summary>
    internal static unsafe std.SegmentAllocator* InitSegmentAllocator(std.SegmentAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Nothing is copied; the left operand is returned.
    /// </summary>
    internal static unsafe std.SegmentAllocator* AssignSegmentAllocator(std.SegmentAllocator* allocator, std.SegmentAllocator* right)
    {
        return allocator;
    }

    /// <summary>
    /// Does no work.
    /// </summary>
    internal static unsafe void DestroyChunkAllocatorBase(std.ChunkAllocatorBase* allocatorBase)
    {
    }

    /// <summary>
    /// Does no work.
    /// </summary>
    internal static unsafe void DestroyBlockAllocatorBase(std.BlockAllocatorBase* allocatorBase)
    {
    }

    /// <summary>
    /// Moves right's CRollingListData pair into shared and leaves right zeroed, matching
    /// AssignNodeHandle but typed for SharedRollingList.
    /// </summary>
    internal static unsafe std.tr1.SharedRollingList* AssignSharedRollingList(std.tr1.SharedRollingList* shared, std.tr1.SharedRollingList* right)
    {
        *(int*)shared = 0;
        *(int*)((byte*)shared + 4) = 0;
        // Distinct operands only.
        if (shared != right)
        {
            // Control block first.
            std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
            *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
            *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
            // Object pointer second.
            CRollingListData* tmp = *(CRollingListData**)shared;
            *(CRollingListData**)shared = *(CRollingListData**)right;
            *(CRollingListData**)right = tmp;
        }
        // Returns shared.
        return shared;
    }

    /// <summary>
    /// Full swap of two SharedRollingList pairs without clearing either side or changing counts.
    /// </summary>
    internal static unsafe void SwapSharedRollingList(std.tr1.SharedRollingList* shared, std.tr1.SharedRollingList* right)
    {
        // Control block exchange at offset 4.
        std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)shared + 4);
        *(std.tr1._Ref_count_base**)((byte*)shared + 4) = *(std.tr1._Ref_count_base**)((byte*)right + 4);
        *(std.tr1._Ref_count_base**)((byte*)right + 4) = rep;
        // Object pointer exchange at offset 0.
        CRollingListData* tmp = *(CRollingListData**)shared;
        *(CRollingListData**)shared = *(CRollingListData**)right;
        *(CRollingListData**)right = tmp;
    }
}

#pragma warning restore 1591
