using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Data;
using BellaVia.Data.Schema;
using BellaVia.Data.ObjectModel;
using BellaVia.Storage;

internal partial class Module1
{

	/// <summary>
	/// Always returns 0. The method takes no input and has no other effect.
	/// </summary>
	internal static int _AfxInitManaged()
	{
		return 0;
	}

	internal static unsafe void RegisterExitHandler()
	{
		_atexit_m(&dds);
	}

	/// <summary>
	/// The first eight bytes at handle hold a GCHandle stored as a 64-bit integer. This rebuilds
	/// the GCHandle from that value and casts its target to ParameterIdValuePool. A target that is
	/// still null, as AllocParameterPoolHandle leaves it, yields null, and a target of another type
	/// throws InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ParameterIdValuePool GetParameterPool(NativeRecordT* handle)
	{
		return (ParameterIdValuePool)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Frees the GCHandle kept in the handle's first eight bytes, then writes 0 there so the slot
	/// no longer carries a freed handle's value. Call it once per AllocParameterPoolHandle, after
	/// the last Get, Read or Set on that slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGcHandle(NativeRecordT* handle)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Empty: nothing is cleared for std.bw.
	/// </summary>
	internal static unsafe void ClearBwContents(std.bw* container)
	{
	}

	/// <summary>
	/// Destroying the NativeLedger's contents is left entirely to dgf. DestroyCfContents and
	/// DestroyCgContents below follow the same pattern with dgg and dgh.
	/// </summary>
	internal static unsafe void DestroyCeContents(NativeLedger* container)
	{
		dgf(container);
	}

	internal static unsafe void DestroyCfContents(DoubleVector* container)
	{
		dgg(container);
	}

	internal static unsafe void DestroyCgContents(IntVector* container)
	{
		dgh(container);
	}

	internal static unsafe void DestroyBxtyContents(std.bz._Bxty* container)
	{
	}

	/// <summary>
	/// Returns long.MaxValue (2^63 − 1) as a fixed limit whatever the container holds. The
	/// container pointer is never read.
	/// </summary>
	internal static unsafe ulong GetBaMaxSize(std.ba* container)
	{
		return 9223372036854775807UL;
	}

	/// <summary>
	/// Reinterprets the pointer as another type without touching memory. This and the other Cast
	/// methods below return the same address they receive.
	/// </summary>
	internal static unsafe std.cp* CastToCp(std.co* source)
	{
		return (std.cp*)source;
	}

	internal static unsafe std.cs* CastToCs(std.ci* source)
	{
		return (std.cs*)source;
	}

	internal static unsafe StdCtPointer* CastToCt(std.cj* source)
	{
		return (StdCtPointer*)source;
	}

	internal static unsafe std.cu* CastToCu(std.ck* source)
	{
		return (std.cu*)source;
	}

	/// <summary>
	/// Passes first, last and the container, reinterpreted as std.cu*, to dhd. std.cu* is the same
	/// type AllocateBa takes as its allocator.
	/// </summary>
	internal static unsafe void CopyBaRange(NativeLedger* container, std.ba* first, std.ba* last)
	{
		dhd(first, last, (std.cu*)container);
	}

	/// <summary>
	/// Empty: the doubles in the range are left as they are. ClearIntRange behaves the same for
	/// int.
	/// </summary>
	internal static unsafe void ClearDoubleRange(DoubleVector* container, double* first, double* last)
	{
	}

	internal static unsafe void ClearIntRange(IntVector* container, int* first, int* last)
	{
	}

	internal static unsafe StdCtPointer* CastToCtFromCv(StdCvContainer* source)
	{
		return (StdCtPointer*)source;
	}

	internal static unsafe std.cu* CastToCuFromCx(std.cx* source)
	{
		return (std.cu*)source;
	}

	internal static unsafe StdCwContainer* CastToCwFromCv(StdCvContainer* source)
	{
		return (StdCwContainer*)source;
	}

	internal static unsafe std.cy* CastToCyFromCx(std.cx* source)
	{
		return (std.cy*)source;
	}

	internal static unsafe StdCwContainer* CastToCwAlt(StdCvContainer* source)
	{
		return (StdCwContainer*)source;
	}

	internal static unsafe std.cy* CastToCyAlt(std.cx* source)
	{
		return (std.cy*)source;
	}

	/// <summary>
	/// Returns left when *right &gt;= *left and right otherwise, so the result points at the
	/// smaller value and left wins a tie. For *left = 5, *right = 5 it returns left; for *left = 7,
	/// *right = 3 it returns right. Only the pointed-to values are compared, never the addresses.
	/// </summary>
	internal static unsafe ulong* MaxULongPointer(ulong* left, ulong* right)
	{
		ulong* returnValue;

		if (*right >= *left)
		{
			returnValue = left;
		}
		else
		{
			returnValue = right;
		}

		return returnValue;
	}

	/// <summary>
	/// Empty: no memory is released for the range here.
	/// </summary>
	internal static unsafe void DeallocateDoubleRange(double* first, double* last, StdCtPointer* allocator)
	{
	}

	/// <summary>
	/// Hands the range and the container, reinterpreted as std.cl*, to djg. CopyBtRange,
	/// CopyBuRange and CopyBvRange do the same with their own types and callees.
	/// </summary>
	internal static unsafe void CopyBsRange(NativeOffset* container, std.bs* first, std.bs* last)
	{
		djg(first, last, (std.cl*)container);
	}

	internal static unsafe std.bs* AllocateBs(std.cl* allocator, ulong count)
	{
		ulong byteCount = count * 32UL;
		void* memory;

		// 576460752303423487 is ulong.MaxValue / 32, rounded down. A larger count would wrap in
		// unchecked arithmetic: 2^59 * 32 = 2^64 becomes 0 and would fall through to the null
		// branch. Forcing ulong.MaxValue instead sends such a request to djf as an oversized size.
		if (count > 576460752303423487UL)
		{
			byteCount = ulong.MaxValue;
		}

		// Example: count 128 gives exactly 4096 bytes and takes djf. Count 127 gives 4064 bytes
		// and takes @new.
		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			// After the clamp above, only count 0 reaches this branch, and callers get null rather
			// than a zero-length block.
			memory = null;
		}

		return (std.bs*)memory;
	}

	internal static unsafe void CopyBtRange(NativeBadge* container, std.bt* first, std.bt* last)
	{
		dji(first, last, (std.cm*)container);
	}

	internal static unsafe std.bt* AllocateBt(std.cm* allocator, ulong count)
	{
		ulong byteCount = count * 32UL;
		void* memory;

		if (count > 576460752303423487UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.bt*)memory;
	}

	internal static unsafe void CopyBuRange(NativePointer* container, std.bu* first, std.bu* last)
	{
		djk(first, last, (std.cn*)container);
	}

	internal static unsafe std.bu* AllocateBu(std.cn* allocator, ulong count)
	{
		ulong byteCount = count * 32UL;
		void* memory;

		if (count > 576460752303423487UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.bu*)memory;
	}

	internal static unsafe void CopyBvRange(NativeStamp* container, std.bv* first, std.bv* last)
	{
		djm(first, last, (std.cp*)container);
	}

	internal static unsafe std.bv* AllocateBv(std.cp* allocator, ulong count)
	{
		ulong byteCount = count * 40UL;
		void* memory;

		if (count > 461168601842738790UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.bv*)memory;
	}

	/// <summary>
	/// Empty: the std.cc elements in the range are left untouched.
	/// </summary>
	internal static unsafe void ClearCcRange(NativeLease* container, std.cc* first, std.cc* last)
	{
	}

	/// <summary>
	/// 16-byte elements with limit ulong.MaxValue / 16. Count 256 is the first to reach djf, at
	/// exactly 4096 bytes.
	/// </summary>
	internal static unsafe std.cc* AllocateCc(std.cq* allocator, ulong count)
	{
		ulong byteCount = count * 16UL;
		void* memory;

		if (count > 1152921504606846975UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.cc*)memory;
	}

	internal static unsafe void ClearCdRange(NativeCoupon* container, std.cd* first, std.cd* last)
	{
	}

	/// <summary>
	/// 8-byte elements. Count 512 is the first to reach djf, and the count limit equals the value
	/// GetCfMaxSize and GetCtMaxSize return.
	/// </summary>
	internal static unsafe std.cd* AllocateCd(std.cr* allocator, ulong count)
	{
		ulong byteCount = count * 8UL;
		void* memory;

		if (count > 2305843009213693951UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.cd*)memory;
	}

	/// <summary>
	/// Returns first unchanged. The allocator argument is not used.
	/// </summary>
	internal static unsafe std.cu* ReturnCuFirst(std.cu* first, std.cu* allocator)
	{
		return first;
	}

	internal static unsafe StdCtPointer* CastToCtAlt(StdCvContainer* source)
	{
		return (StdCtPointer*)source;
	}

	internal static unsafe std.cu* CastToCuAlt(std.cx* source)
	{
		return (std.cu*)source;
	}

	/// <summary>
	/// Allocates 32-byte std.ba elements through the same three-way split. Its count limit equals
	/// the value GetCuMaxSize returns.
	/// </summary>
	internal static unsafe std.ba* AllocateBa(std.cu* allocator, ulong count)
	{
		ulong byteCount = count * 32UL;
		void* memory;

		if (count > 576460752303423487UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.ba*)memory;
	}

	/// <summary>
	/// A fixed element limit equal to the overflow bound AllocateDoubles checks, so any count up to
	/// it gives a byte size that fits in a ulong.
	/// </summary>
	internal static unsafe ulong GetCfMaxSize(DoubleVector* container)
	{
		return 2305843009213693951UL;
	}

	/// <summary>
	/// Allocates count doubles. 8 * 2305843009213693951 = 18446744073709551608, the largest
	/// multiple of 8 not above ulong.MaxValue.
	/// </summary>
	internal static unsafe double* AllocateDoubles(StdCtPointer* allocator, ulong count)
	{
		ulong byteCount = count * 8UL;
		void* memory;

		if (count > 2305843009213693951UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (double*)memory;
	}

	/// <summary>
	/// Equals the count bound AllocateInts checks, ulong.MaxValue / 4.
	/// </summary>
	internal static unsafe ulong GetCgMaxSize(IntVector* container)
	{
		return 4611686018427387903UL;
	}

	internal static unsafe int* AllocateInts(std.cs* allocator, ulong count)
	{
		ulong byteCount = count * 4UL;
		void* memory;

		if (count > 4611686018427387903UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (int*)memory;
	}

	/// <summary>
	/// The same limit as GetCfMaxSize and AllocateDoubles, for 8-byte elements.
	/// </summary>
	internal static unsafe ulong GetCtMaxSize(StdCtPointer* allocator)
	{
		return 2305843009213693951UL;
	}

	/// <summary>
	/// The same limit AllocateBa uses for its 32-byte elements.
	/// </summary>
	internal static unsafe ulong GetCuMaxSize(std.cu* allocator)
	{
		return 576460752303423487UL;
	}

	internal static unsafe std.cu* ReturnCuArg(std.cu* argument)
	{
		return argument;
	}

	/// <summary>
	/// Empty: nothing is released for std.db, nor for std.dc in ReleaseDc.
	/// </summary>
	internal static unsafe void ReleaseDb(std.db* container)
	{
	}

	internal static unsafe void ReleaseDc(std.dc* container)
	{
	}

	/// <summary>
	/// Empty: the visitor is never called for the condition.
	/// </summary>
	internal static unsafe void VisitAnalysisCondition(BELLAVIA.AIDA.MINOS.AnalysisConditionWrite* condition, BELLAVIA.AIDA.BAF.CVisitor* visitor)
	{
	}

	/// <summary>
	/// Does the same lookup as GetParameterPool: it rebuilds the GCHandle from the first eight
	/// bytes and casts its target.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ParameterIdValuePool ReadParameterPool(NativeRecordT* handle)
	{
		return (ParameterIdValuePool)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Replaces the target of the GCHandle kept in the handle's first eight bytes. GCHandle is a
	/// struct, but setting Target on this local copy changes the shared handle entry, so no
	/// write-back to *handle is needed. The slot must already have been filled by
	/// AllocParameterPoolHandle. The handle pointer is returned for chaining.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe NativeRecordT* SetParameterPool(NativeRecordT* handle, ParameterIdValuePool value)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Target = value;
		return handle;
	}

	/// <summary>
	/// Creates a GCHandle with a null target and stores its 64-bit value in the first eight bytes,
	/// overwriting what was there. Run it before any Get, Read or Set on the slot. Each call needs
	/// a matching FreeGcHandle, or the GCHandle is never released.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe NativeRecordT* AllocParameterPoolHandle(NativeRecordT* handle)
	{
		*(long*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
		return handle;
	}

	/// <summary>
	/// Reads the counter's first eight bytes as an unsigned value. Zero means there is nothing to
	/// release, so dmf is only called with a nonzero value.
	/// </summary>
	internal static unsafe void ReleaseSharedCount(boost.detail.shared_count* counter)
	{
		ulong num = (ulong)(*(long*)counter);

		if (num != 0UL)
		{
			dmf(num);
		}
	}

	/// <summary>
	/// Reads a List&lt;CalibrationStateCommonBase&gt; through the GCHandle kept in the record's
	/// first eight bytes. It matches ReadCalibrationStateList and pairs with
	/// FreeCalibrationStateHandle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe List<CalibrationStateCommonBase> GetCalibrationStateList(NativeRecordAO* handle)
	{
		return (List<CalibrationStateCommonBase>)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe List<CalibrationStateCommonBase> ReadCalibrationStateList(NativeRecordAO* handle)
	{
		return (List<CalibrationStateCommonBase>)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Frees the list's GCHandle and zeroes the slot. Any later read of this record must not happen
	/// until a new handle is stored.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeCalibrationStateHandle(NativeRecordAO* handle)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// The same GCHandle lookup, for a VariableDeclarationPool. ReadVariableDeclarationPool is
	/// identical, and FreeVariableDeclarationHandle ends the slot's life.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe VariableDeclarationPool GetVariableDeclarationPool(NativeRecordAB* handle)
	{
		return (VariableDeclarationPool)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe VariableDeclarationPool ReadVariableDeclarationPool(NativeRecordAB* handle)
	{
		return (VariableDeclarationPool)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Frees the pool's GCHandle once, then clears the slot to 0.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeVariableDeclarationHandle(NativeRecordAB* handle)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Casts the GCHandle target in the record's first eight bytes to IMetadata. ReadMetadata does
	/// exactly the same.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IMetadata GetMetadata(NativeRecordE* handle)
	{
		return (IMetadata)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Frees the metadata GCHandle and zeroes its slot.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeMetadataHandle(NativeRecordE* handle)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Casts the stored GCHandle target to IMetadataSchemaAida. ReadMetadataSchema is identical.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IMetadataSchemaAida GetMetadataSchema(NativeRecordK* handle)
	{
		return (IMetadataSchemaAida)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Frees the schema GCHandle and zeroes its slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeMetadataSchemaHandle(NativeRecordK* handle)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Translates mode bits into another bit set. A cleared bit 1 sets 4, a cleared bit 2 sets 2,
	/// bit 8 sets 8 and bit 4 sets 16; any other bits of mode are ignored. Examples: mode 0 gives
	/// 6, mode 3 gives 0, mode 12 gives 4 | 2 | 8 | 16 = 30.
	/// </summary>
	internal static int ComputeOpenModeFlags(int mode)
	{
		int returnValue;
		// The checked block changes nothing here, because only bitwise OR is done and it cannot
		// overflow.
		checked
		{
			returnValue = 0;

			// This test is inverted: bit 1 being absent, not present, adds 4. The bit 2 test below
			// works the same way with 2.
			if (((mode & 1) != 0) == false)
			{
				returnValue = returnValue | 4;
			}

			if (((mode & 2) != 0) == false)
			{
				returnValue = returnValue | 2;
			}

			if ((mode & 8) != 0)
			{
				returnValue = returnValue | 8;
			}

			if ((mode & 4) != 0)
			{
				returnValue = returnValue | 16;
			}

		}

		return returnValue;
	}

	/// <summary>
	/// Releases one node with size 64, the element size AllocateListNodes multiplies by. The
	/// allocator argument is not used.
	/// </summary>
	internal static unsafe void DeallocateListNode(std.ig* allocator, std.hz* node)
	{
		delete((void*)node, 64UL);
	}

	/// <summary>
	/// Releases one node with size 72, matching the element size of AllocateMapNodes.
	/// </summary>
	internal static unsafe void DeallocateMapNode(std.ih* allocator, std.ic* node)
	{
		delete((void*)node, 72UL);
	}

	/// <summary>
	/// Reinterprets the std.ia allocator as std.ig and forwards the node to DeallocateListNode.
	/// DeallocateMapNodeFromAlloc does the same for map nodes.
	/// </summary>
	internal static unsafe void DeallocateListNodeFromAlloc(std.ia* allocator, std.hz* node)
	{
		DeallocateListNode((std.ig*)allocator, node);
	}

	internal static unsafe void DeallocateMapNodeFromAlloc(std.ie* allocator, std.ic* node)
	{
		DeallocateMapNode((std.ih*)allocator, node);
	}

	/// <summary>
	/// 64-byte nodes. Count 64 is the first to reach djf, and the limit is ulong.MaxValue / 64.
	/// </summary>
	internal static unsafe std.hz* AllocateListNodes(std.ig* allocator, ulong count)
	{
		ulong byteCount = count * 64UL;
		void* memory;

		if (count > 288230376151711743UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.hz*)memory;
	}

	internal static unsafe std.ic* AllocateMapNodes(std.ih* allocator, ulong count)
	{
		ulong byteCount = count * 72UL;
		void* memory;

		if (count > 256204778801521550UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.ic*)memory;
	}

	/// <summary>
	/// Stores the node's address in the iterator's first eight bytes and returns the iterator. The
	/// list argument is never read, so the iterator keeps no link back to its list.
	/// </summary>
	internal static unsafe std.iq* InitListIterator(std.iq* iterator, std.hz* node, std.hy* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	internal static unsafe std.ir* InitMapIterator(std.ir* iterator, std.ic* node, std.ib* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	/// <summary>
	/// Empty: the visitor is never called for the meta info, and WriteMetaInfoBinary below writes
	/// nothing.
	/// </summary>
	internal static unsafe void VisitMetaInfo(BELLAVIA.AIDA.MINOS.AnalysisMetaInfoWrite* metaInfo, BELLAVIA.AIDA.BAF.CVisitor* visitor)
	{
	}

	internal static unsafe void WriteMetaInfoBinary(BELLAVIA.AIDA.MINOS.AnalysisMetaInfoWrite* metaInfo, BELLAVIA.BFL.GENERIC.OBinaryBase* destination)
	{
	}

	[SecuritySafeCritical]
	internal static unsafe IMetadata ReadMetadata(NativeRecordE* handle)
	{
		return (IMetadata)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Releasing the vector's contents is left to dtg.
	/// </summary>
	internal static unsafe void ReleaseSpectrumKeyVector(std.jl* container)
	{
		dtg(container);
	}

	internal static unsafe std.jn* CastToJn(std.jm* source)
	{
		return (std.jn*)source;
	}

	/// <summary>
	/// Equals the count bound AllocateSpectrumKeys checks, ulong.MaxValue / 16, since each key
	/// takes 16 bytes there.
	/// </summary>
	internal static unsafe ulong GetSpectrumKeyMaxSize(std.jl* container)
	{
		return 1152921504606846975UL;
	}

	/// <summary>
	/// Empty: the keys in the range are left untouched.
	/// </summary>
	internal static unsafe void ClearSpectrumKeyRange(std.jl* container, BELLAVIA.AIDA.SpectrumTypeKey* first, BELLAVIA.AIDA.SpectrumTypeKey* last)
	{
	}

	/// <summary>
	/// 16-byte keys. Count 256 is the first to reach djf; count 0 returns null.
	/// </summary>
	internal static unsafe BELLAVIA.AIDA.SpectrumTypeKey* AllocateSpectrumKeys(std.jn* allocator, ulong count)
	{
		ulong byteCount = count * 16UL;
		void* memory;

		if (count > 1152921504606846975UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (BELLAVIA.AIDA.SpectrumTypeKey*)memory;
	}

	/// <summary>
	/// The two default-valued locals only fill dtu's last two parameters. The result is whatever
	/// dtu returns for the range.
	/// </summary>
	internal static unsafe BELLAVIA.AIDA.SpectrumTypeKey* MoveSpectrumKeyRange(BELLAVIA.AIDA.SpectrumTypeKey* first, BELLAVIA.AIDA.SpectrumTypeKey* last, BELLAVIA.AIDA.SpectrumTypeKey* destination, std.jn* allocator)
	{
		std._Unused_parameter unusedParameter = default(std._Unused_parameter);
		std._General_ptr_iterator_tag iteratorTag = default(std._General_ptr_iterator_tag);
		return dtu(first, last, destination, allocator, iteratorTag, unusedParameter);
	}

	internal static unsafe void ReleaseJo(std.jo* container)
	{
	}

	internal static unsafe void ReleaseException(std.exception* error)
	{
	}

	/// <summary>
	/// Returns the number of wide characters that count bytes of text convert to, plus one for a
	/// terminator. With a null output buffer and a size of 0, MultiByteToWideChar only reports the
	/// required length and writes nothing.
	/// </summary>
	internal static unsafe ulong GetWideCharCount(sbyte* text, ulong count)
	{
		checked
		{
			// Guards the (int)count cast below. MultiByteToWideChar takes an int length, so counts
			// above int.MaxValue are rejected before the call.
			if (count > 2147483647UL)
			{
				throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
			}

			ulong num = (ulong)MultiByteToWideChar(3U, 0U, text, (int)count, 0, 0);

			// A zero result from nonempty input means the conversion failed. For count 0 the call
			// also returns 0; that case is accepted and yields 1.
			if (num == 0UL && count != 0UL)
			{
				throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
			}

			// Adds room for the terminator: if the conversion reports 5 characters, 6 is returned.
			return num + 1UL;
		}
	}

	/// <summary>
	/// Identical to GetMetadataSchema.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IMetadataSchemaAida ReadMetadataSchema(NativeRecordK* handle)
	{
		return (IMetadataSchemaAida)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Reads the ISandboxDtoReader behind the record's GCHandle, and ReadSandboxDtoReader is
	/// identical. The slot's lifecycle is AllocSandboxDtoReaderHandle, then SetSandboxDtoReader,
	/// then reads, and finally FreeSandboxDtoReaderHandle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ISandboxDtoReader GetSandboxDtoReader(NativeRecordG* handle)
	{
		return (ISandboxDtoReader)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ISandboxDtoReader ReadSandboxDtoReader(NativeRecordG* handle)
	{
		return (ISandboxDtoReader)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Replaces the reader held by the existing GCHandle. No write-back is needed, since the handle
	/// entry itself changes.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe NativeRecordG* SetSandboxDtoReader(NativeRecordG* handle, ISandboxDtoReader value)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Target = value;
		return handle;
	}

	/// <summary>
	/// Frees the reader's GCHandle and zeroes the slot, so it must not be read again until
	/// AllocSandboxDtoReaderHandle runs.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeSandboxDtoReaderHandle(NativeRecordG* handle)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Stores a new null-target GCHandle in the record's first eight bytes, overwriting any
	/// previous value without freeing it.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe NativeRecordG* AllocSandboxDtoReaderHandle(NativeRecordG* handle)
	{
		*(long*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
		return handle;
	}

	/// <summary>
	/// Reads the first eight bytes as a signed value. When nonzero, dzd receives the storage
	/// reinterpreted as std.ll* together with that value; when zero, nothing is called.
	/// </summary>
	internal static unsafe void ReleaseLgStorage(std.lg* storage)
	{
		long num = *(long*)storage;

		if (num != 0L)
		{
			dzd((std.ll*)storage, num);
		}
	}

	/// <summary>
	/// Unlike ReleaseLgStorage, this passes the stored value to gth with no zero check.
	/// ReleaseLiHandle does the same.
	/// </summary>
	internal static unsafe void ReleaseLhHandle(msclr.interop.details.lh* handle)
	{
		gth(*(long*)handle);
	}

	internal static unsafe void ReleaseLiHandle(msclr.interop.details.li* handle)
	{
		gth(*(long*)handle);
	}

	/// <summary>
	/// Treats the container's first eight bytes as the address of a single std.lr node and frees it
	/// as 64 bytes through DeallocateLrNode.
	/// </summary>
	internal static unsafe void ClearLjNodes(std.lj* container)
	{
		DeallocateLrNode((std.lx*)container, (std.lr*)(*(long*)container));
	}

	/// <summary>
	/// Treats the first eight bytes as a single std.lv node and frees it as 72 bytes through
	/// DeallocateLvNode.
	/// </summary>
	internal static unsafe void ClearLkNodes(std.lk* container)
	{
		DeallocateLvNode((std.lu*)container, (std.lv*)(*(long*)container));
	}

	/// <summary>
	/// Skips both calls when target and source are the same address, so assigning an object to
	/// itself leaves it as it was. Otherwise dzn runs on target before ebf copies from source.
	/// Target is returned either way.
	/// </summary>
	internal static unsafe std.kd* AssignKd(std.kd* target, std.kd* source)
	{
		if (target != source)
		{
			dzn(target);

			std.kd._Copy_tag copyTag = default(std.kd._Copy_tag);
			ebf(target, source, copyTag);
		}

		return target;
	}

	/// <summary>
	/// Casts the GCHandle target in the record's first eight bytes to ISandbox. SetSandbox and
	/// FreeSandboxHandle complete this slot's operations.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ISandbox GetSandbox(NativeRecordAE* handle)
	{
		return (ISandbox)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	/// <summary>
	/// Swaps the ISandbox held by the existing GCHandle and returns the record pointer.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe NativeRecordAE* SetSandbox(NativeRecordAE* handle, ISandbox value)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Target = value;
		return handle;
	}

	/// <summary>
	/// Frees the sandbox GCHandle and zeroes its slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeSandboxHandle(NativeRecordAE* handle)
	{
		GCHandle tempVar = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		tempVar.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// 72-byte std.lv elements, with the same size, limit and djf threshold as AllocateMapNodes.
	/// </summary>
	internal static unsafe std.lv* AllocateLv(std.lu* allocator, ulong count)
	{
		ulong byteCount = count * 72UL;
		void* memory;

		if (count > 256204778801521550UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.lv*)memory;
	}

	/// <summary>
	/// Stores the node address and ignores the list argument. InitLzIterator below does the same
	/// for std.lv nodes.
	/// </summary>
	internal static unsafe std.ly* InitLyIterator(std.ly* iterator, std.lr* node, std.lq* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	internal static unsafe std.lz* InitLzIterator(std.lz* iterator, std.lv* node, std.lt* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	/// <summary>
	/// 64-byte std.lr elements, laid out the same as AllocateListNodes.
	/// </summary>
	internal static unsafe std.lr* AllocateLr(std.lx* allocator, ulong count)
	{
		ulong byteCount = count * 64UL;
		void* memory;

		if (count > 288230376151711743UL)
		{
			byteCount = ulong.MaxValue;
		}

		if (byteCount >= 4096UL)
		{
			memory = djf(byteCount);
		}
		else if (byteCount != 0UL)
		{
			memory = @new(byteCount);
		}
		else
		{
			memory = null;
		}

		return (std.lr*)memory;
	}

	/// <summary>
	/// Frees one std.lr node using the same 64-byte size AllocateLr uses per element.
	/// </summary>
	internal static unsafe void DeallocateLrNode(std.lx* allocator, std.lr* node)
	{
		delete((void*)node, 64UL);
	}

	/// <summary>
	/// Frees one std.lv node as 72 bytes, matching AllocateLv.
	/// </summary>
	internal static unsafe void DeallocateLvNode(std.lu* allocator, std.lv* node)
	{
		delete((void*)node, 72UL);
	}

	/// <summary>
	/// Returns null whatever counter it gets. Every Get*NullPointer and Cast*ToBase method for the
	/// boost.detail types below likewise returns null, regardless of the counter or type_info
	/// passed.
	/// </summary>
	internal static unsafe void* GetMsNullPointer(boost.detail.ms* counter)
	{
		return null;
	}

	internal static unsafe void* CastMsToBase(boost.detail.ms* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMsToBaseAlt(boost.detail.ms* counter, type_info* typeInfo)
	{
		return null;
	}

	/// <summary>
	/// Reinterprets the container as its std.lx allocator and frees the node through
	/// DeallocateLrNode.
	/// </summary>
	internal static unsafe void DeallocateLjNode(std.lj* container, std.lr* node)
	{
		DeallocateLrNode((std.lx*)container, node);
	}

	internal static unsafe void* GetMtNullPointer(boost.detail.mt* counter)
	{
		return null;
	}

	internal static unsafe void* CastMtToBase(boost.detail.mt* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMtToBaseAlt(boost.detail.mt* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetMuNullPointer(boost.detail.mu* counter)
	{
		return null;
	}

	internal static unsafe void* CastMuToBase(boost.detail.mu* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMuToBaseAlt(boost.detail.mu* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetMvNullPointer(boost.detail.mv* counter)
	{
		return null;
	}

	internal static unsafe void* CastMvToBase(boost.detail.mv* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMvToBaseAlt(boost.detail.mv* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetMwNullPointer(boost.detail.mw* counter)
	{
		return null;
	}

	internal static unsafe void* CastMwToBase(boost.detail.mw* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMwToBaseAlt(boost.detail.mw* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetMxNullPointer(boost.detail.mx* counter)
	{
		return null;
	}

	internal static unsafe void* CastMxToBase(boost.detail.mx* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMxToBaseAlt(boost.detail.mx* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetMyNullPointer(boost.detail.my* counter)
	{
		return null;
	}

	internal static unsafe void* CastMyToBase(boost.detail.my* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMyToBaseAlt(boost.detail.my* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetMzNullPointer(boost.detail.mz* counter)
	{
		return null;
	}

	internal static unsafe void* CastMzToBase(boost.detail.mz* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastMzToBaseAlt(boost.detail.mz* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNaNullPointer(boost.detail.na* counter)
	{
		return null;
	}

	internal static unsafe void* CastNaToBase(boost.detail.na* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNaToBaseAlt(boost.detail.na* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNbNullPointer(boost.detail.nb* counter)
	{
		return null;
	}

	internal static unsafe void* CastNbToBase(boost.detail.nb* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNbToBaseAlt(boost.detail.nb* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNcNullPointer(boost.detail.nc* counter)
	{
		return null;
	}

	internal static unsafe void* CastNcToBase(boost.detail.nc* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNcToBaseAlt(boost.detail.nc* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNdNullPointer(boost.detail.nd* counter)
	{
		return null;
	}

	internal static unsafe void* CastNdToBase(boost.detail.nd* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNdToBaseAlt(boost.detail.nd* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNeNullPointer(boost.detail.ne* counter)
	{
		return null;
	}

	internal static unsafe void* CastNeToBase(boost.detail.ne* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNeToBaseAlt(boost.detail.ne* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNfNullPointer(boost.detail.nf* counter)
	{
		return null;
	}

	internal static unsafe void* CastNfToBase(boost.detail.nf* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNfToBaseAlt(boost.detail.nf* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNgNullPointer(boost.detail.ng* counter)
	{
		return null;
	}

	internal static unsafe void* CastNgToBase(boost.detail.ng* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNgToBaseAlt(boost.detail.ng* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* GetNhNullPointer(boost.detail.nh* counter)
	{
		return null;
	}

	internal static unsafe void* CastNhToBase(boost.detail.nh* counter, type_info* typeInfo)
	{
		return null;
	}

	internal static unsafe void* CastNhToBaseAlt(boost.detail.nh* counter, type_info* typeInfo)
	{
		return null;
	}

	/// <summary>
	/// Reinterprets the container as std.lu and frees the node as 72 bytes through
	/// DeallocateLvNode.
	/// </summary>
	internal static unsafe void DeallocateLkNode(std.lk* container, std.lv* node)
	{
		DeallocateLvNode((std.lu*)container, node);
	}

	/// <summary>
	/// A null handler is ignored. Otherwise fxc runs on it first, and only then is its memory
	/// released with a size of 96 bytes, so the pointer must not be used after this call.
	/// </summary>
	internal static unsafe void DisposeSpectraMetadataHandler(BELLAVIA.AIDA.MINOS.SpectraMetadataHandler* handler)
	{
		if (handler != null)
		{
			fxc(handler);

			delete((void*)handler, 96UL);
		}
	}

	/// <summary>
	/// Returns the logical negation of gvl's result; the != false comparison does not change it.
	/// MarshalAs U1 makes the bool cross to native code as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreGuidsDifferent(BELLAVIA.BFL.GENERIC.Guid* lhs, BELLAVIA.BFL.GENERIC.Guid* rhs)
	{
		return !gvl(lhs, rhs) != false;
	}

	/// <summary>
	/// Always passes true as elb's second argument. No other value is used from here.
	/// </summary>
	internal static unsafe void FlushAnalysisWrite(BELLAVIA.AIDA.MINOS.AnalysisWrite* analysis)
	{
		elb(analysis, true);
	}

	/// <summary>
	/// Casts the GCHandle target in the record's first eight bytes to ISandboxDtoWriter, and
	/// ReadSandboxDtoWriter below is identical. A slot whose target is still null yields null.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ISandboxDtoWriter GetSandboxDtoWriter(NativeRecordH* handle)
	{
		return (ISandboxDtoWriter)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ISandboxDtoWriter ReadSandboxDtoWriter(NativeRecordH* handle)
	{
		return (ISandboxDtoWriter)GCHandle.FromIntPtr(new IntPtr(*(long*)handle)).Target;
	}

}
