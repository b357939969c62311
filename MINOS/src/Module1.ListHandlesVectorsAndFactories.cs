internal partial class Module1
{
	/// <summary>
	/// Replaces the object that the GCHandle stored in the first 8 bytes of e points to, and leaves
	/// the handle itself in place. The slot must first be filled by AllocMetadataHandle, because a
	/// zero value cannot be turned back into a GCHandle. Returns e so calls can be chained.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static FileStamp* SetMetadataHandleTarget(FileStamp* e, BellaVia.Data.IMetadata t)
	{
		System.IntPtr value;
		// The slot holds the handle as a 64-bit value, so the first 8 bytes are read as a long
		// whatever struct type the pointer is declared as.
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		// The explicit conversion rebuilds the handle from its raw value without allocating a new
		// one, so setting Target below changes what every reader of this slot sees.
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Target = (object)t;
		return e;
	}

	/// <summary>
	/// Allocates a normal, non-pinning GCHandle with a null target and stores its value in the slot
	/// as a long. A target is attached later through SetMetadataHandleTarget. Each allocation needs
	/// a matching Free, or the handle stays live.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static FileStamp* AllocMetadataHandle(FileStamp* e)
	{
		System.IntPtr value;
		value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)e = value.ToInt64();
		return e;
	}

	/// <summary>
	/// Casts the handle's current target to a Guid list. A null target yields null, and a target of
	/// any other type throws InvalidCastException. ReadGuidListHandleTarget does exactly the same.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IList<System.Guid> GetGuidListHandleTarget(RingIndex* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IList<System.Guid>)r.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IList<System.Guid> ReadGuidListHandleTarget(RingIndex* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IList<System.Guid>)r.Target;
	}

	/// <summary>
	/// Swaps the list held by the slot's handle. Passing null keeps the handle allocated but lets
	/// the previous list be collected.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static RingIndex* SetGuidListHandleTarget(RingIndex* e, System.Collections.Generic.IList<System.Guid> t)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Target = (object)t;
		return e;
	}

	/// <summary>
	/// Frees the handle, then writes 0 into the slot, in that order: the value must be read before
	/// it is cleared. After zeroing, any later get, set or free on this slot fails at the
	/// conversion instead of reaching a released handle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeGuidListHandle(RingIndex* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// Same allocation pattern as AllocMetadataHandle, for a Guid-list slot. The target stays null
	/// until SetGuidListHandleTarget runs.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal unsafe static RingIndex* AllocGuidListHandle(RingIndex* e)
	{
		System.IntPtr value;
		value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)e = value.ToInt64();
		return e;
	}

	internal unsafe static void* GetBoostRjPointerA(boost.detail.rj* e)
	{
		return null;
	}

	internal unsafe static void* GetBoostRjPointerB(boost.detail.rj* e, type_info* A_0)
	{
		return null;
	}

	internal unsafe static void* GetBoostRjPointerC(boost.detail.rj* e, type_info* A_0)
	{
		return null;
	}

	/// <summary>
	/// Does nothing for a null pointer. Otherwise it passes the handler to dwy and only then
	/// releases its 112 bytes with delete, so the object must not be touched once this returns.
	/// </summary>
	internal unsafe static void DestroyCalibrationStateHandler(BELLAVIA.AIDA.MINOS.CalibrationStateHandler* x)
	{
		if (x != null)
		{
			dwy(x);
			delete((void*)x, (ulong)112);
		}
	}

	internal unsafe static void* GetBoostRlPointerA(boost.detail.rl* e)
	{
		return null;
	}

	internal unsafe static void* GetBoostRlPointerB(boost.detail.rl* e, type_info* A_0)
	{
		return null;
	}

	internal unsafe static void* GetBoostRlPointerC(boost.detail.rl* e, type_info* A_0)
	{
		return null;
	}

	/// <summary>
	/// Same teardown order as DestroyCalibrationStateHandler: dyc runs first, then a 40-byte
	/// delete.
	/// </summary>
	internal unsafe static void DestroySpectrumPartsHandler(BELLAVIA.AIDA.MINOS.SpectrumPartsHandler* x)
	{
		if (x != null)
		{
			dyc(x);
			delete((void*)x, (ulong)40);
		}
	}

	/// <summary>
	/// Sorts the three pointed-to ints in place with the built-in &lt; comparison, leaving *_First
	/// &lt;= *_Mid &lt;= *_Last. For 5, 1, 3: the first test gives 1, 5, 3; the second swaps middle
	/// and last to give 1, 3, 5; the nested test finds 3 not below 1 and stops.
	/// </summary>
	internal unsafe static void SortThreeIntPivots(int* _First, int* _Mid, int* _Last, std.rd _Pred)
	{
		int* _Lo = _First;
		int* _Hi = _Last;
		int* _Pivot = _Mid;
		int swap;

		if (*_Pivot < *_Lo)
		{
			swap = *_Pivot;
			*_Pivot = *_Lo;
			*_Lo = swap;
		}

		// After the first test, low is at most middle, so only a new middle value taken from _Last
		// can break that order. This is why the third comparison is nested inside this branch.
		if (*_Hi < *_Pivot)
		{
			swap = *_Hi;
			*_Hi = *_Pivot;
			*_Pivot = swap;
			if (*_Pivot < *_Lo)
			{
				swap = *_Pivot;
				*_Pivot = *_Lo;
				*_Lo = swap;
			}
		}
	}

	/// <summary>
	/// Reinterprets the start of the transfer object as a handle slot and reads the schema through
	/// GetSchemaAidaFromHandle. This works only while that handle occupies the struct's first 8
	/// bytes.
	/// </summary>
	internal unsafe static BellaVia.Data.Schema.IMetadataSchemaAida GetSpectrumSchema(BELLAVIA.AIDA.MINOS.SpectrumDataTransfer* e)
	{
		return GetSchemaAidaFromHandle((FileTimeValue*)e);
	}

	/// <summary>
	/// The Get and Read variants are identical. Both cast the handle target and return null when
	/// nothing has been set.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.Transfer.ObjectModel.CalibrationStateBase GetCalibrationStateTarget(RemoteMarker* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.Transfer.ObjectModel.CalibrationStateBase)r.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.Transfer.ObjectModel.CalibrationStateBase ReadCalibrationStateTarget(RemoteMarker* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.Transfer.ObjectModel.CalibrationStateBase)r.Target;
	}

	/// <summary>
	/// Releases the calibration-state handle and zeroes the slot. A second call on the same slot
	/// meets the zero value and fails at the conversion.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeCalibrationStateHandle(RemoteMarker* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// Resource-to-DTO dictionary slot. The getter, its identical Read twin and the Free below
	/// follow the same cast, null-target and zeroing rules as the other slots.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IDictionary<BellaVia.Storage.ResourceTypeValue, BellaVia.Data.Transfer.DtoBase> GetResourceDtoDictionaryTarget(ReplyNode* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IDictionary<BellaVia.Storage.ResourceTypeValue, BellaVia.Data.Transfer.DtoBase>)r.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IDictionary<BellaVia.Storage.ResourceTypeValue, BellaVia.Data.Transfer.DtoBase> ReadResourceDtoDictionaryTarget(ReplyNode* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IDictionary<BellaVia.Storage.ResourceTypeValue, BellaVia.Data.Transfer.DtoBase>)r.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeResourceDtoDictionaryHandle(ReplyNode* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.Schema.IMetadataSchemaCalibration GetCalibrationSchemaTarget(NodeToken* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.Schema.IMetadataSchemaCalibration)r.Target;
	}

	/// <summary>
	/// Disposes every sandbox in the list held by the handler's leading handle slot, reached
	/// through a ReplyRecord cast. A null list means nothing to do, and null entries are skipped.
	/// An exception from one Dispose is swallowed, so the remaining sandboxes are still disposed.
	/// The list and its handle are left untouched, so disposed entries stay in it.
	/// </summary>
	internal unsafe static void DisposeSandboxesInHandler(BELLAVIA.AIDA.MINOS.CalibrationStateHandler* e)
	{
		if (ReadSandboxListTarget((ReplyRecord*)e) != null)
		{
			// The list is fetched a second time rather than reusing the null-checked value. Both
			// reads go through the same handle, so they return the same list unless its target is
			// changed in between.
			foreach (BellaVia.Storage.ISandbox sandbox in ReadSandboxListTarget((ReplyRecord*)e))
			{
				try
				{
					BellaVia.Storage.ISandbox pSbX = sandbox;
					if (pSbX != null)
					{
						((System.IDisposable)pSbX).Dispose();
					}
				}
				catch (System.Exception)
				{
				}
			}
		}
	}

	/// <summary>
	/// Guid-to-Guid map slot, with the same get, read and free pattern as the other handle slots.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IDictionary<System.Guid, System.Guid> GetGuidMapTarget(ReplyQueue* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IDictionary<System.Guid, System.Guid>)r.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IDictionary<System.Guid, System.Guid> ReadGuidMapTarget(ReplyQueue* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IDictionary<System.Guid, System.Guid>)r.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeGuidMapHandle(ReplyQueue* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// DisposeSandboxesInHandler reads through the Read twin of this getter; both cast the same
	/// handle target.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IList<BellaVia.Storage.ISandbox> GetSandboxListTarget(ReplyRecord* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IList<BellaVia.Storage.ISandbox>)r.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.IList<BellaVia.Storage.ISandbox> ReadSandboxListTarget(ReplyRecord* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (System.Collections.Generic.IList<BellaVia.Storage.ISandbox>)r.Target;
	}

	/// <summary>
	/// Disposing the sandboxes does not release this handle. Freeing it is this separate step,
	/// which also zeroes the slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeSandboxListHandle(ReplyRecord* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// Allocates an empty handle for a state slot. The target stays null until something sets it.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static MailLink* AllocStateSlotHandle(MailLink* e)
	{
		System.IntPtr value;
		value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)e = value.ToInt64();
		return e;
	}

	/// <summary>
	/// Clearing is delegated entirely to dxp.
	/// </summary>
	internal unsafe static void ClearVectorHandle(NativeRecord24* e)
	{
		dxp(e);
	}

	/// <summary>
	/// A pure pointer reinterpretation: no data is moved or checked.
	/// </summary>
	internal unsafe static VectorStorage* CastToVectorHandle(VectorSlot* e)
	{
		return (VectorStorage*)(e);
	}

	internal unsafe static VectorBuffer* AllocVectorStorage(VectorStorage* e, ulong _Count)
	{
		ulong _Size = _Count * 24ul;
		// The division test detects overflow the product cannot show. For _Count above
		// ulong.MaxValue / 24, the multiplication above has wrapped to a small number.
		if (ulong.MaxValue / 24ul < _Count)
			_Size = ulong.MaxValue;
		else if (_Size < 4096ul)
			return (VectorBuffer*)(_Size != 0ul ? @new(_Size) : null);

		return (VectorBuffer*)cay(_Size);
	}

	/// <summary>
	/// Each conversion forwards to a helper overloaded on the record pointer type. dyq, dyf, dyr
	/// and dys are used both to read a vector into a new array and, with an extra array argument,
	/// to fill a vector from an array.
	/// </summary>
	internal unsafe static int[] VectorToIntArray(NativeRecord19* vecIn)
	{
		return dyq(vecIn);
	}

	internal unsafe static uint[] VectorToUIntArray(NativeRecord35* vecIn)
	{
		return dyf(vecIn);
	}

	internal unsafe static float[] VectorToFloatArray(std.io* vecIn)
	{
		return dyr(vecIn);
	}

	internal unsafe static double[] VectorToDoubleArray(NativeRecord15* vecIn)
	{
		return dys(vecIn);
	}

	internal unsafe static void ByteArrayToVector(NativeRecord34* vecOut, byte[] pArrayIn)
	{
		dyp(vecOut, pArrayIn);
	}

	internal unsafe static void IntArrayToVector(NativeRecord19* vecOut, int[] pArrayIn)
	{
		dyq(vecOut, pArrayIn);
	}

	internal unsafe static void UIntArrayToVector(NativeRecord35* vecOut, uint[] pArrayIn)
	{
		dyf(vecOut, pArrayIn);
	}

	internal unsafe static void FloatArrayToVector(std.io* vecOut, float[] pArrayIn)
	{
		dyr(vecOut, pArrayIn);
	}

	internal unsafe static void DoubleArrayToVector(NativeRecord15* vecOut, double[] pArrayIn)
	{
		dys(vecOut, pArrayIn);
	}

	/// <summary>
	/// From here on, each method pairs a source array type with a different target record type.
	/// Each uses its own helper, dyt through dzi.
	/// </summary>
	internal unsafe static void IntArrayToUIntVector(NativeRecord35* vecOut, int[] pArrayIn)
	{
		dyt(vecOut, pArrayIn);
	}

	internal unsafe static void IntArrayToFloatVector(std.io* vecOut, int[] pArrayIn)
	{
		dyu(vecOut, pArrayIn);
	}

	internal unsafe static void IntArrayToDoubleVector(NativeRecord15* vecOut, int[] pArrayIn)
	{
		dyv(vecOut, pArrayIn);
	}

	internal unsafe static void LongArrayToIntVector(NativeRecord19* vecOut, long[] pArrayIn)
	{
		dyw(vecOut, pArrayIn);
	}

	internal unsafe static void LongArrayToUIntVector(NativeRecord35* vecOut, long[] pArrayIn)
	{
		dyx(vecOut, pArrayIn);
	}

	internal unsafe static void LongArrayToFloatVector(std.io* vecOut, long[] pArrayIn)
	{
		dyy(vecOut, pArrayIn);
	}

	internal unsafe static void LongArrayToDoubleVector(NativeRecord15* vecOut, long[] pArrayIn)
	{
		dyz(vecOut, pArrayIn);
	}

	internal unsafe static void UIntArrayToIntVector(NativeRecord19* vecOut, uint[] pArrayIn)
	{
		dza(vecOut, pArrayIn);
	}

	internal unsafe static void UIntArrayToFloatVector(std.io* vecOut, uint[] pArrayIn)
	{
		dzb(vecOut, pArrayIn);
	}

	internal unsafe static void UIntArrayToDoubleVector(NativeRecord15* vecOut, uint[] pArrayIn)
	{
		dzc(vecOut, pArrayIn);
	}

	internal unsafe static void DoubleArrayToIntVector(NativeRecord19* vecOut, double[] pArrayIn)
	{
		dzd(vecOut, pArrayIn);
	}

	internal unsafe static void DoubleArrayToUIntVector(NativeRecord35* vecOut, double[] pArrayIn)
	{
		dze(vecOut, pArrayIn);
	}

	internal unsafe static void DoubleArrayToFloatVector(std.io* vecOut, double[] pArrayIn)
	{
		dzf(vecOut, pArrayIn);
	}

	internal unsafe static void FloatArrayToIntVector(NativeRecord19* vecOut, float[] pArrayIn)
	{
		dzg(vecOut, pArrayIn);
	}

	internal unsafe static void FloatArrayToUIntVector(NativeRecord35* vecOut, float[] pArrayIn)
	{
		dzh(vecOut, pArrayIn);
	}

	internal unsafe static void FloatArrayToDoubleVector(NativeRecord15* vecOut, float[] pArrayIn)
	{
		dzi(vecOut, pArrayIn);
	}

	/// <summary>
	/// Reads the data pointer stored at the start of the record and offsets it by _Pos doubles, so
	/// _Pos 3 yields the start address plus 24 bytes. No bounds check is made, so _Pos must be
	/// below the element count before the result is dereferenced.
	/// </summary>
	internal unsafe static double* GetDoubleVectorElementPointer(NativeRecord15* e, ulong _Pos)
	{
		return *(double**)(e) + _Pos;
	}

	/// <summary>
	/// Returns long.MaxValue whatever the record holds, so the limit does not depend on the element
	/// size.
	/// </summary>
	internal unsafe static ulong GetVectorMaxSize(NativeRecord34* e)
	{
		return (ulong)long.MaxValue;
	}

	/// <summary>
	/// The tag value carries no data; its type selects the eap overload that takes a forward range
	/// [_First, _Last).
	/// </summary>
	internal unsafe static void AssignDoubleRangeIterators(NativeRecord15* e, double* _First, double* _Last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		eap(e, _First, _Last, tag);
	}

	/// <summary>
	/// Reads the factory through GetMetadataFactoryTarget. This relies on the provider's first 8
	/// bytes being the factory's handle slot.
	/// </summary>
	internal unsafe static BellaVia.Data.IMetadataFactory GetMetadataFactory(BELLAVIA.AIDA.MINOS.FactoryProvider* e)
	{
		return GetMetadataFactoryTarget((SocketHandle*)e);
	}

	/// <summary>
	/// Releases the handle and zeroes the slot, in the same order as the other Free methods.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeSeHandle(SegmentRef* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// Each factory getter below casts its slot's target to one interface. Each is paired with a
	/// Free method that releases the handle and then zeroes the slot.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.Access.StorageManagement.ISchemaFactory GetSchemaFactoryTarget(FrameHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.Access.StorageManagement.ISchemaFactory)r.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeSchemaFactoryHandle(FrameHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.Access.ExperimentDescription.IExperimentDescriptionFactory GetExperimentDescriptionFactoryTarget(ChannelHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.Access.ExperimentDescription.IExperimentDescriptionFactory)r.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeExperimentDescriptionFactoryHandle(ChannelHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.ObjectModel.ISandboxReaderFactory GetSandboxReaderFactoryTarget(ShellHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.ObjectModel.ISandboxReaderFactory)r.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeSandboxReaderFactoryHandle(ShellHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.ObjectModel.ISandboxWriterFactory GetSandboxWriterFactoryTarget(SignalHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.ObjectModel.ISandboxWriterFactory)r.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeSandboxWriterFactoryHandle(SignalHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Storage.IDataSourceFactory GetDataSourceFactoryTarget(SinkJoint* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Storage.IDataSourceFactory)r.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeDataSourceFactoryHandle(SinkJoint* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.IMetadataFactory GetMetadataFactoryTarget(SocketHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.IMetadataFactory)r.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeMetadataFactoryHandle(SocketHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// If the directory at path exists and holds the file Storage.mcf_idx, the project is opened.
	/// If the directory exists without that file, a new project is created. If the directory is
	/// missing, it is created first and then the project. Every result is wrapped by
	/// CountedSProjectFactory.Create before returning.
	/// </summary>
	internal static BellaVia.Storage.ISProject OpenOrCreateProject(string path)
	{
		BellaVia.Storage.ISProject openResult;
		BellaVia.Storage.ISProjectInDotDDirectoryFactory dotDFactory = new BellaVia.Storage.ProjectInDotDDirectoryFactory();
		BellaVia.Storage.CountedSProjectFactory countedFactory = new BellaVia.Storage.CountedSProjectFactory();

		string dotDDirectory = "Storage.mcf_idx";

		if (System.IO.Directory.Exists(path))
		{
			// File.Exists is true only for a file, so a directory with that name counts as absent
			// and leads to CreateProject.
			if (System.IO.File.Exists(System.IO.Path.Combine(path, dotDDirectory)))
				openResult = dotDFactory.OpenProject(path);
			else
				openResult = dotDFactory.CreateProject(path);
		}
		else
		{
			System.IO.Directory.CreateDirectory(path);
			openResult = dotDFactory.CreateProject(path);
		}

		return ((BellaVia.Storage.ICountedSProjectFactory)countedFactory).Create(openResult);
	}

	/// <summary>
	/// Forwards to the project unchanged; the tip id is passed through as given.
	/// </summary>
	internal static System.Guid GetTipSandboxGuid(BellaVia.Storage.ISProject pProject, string sTipId)
	{
		return pProject.GetTipSandbox(sTipId);
	}

	/// <summary>
	/// Builds a new provider on every call, wrapping the given project.
	/// </summary>
	internal static BellaVia.Data.Access.StorageManagement.IMetadataIdProvider CreateMetadataIdProvider(BellaVia.Storage.ISProject pProject)
	{
		return new BELLAVIA.AIDA.MINOS.c.MetadataIdProviderImpl(pProject);
	}

	/// <summary>
	/// Gets the schema factory from ebg(eax()) and keeps it in a local, so both schema GUIDs come
	/// from the same instance. Returns whatever long the project's RegisterMetadataStrings reports.
	/// </summary>
	internal unsafe static long RegisterProjectMetadataStrings(BellaVia.Storage.ISProject pProject)
	{
		BellaVia.Data.Access.StorageManagement.ISchemaFactory schemaFactory;
		return pProject.RegisterMetadataStrings((schemaFactory = ebg(eax())).PermanentNameSchemaGuid, schemaFactory.DisplayNameSchemaGuid);
	}

	/// <summary>
	/// Replaces the project held by the slot's handle. If _new_ptr is the same object, nothing
	/// happens, which keeps the current project from being disposed while still held. Otherwise the
	/// old project, if any, is disposed before the new one, which may be null, is stored. The
	/// handle is reused, not freed.
	/// </summary>
	internal unsafe static void ReplaceProjectTarget(ProjectSlot* e, BellaVia.Storage.ISProject _new_ptr)
	{
		if (GetProjectFromHandle((EntryKey*)e) != _new_ptr)
		{
			if (GetProjectFromHandle((EntryKey*)e) != null)
			{
				BellaVia.Storage.ISProject pScopedValue;
				if ((pScopedValue = GetProjectFromHandle((EntryKey*)e)) != null)
				{
					((System.IDisposable)(pScopedValue)).Dispose();
				}
			}
			// Storing only after disposal means that, once this returns, the slot never refers to
			// the disposed project.
			SetProjectHandleTarget((EntryKey*)e, _new_ptr);
		}
	}

	/// <summary>
	/// Experiment-description slot: the cast getter, with the usual Free that releases the handle
	/// and then zeroes the slot.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static BellaVia.Data.Access.ExperimentDescription.IExperimentDescription GetExperimentDescriptionTarget(SessionHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		return (BellaVia.Data.Access.ExperimentDescription.IExperimentDescription)r.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeExperimentDescriptionHandle(SessionHandle* e)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// Set pattern for the project slot. ReplaceProjectTarget calls it after disposing the previous
	/// project.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static EntryKey* SetProjectHandleTarget(EntryKey* e, BellaVia.Storage.ISProject t)
	{
		System.IntPtr value;
		value = new System.IntPtr(*(long*)e);
		System.Runtime.InteropServices.GCHandle r;
		r = (System.Runtime.InteropServices.GCHandle)value;
		r.Target = (object)t;
		return e;
	}

	/// <summary>
	/// Subtracts one for PeakFinderType values 1 to 9, so 4 becomes 3 and 9 becomes 8. The value 0,
	/// the value 255 and any unlisted value all map to 255.
	/// </summary>
	internal static BELLAVIA.ProcessPeakFinder ToProcessPeakFinder(BellaVia.Data.Transfer.ObjectModel.PeakFinderType peakFinder)
	{
		BELLAVIA.ProcessPeakFinder result;
		switch (peakFinder)
		{
		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)9:
			result = (BELLAVIA.ProcessPeakFinder)8;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)8:
			result = (BELLAVIA.ProcessPeakFinder)7;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)7:
			result = (BELLAVIA.ProcessPeakFinder)6;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)6:
			result = (BELLAVIA.ProcessPeakFinder)5;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)5:
			result = (BELLAVIA.ProcessPeakFinder)4;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)4:
			result = (BELLAVIA.ProcessPeakFinder)3;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)3:
			result = (BELLAVIA.ProcessPeakFinder)2;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)2:
			result = (BELLAVIA.ProcessPeakFinder)1;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)1:
			result = (BELLAVIA.ProcessPeakFinder)0;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)0:
			result = (BELLAVIA.ProcessPeakFinder)255;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)255:
			result = (BELLAVIA.ProcessPeakFinder)255;

			break;

		default:
			result = (BELLAVIA.ProcessPeakFinder)255;

			break;
		}

		return result;
	}

	/// <summary>
	/// Inverse of ToProcessPeakFinder for 0 to 8, adding one, so 3 becomes 4. PeakFinderType 0
	/// comes back from a round trip as 255, because 0 has no ProcessPeakFinder counterpart.
	/// </summary>
	internal static BellaVia.Data.Transfer.ObjectModel.PeakFinderType ToPeakFinderType(BELLAVIA.ProcessPeakFinder peakFinder)
	{
		BellaVia.Data.Transfer.ObjectModel.PeakFinderType result;
		switch (peakFinder)
		{
		case (BELLAVIA.ProcessPeakFinder)8:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)9;

			break;

		case (BELLAVIA.ProcessPeakFinder)7:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)8;

			break;

		case (BELLAVIA.ProcessPeakFinder)6:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)7;

			break;

		case (BELLAVIA.ProcessPeakFinder)5:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)6;

			break;

		case (BELLAVIA.ProcessPeakFinder)4:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)5;

			break;

		case (BELLAVIA.ProcessPeakFinder)3:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)4;

			break;

		case (BELLAVIA.ProcessPeakFinder)2:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)3;

			break;

		case (BELLAVIA.ProcessPeakFinder)1:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)2;

			break;

		case (BELLAVIA.ProcessPeakFinder)0:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)1;

			break;

		case (BELLAVIA.ProcessPeakFinder)255:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)255;

			break;

		default:
			result = (BellaVia.Data.Transfer.ObjectModel.PeakFinderType)255;

			break;
		}

		return result;
	}

	/// <summary>
	/// Only 165 and 166 have counterparts, mapping to 1 and 2. Zero and every other value give 255.
	/// </summary>
	internal static BELLAVIA.AIDA.ParameterUsage ToParameterUsage(BellaVia.Data.Transfer.ObjectModel.VariableUsageType usage)
	{
		BELLAVIA.AIDA.ParameterUsage result;
		switch (usage)
		{
		case (BellaVia.Data.Transfer.ObjectModel.VariableUsageType)0:
			result = (BELLAVIA.AIDA.ParameterUsage)255;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.VariableUsageType)165:
			result = (BELLAVIA.AIDA.ParameterUsage)1;

			break;

		case (BellaVia.Data.Transfer.ObjectModel.VariableUsageType)166:
			result = (BELLAVIA.AIDA.ParameterUsage)2;

			break;

		default:
			result = (BELLAVIA.AIDA.ParameterUsage)255;

			break;
		}

		return result;
	}

	/// <summary>
	/// Reverses ToParameterUsage for 1 and 2; everything else becomes 255. So VariableUsageType 0
	/// returns as 255 after a round trip.
	/// </summary>
	internal static BellaVia.Data.Transfer.ObjectModel.VariableUsageType ToVariableUsageType(BELLAVIA.AIDA.ParameterUsage usage)
	{
		BellaVia.Data.Transfer.ObjectModel.VariableUsageType result;
		switch (usage)
		{
		case (BELLAVIA.AIDA.ParameterUsage)1:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableUsageType)165;

			break;

		case (BELLAVIA.AIDA.ParameterUsage)2:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableUsageType)166;

			break;

		default:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableUsageType)255;

			break;
		}

		return result;
	}

	/// <summary>
	/// Values 1 to 3 keep their number and 16 gives 4. However, 32 gives 6 and 48 gives 5, so those
	/// two swap order. Anything else maps to 0.
	/// </summary>
	internal static BellaVia.Data.Transfer.ObjectModel.VariableType ToVariableType(BELLAVIA.AIDA.ParameterDataType type)
	{
		BellaVia.Data.Transfer.ObjectModel.VariableType result;
		switch (type)
		{
		case (BELLAVIA.AIDA.ParameterDataType)1:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableType)1;

			break;

		case (BELLAVIA.AIDA.ParameterDataType)2:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableType)2;

			break;

		case (BELLAVIA.AIDA.ParameterDataType)3:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableType)3;

			break;

		case (BELLAVIA.AIDA.ParameterDataType)16:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableType)4;

			break;

		case (BELLAVIA.AIDA.ParameterDataType)32:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableType)6;

			break;

		case (BELLAVIA.AIDA.ParameterDataType)48:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableType)5;

			break;

		default:
			result = (BellaVia.Data.Transfer.ObjectModel.VariableType)0;

			break;
		}

		return result;
	}


	/// <summary>
	/// Returns false without touching the vector when the entry is not the int variant. Otherwise
	/// it hands the entry's Replacements and Values to edd and returns true. The U1 marshalling
	/// makes native callers see the result as a single byte.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool AddIntReplacements(NativeRecord29* vecRepl,
		BellaVia.Data.Transfer.ObjectModel.VariableReplacementEntryBase pReplEntry)
	{
		BellaVia.Data.Transfer.ObjectModel.VariableReplacementEntry_Int pVar;
		if (null == (pVar = pReplEntry as BellaVia.Data.Transfer.ObjectModel.VariableReplacementEntry_Int)) return false;

		edd(vecRepl,
			pVar.Replacements,
			pVar.Values);

		return true;
	}


	/// <summary>
	/// Double counterpart of AddIntReplacements, using ede. Given an int entry it returns false, so
	/// a caller can try each variant in turn until one accepts.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool AddDoubleReplacements(NativeRecord26* vecRepl,
		BellaVia.Data.Transfer.ObjectModel.VariableReplacementEntryBase pReplEntry)
	{
		BellaVia.Data.Transfer.ObjectModel.VariableReplacementEntry_Double pVar;
		if (null == (pVar = pReplEntry as BellaVia.Data.Transfer.ObjectModel.VariableReplacementEntry_Double)) return false;

		ede(vecRepl,
			pVar.Replacements,
			pVar.Values);

		return true;
	}
}
