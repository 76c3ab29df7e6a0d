/*
 * Native helper routines that read and write C++ objects at fixed byte offsets. They cover GUID
 * equality and ordering, VARIANT setup, copy and conversion, reference-counted BSTR data blocks,
 * string, list and tree field access, GCHandle slots that tie native memory to managed objects,
 * and passing report variable subscriptions to a managed container. Pointers are stored and read
 * as 32-bit ints throughout, so every offset assumes a 32-bit layout. A BSTR block is shared by
 * count: AssignFromWideString and AssignFromBstrCopy create one at count 1, AddRefBstr and
 * AssignBstr add holders, and ReleaseBstr drops one through DecRefBstrData, which frees the block
 * at zero. GCHandle slots are allocated, then given a target, then read, then freed.
 */
using System;
using System.Runtime.InteropServices;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

internal partial class Module1
{
	/// <summary>
	/// Compares the two 16-byte GUIDs as four 32-bit words at offsets 0, 4, 8 and 12. It returns 1
	/// only when all four match and 0 otherwise, and the first mismatch stops any further reads.
	/// </summary>
	internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		int result;
		if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((IntPtr)rguid1 + 4) == *(int*)((IntPtr)rguid2 + 4) && *(int*)((IntPtr)rguid1 + 8) == *(int*)((IntPtr)rguid2 + 8) && *(int*)((IntPtr)rguid1 + 12) == *(int*)((IntPtr)rguid2 + 12))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Runs the same four-word equality test, but on the 16 bytes that start at offset 4 of each
	/// CGuid, so the first four bytes of the wrapper are never compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GuidDataEquals(CGuid* guid, CGuid* other)
	{
		int result;
		if (*(int*)((IntPtr)guid + 4) == *(int*)((IntPtr)other + 4) && *(int*)((IntPtr)guid + 4 + 4) == *(int*)((IntPtr)other + 4 + 4) && *(int*)((IntPtr)guid + 4 + 8) == *(int*)((IntPtr)other + 4 + 8) && *(int*)((IntPtr)guid + 4 + 12) == *(int*)((IntPtr)other + 4 + 12))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Reads the 32-bit pointer stored at offset 28 of the connection; there is no null check, so
	/// connection must point at a live object.
	/// </summary>
	internal static unsafe IReportingSubSystem* GetReportingSubSystem(COVConnection* connection)
	{
		return (IReportingSubSystem*)*(int*)((IntPtr)connection + 28);
	}

	/// <summary>
	/// Follows the GetReportingSubSystem pattern but reads the field at offset 20.
	/// </summary>
	internal static unsafe ICommonSubSystem* GetCommonSubSystem(COVConnection* connection)
	{
		return (ICommonSubSystem*)*(int*)((IntPtr)connection + 20);
	}

	/// <summary>
	/// Unlike the two getters above, this returns an address inside the connection (offset 4)
	/// rather than a stored pointer, and a null connection gives a null result instead of a fault.
	/// </summary>
	internal static unsafe IRssSettings* GetRssSettings(COVConnection* connection)
	{
		IntPtr settings;
		if (connection != null)
		{
			settings = (IntPtr)connection + 4;
		}
		else
		{
			settings = IntPtr.Zero;
		}
		return (IRssSettings*)(void*)settings;
	}

	/// <summary>
	/// Writes type tag 22 into the first two bytes and the integer into the value slot at offset 8.
	/// The old contents are overwritten without being cleared, so the variant must not hold
	/// anything that needs freeing.
	/// </summary>
	internal static unsafe _variant_t* SetVariantInt(_variant_t* variant, int iSrc)
	{
		*(short*)variant = 22;
		*(int*)((IntPtr)variant + 8) = iSrc;
		return variant;
	}

	/// <summary>
	/// Returns the length field at offset 16; the capacity lives at offset 20 (see ResetString).
	/// </summary>
	internal static unsafe uint GetStringSize(std.ux* str)
	{
		return (uint)(*(int*)((IntPtr)str + 16));
	}

	internal static unsafe void DestroyVt(std.vt* value)
	{
	}

	/// <summary>
	/// Frees the block with delete; the allocator and count are ignored.
	/// </summary>
	internal static unsafe void DeallocateBuffer(std.vq* allocator, sbyte* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe void CopyChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// A capacity of 16 or more at offset 20 means the first word points at a separate buffer, and
	/// that buffer is deleted. The string then returns to its inline form: capacity 15, length 0,
	/// and a zero written at the object's own first byte. Example: capacity 31 frees the buffer;
	/// capacity 15 frees nothing.
	/// </summary>
	internal static unsafe void ResetString(std.ux* str)
	{
		if (16u <= (uint)(*(int*)((IntPtr)str + 20)))
		{
			delete((void*)*(int*)str);
		}
		*(int*)((IntPtr)str + 20) = 15;
		*(int*)((IntPtr)str + 16) = 0;
		*(sbyte*)str = 0;
	}

	internal static unsafe void DisposeException(CException* exception)
	{
	}

	/// <summary>
	/// The HRESULT sits at offset 4 of the error object; ComErrorToCode reads the same field.
	/// </summary>
	internal static unsafe int GetComErrorHResult(_com_error* error)
	{
		return *(int*)((IntPtr)error + 4);
	}

	/// <summary>
	/// VariantInit must run first, because VariantCopy clears its destination before copying and
	/// this memory may hold garbage. A negative HRESULT is passed to _com_issue_error.
	/// </summary>
	internal static unsafe _variant_t* CopyVariant(_variant_t* variant, tagVARIANT* varSrc)
	{
		VariantInit((tagVARIANT*)variant);
		int hr = VariantCopy((tagVARIANT*)variant, varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return variant;
	}

	internal static unsafe void ClearOleVariant(COleVariant* variant)
	{
		VariantClear((tagVARIANT*)variant);
	}

	/// <summary>
	/// Zeroes the type tag so the variant starts empty before ilb fills it from arrSrc.
	/// </summary>
	internal static unsafe COleVariant* InitOleVariantFromByteArray(COleVariant* variant, CByteArray* arrSrc)
	{
		*(short*)variant = 0;
		ilb(variant, arrSrc);
		return variant;
	}

	/// <summary>
	/// The byte array keeps its data pointer at offset 4 and its element count at offset 8, which
	/// GetByteArrayCount reads.
	/// </summary>
	internal static unsafe byte* GetByteArrayData(CByteArray* array)
	{
		return (byte*)*(int*)((IntPtr)array + 4);
	}

	internal static unsafe int GetByteArrayCount(CByteArray* array)
	{
		return *(int*)((IntPtr)array + 8);
	}

	/// <summary>
	/// ReleaseSafeArrayVariant does the same thing: both treat the safe array as a VARIANT and
	/// clear it.
	/// </summary>
	internal static unsafe void ClearSafeArrayVariant(COleSafeArray* safeArray)
	{
		VariantClear((tagVARIANT*)safeArray);
	}

	internal static unsafe void ReleaseSafeArrayVariant(COleSafeArray* safeArray)
	{
		VariantClear((tagVARIANT*)safeArray);
	}

	/// <summary>
	/// The type tag is zeroed after AfxSafeArrayInit, so the object ends up empty whatever that
	/// call wrote into it.
	/// </summary>
	internal static unsafe COleSafeArray* InitSafeArray(COleSafeArray* safeArray)
	{
		AfxSafeArrayInit(safeArray);
		*(short*)safeArray = 0;
		return safeArray;
	}

	internal static unsafe _variant_t* InitVariant(_variant_t* variant)
	{
		VariantInit((tagVARIANT*)variant);
		return variant;
	}

	/// <summary>
	/// A null pSrc means an in-place conversion of variant. The API call is skipped only for an
	/// in-place request for the type already held, for example type 3 asked for type 3 from itself.
	/// A separate source is always converted, and failures go to _com_issue_error.
	/// </summary>
	internal static unsafe void ChangeVariantType(_variant_t* variant, ushort vartype, _variant_t* pSrc)
	{
		if (pSrc == null)
		{
			pSrc = variant;
		}
		if (variant != pSrc || vartype != *(ushort*)variant)
		{
			int hr = VariantChangeType((tagVARIANT*)variant, (tagVARIANT*)pSrc, 0, vartype);
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
		}
	}

	/// <summary>
	/// The reference count sits at offset 8 of the 12-byte data block; the value returned is the
	/// one read back after the atomic increment.
	/// </summary>
	internal static unsafe uint AddRefBstrData(_bstr_t.Data_t* data)
	{
		_bstr_t.Data_t* refCount = (_bstr_t.Data_t*)((IntPtr)data + 8);
		InterlockedIncrement((int*)refCount);
		return (uint)(*(int*)refCount);
	}

	/// <summary>
	/// The _bstr_t holds only a pointer to its data block; a null pointer means an empty string,
	/// and no count is touched.
	/// </summary>
	internal static unsafe void AddRefBstr(_bstr_t* bstr)
	{
		uint data = (uint)(*(int*)bstr);
		if (data != 0u)
		{
			InterlockedIncrement((int*)(data + 8u));
		}
	}

	/// <summary>
	/// Shares the source's block by copying its pointer and raising its count. Whatever block bstr
	/// held before is overwritten without being released, so the caller must release it first.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe _bstr_t* AssignBstr(_bstr_t* bstr, _bstr_t* s)
	{
		int data = *(int*)s;
		*(int*)bstr = data;
		if (data != 0)
		{
			InterlockedIncrement((int*)(data + 8));
		}
		return bstr;
	}

	internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments)
	{
		return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
	}

	/// <summary>
	/// Adding 2147220992 with 32-bit wraparound is the same as subtracting 0x80040200, and the
	/// unsigned check keeps only results from 0 to 65023. Example: hr 0x80040205 gives 5; hr 0
	/// wraps to 2147220992, which is above the bound, so it gives 0.
	/// </summary>
	internal static ushort HResultToErrorCode(int hr)
	{
		ushort code;
		if ((uint)(hr + 2147220992) <= 65023u)
		{
			code = (ushort)(hr + 2147220992);
		}
		else
		{
			code = 0;
		}
		return code;
	}

	/// <summary>
	/// Applies the HResultToErrorCode mapping to the HRESULT stored at offset 4 of the error.
	/// </summary>
	internal static unsafe ushort ComErrorToCode(_com_error* error)
	{
		int hr = *(int*)((IntPtr)error + 4);
		int code;
		if ((uint)(hr + 2147220992) <= 65023u)
		{
			code = (ushort)(hr + 2147220992);
		}
		else
		{
			code = 0;
		}
		return (ushort)code;
	}

	/// <summary>
	/// Lays out the 12-byte block: string pointer at offset 0, secondary buffer at offset 4 set to
	/// null, count at offset 8 set to 1. A null s leaves a null string without error; only a failed
	/// allocation for a non-null s raises -2147024882.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* InitDataFromString(_bstr_t.Data_t* data, char* s)
	{
		*(int*)((IntPtr)data + 4) = 0;
		*(int*)((IntPtr)data + 8) = 1;
		char* allocated = SysAllocString(s);
		*(int*)data = (int)allocated;
		if (allocated == null && s != null)
		{
			_com_issue_error(-2147024882);
		}
		return data;
	}

	internal static unsafe _bstr_t* AssignFromWideString(_bstr_t* bstr, char* s)
	{
		_bstr_t.Data_t* allocated = (_bstr_t.Data_t*)@new(12u);
		bool constructed = false;
		_bstr_t.Data_t* data;
		try
		{
			if (allocated != null)
			{
				*(int*)((IntPtr)allocated + 4) = 0;
				*(int*)((IntPtr)allocated + 8) = 1;
				char* text = SysAllocString(s);
				*(int*)allocated = (int)text;
				if (text == null && s != null)
				{
					_com_issue_error(-2147024882);
				}
				data = allocated;
			}
			else
			{
				data = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(allocated);
			}
		}
		*(int*)bstr = (int)data;
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}
		return bstr;
	}

	internal static unsafe void FreeMemory(void* p)
	{
		delete(p);
	}

	internal static void ThrowIfFailed(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	/// <summary>
	/// With fCopy the source is duplicated and keeps its value. Without it the 16 raw bytes are
	/// moved and the source's type tag is zeroed, so the source no longer claims a resource that
	/// now belongs to variant.
	/// </summary>
	internal static unsafe _variant_t* AttachVariant(_variant_t* variant, tagVARIANT* varSrc, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		if (fCopy)
		{
			VariantInit((tagVARIANT*)variant);
			int hr = VariantCopy((tagVARIANT*)variant, varSrc);
			if (hr >= 0)
			{
				return variant;
			}
			_com_issue_error(hr);
		}
		// Moves exactly 16 bytes, the size of a VARIANT.
		memcpy_s((void*)variant, 16u, (void*)varSrc, 16u);
		*(short*)varSrc = 0;
		return variant;
	}

	internal static unsafe void* AllocateMemory(uint sz)
	{
		return @new(sz);
	}

	/// <summary>
	/// With fCopy and a non-null bstr, the string is duplicated by its byte length, so embedded
	/// zeros and odd byte counts survive. Otherwise the block adopts the given pointer and will
	/// free it on release, so the caller gives up ownership.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* InitDataFromBstr(_bstr_t.Data_t* data, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		*(int*)((IntPtr)data + 4) = 0;
		*(int*)((IntPtr)data + 8) = 1;
		if (fCopy && bstr != null)
		{
			char* copy = SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
			*(int*)data = (int)copy;
			if (copy != null)
			{
				return data;
			}
			_com_issue_error(-2147024882);
		}
		*(int*)data = (int)bstr;
		return data;
	}

	/// <summary>
	/// Combines the allocation and rollback of AssignFromWideString with the copy-or-adopt rule of
	/// InitDataFromBstr. The copied flag stops a successful duplicate from being overwritten by the
	/// source pointer.
	/// </summary>
	internal static unsafe _bstr_t* AssignFromBstrCopy(_bstr_t* bstr, char* source, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		_bstr_t.Data_t* allocated = (_bstr_t.Data_t*)@new(12u);
		bool constructed = false;
		_bstr_t.Data_t* data;
		try
		{
			if (allocated != null)
			{
				*(int*)((IntPtr)allocated + 4) = 0;
				*(int*)((IntPtr)allocated + 8) = 1;
				bool copied = false;
				if (fCopy && source != null)
				{
					char* copy = SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
					*(int*)allocated = (int)copy;
					if (copy != null)
					{
						copied = true;
					}
					else
					{
						_com_issue_error(-2147024882);
					}
				}
				if (!copied)
				{
					*(int*)allocated = (int)source;
				}
				data = allocated;
			}
			else
			{
				data = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(allocated);
			}
		}
		*(int*)bstr = (int)data;
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}
		return bstr;
	}

	/// <summary>
	/// The string pointer is the block's first field, so the block's address is also that field's
	/// address.
	/// </summary>
	internal static unsafe char** GetCharPointer(_bstr_t.Data_t* data)
	{
		return (char**)data;
	}

	/// <summary>
	/// Frees the string and the secondary buffer at offset 4 but keeps the block itself;
	/// FreeBstrData does exactly the same.
	/// </summary>
	internal static unsafe void ReleaseBstrData(_bstr_t.Data_t* data)
	{
		uint text = (uint)(*(int*)data);
		if (text != 0u)
		{
			SysFreeString((char*)text);
		}
		uint buffer = (uint)(*(int*)((IntPtr)data + 4));
		if (buffer != 0u)
		{
			FreeMemory2((void*)buffer);
		}
	}

	internal static unsafe void FreeBstrData(_bstr_t.Data_t* data)
	{
		uint text = (uint)(*(int*)data);
		if (text != 0u)
		{
			SysFreeString((char*)text);
		}
		uint buffer = (uint)(*(int*)((IntPtr)data + 4));
		if (buffer != 0u)
		{
			FreeMemory2((void*)buffer);
		}
	}

	/// <summary>
	/// When bit 0 of flags is set, the 12-byte block is deleted as well; the same address is
	/// returned either way.
	/// </summary>
	internal static unsafe void* ReleaseBstrDataAndFree(_bstr_t.Data_t* data, uint flags)
	{
		uint text = (uint)(*(int*)data);
		if (text != 0u)
		{
			SysFreeString((char*)text);
		}
		uint buffer = (uint)(*(int*)((IntPtr)data + 4));
		if (buffer != 0u)
		{
			FreeMemory2((void*)buffer);
		}
		if ((flags & 1u) != 0)
		{
			delete(data);
		}
		return data;
	}

	/// <summary>
	/// When the atomic decrement reaches zero, the string, the secondary buffer and the block are
	/// all freed. Example: two holders share a block with count 2; the first release leaves 1 and
	/// the second frees everything. Returns the count after the decrement.
	/// </summary>
	internal static unsafe uint DecRefBstrData(_bstr_t.Data_t* data)
	{
		uint refCount = (uint)InterlockedDecrement((int*)((IntPtr)data + 8));
		if (refCount == 0u && data != null)
		{
			uint text = (uint)(*(int*)data);
			if (text != 0u)
			{
				SysFreeString((char*)text);
			}
			uint buffer = (uint)(*(int*)((IntPtr)data + 4));
			if (buffer != 0u)
			{
				FreeMemory2((void*)buffer);
			}
			delete(data);
		}
		return refCount;
	}

	/// <summary>
	/// Nulls the slot after dropping its reference, so a second call does nothing;
	/// ReleaseBstrHandle behaves the same.
	/// </summary>
	internal static unsafe void ReleaseBstr(_bstr_t* bstr)
	{
		uint data = (uint)(*(int*)bstr);
		if (data != 0u)
		{
			DecRefBstrData((_bstr_t.Data_t*)data);
			*(int*)bstr = 0;
		}
	}

	internal static unsafe void ReleaseBstrHandle(_bstr_t* bstr)
	{
		uint data = (uint)(*(int*)bstr);
		if (data != 0u)
		{
			DecRefBstrData((_bstr_t.Data_t*)data);
			*(int*)bstr = 0;
		}
	}

	/// <summary>
	/// This method and every accessor member after it up to AllocGCHandle ignore their arguments:
	/// the queries return false and the others do nothing.
	/// </summary>
	internal static unsafe void DisposeRelationalAccessor(ListModelAccessors.CRelationalListModelAccessor* accessor)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CanFetchLimit(ListModelAccessors.CRelationalListModelAccessor* accessor, int limit)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEmptyRelational(ListModelAccessors.CRelationalListModelAccessor* accessor)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ContainsLevels(ListModelAccessors.CRelationalListModelAccessor* accessor, std.dy* levelNames)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsReadOnlyAccessor(ListModelAccessors.CRelationalListModelAccessor* accessor)
	{
		return false;
	}

	internal static unsafe void SetInverted(ListModelAccessors.CRelationalListModelAccessor* accessor, [MarshalAs(UnmanagedType.U1)] bool isInverted)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsGroupedAccessor(ListModelAccessors.CRelationalListModelAccessor* accessor)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasSubtotals(ListModelAccessors.CRelationalListModelAccessor* accessor)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDirtyAccessor(ListModelAccessors.CRelationalListModelAccessor* accessor)
	{
		return false;
	}

	internal static unsafe void SetHierarchy(ListModelAccessors.CRelationalListModelAccessor* accessor, AtlHandle* sHierarchy)
	{
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores it as a 32-bit value in handle. This
	/// must come before SetGCHandleTarget, and FreeGCHandle comes last; the target stays reachable
	/// until then.
	/// </summary>
	[System.Security.SecuritySafeCritical, System.Diagnostics.DebuggerStepThrough]
	internal static unsafe wb* AllocGCHandle(wb* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = (int)value.ToPointer();
		return handle;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot so the slot no longer names a released handle.
	/// </summary>
	[System.Security.SecurityCritical, System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeGCHandle(wb* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Replaces the target of a handle that must already have been allocated.
	/// </summary>
	[System.Security.SecurityCritical, System.Diagnostics.DebuggerStepThrough]
	internal static unsafe wb* SetGCHandleTarget(wb* handle, RelationalListModel t)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Target = t;
		return handle;
	}

	/// <summary>
	/// Casts the target back to RelationalListModel, which is null while no target has been set;
	/// ReadGCHandleTarget is identical.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe RelationalListModel GetGCHandleTarget(wb* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		return (RelationalListModel)gchandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe RelationalListModel ReadGCHandleTarget(wb* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		return (RelationalListModel)gchandle.Target;
	}

	/// <summary>
	/// Passes gyf's result for _Val to gxi with a false flag, and returns the result slot that gxi
	/// fills.
	/// </summary>
	internal static unsafe std.wc* InsertElement(std.pu* list, std.wc* result, std.py* _Val)
	{
		gxi(list, result, gyf((std.rp*)list, _Val), false);
		return result;
	}

	/// <summary>
	/// True when ijj of the left key against iil of the right key is negative; the comparer is
	/// unused, and StringLessThan applies the same test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareLess(std.wd* comparer, AtlHandle* _Left, AtlHandle* _Right)
	{
		return ijj(_Left, iil((NativeCharBuffer*)_Right)) < 0;
	}

	/// <summary>
	/// The list keeps its head node pointer at offset 4; this returns head + 4, and GetSentinelPtr
	/// returns head + 8.
	/// </summary>
	internal static unsafe std.ro._Node** GetHeadNodePtr(std.pu* list)
	{
		return (std.ro._Node**)(*(int*)((IntPtr)list + 4) + 4);
	}

	/// <summary>
	/// The node value starts at offset 12, after three 4-byte fields.
	/// </summary>
	internal static unsafe AtlHandle* GetNodeValue3(std.ro._Node* _Pnode)
	{
		return (AtlHandle*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe void DeallocateNode(std.wf* allocator, std.ro._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe std.we* InitIterator(std.we* iterator, std.ro._Node* _Pnode, std.rp* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal static unsafe std.we* ResetIterator(std.we* iterator)
	{
		gyb((std.px*)iterator);
		return iterator;
	}

	internal static unsafe std.ro._Node* GetIteratorNode(std.px* iterator)
	{
		return (std.ro._Node*)*(int*)iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringLessThan(AtlHandle* str1, AtlHandle* str2)
	{
		return ijj(str1, iil((NativeCharBuffer*)str2)) < 0;
	}

	/// <summary>
	/// Returns a fixed bound that does not depend on the list's contents.
	/// </summary>
	internal static unsafe uint GetMaxSize(std.pu* list)
	{
		return 536870911u;
	}

	internal static unsafe std.ro._Node** GetSentinelPtr(std.pu* list)
	{
		return (std.ro._Node**)(*(int*)((IntPtr)list + 4) + 8);
	}

	internal static unsafe sbyte* GetNodeKeyPtr(std.ro._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 20);
	}

	internal static unsafe std.pw* ClearContainer(std.pw* container)
	{
		gyb((std.px*)container);
		return container;
	}

	internal static unsafe uint GetMaxSizeAlt(std.wh* allocator)
	{
		return 536870911u;
	}

	/// <summary>
	/// Forwarders like this one return their argument unchanged.
	/// </summary>
	internal static unsafe std.py* ForwardValue(std.py* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AtlHandle* ValueAsString(std.py* _Val)
	{
		return (AtlHandle*)_Val;
	}

	internal static unsafe std.py* ForwardValuePtr(std.py* _Val)
	{
		return _Val;
	}

	internal static unsafe std.we* ForwardIterator(std.we* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Passes the count and a zero to gys and returns the memory it gives back.
	/// </summary>
	internal static unsafe std.ro._Node* AllocNodes(std.wf* allocator, uint _Count)
	{
		return gys(_Count, 0);
	}

	internal static unsafe std.we* ForwardIteratorPtr(std.we* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AtlHandle* ForwardStrPtr(AtlHandle* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AtlHandle* ForwardStrPtrAlt(AtlHandle* _Arg)
	{
		return _Arg;
	}
	
	/// <summary>
	/// Follows the same lifecycle as AllocGCHandle and its partners, but the slot's target is an
	/// IReportContext.
	/// </summary>
	[System.Security.SecuritySafeCritical, System.Diagnostics.DebuggerStepThrough]
	internal static unsafe wo* AllocReportContextHandle(wo* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = (int)value.ToPointer();
		return handle;
	}
	
	[System.Security.SecurityCritical, System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeReportContextHandle(wo* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)handle = 0;
	}
	
	[System.Security.SecurityCritical, System.Diagnostics.DebuggerStepThrough]
	internal static unsafe wo* SetReportContext(wo* handle, IReportContext t)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Target = t;
		return handle;
	}
	
	[System.Security.SecuritySafeCritical]
	internal static unsafe IReportContext GetReportContext(wo* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		return (IReportContext)gchandle.Target;
	}
	
	[System.Security.SecuritySafeCritical]
	internal static unsafe IReportContext ReadReportContext(wo* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		return (IReportContext)gchandle.Target;
	}

	/// <summary>
	/// The tree's element count is the field at offset 8.
	/// </summary>
	internal static unsafe uint GetWpSize(std.wp* tree)
	{
		return (uint)(*(int*)((IntPtr)tree + 8));
	}

	internal static unsafe std.rq._Node** GetPzSentinel(std.pz* list)
	{
		return (std.rq._Node**)(*(int*)((IntPtr)list + 4) + 8);
	}

	internal static unsafe std.rq._Node** GetPzHeadPtr(std.pz* list)
	{
		return (std.rq._Node**)(*(int*)((IntPtr)list + 4) + 4);
	}

	internal static unsafe void DeallocateRqNode(std.wq* allocator, std.rq._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe std.wr* InsertWmElement(std.wp* tree, std.wr* result, std.wm* _Val)
	{
		hak(tree, result, hcg((std.wv*)tree, _Val), false);
		return result;
	}

	internal static unsafe std.ws* InsertWsElement(std.pz* list, std.ws* result, AtlHandle* _Val)
	{
		hal(list, result, hch((std.rr*)list, _Val), false);
		return result;
	}

	/// <summary>
	/// The tree keeps its head node pointer at offset 4; this returns head + 4, GetWpRootPtr
	/// returns the head itself, and GetWpSentinelPtr returns head + 8.
	/// </summary>
	internal static unsafe std.wt._Node** GetWpHeadPtr(std.wp* tree)
	{
		return (std.wt._Node**)(*(int*)((IntPtr)tree + 4) + 4);
	}

	/// <summary>
	/// In these nodes single bytes sit at offsets 36 and 37, pointer fields at 0, 4 and 8, and the
	/// value at 12.
	/// </summary>
	internal static unsafe sbyte* GetWtNodeFlagPtr(std.wt._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 37);
	}

	internal static unsafe CGuid* GetWtNodeGuidPtr(std.wt._Node* _Pnode)
	{
		return (CGuid*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe std.wt._Node** GetWtLeftPtr(std.wt._Node* _Pnode)
	{
		return (std.wt._Node**)_Pnode;
	}

	internal static unsafe std.wt._Node** GetWtRightPtr(std.wt._Node* _Pnode)
	{
		return (std.wt._Node**)((IntPtr)_Pnode + 8);
	}

	internal static unsafe std.ww* GetWtNodeValue(std.wt._Node* _Pnode)
	{
		return (std.ww*)((IntPtr)_Pnode + 12);
	}

	/// <summary>
	/// Compares the 16 bytes after offset 4 as four unsigned 32-bit words in order and returns true
	/// when the first unequal word is smaller on the left. Because remaining starts at 3, the loop
	/// advances at most three times and the fourth word is decided by the return. Example: words
	/// (1,5,0,0) against (1,7,0,0) stop at the second word, and 5 &lt; 7 gives true; equal GUIDs
	/// give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareGuidLess(std.wx* comparer, CGuid* _Left, CGuid* _Right)
	{
		uint* left = (uint*)((IntPtr)_Left + 4);
		uint* right = (uint*)((IntPtr)_Right + 4);
		int remaining = 3;
		while (*left == *right)
		{
			left++;
			right++;
			remaining--;
			if (remaining == 0)
			{
				break;
			}
		}
		return *left < *right;
	}

	internal static unsafe void DeallocateWtNode(std.wy* allocator, std.wt._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe std.wu* InitWuIterator(std.wu* iterator, std.wt._Node* _Pnode, std.wv* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal static unsafe std.wu* ResetWuIterator(std.wu* iterator)
	{
		hbz((std.xa*)iterator);
		return iterator;
	}

	/// <summary>
	/// Two iterators are equal when they point at the same node.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualsWz(std.wz* iterator, std.wz* _Right)
	{
		return *(int*)iterator == *(int*)_Right;
	}

	internal static unsafe std.wt._Node* GetXaNode(std.xa* iterator)
	{
		return (std.wt._Node*)*(int*)iterator;
	}

	internal static unsafe NativeElement* GetRqNodeValue(std.rq._Node* _Pnode)
	{
		return (NativeElement*)((IntPtr)_Pnode + 12);
	}

	internal static unsafe NativeElement* ForwardElement(NativeElement* _Val)
	{
		return _Val;
	}

	internal static unsafe std.qa* ResetQaIterator(std.qa* iterator)
	{
		hbw((std.sd*)iterator);
		return iterator;
	}

	internal static unsafe std.rq._Node* GetSdNode(std.sd* iterator)
	{
		return (std.rq._Node*)*(int*)iterator;
	}

	/// <summary>
	/// Returns a fixed bound that does not depend on the tree's contents.
	/// </summary>
	internal static unsafe uint GetWpMaxSize(std.wp* tree)
	{
		return 178956970u;
	}

	internal static unsafe std.wt._Node** GetWpRootPtr(std.wp* tree)
	{
		return (std.wt._Node**)*(int*)((IntPtr)tree + 4);
	}

	internal static unsafe std.wt._Node** GetWpSentinelPtr(std.wp* tree)
	{
		return (std.wt._Node**)(*(int*)((IntPtr)tree + 4) + 8);
	}

	internal static unsafe sbyte* GetWtNodeBytePtr(std.wt._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 36);
	}

	internal static unsafe std.wt._Node** GetWtNodeLeftPtr(std.wt._Node* _Pnode)
	{
		return (std.wt._Node**)((IntPtr)_Pnode + 4);
	}

	internal static unsafe std.wz* InitWzIterator(std.wz* iterator, std.wt._Node* _Pnode, std.wv* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal static unsafe std.wz* ResetWzIterator(std.wz* iterator)
	{
		hbz((std.xa*)iterator);
		return iterator;
	}

	internal static unsafe uint GetPzMaxSize(std.pz* list)
	{
		return 119304647u;
	}

	internal static unsafe sbyte* GetRqNodeBytePtr(std.rq._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 48);
	}

	internal static unsafe uint GetXeMaxSize(std.xe* allocator)
	{
		return 178956970u;
	}

	internal static unsafe std.xa* InitXaIterator(std.xa* iterator, std.wt._Node* _Pnode, std.wv* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal static unsafe CGuid* ForwardGuid(CGuid* _Arg)
	{
		return _Arg;
	}

	internal static unsafe int* ForwardInt(int* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.wm* ForwardWm(std.wm* _Arg)
	{
		return _Arg;
	}

	internal static unsafe CGuid* GetWwGuid(std.ww* _Val)
	{
		return (CGuid*)_Val;
	}

	internal static unsafe std.ww* ForwardWw(std.ww* _Val)
	{
		return _Val;
	}

	internal static unsafe std.wu* ForwardWu(std.wu* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.qa* ForwardQa(std.qa* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.wt._Node* AllocWtNodes(std.wy* allocator, uint _Count)
	{
		return hdb(_Count, 0);
	}

	internal static unsafe std.rq._Node* AllocRqNodes(std.wq* allocator, uint _Count)
	{
		return hdc(_Count, 0);
	}

	/// <summary>
	/// Builds the element with iiu only when the destination is non-null. If iiu throws,
	/// constructed stays false and the finally releases the storage through the two-argument delete
	/// while the exception continues. ConstructElementAlt is identical.
	/// </summary>
	internal static unsafe void ConstructElementInPlace(ElementAllocator* _Alval, NativeElement* _Pdest, AtlHandle* _Src)
	{
		NativeElement* target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				iiu(_Pdest, _Src);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, _Pdest);
			}
		}
	}

	internal static unsafe std.wu* ForwardWuPtr(std.wu* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.qa* ForwardQaPtr(std.qa* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructElementAlt(ElementAllocator* allocator, NativeElement* _Ptr, AtlHandle* _Val)
	{
		NativeElement* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				iiu(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, _Ptr);
			}
		}
	}

	internal static unsafe int* ForwardIntPtr(int* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Uses the same word-by-word ordering as CompareGuidLess, without a comparer argument.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareGuidDataLess(CGuid* guid, CGuid* other)
	{
		uint* left = (uint*)((IntPtr)guid + 4);
		uint* right = (uint*)((IntPtr)other + 4);
		int remaining = 3;
		while (*left == *right)
		{
			left++;
			right++;
			remaining--;
			if (remaining == 0)
			{
				break;
			}
		}
		return *left < *right;
	}

	/// <summary>
	/// Walks the 16 bytes after offset 4 one at a time and returns true only when the first
	/// differing byte is smaller on the left. Identical blocks run until remaining reaches 1 and
	/// return false, and so does a larger first differing byte. Example: bytes 2,9 against 2,10
	/// give true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GuidDataLessOrEqual(CGuid* guid, CGuid* other)
	{
		byte* otherBytes = (byte*)((IntPtr)other + 4);
		uint remaining = 16u;
		byte* guidBytes = (byte*)((IntPtr)guid + 4);
		byte left = *guidBytes;
		byte right = *otherBytes;
		if (left >= right)
		{
			while (left <= right)
			{
				if (remaining == 1u)
				{
					return false;
				}
				remaining -= 1u;
				guidBytes++;
				otherBytes++;
				left = *guidBytes;
				right = *otherBytes;
				if (left < right)
				{
					break;
				}
			}
		}
		return left < right;
	}

	/// <summary>
	/// The container link lives at offset 8 of the subsystem; hgw releases it, and the subscribe
	/// methods read it through hgv.
	/// </summary>
	internal static unsafe void ReleaseSubSystemContainer(CReportingSubSystem* subSystem)
	{
		hgw((xu*)((IntPtr)subSystem + 8));
	}

	/// <summary>
	/// Does nothing unless ijq of the report GUID is positive and a container is attached.
	/// Otherwise it builds the engine context from the 32-bit id at offset 0 and the one-byte page
	/// id at offset 4, copies the GUID text into a managed string, and subscribes.
	/// </summary>
	internal static unsafe void SubscribeVariables(CReportingSubSystem* subSystem, CEngineContextID* engine, AtlHandle* sReportGuid)
	{
		if (ijq((NativeCharBuffer*)sReportGuid) > 0)
		{
			ReportingSubSystemContainer reportingSubSystemContainer = hgv((xu*)((IntPtr)subSystem + 8));
			if (reportingSubSystemContainer != null)
			{
				EngineID engineId = new EngineID((uint)(*(int*)engine));
				PageID pageId = new PageID((uint)(*(byte*)((IntPtr)engine + 4)));
				EngineContextID contextId = new EngineContextID(engineId, pageId);
				string reportGuid = new string(iil((NativeCharBuffer*)sReportGuid));
				reportingSubSystemContainer.SubscribeVariablesEvents(contextId, reportGuid);
			}
		}
	}

	/// <summary>
	/// Mirrors SubscribeVariables exactly, but calls UnsubscribeVariablesEvents.
	/// </summary>
	internal static unsafe void UnsubscribeVariables(CReportingSubSystem* subSystem, CEngineContextID* engine, AtlHandle* sReportGuid)
	{
		if (ijq((NativeCharBuffer*)sReportGuid) > 0)
		{
			ReportingSubSystemContainer reportingSubSystemContainer = hgv((xu*)((IntPtr)subSystem + 8));
			if (reportingSubSystemContainer != null)
			{
				EngineID engineId = new EngineID((uint)(*(int*)engine));
				PageID pageId = new PageID((uint)(*(byte*)((IntPtr)engine + 4)));
				EngineContextID contextId = new EngineContextID(engineId, pageId);
				string reportGuid = new string(iil((NativeCharBuffer*)sReportGuid));
				reportingSubSystemContainer.UnsubscribeVariablesEvents(contextId, reportGuid);
			}
		}
	}
}
