/*
 * Lets native records hold references to managed objects, plus thin helpers for native containers.
 * Most methods treat the first eight bytes of a native record as a GCHandle value, and allocate,
 * read, replace or free that handle so native code can reach a managed list, dictionary, DTO or
 * state object. Each record type follows the same lifecycle: Alloc stores a handle whose target is
 * null, Set and Get then use that same handle as often as needed, and Free releases it and zeros
 * the slot. The remaining helpers cover several jobs: sized buffer allocation with overflow
 * saturation, pointer reinterpretations, pointer swaps, a three-value sort, null-guarded disposal
 * of native handlers and typed lookups on spectra metadata.
 */
using BELLAVIA.AIDA;
using BELLAVIA.AIDA.BAF;
using BELLAVIA.AIDA.MINOS;
using bellavia.calibration;
using BellaVia.Data;
using BellaVia.Data.Schema;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Storage;
using std;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Reads the first eight bytes of the record as a GCHandle value and returns its target cast to
    /// ProfileSpectrumBase. A null target comes back as null, and a target of another type throws
    /// InvalidCastException. A slot already zeroed by FreeProfileSpectrumHandle makes the Target
    /// read throw InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ProfileSpectrumBase GetProfileSpectrum(NativeRecordU* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (ProfileSpectrumBase)target.Target;
    }
    /// <summary>
    /// Replaces the object that the existing handle refers to; the handle value in the slot does
    /// not change, so AllocProfileSpectrumHandle must have run on this record first. Returns self
    /// so calls can be chained.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe NativeRecordU* SetProfileSpectrum(NativeRecordU* self, ProfileSpectrumBase t)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        target.Target = t;
        return self;
    }
    /// <summary>
    /// Frees the handle so its target is no longer kept alive through it, then writes 0 into the
    /// slot. After this, any Get, Set or second Free on the same record throws
    /// InvalidOperationException until the slot is allocated again.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeProfileSpectrumHandle(NativeRecordU* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }
    /// <summary>
    /// Allocates a new handle with a null target and stores its 64-bit value in the first eight
    /// bytes, overwriting whatever was there. A handle already held in that slot is not freed here,
    /// so Free must run first when reusing a record.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe NativeRecordU* AllocProfileSpectrumHandle(NativeRecordU* self)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        return self;
    }
    /// <summary>
    /// Uses the same slot layout and the same failure cases as the profile-spectrum accessors, but
    /// for a List of ParameterIdValuePool held by a NativeRecordAQ.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe List<ParameterIdValuePool> GetParameterPoolList(NativeRecordAQ* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (List<ParameterIdValuePool>)gcHandle.Target;
    }
    /// <summary>
    /// Reads the same slot in the same way as GetParameterPoolList and returns the handle's target
    /// itself.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe List<ParameterIdValuePool> GetParameterPoolListCopy(NativeRecordAQ* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (List<ParameterIdValuePool>)target.Target;
    }
    /// <summary>
    /// Ends the lifecycle that AllocParameterPoolListHandle started; the slot is zeroed so a later
    /// read fails instead of reaching a freed handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeParameterPoolListHandle(NativeRecordAQ* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }
    /// <summary>
    /// Forwards the element range [_First, _Last), the destination and _Al to fnm, filling the tag
    /// arguments with default values.
    /// </summary>
    internal static unsafe SpectrumTypeKey* CopySpectrumTypeKeys(SpectrumTypeKey* _First, SpectrumTypeKey* _Last, SpectrumTypeKey* _Dest, jn* _Al) => fnm(_First, _Last, _Dest, _Al, default(_General_ptr_iterator_tag), default(_Unused_parameter));
    internal static unsafe void VisitSegmentCondition(SegmentConditionWrite* self, CVisitor* visitor)
    {
    }
    /// <summary>
    /// Requires the slot to hold a live handle from AllocParameterPoolListHandle; only the handle's
    /// target changes.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe NativeRecordAQ* SetParameterPoolList(NativeRecordAQ* self, List<ParameterIdValuePool> t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }
    /// <summary>
    /// Same allocation pattern as AllocProfileSpectrumHandle: the new handle starts with a null
    /// target until SetParameterPoolList is called.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe NativeRecordAQ* AllocParameterPoolListHandle(NativeRecordAQ* self)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        return self;
    }
    /// <summary>
    /// These accessors cover the long-to-string dictionary behind a NativeRecordAG. Get and
    /// GetStringDictionaryCopy read the slot identically, Set swaps the target, and Free releases
    /// the handle and zeros the slot.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IDictionary<long, string> GetStringDictionary(NativeRecordAG* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IDictionary<long, string>)gcHandle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe IDictionary<long, string> GetStringDictionaryCopy(NativeRecordAG* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (IDictionary<long, string>)target.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAG* SetStringDictionary(NativeRecordAG* self, IDictionary<long, string> t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeStringDictionaryHandle(NativeRecordAG* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }
    /// <summary>
    /// Same handle pattern for the long-to-double dictionary behind a NativeRecordAH; the cast
    /// throws InvalidCastException if the stored target is not an IDictionary&lt;long, double&gt;.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IDictionary<long, double> GetDoubleDictionary(NativeRecordAH* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IDictionary<long, double>)gcHandle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe IDictionary<long, double> GetDoubleDictionaryCopy(NativeRecordAH* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (IDictionary<long, double>)target.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAH* SetDoubleDictionary(NativeRecordAH* self, IDictionary<long, double> t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDoubleDictionaryHandle(NativeRecordAH* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }
    /// <summary>
    /// Same handle pattern for the long-to-int dictionary behind a NativeRecordAI.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IDictionary<long, int> GetIntDictionary(NativeRecordAI* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IDictionary<long, int>)gcHandle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe IDictionary<long, int> GetIntDictionaryCopy(NativeRecordAI* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (IDictionary<long, int>)target.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAI* SetIntDictionary(NativeRecordAI* self, IDictionary<long, int> t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeIntDictionaryHandle(NativeRecordAI* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }
    /// <summary>
    /// Swaps the two pointer values in place; the objects they point to are neither touched nor
    /// moved.
    /// </summary>
    internal static unsafe void SwapCalibrationTransformators(ICalibrationTransformator** _Left, ICalibrationTransformator** _Right)
    {
        ICalibrationTransformator* value = *_Left;
        *_Left = *_Right;
        *_Right = value;
    }
    internal static unsafe void VisitSpectrumCondition(SpectrumConditionWrite* self, CVisitor* visitor)
    {
    }
    /// <summary>
    /// Same handle pattern for a DtoBase behind a NativeRecordM; Alloc, then Set and Get, then
    /// Free.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DtoBase GetDtoBase(NativeRecordM* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (DtoBase)target.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe NativeRecordM* SetDtoBase(NativeRecordM* self, DtoBase t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDtoBaseHandle(NativeRecordM* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe NativeRecordM* AllocDtoBaseHandle(NativeRecordM* self)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        return self;
    }

    internal static unsafe void ClearTgContainer(NativeToken* self) => frw(self);

    internal static unsafe void ClearTiContainer(NativeCursor* self) => fsa(self);

    internal static unsafe void ClearTlContainer(NativeAnchor* self) => fse(self);

    /// <summary>
    /// Reinterprets the iterator address as a buffer address with no offset; the returned pointer
    /// is the same address under another type. The two casts that follow work the same way.
    /// </summary>
    internal static unsafe StdTpBuffer* ToTpPointer(StdToIterator* self) => (StdTpBuffer*)self;

    internal static unsafe StdTrBuffer* ToTrPointer(StdTqIterator* self) => (StdTrBuffer*)self;

    internal static unsafe StdTtBuffer* ToTtPointer(StdTsIterator* self) => (StdTtBuffer*)self;

    /// <summary>
    /// Passes the token, viewed as a StdTpBuffer, to fsy as the destination of the range [_First,
    /// _Last).
    /// </summary>
    internal static unsafe void AssignRangeToTg(NativeToken* self, StdTeRange* _First, StdTeRange* _Last) => fsy(_First, _Last, (StdTpBuffer*)self);

    internal static unsafe void VisitTiRange(NativeCursor* self, StdTkRange* _First, StdTkRange* _Last) { }

    internal static unsafe void VisitTlRange(NativeAnchor* self, StdTnRange* _First, StdTnRange* _Last) { }

    /// <summary>
    /// Turns an element count into a byte size and obtains memory for it; the returned pointer is
    /// cast to the element type.
    /// </summary>
    internal static unsafe StdTeRange* AllocateTpBuffer(StdTpBuffer* self, ulong _Count)
    {
        // Uses 40 bytes per element. The guard fires when _Count exceeds ulong.MaxValue / 40 =
        // 461168601842738790, where the product would wrap around, and sets the size to
        // ulong.MaxValue instead of a small wrapped value.
        ulong num = _Count * 40;
        if (461168601842738790uL < _Count)
        {
            num = ulong.MaxValue;
        }
        void* result;
        // Requests of 4096 bytes or more go to djf, smaller nonzero ones go to @new, and a zero
        // count returns null without calling either. For example, _Count 102 gives 4080 bytes for
        // @new, while _Count 103 gives 4120 bytes for djf.
        if (num >= 4096)
        {
            result = djf(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (StdTeRange*)result;
    }

    internal static unsafe StdTkRange* AllocateTrBuffer(StdTrBuffer* self, ulong _Count)
    {
        // Uses 16 bytes per element, so the wrap limit is ulong.MaxValue / 16 =
        // 1152921504606846975 (2^60 − 1). For example, _Count 256 gives exactly 4096 bytes and
        // goes to djf, while 255 gives 4080 bytes and goes to @new.
        ulong num = _Count * 16;
        if (1152921504606846975uL < _Count)
        {
            num = ulong.MaxValue;
        }
        void* result;
        if (num >= 4096)
        {
            result = djf(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (StdTkRange*)result;
    }

    internal static unsafe StdTnRange* AllocateTtBuffer(StdTtBuffer* self, ulong _Count)
    {
        // Uses the same 16-byte sizing, overflow limit and 4096-byte split as AllocateTrBuffer.
        ulong num = _Count * 16;
        if (1152921504606846975uL < _Count)
        {
            num = ulong.MaxValue;
        }
        void* result;
        if (num >= 4096)
        {
            result = djf(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (StdTnRange*)result;
    }

    internal static unsafe void DisposeTu(StdTuNode* self) { }

    internal static unsafe void DisposeTv(StdTvNode* self) { }

    /// <summary>
    /// Each of these three helpers returns null regardless of the type_info passed.
    /// </summary>
    internal static unsafe void* GetTxNull(BoostDetailTx* self) => null;

    internal static unsafe void* DynamicCastTx(BoostDetailTx* self, type_info* typeInfo) => null;

    internal static unsafe void* DynamicCastTxConst(BoostDetailTx* self, type_info* typeInfo) => null;

    internal static unsafe void DeleteCalcRetentionTime(CalcRetentionTimeInSeconds* x) => delete(x, 8);

    /// <summary>
    /// Runs five steps on the same trafo and DTO in a fixed sequence, so each later call receives
    /// the DTO after the earlier calls have run on it.
    /// </summary>
    internal static unsafe void ApplyTransformations(PaddedRecord45* trafo, DtoBase dtoobj)
    {
        fur(trafo, dtoobj);
        fus(trafo, dtoobj);
        fuv(trafo, dtoobj);
        fuw(trafo, dtoobj);
        fux(trafo, dtoobj);
    }

    /// <summary>
    /// These four casts return the container's own address under a pointer type; no adjustment is
    /// made.
    /// </summary>
    internal static unsafe StdViPointer* CastVjToVi(StdVjContainer* self) => (StdViPointer*)self;

    internal static unsafe StdViPointer* CastVjToViAlias(StdVjContainer* self) => (StdViPointer*)self;

    internal static unsafe StdVhPointer* CastVjToVh(StdVjContainer* self) => (StdVhPointer*)self;

    /// <summary>
    /// Returns 2^60 − 1, the same constant that AllocateTrBuffer and AllocateTtBuffer use as their
    /// count limit.
    /// </summary>
    internal static unsafe ulong GetMaxVhSize(StdVhPointer* pointer) => 1152921504606846975uL;

    internal static unsafe StdVhPointer* CastVjToVhAlias(StdVjContainer* self) => (StdVhPointer*)self;

    /// <summary>
    /// Copies a native double vector into a new managed array whose length comes from djt, narrowed
    /// to int.
    /// </summary>
    internal static unsafe double[] ToDoubleArray(DoubleVector* vecIn)
    {
        var array = new double[(int)djt(vecIn)];
        // When eua returns true the copy is skipped, and the zero-filled array of that length is
        // returned as is.
        if (!eua(vecIn))
        {
            // Marshal.Copy reads array.Length doubles, 8 bytes each, contiguously from the address
            // that evo returns for index 0; for example, 3 elements copy 24 bytes.
            var ptr = new IntPtr((void*)evo(vecIn, 0uL));
            Marshal.Copy(ptr, array, 0, array.Length);
        }
        return array;
    }
    /// <summary>
    /// Swaps the two interface pointers in place, like SwapCalibrationTransformators.
    /// </summary>
    internal static unsafe void SwapCalibrationPolynomials(ICalibrationPolynomialSimple** _Left, ICalibrationPolynomialSimple** _Right)
    {
        ICalibrationPolynomialSimple* value = *_Left;
        *_Left = *_Right;
        *_Right = value;
    }

    /// <summary>
    /// Each of these helpers returns its argument unchanged.
    /// </summary>
    internal static unsafe PaddedRecord40* IdentityUi(PaddedRecord40* _Arg) => _Arg;

    internal static unsafe PaddedRecord37* IdentityUk(PaddedRecord37* _Arg) => _Arg;

    internal static unsafe PaddedRecord42* IdentityUv(PaddedRecord42* _Arg) => _Arg;

    internal static unsafe BoostVbPointer* IdentityVb(BoostVbPointer* _Arg) => _Arg;

    internal static unsafe StdVhPointer* IdentityVh(StdVhPointer* _Arg) => _Arg;

    /// <summary>
    /// Passes self, viewed as a StdViPointer, to gzd, then returns self.
    /// </summary>
    internal static unsafe StdVjContainer* ConstructVjWithValue(StdVjContainer* self, _One_then_variadic_args_t tag, StdVhPointer* _Val1)
    {
        gzd(CastVjToVi(self));
        return self;
    }

    internal static unsafe StdCtPointer* IdentityCt(StdCtPointer* _Arg) => _Arg;

    /// <summary>
    /// Passes self, viewed as a StdCwContainer, to dho, then returns self.
    /// </summary>
    internal static unsafe StdCvContainer* ConstructCvWithValue(StdCvContainer* self, _One_then_variadic_args_t tag, StdCtPointer* _Val1)
    {
        dho((StdCwContainer*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCheckpointMissing(SpectraMetadataHandler* self) => GetSandbox((NativeRecordAE*)self).HasCheckpoint == false;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasMetadataValue(SpectraMetadataHandler* self, long metadataId) => fyl(self, metadataId);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasMetadataEntry(SpectraMetadataHandler* self, long metadataId) => fym(self, metadataId);

    /// <summary>
    /// Writes the lookup result to *pOutList even when it is null, then returns true only for a
    /// non-null list, so on a miss the caller gets false and a null out value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryGetNullableDoubleList(SpectraMetadataHandler* self, IList<int?>* pOutList, long metadataId)
    {
        var value = fyn(self, metadataId);
        *pOutList = value;
        return value != null;
    }

    /// <summary>
    /// Same contract for double? values, looked up through fyo.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryGetNullableDoubleList(SpectraMetadataHandler* self, IList<double?>* pOutList, long metadataId)
    {
        var value = fyo(self, metadataId);
        *pOutList = value;
        return value != null;
    }

    /// <summary>
    /// Same contract for string values, looked up through fyp.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryGetNullableDoubleList(SpectraMetadataHandler* self, IList<string>* pOutList, long metadataId)
    {
        var value = fyp(self, metadataId);
        *pOutList = value;
        return value != null;
    }

    /// <summary>
    /// The NativeRecordAN accessors hold an IList&lt;double&gt;. Set requires AllocDoubleList to
    /// have run first, and FreeDoubleList zeros the slot after releasing the handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAN* SetDoubleList(NativeRecordAN* self, IList<double> t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeDoubleList(NativeRecordAN* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAN* AllocDoubleList(NativeRecordAN* self)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// The NativeRecordAM accessors hold an IList&lt;int?&gt; and follow the same Alloc, Set/Get,
    /// Free order.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IList<int?> GetNullableIntList(NativeRecordAM* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IList<int?>)gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAM* SetNullableIntList(NativeRecordAM* self, IList<int?> t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeNullableIntList(NativeRecordAM* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAM* AllocNullableIntList(NativeRecordAM* self)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Requires AllocMetadataHandle to have placed a live handle in the slot; only the handle's
    /// target is replaced.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordE* SetMetadata(NativeRecordE* self, IMetadata t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordE* AllocMetadataHandle(NativeRecordE* self)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// The NativeRecordAL accessors hold an IList&lt;Guid&gt;. Both getters read the slot
    /// identically, and reading after FreeGuidList throws InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IList<Guid> GetGuidList(NativeRecordAL* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IList<Guid>)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe IList<Guid> GetGuidListCopy(NativeRecordAL* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IList<Guid>)gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeRecordAL* SetGuidList(NativeRecordAL* self, IList<Guid> t)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Target = t;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGuidList(NativeRecordAL* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe NativeRecordAL* AllocGuidList(NativeRecordAL* self)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        return self;
    }

    internal static unsafe void* GetVxNull(BoostDetailVx* self) => null;

    internal static unsafe void* DynamicCastVx(BoostDetailVx* self, type_info* typeInfo) => null;

    internal static unsafe void* DynamicCastVxConst(BoostDetailVx* self, type_info* typeInfo) => null;

    internal static unsafe void* GetVyNull(BoostDetailVy* self) => null;

    internal static unsafe void* DynamicCastVy(BoostDetailVy* self, type_info* typeInfo) => null;

    internal static unsafe void* DynamicCastVyConst(BoostDetailVy* self, type_info* typeInfo) => null;

    /// <summary>
    /// Does nothing for a null pointer. Otherwise it runs gay on the object and then releases it
    /// through delete, in that order, so gay runs before the memory is released.
    /// </summary>
    internal static unsafe void DisposeCalibrationStateHandle(CalibrationStateHandler* x)
    {
        if (x != null)
        {
            gay(x);
            delete(x, 112);
        }
    }

    /// <summary>
    /// Follows the same null guard and the same order of calls as DisposeCalibrationStateHandle:
    /// gfh first, then delete.
    /// </summary>
    internal static unsafe void DisposeEnhancedMsMsHandle(EnhancedMsMsHandler* x)
    {
        if (x != null)
        {
            gfh(x);
            delete(x, 208);
        }
    }

    internal static unsafe void* GetWaNull(BoostDetailWa* self) => null;

    internal static unsafe void* DynamicCastWa(BoostDetailWa* self, type_info* typeInfo) => null;

    internal static unsafe void* DynamicCastWaConst(BoostDetailWa* self, type_info* typeInfo) => null;

    /// <summary>
    /// Follows the same null guard and order: gcm first, then delete.
    /// </summary>
    internal static unsafe void DisposeSpectrumPartsHandle(SpectrumPartsHandler* x)
    {
        if (x != null)
        {
            gcm(x);
            delete(x, 40);
        }
    }

    /// <summary>
    /// Orders three ints in place so that *_First &lt;= *_Mid &lt;= *_Last, using at most three
    /// compare-and-swap steps. For example, 5, 3, 1 becomes 3, 5, 1 after the first step, then 3,
    /// 1, 5, and finally 1, 3, 5.
    /// </summary>
    internal static unsafe void SortMedianOfThree(int* _First, int* _Mid, int* _Last, StdVsPredicate _Pred)
    {
        int value;
        int value2;
        int num = *_Mid;
        int value3 = *_First;
        // The first step puts the smaller of First and Mid into First.
        if (num < value3)
        {
            value = num;
            *_Mid = value3;
            *_First = value;
        }
        int num2 = *_Last;
        // If Last is already at least Mid, all three are in order and the method returns.
        // Otherwise Last and Mid swap, and the new Mid is compared with First once more.
        if (num2 >= *_Mid)
        {
            return;
        }
        value2 = num2;
        *_Last = *_Mid;
        *_Mid = value2;
        value3 = *_First;
        if (value2 < value3)
        {
            *_Mid = value3;
            *_First = value2;
        }
    }

    /// <summary>
    /// Reinterprets the transfer object as a NativeRecordK and reads its schema through
    /// ReadMetadataSchema.
    /// </summary>
    internal static unsafe IMetadataSchemaAida GetMetadataSchemaAida(SpectrumDataTransfer* self) => ReadMetadataSchema((NativeRecordK*)self);

    /// <summary>
    /// Same handle pattern for a CalibrationStateBase behind a NativeRecordO; a null target returns
    /// null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CalibrationStateBase GetCalibrationState(NativeRecordO* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (CalibrationStateBase)target.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CalibrationStateBase GetCalibrationStateCopy(NativeRecordO* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (CalibrationStateBase)target.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeCalibrationStateHandle(NativeRecordO* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Same handle pattern for the dictionary from ResourceTypeValue to DtoBase behind a
    /// NativeRecordAJ.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IDictionary<ResourceTypeValue, DtoBase> GetResourceDtoDictionary(NativeRecordAJ* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (IDictionary<ResourceTypeValue, DtoBase>)target.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe IDictionary<ResourceTypeValue, DtoBase> GetResourceDtoDictionaryCopy(NativeRecordAJ* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (IDictionary<ResourceTypeValue, DtoBase>)target.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeResourceDtoDictionary(NativeRecordAJ* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Casts the handle target to IMetadataSchemaCalibration and throws InvalidCastException for
    /// any other non-null type.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IMetadataSchemaCalibration GetCalibrationSchema(NativeRecordL* self)
    {
        var value = (IntPtr)(*(long*)self);
        var target = (GCHandle)value;
        return (IMetadataSchemaCalibration)target.Target;
    }

    /// <summary>
    /// Disposes every non-null sandbox in the list held by the handler's NativeRecordAK view; a
    /// null list means nothing is done.
    /// </summary>
    internal static unsafe void DisposeSandboxes(CalibrationStateHandler* self)
    {
        if (GetSandboxListCopy((NativeRecordAK*)self) != null)
        {
            using (var enumerator = GetSandboxListCopy((NativeRecordAK*)self).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var i = enumerator.Current;
                    // Each Dispose runs in its own try block, so an exception from one sandbox is
                    // discarded and the remaining sandboxes are still disposed.
                    try
                    {
                        if (i != null)
                        {
                            i.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Requires the sandbox-list handle to hold a list; the count is read directly from
    /// GetSandboxList.
    /// </summary>
    internal static unsafe int GetSandboxCount(CalibrationStateHandler* self) => GetSandboxList((NativeRecordAK*)self).Count;

    /// <summary>
    /// Same handle pattern for a Guid-to-Guid dictionary behind a NativeRecordAF; FreeGuidMap zeros
    /// the slot after releasing the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IDictionary<Guid, Guid> GetGuidMap(NativeRecordAF* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IDictionary<Guid, Guid>)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe IDictionary<Guid, Guid> GetGuidMapCopy(NativeRecordAF* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IDictionary<Guid, Guid>)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeGuidMap(NativeRecordAF* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Returns the IList&lt;ISandbox&gt; that DisposeSandboxes and GetSandboxCount read through the
    /// NativeRecordAK view of a CalibrationStateHandler.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IList<ISandbox> GetSandboxList(NativeRecordAK* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IList<ISandbox>)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe IList<ISandbox> GetSandboxListCopy(NativeRecordAK* self)
    {
        var value = (IntPtr)(*(long*)self);
        var gcHandle = (GCHandle)value;
        return (IList<ISandbox>)gcHandle.Target;
    }
}
