/*
 * Static helpers let native-layout structures reach managed objects and act on raw memory. A
 * stream wrapper keeps its reference count at offset 4 and a stream handle at offset 8, and its
 * read and write helpers pass bytes to and from the managed Stream that handle resolves to.
 * Several handle structs keep a GCHandle in their first 32-bit word, used in the order Allocate,
 * Set, Get, Free. Wide-string helpers share one layout: characters or a heap pointer at offset 0,
 * length at 16 and capacity at 20, where a capacity of 8 or more means the characters live on the
 * heap. The remaining helpers step iterators 4 or 16 bytes at a time, walk element ranges, or
 * return fixed values for accessor and slice queries.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.VisualC;
using ListModelAccessors;
using ListModelEditors;
using Dorveren.Reporting.ExpressionParser;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EvroLix.ObjectModel;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseObjectModel;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using QuateTo.Tools;
using EvroLix.WSDataProvider;

internal partial class Module1
{
	/// <summary>
	/// Returns 0 without reading the wrapper or the flags, so every commit reports success.
	/// </summary>
	internal unsafe static int CommitStream(CStreamWrapper* a, uint grfCommitFlags)
	{
				return 0;
	}
	/// <summary>
	/// Copies cb bytes from the native buffer pv into a managed array one byte at a time, then
	/// writes the whole array to the Stream behind the wrapper's handle. Returns 0 on success and 1
	/// if anything throws, for example when the handle has no target. pcbWritten is set only after
	/// the write completes, and only when the caller supplied it.
	/// </summary>
	internal unsafe static int WriteStreamBytes(CStreamWrapper* a, void* pv, uint cb, uint* pcbWritten)
	{
				uint num;
				try
				{
					// The array is sized from cb, so a cb of 0 writes an empty array and still
					// returns 0.
					byte[] array = new byte[cb];
					num = 0u;
					while (num < cb)
					{
						array[(int) num] = *(byte*) ((int) num + (int) pv);
						num += 1u;
					}
					// The stream handle is the field at byte offset 8 of the wrapper, and
					// ResolveStream reads the GCHandle stored in it.
					Module1.ResolveStream((StreamHandle*) ((int) a + 8)).Write(array, 0, (int) cb);
					// The full cb is reported because Stream.Write either writes every byte or
					// throws.
					if (pcbWritten != null)
					{
						*pcbWritten = cb;
					}
				}
				catch (Exception)
				{
					// Exceptions become the nonzero result 1 instead of reaching native callers,
					// and pcbWritten is then left unchanged.
					int result = 1;
					return result;
				}
				return 0;
	}
	/// <summary>
	/// Reads up to cb bytes from the managed Stream into a temporary array, reports the count
	/// actually read through pcbRead when given, and copies only those bytes into pv. A short read,
	/// for example 3 bytes when cb is 10, leaves the other 7 bytes of pv untouched and still
	/// returns 0. An exception returns 1.
	/// </summary>
	internal unsafe static int ReadStreamBytes(CStreamWrapper* a, void* pv, uint cb, uint* pcbRead)
	{
				int num;
				try
				{
					byte[] array = new byte[cb];
					// Stream.Read may return fewer than cb bytes, and returns 0 at the end of the
					// stream. num2 carries that count to the copy loop.
					int num2 = Module1.ResolveStream((StreamHandle*) ((int) a + 8)).Read(array, 0, (int) cb);
					if (pcbRead != null)
					{
						*pcbRead = (uint) num2;
					}
					// Only num2 bytes are copied, so bytes of pv past the read count keep their
					// previous contents.
					num = 0;
					while (num < num2)
					{
						*(byte*) (num + (int) pv) = array[num];
						num++;
					}
				}
				catch (Exception)
				{
					int result = 1;
					return result;
				}
				return 0;
	}
	/// <summary>
	/// Increments the int at offset 4 of the wrapper and returns the new value, so a count of 1
	/// becomes 2 and 2 is returned.
	/// </summary>
	internal unsafe static uint AddStreamRef(CStreamWrapper* a)
	{
				int num = *(int*) ((int) a + 4) + 1;
				int result = num;
				*(int*) ((int) a + 4) = num;
				return (uint) result;
	}
	/// <summary>
	/// Decrements the count at offset 4 and returns what remains. A count already at 0 is left
	/// alone and 0 is returned.
	/// </summary>
	internal unsafe static uint ReleaseStreamRef(CStreamWrapper* a)
	{
	    int value_ = *(int*) ((int) a + 4);
	    if ((uint) value_ == 0u)
	    {
	        return 0u;
	    }
	    // At a count of 1 the wrapper goes to cen and is then deleted. The count is not written
	    // back, and a must not be used after this returns 0.
	    if ((uint) value_ == 1u)
	    {
	        cen(a);
	        delete((void*) a);
	        return 0u;
	    }
	    // Otherwise the count drops by one, e.g. 3 becomes 2, and the new value is stored and
	    // returned.
	    uint remaining = (uint) (value_ - 1);
	    *(int*) ((int) a + 4) = (int) remaining;
	    return remaining;
	}
	/// <summary>
	/// Returns the pointer unchanged, only typed as IStream.
	/// </summary>
	internal unsafe static IStream* AsIStream(IStream* a)
	{
				return a;
	}
	/// <summary>
	/// Returns the pointer unchanged, only typed as ISequentialStream.
	/// </summary>
	internal unsafe static ISequentialStream* AsISequentialStream(ISequentialStream* a)
	{
				return a;
	}
	/// <summary>
	/// Allocates a GCHandle with no target and stores it in the first word of a. GetSubSystemTarget
	/// returns null until SetSubSystemTarget has run, and each handle allocated here must later go
	/// through FreeSubSystemHandle to be released.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ClientCacheHandle* AllocateSubSystemHandle(ClientCacheHandle* a)
	{
				IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
				*(int*) a = (int) intPtr.ToPointer();
				return a;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeSubSystemHandle(ClientCacheHandle* a)
	{
				// Rebuilds the GCHandle from the stored word, frees it and zeroes the slot, so the
				// freed handle value is not left in the struct.
				IntPtr value = new IntPtr(*(int*) a);
				((GCHandle) value).Free();
				*(int*) a = 0;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ClientCacheHandle* SetSubSystemTarget(ClientCacheHandle* a, IOlapSubSystem t)
	{
				// Retargets the existing handle to t without allocating a new one. Setting Target
				// on a copy of the GCHandle struct is enough because the target lives in the
				// runtime's handle table.
				IntPtr value = new IntPtr(*(int*) a);
				GCHandle handle = (GCHandle) value;
				handle.Target = t;
				return a;
	}
	[SecuritySafeCritical]
	internal unsafe static IOlapSubSystem GetSubSystemTarget(ClientCacheHandle* a)
	{
				// Returns the current target cast to IOlapSubSystem. The result is null until
				// SetSubSystemTarget has run on this slot.
				IntPtr value = new IntPtr(*(int*) a);
				return (IOlapSubSystem) ((GCHandle) value).Target;
	}
	/// <summary>
	/// Follows the subsystem handle's Allocate, Set, Get, Free order, here holding the Stream used
	/// by WriteStreamBytes and ReadStreamBytes.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static StreamHandle* AllocateStreamHandle(StreamHandle* a)
	{
				IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
				*(int*) a = (int) intPtr.ToPointer();
				return a;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeStreamHandle(StreamHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				((GCHandle) value).Free();
				*(int*) a = 0;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static StreamHandle* SetStreamTarget(StreamHandle* a, Stream t)
	{
				IntPtr value = new IntPtr(*(int*) a);
				GCHandle handle = (GCHandle) value;
				handle.Target = t;
				return a;
	}
	[SecuritySafeCritical]
	internal unsafe static Stream GetStreamTarget(StreamHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				return (Stream) ((GCHandle) value).Target;
	}
	/// <summary>
	/// Reads the same target as GetStreamTarget. The read and write helpers call this one, and a
	/// missing target surfaces there as an exception that becomes result 1.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Stream ResolveStream(StreamHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				return (Stream) ((GCHandle) value).Target;
	}
	internal unsafe static IUnknown* AsIUnknown(IUnknown* a)
	{
				return a;
	}
	/// <summary>
	/// Compares two GUIDs byte by byte and returns 1 only when all 16 bytes match, 0 at the first
	/// difference. The first check rejects b &lt; b2, and the loop runs while b &lt;= b2 and breaks
	/// on b &lt; b2, so it keeps going only on equal bytes.
	/// </summary>
	internal unsafe static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
				byte b = *(byte*) rguid1;
				byte b2 = *(byte*) rguid2;
				if (b >= b2)
				{
					// offset is the fixed distance between the two GUIDs. ptr walks through
					// rguid2, and ptr plus offset reads the matching byte of rguid1.
					int offset = (int) rguid1 - (int) rguid2;
					uint num = 16u;
					_GUID* ptr = rguid2;
					while (b <= b2)
					{
						// num counts the bytes not yet confirmed. It starts at 16 and drops once
						// per further byte compared, so it reaches 1 only after bytes 0 through 15
						// have all matched.
						if (num == 1u)
						{
							return 1;
						}
						num -= 1u;
						ptr = (_GUID*) ((int) ptr + 1);
						b = *(byte*) (offset + (int) ptr);
						b2 = *(byte*) ptr;
						if (b < b2)
						{
							break;
						}
					}
				}
				return 0;
	}
	/// <summary>
	/// Returns a and ignores b.
	/// </summary>
	internal unsafe static IServerListModelEditor* PassEditorPointer(IServerListModelEditor* a, IServerListModelEditor* b)
	{
				return a;
	}
	/// <summary>
	/// Returns a and ignores b.
	/// </summary>
	internal unsafe static CListModelEditorsFactory* PassEditorFactoryPointer(CListModelEditorsFactory* a, CListModelEditorsFactory* b)
	{
				return a;
	}
	/// <summary>
	/// Passes the shared pointer, viewed as its base type, to cfz.
	/// </summary>
	internal unsafe static void ResetSharedCount(std.tr1.EditorSharedPtr* a)
	{
				Module1.cfz((std.tr1.SharedPtrBase*) a);
	}
	/// <summary>
	/// Zeroes both words of the shared pointer, at offsets 0 and 4, before handing it and _Px to
	/// cgc, so cgc starts from an empty pair.
	/// </summary>
	internal unsafe static std.tr1.EditorSharedPtr* InitSharedPointer(std.tr1.EditorSharedPtr* a, CServerListModelEditor* _Px)
	{
				*(int*) a = 0;
				*(int*) ((int) a + 4) = 0;
				Module1.cgc(a, _Px);
				return a;
	}
	/// <summary>
	/// Zeroes the words at offsets 0 and 4 and returns the same pointer.
	/// </summary>
	internal unsafe static std.tr1.SharedPtrBase* InitSharedCountBlock(std.tr1.SharedPtrBase* a)
	{
				*(int*) a = 0;
				*(int*) ((int) a + 4) = 0;
				return a;
	}
	/// <summary>
	/// Passes the editor to hvb, then frees its memory only when bit 0 of b is set. With b = 0 only
	/// hvb runs. The pointer is returned in both cases and must not be dereferenced after a freeing
	/// call.
	/// </summary>
	internal unsafe static void* DeleteEditor(CServerListModelEditor* a, uint b)
	{
				hvb(a);
				if ((b & 1u) != 0u)
				{
					delete((void*) a);
				}
				return (void*) a;
	}
	/// <summary>
	/// Reads the editor pointer stored at offset 12 of the count block. A null pointer is skipped;
	/// otherwise the editor goes to hvb and is then deleted.
	/// </summary>
	internal unsafe static void ReleaseEditorSlot(std.tr1.EditorRefCount* a)
	{
				CServerListModelEditor* ptr = (CServerListModelEditor*) (*(int*) ((int) a + 12));
				if (ptr != null)
				{
					hvb(ptr);
					delete((void*) ptr);
				}
	}
	/// <summary>
	/// Passes the shared pointer, the editor as its interface type and the count block to cgk.
	/// </summary>
	internal unsafe static void StoreEditorCount(std.tr1.EditorSharedPtr* a, CServerListModelEditor* _Px, std.tr1._Ref_count_base* _Rx)
	{
				Module1.cgk((std.tr1.SharedPtrBase*) a, (IServerListModelEditor*) _Px, _Rx);
	}
	/// <summary>
	/// Does nothing with either pointer.
	/// </summary>
	internal unsafe static void NoOpCopy(void* a, void* b)
	{
	}
	/// <summary>
	/// Returns null for any type_info.
	/// </summary>
	internal unsafe static void* TypeInfoOf(std.tr1._Ref_count_base* a, type_info* b)
	{
				return null;
	}
	/// <summary>
	/// Returns a and ignores b.
	/// </summary>
	internal unsafe static IListModelAccesor* PassListAccessorPointer(IListModelAccesor* a, IListModelAccesor* b)
	{
				return a;
	}
	/// <summary>
	/// Returns a and ignores b.
	/// </summary>
	internal unsafe static IRelationalListModelAccessor* PassRelationalAccessorPointer(IRelationalListModelAccessor* a, IRelationalListModelAccessor* b)
	{
				return a;
	}
	/// <summary>
	/// Returns a and ignores b.
	/// </summary>
	internal unsafe static CListModelFactory* PassAccessorFactoryPointer(CListModelFactory* a, CListModelFactory* b)
	{
				return a;
	}
	/// <summary>
	/// Does nothing with the accessor.
	/// </summary>
	internal unsafe static void ResetBisAccessor(CBisListModelAccessor* a)
	{
	}
	/// <summary>
	/// Returns false for every limit.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryAdvanceAccessor(CBisListModelAccessor* a, int limit)
	{
				return false;
	}
	/// <summary>
	/// Returns false, so the accessor never reports more items.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasMoreAccessorItems(CBisListModelAccessor* a)
	{
				return false;
	}
	/// <summary>
	/// Returns false for any level names, including an empty vector.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanBindLevelNames(CBisListModelAccessor* a, std.Vector* levelNames)
	{
				return false;
	}
	/// <summary>
	/// Returns false whatever the accessor state.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAccessorAtEnd(CBisListModelAccessor* a)
	{
				return false;
	}
	/// <summary>
	/// Ignores isInverted, so IsInvertedSort still returns false after SetInvertedSort(a, true).
	/// </summary>
	internal unsafe static void SetInvertedSort(CBisListModelAccessor* a, [MarshalAs(UnmanagedType.U1)] bool isInverted)
	{
	}
	/// <summary>
	/// Returns false in every case.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsInvertedSort(CBisListModelAccessor* a)
	{
				return false;
	}
	/// <summary>
	/// Returns false, so the accessor never reports being empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAccessorEmpty(CBisListModelAccessor* a)
	{
				return false;
	}
	/// <summary>
	/// Returns false for any accessor.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanAccessorSeek(CBisListModelAccessor* a)
	{
				return false;
	}
	/// <summary>
	/// Does nothing with the hierarchy handle.
	/// </summary>
	internal unsafe static void BindHierarchy(CBisListModelAccessor* a, AtlHandle* sHierarchy)
	{
	}
	/// <summary>
	/// Follows the same GCHandle slot order, here holding a BISListModel.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ListModelHandle* AllocateListModelHandle(ListModelHandle* a)
	{
				IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
				*(int*) a = (int) intPtr.ToPointer();
				return a;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeListModelHandle(ListModelHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				((GCHandle) value).Free();
				*(int*) a = 0;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ListModelHandle* SetListModelTarget(ListModelHandle* a, BISListModel t)
	{
				IntPtr value = new IntPtr(*(int*) a);
				GCHandle handle = (GCHandle) value;
				handle.Target = t;
				return a;
	}
	[SecuritySafeCritical]
	internal unsafe static BISListModel GetListModelTarget(ListModelHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				return (BISListModel) ((GCHandle) value).Target;
	}
	/// <summary>
	/// Reads the same target as GetListModelTarget. The cast yields null while no target is set and
	/// throws InvalidCastException if the target is some other type.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static BISListModel ResolveListModel(ListModelHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				return (BISListModel) ((GCHandle) value).Target;
	}
	/// <summary>
	/// Returns whatever AfxGetStringManager returns.
	/// </summary>
	internal unsafe static ATL.IAtlStringMgr* GetStringManager()
	{
				return AfxGetStringManager();
	}
	/// <summary>
	/// Puts a into the empty inline form first (capacity 7, length 0, zero in the first character).
	/// It then passes a, _Right, start 0 and count 4294967295, which is uint.MaxValue, to cie.
	/// </summary>
	[SpecialName]
	internal unsafe static WideString* AssignString(WideString* a, WideString* _Right)
	{
				*(int*) ((int) a + 20) = 7;
				*(int*) ((int) a + 16) = 0;
				*(short*) a = 0;
				Module1.cie(a, _Right, 0u, 4294967295u);
				return a;
	}
	/// <summary>
	/// Measures the zero-terminated UTF-16 text at _Ptr in 2-byte steps, then passes _Ptr and the
	/// length to cic. For "abc" the scan ends 6 bytes past _Ptr, and 6 &gt;&gt; 1 gives a length of
	/// 3.
	/// </summary>
	internal unsafe static WideString* AssignCStringPtr(WideString* a, char* _Ptr)
	{
				char* ptr = _Ptr;
				// An empty string skips the loop, so ptr stays at _Ptr and the length is 0.
				if (*(short*) _Ptr != 0)
				{
					do
					{
						ptr = (char*) ((int) ptr + 2);
					}
					while (*(short*) ptr != 0);
				}
				uint num = (uint) (((int) ptr - (int) _Ptr) >> 1);
				return Module1.cic(a, _Ptr, num);
	}
	/// <summary>
	/// Passes _Right, start 0 and count 4294967295 to cic, without first resetting a as
	/// AssignString does.
	/// </summary>
	internal unsafe static WideString* AssignStringCopy(WideString* a, WideString* _Right)
	{
				return Module1.cic(a, _Right, 0u, 4294967295u);
	}
	/// <summary>
	/// Tells whether _Ptr points into a's current characters, from the first character up to but
	/// not including the terminator at first + length*2 bytes. With length 5 at address 1000,
	/// addresses 1000 through 1009 give true, 1010 gives false, and null always gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPointerInString(WideString* a, char* _Ptr)
	{
				if (_Ptr == null)
				{
					return false;
				}
				// The capacity at offset 20 picks the storage. At 8 or more, offset 0 holds a heap
				// pointer; below 8, the characters start at a itself.
				uint value = (uint) (*(int*) ((int) a + 20));
				char* value_;
				if (value >= 8u)
				{
					value_ = (char*) (*(int*) a);
				}
				else
				{
					value_ = (char *)(a);
				}
				if ((uint) _Ptr >= (uint) value_)
				{
					char* ptr;
					if (value >= 8u)
					{
						ptr = (char*) (*(int*) a);
					}
					else
					{
						ptr = (char *)(a);
					}
					// The length at offset 16 counts 2-byte characters, hence the factor 2.
					if ((uint) (*(int*) ((int) a + 16) * 2 + (int) ptr) > (uint) _Ptr)
					{
						return true;
					}
				}
				return false;
	}
	/// <summary>
	/// Returns the number of 16-bit units before the first zero unit, not counting the terminator:
	/// 3 for "abc" and 0 for an empty string.
	/// </summary>
	internal unsafe static uint MeasureCString(char* _First)
	{
				char* ptr = _First;
				if (*(short*) _First != 0)
				{
					do
					{
						ptr = (char*) ((int) ptr + 2);
					}
					while (*(short*) ptr != 0);
				}
				return (uint) (((int) ptr - (int) _First) >> 1);
	}
	/// <summary>
	/// Uses the same length scan as MeasureCString, then passes _Ptr and that length to cie.
	/// </summary>
	internal unsafe static WideString* AssignCStringBuffer(WideString* a, char* _Ptr)
	{
				char* ptr = _Ptr;
				if (*(short*) _Ptr != 0)
				{
					do
					{
						ptr = (char*) ((int) ptr + 2);
					}
					while (*(short*) ptr != 0);
				}
				uint num = (uint) (((int) ptr - (int) _Ptr) >> 1);
				return Module1.cie(a, _Ptr, num);
	}
	/// <summary>
	/// Same code as AssignCStringBuffer: the measured length and _Ptr go to cie.
	/// </summary>
	internal unsafe static WideString* AppendCString(WideString* a, char* _Ptr)
	{
				char* ptr = _Ptr;
				if (*(short*) _Ptr != 0)
				{
					do
					{
						ptr = (char*) ((int) ptr + 2);
					}
					while (*(short*) ptr != 0);
				}
				uint length = (uint) (((int) ptr - (int) _Ptr) >> 1);
				return Module1.cie(a, _Ptr, length);
	}
	/// <summary>
	/// Returns a and ignores b.
	/// </summary>
	[SpecialName]
	internal unsafe static std.WideAllocator* AssignAllocator(std.WideAllocator* a, std.WideAllocator* b)
	{
				return a;
	}
	/// <summary>
	/// Returns a and ignores _Al.
	/// </summary>
	internal unsafe static std.WideAllocatorProxy* ConvertAllocator(std.WideAllocatorProxy* a, std.WideAllocator* _Al)
	{
				return a;
	}
	/// <summary>
	/// Returns the same pointer.
	/// </summary>
	internal unsafe static std.WideAllocator* CopyAllocator(std.WideAllocator* a)
	{
				return a;
	}
	/// <summary>
	/// Puts the string into the empty inline form: capacity 7, length 0 and a zero in the first
	/// character. Unlike ClearString, it does not delete a heap buffer first.
	/// </summary>
	internal unsafe static WideString* ResetString(WideString* a)
	{
				*(int*) ((int) a + 20) = 7;
				*(int*) ((int) a + 16) = 0;
				*(short*) a = 0;
				return a;
	}
	/// <summary>
	/// Compares _N 16-bit units as unsigned values and returns -1 or 1 at the first difference. It
	/// returns 0 when all units match or _N is 0. For "ab" against "ac" with _N 2, 0x62 is below
	/// 0x63, giving -1.
	/// </summary>
	internal unsafe static int CompareWideMemory(char* _S1, char* _S2, uint _N)
	{
				if (0u < _N)
				{
					do
					{
						if (*(ushort*) _S1 != *(ushort*) _S2)
						{
							int num = -1;
							// Equal units are already excluded by the outer check, so >= here
							// means greater, and the sign flips to 1.
							if (*(ushort*) _S1 >= *(ushort*) _S2)
							{
								num = -num;
							}
							return num;
						}
						_S1 = (char*) ((int) _S1 + 2);
						_S2 = (char*) ((int) _S2 + 2);
						_N -= 1u;
					}
					while (0u < _N);
				}
				return 0;
	}
	/// <summary>
	/// Same comparison as CompareWideMemory, walking local copies of the pointers and count instead
	/// of the parameters.
	/// </summary>
	internal unsafe static int CompareWideRange(char* _First1, char* _First2, uint _Count)
	{
				uint num = _Count;
				char* ptr = _First2;
				char* ptr2 = _First1;
				if (0u < _Count)
				{
					do
					{
						if (*(ushort*) ptr2 != *(ushort*) ptr)
						{
							int num2 = -1;
							if (*(ushort*) ptr2 >= *(ushort*) ptr)
							{
								num2 = -num2;
							}
							return num2;
						}
						ptr2 = (char*) ((int) ptr2 + 2);
						ptr = (char*) ((int) ptr + 2);
						num -= 1u;
					}
					while (0u < num);
				}
				return 0;
	}
	/// <summary>
	/// Takes _Right's characters from its heap pointer or its inline buffer, depending on the
	/// capacity at offset 20. It then passes a, position 0, a's full length, those characters and
	/// _Right's length to cil.
	/// </summary>
	internal unsafe static int CompareStrings(WideString* a, WideString* _Right)
	{
				uint value = (uint) (*(int*) ((int) _Right + 16));
				char* ptr;
				if ((uint) (*(int*) ((int) _Right + 20)) >= 8u)
				{
					ptr = (char*) (*(int*) _Right);
				}
				else
				{
					ptr = (char *)(_Right);
				}
				return Module1.cil(a, 0u, (uint)(*(int*) ((int) a + 16)), ptr, value);
	}
	/// <summary>
	/// The length in characters is the int at offset 16.
	/// </summary>
	internal unsafe static uint GetStringLength(WideString* a)
	{
				return (uint) (*(int*) ((int) a + 16));
	}
	/// <summary>
	/// Shifting _N left by one gives the byte count, so 5 characters move 10 bytes. memmove copies
	/// correctly even when the ranges overlap.
	/// </summary>
	internal unsafe static char* wmemmove(char* _S1, char* _S2, uint _N)
	{
				return (char*) memmove((void*) _S1, (void*) _S2, _N << 1);
	}
	/// <summary>
	/// Same as wmemmove: _Count &lt;&lt; 1 bytes are moved with memmove.
	/// </summary>
	internal unsafe static char* MoveWideRange(char* _First1, char* _First2, uint _Count)
	{
				return (char*) memmove((void*) _First1, (void*) _First2, _Count << 1);
	}
	/// <summary>
	/// Returns the fixed value 2147483647 for any allocator.
	/// </summary>
	internal unsafe static uint GetMaxAllocatorSize(std.WideAllocator* a)
	{
				return unchecked((uint) 2147483647L);
	}
	/// <summary>
	/// Returns the fixed value 2147483646, one below the allocator maximum.
	/// </summary>
	internal unsafe static uint GetMaxStringSize(WideString* a)
	{
				return unchecked((uint) 2147483646L);
	}
	/// <summary>
	/// Passes _Count and 0 to ciw and returns its result.
	/// </summary>
	internal unsafe static char* AllocateWideBuffer(std.WideAllocator* a, uint _Count)
	{
				return Module1.ciw(_Count, 0);
	}
	/// <summary>
	/// Passes _Right, start 0 and count 4294967295 to cie. The call matches AssignString's, but
	/// here a is not reset first.
	/// </summary>
	internal unsafe static WideString* AppendString(WideString* a, WideString* _Right)
	{
				return Module1.cie(a, _Right, 0u, 4294967295u);
	}
	/// <summary>
	/// Does nothing.
	/// </summary>
	internal unsafe static void DestroyAllocator(std.WideAllocatorProxy* a)
	{
	}
	/// <summary>
	/// Deletes _Ptr; the allocator and count are not used.
	/// </summary>
	internal unsafe static void DeallocateWideBuffer(std.WideAllocator* a, char* _Ptr, uint count)
	{
				delete((void*) _Ptr);
	}
	/// <summary>
	/// Copies one 16-bit unit from _Right to _Left.
	/// </summary>
	internal unsafe static void AssignWideChar(char* _Left, char* _Right)
	{
				*(ushort*) _Left = *(ushort*) _Right;
	}
	/// <summary>
	/// Stores _Newsize as the length and writes a zero terminator at byte _Newsize*2 of the active
	/// buffer. It does not grow the buffer, so _Newsize must not exceed the capacity stored at
	/// offset 20.
	/// </summary>
	internal unsafe static void ResizeStringBuffer(WideString* a, uint _Newsize)
	{
				*(int*) ((int) a + 16) = (int) _Newsize;
				char* ptr;
				if ((uint) (*(int*) ((int) a + 20)) >= 8u)
				{
					ptr = (char*) (*(int*) a);
				}
				else
				{
					ptr = (char *)(a);
				}
				*(short*) ((int) ((_Newsize << 1) + (uint) ptr))= 0;
	}
	/// <summary>
	/// Deletes the heap buffer when the capacity is 8 or more, then resets the string like
	/// ResetString. The check must run before the reset, because the reset overwrites both the
	/// capacity and the heap pointer at offset 0.
	/// </summary>
	internal unsafe static void ClearString(WideString* a)
	{
	    if ((uint) (*(int*) ((uint) a + 20)) >= 8u)
	    {
	        delete((void*) (*(int*) a));
	    }

	    *(int*) ((uint) a + 20) = 7;
	    *(int*) ((uint) a + 16) = 0;
	    *(short*) ((uint) a + 0) = 0;
	}

	/// <summary>
	/// Does nothing with either iterator.
	/// </summary>
	internal unsafe static void CopyAllocatorTo(std.PointerIterator* a, std.PointerIterator* b)
	{
	}
	/// <summary>
	/// Equal when the stored addresses in the first words match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocatorEquals(std.PointerIterator* a, std.PointerIterator* _Right)
	{
				return *(int*) a == *(int*) _Right;
	}
	/// <summary>
	/// Not equal when the stored addresses in the first words differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocatorNotEquals(std.PointerIterator* a, std.PointerIterator* _Right)
	{
				return *(int*) a != *(int*) _Right;
	}
	/// <summary>
	/// Returns _Arg unchanged.
	/// </summary>
	internal unsafe static AtlHandle* PassIteratorThrough(AtlHandle* _Arg)
	{
				return _Arg;
	}
	/// <summary>
	/// Calls iiq on each 4-byte element from _First up to _Last, paired with the matching slot at
	/// _Dest, and returns the slot just past the last one written. An empty range returns _Dest
	/// unchanged. _Last must be reachable from _First in 4-byte steps for the loop to end.
	/// </summary>
	internal unsafe static AtlHandle* CopyIteratorsTagged(AtlHandle* _First, AtlHandle* _Last, AtlHandle* _Dest, std._Nonscalar_ptr_iterator_tag tag)
	{
				if (_First != _Last)
				{
					do
					{
						Module1.iiq(_Dest, _First);
						_Dest = (AtlHandle*)((int) _Dest + 4);
						_First = (AtlHandle*)((int) _First + 4);
					}
					while (_First != _Last);
				}
				return _Dest;
	}
	/// <summary>
	/// Same loop without the tag. Copying 3 elements to address 200 returns 212.
	/// </summary>
	internal unsafe static AtlHandle* CopyIteratorRange(AtlHandle* _First, AtlHandle* _Last, AtlHandle* _Dest)
	{
				AtlHandle* ptr = _Dest;
				AtlHandle* ptr2 = _First;
				if (_First != _Last)
				{
					do
					{
						Module1.iiq(ptr, ptr2);
						ptr = (AtlHandle*)((int) ptr + 4);
						ptr2 = (AtlHandle*)((int) ptr2 + 4);
					}
					while (ptr2 != _Last);
				}
				return ptr;
	}
	/// <summary>
	/// Passes a to iim, then deletes it only when bit 0 of b is set. The pointer is returned either
	/// way.
	/// </summary>
	internal unsafe static void* DestroyIterator(AtlHandle* a, uint b)
	{
				Module1.iim(a);
				if ((b & 1u) != 0u)
				{
					delete((void*) a);
				}
				return (void*) a;
	}
	/// <summary>
	/// Passes _Ptr to iim.
	/// </summary>
	internal unsafe static void DestroyElement(AtlHandle* _Ptr)
	{
				Module1.iim(_Ptr);
	}
	/// <summary>
	/// Passes _Ptr to iim; the allocator is not used.
	/// </summary>
	internal unsafe static void DestroyElementAt(std.ElementAllocator* a, AtlHandle* _Ptr)
	{
				Module1.iim(_Ptr);
	}
	/// <summary>
	/// Passes _Pdest to iim; _Alval is not used.
	/// </summary>
	internal unsafe static void DestroyElementPointer(std.ElementAllocator* _Alval, AtlHandle* _Pdest)
	{
				Module1.iim(_Pdest);
	}
	/// <summary>
	/// Calls iim on each 4-byte element from _First up to, but not including, _Last. An empty range
	/// does nothing.
	/// </summary>
	internal unsafe static void DestroyElementRangeTagged(AtlHandle* _First, AtlHandle* _Last, std.ElementAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
				if (_First != _Last)
				{
					do
					{
						Module1.iim(_First);
						_First = (AtlHandle*)((int) _First + 4);
					}
					while (_First != _Last);
				}
	}
	/// <summary>
	/// Returns a default tag whatever the two pointers are.
	/// </summary>
	internal unsafe static std._Nonscalar_ptr_iterator_tag GetIteratorTag(AtlHandle* a, AtlHandle* b)
	{
				std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
				return result;
	}
	/// <summary>
	/// Same walk as DestroyElementRangeTagged; the allocator is not used.
	/// </summary>
	internal unsafe static void DestroyElementRange(AtlHandle* _First, AtlHandle* _Last, std.ElementAllocator* _Al)
	{
				AtlHandle* ptr = _First;
				if (_First != _Last)
				{
					do
					{
						Module1.iim(ptr);
						ptr = (AtlHandle*)((int) ptr + 4);
					}
					while (ptr != _Last);
				}
	}
	/// <summary>
	/// Same walk over 4-byte elements; the vector pointer a is not used.
	/// </summary>
	internal unsafe static void DestroyRange(std.Vector* a, AtlHandle* _First, AtlHandle* _Last)
	{
				AtlHandle* ptr = _First;
				if (_First != _Last)
				{
					do
					{
						Module1.iim(ptr);
						ptr = (AtlHandle*)((int) ptr + 4);
					}
					while (ptr != _Last);
				}
	}
	/// <summary>
	/// Copies the word at offset 4 of the vector into b and returns b.
	/// </summary>
	internal unsafe static std.VectorIterator* ConvertIteratorToPointer(std.Vector* a, std.VectorIterator* b)
	{
				*(int*) b = *(int*) ((int) a + 4);
				return b;
	}
	/// <summary>
	/// Does nothing.
	/// </summary>
	internal unsafe static void NoOpIterator(std._Iterator_base0* a, void* b)
	{
	}
	/// <summary>
	/// Stores _Parg as the iterator's only word; the container pointer is ignored.
	/// </summary>
	internal unsafe static std.PointerIterator* InitIteratorFromPointer(std.PointerIterator* a, AtlHandle* _Parg, std._Container_base0* _Pvector)
	{
				*(int*) a = (int) _Parg;
				return a;
	}
	/// <summary>
	/// Stores _Parg as the iterator's only word; the container pointer is ignored.
	/// </summary>
	internal unsafe static std.VectorIterator* InitIteratorWithContainer(std.VectorIterator* a, AtlHandle* _Parg, std._Container_base0* _Pvector)
	{
				*(int*) a = (int) _Parg;
				return a;
	}
	/// <summary>
	/// Copies the vector's first word into b and returns b.
	/// </summary>
	internal unsafe static std.VectorIterator* ConvertToIterator(std.Vector* a, std.VectorIterator* b)
	{
				*(int*) b = *(int*) a;
				return b;
	}
	/// <summary>
	/// Copies the five ints at offsets 4 through 20 from other into a, then passes the cell
	/// properties at offset 24 of both slices to cqx. The word at offset 0 of a keeps its value.
	/// </summary>
	internal unsafe static CSlice* CopySliceFrom(CSlice* a, CSlice* other)
	{
				*(int*) ((int) a + 4) = *(int*) ((int) other + 4);
				*(int*) ((int) a + 8) = *(int*) ((int) other + 8);
				*(int*) ((int) a + 12) = *(int*) ((int) other + 12);
				*(int*) ((int) a + 16) = *(int*) ((int) other + 16);
				*(int*) ((int) a + 20) = *(int*) ((int) other + 20);
				Module1.cqx((CCellProperties*)((int) a + 24), (CCellProperties*)((int) other + 24));
				return a;
	}
	/// <summary>
	/// Returns 0 for any coordinates and dimensions.
	/// </summary>
	internal unsafe static int CheckCoordinates(CSlice* a, ElementVector* vCoords, std.CoordinateDimensions* vvCoorVarDims)
	{
				return 0;
	}
	/// <summary>
	/// Returns false for any slice.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSliceEmpty(CSlice* a)
	{
				return false;
	}
	/// <summary>
	/// Returns false for any slice, so a slice reports neither empty nor valid.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSliceValid(CSlice* a)
	{
				return false;
	}
	/// <summary>
	/// Allocates an empty GCHandle slot for an OVConnection; a target is attached later with
	/// SetOvConnectionTarget.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ConnectionWrapper* AllocateOvConnectionHandle(ConnectionWrapper* a)
	{
				IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
				*(int*) a = (int) intPtr.ToPointer();
				return a;
	}
	/// <summary>
	/// Frees the handle and zeroes the slot.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeOvConnectionHandle(ConnectionWrapper* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				((GCHandle) value).Free();
				*(int*) a = 0;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ConnectionWrapper* SetOvConnectionTarget(ConnectionWrapper* a, OVConnection t)
	{
				IntPtr value = new IntPtr(*(int*) a);
				GCHandle handle = (GCHandle) value;
				handle.Target = t;
				return a;
	}
	/// <summary>
	/// Allocates an empty GCHandle slot for an IApplicationConnection, following the same Allocate,
	/// Set, Get, Free order.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static AppConnectionHandle* AllocateAppConnectionHandle(AppConnectionHandle* a)
	{
				IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
				*(int*) a = (int) intPtr.ToPointer();
				return a;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeAppConnectionHandle(AppConnectionHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				((GCHandle) value).Free();
				*(int*) a = 0;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static AppConnectionHandle* SetAppConnectionTarget(AppConnectionHandle* a, IApplicationConnection t)
	{
				IntPtr value = new IntPtr(*(int*) a);
				GCHandle handle = (GCHandle) value;
				handle.Target = t;
				return a;
	}
	/// <summary>
	/// Returns null until SetAppConnectionTarget has run on this slot.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static IApplicationConnection GetAppConnectionTarget(AppConnectionHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				return (IApplicationConnection) ((GCHandle) value).Target;
	}
	/// <summary>
	/// Allocates an empty GCHandle slot for an IOlapCellDataReader, following the same slot order.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static CellReaderHandle* AllocateCellReaderHandle(CellReaderHandle* a)
	{
				IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
				*(int*) a = (int) intPtr.ToPointer();
				return a;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeCellReaderHandle(CellReaderHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				((GCHandle) value).Free();
				*(int*) a = 0;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static CellReaderHandle* SetCellReaderTarget(CellReaderHandle* a, IOlapCellDataReader t)
	{
				IntPtr value = new IntPtr(*(int*) a);
				GCHandle handle = (GCHandle) value;
				handle.Target = t;
				return a;
	}
	[SecuritySafeCritical]
	internal unsafe static IOlapCellDataReader GetCellReaderTarget(CellReaderHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				return (IOlapCellDataReader) ((GCHandle) value).Target;
	}
	/// <summary>
	/// Unlike the other Allocate helpers, this one sets the target at allocation by passing t to
	/// GCHandle.Alloc. GetDbAccessTarget can be called right away without a separate set call.
	/// </summary>
	internal unsafe static DbAccessHandle* AllocateDbAccessHandle(DbAccessHandle* a, IDBDataAccess t)
	{
				IntPtr value = (IntPtr) GCHandle.Alloc(t);
				*(int*) a = (int) value.ToPointer();
				return a;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeDbAccessHandle(DbAccessHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				((GCHandle) value).Free();
				*(int*) a = 0;
	}
	[SecuritySafeCritical]
	internal unsafe static IDBDataAccess GetDbAccessTarget(DbAccessHandle* a)
	{
				IntPtr value = new IntPtr(*(int*) a);
				return (IDBDataAccess) ((GCHandle) value).Target;
	}
	/// <summary>
	/// Copies the pair's first word into b.
	/// </summary>
	internal unsafe static std.ArrayIterator* AssignFirstIterator(std.IteratorPair* a, std.ArrayIterator* b)
	{
				*(int*) b = *(int*) a;
				return b;
	}
	/// <summary>
	/// Copies the pair's word at offset 4 into b.
	/// </summary>
	internal unsafe static std.ArrayIterator* AssignSecondIterator(std.IteratorPair* a, std.ArrayIterator* b)
	{
				*(int*) b = *(int*) ((int) a + 4);
				return b;
	}
	/// <summary>
	/// Returns the iterator's stored address typed as a vector pointer.
	/// </summary>
	internal unsafe static std.Vector* GetIteratorContainer(std.ArrayIterator* a)
	{
				return (std.Vector*) (*(int*) a);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEquals(std.ArrayIterator* a, std.ArrayIterator* _Right)
	{
				return *(int*) a != *(int*) _Right;
	}
	/// <summary>
	/// Stores _Parg as the iterator's address; the container pointer is ignored.
	/// </summary>
	internal unsafe static std.ArrayIterator* InitIteratorFromContainer(std.ArrayIterator* a, std.Vector* _Parg, std._Container_base0* _Pvector)
	{
				*(int*) a = (int) _Parg;
				return a;
	}
	/// <summary>
	/// Returns the stored address typed as a vector pointer.
	/// </summary>
	internal unsafe static std.Vector* DereferenceIterator(std.ArrayIterator* a)
	{
				return (std.Vector*) (*(int*) a);
	}
	/// <summary>
	/// Moves the stored address forward 16 bytes, so an iterator at 1000 goes to 1016.
	/// </summary>
	internal unsafe static std.ArrayIterator* AdvanceIterator(std.ArrayIterator* a)
	{
				*(int*) a = *(int*) a + 16;
				return a;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEquals(std.ArrayIterator* a, std.ArrayIterator* _Right)
	{
				return *(int*) a == *(int*) _Right;
	}
	/// <summary>
	/// Does nothing.
	/// </summary>
	internal unsafe static void NoOpIteratorCopy(std.ArrayIterator* a, std.ArrayIterator* b)
	{
	}
	/// <summary>
	/// Moves the stored address forward 4 bytes, e.g. from 1000 to 1004.
	/// </summary>
	internal unsafe static std.PointerIterator* IncrementPointerIterator(std.PointerIterator* a)
	{
				*(int*) a = *(int*) a + 4;
				return a;
	}
	/// <summary>
	/// Returns the result of MoveStringFrom(a, _Right).
	/// </summary>
	internal unsafe static WideString* AssignStringOperator(WideString* a, WideString* _Right)
	{
				return Module1.MoveStringFrom(a, _Right);
	}
	/// <summary>
	/// Returns _Arg unchanged.
	/// </summary>
	internal unsafe static std.WideAllocator* PassAllocatorThrough(std.WideAllocator* _Arg)
	{
				return _Arg;
	}
	/// <summary>
	/// Returns true for any two allocators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocatorAlwaysEqual(std.WideAllocator* a, std.WideAllocator* b)
	{
				return true;
	}
}
