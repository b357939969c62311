/*
 * Connects native structures to managed objects in four ways. Native records keep a GCHandle as a
 * 64-bit value in their first eight bytes; the Get methods resolve that handle to a managed
 * factory, sandbox or experiment description, and the Free methods release it and zero the slot.
 * Native vectors and pointer ranges are copied into new managed arrays, and managed arrays are
 * written back into native vectors, by thin wrappers over typed overloads. Element buffers are
 * sized with an overflow guard and sent to one of two allocators by size. Paired switches
 * translate enums between two type families, and a project is opened or created on disk and kept
 * in a handle slot that disposes the project it replaces.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using BellaVia.Data;
using BellaVia.Data.Access.ExperimentDescription;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.ObjectModel;
using BellaVia.Data.Schema;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Storage;

internal partial class Module1
{
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeWhHandle(NativeRecordAK* handle)
	{
		// The record's first eight bytes hold the IntPtr form of a GCHandle. After Free the slot
		// is set to zero, so the handle value cannot be resolved again from this record.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ISandbox GetSandboxFromLmHandle(NativeRecordAE* handle)
	{
		// This resolves the stored handle on every call rather than caching it, so the result
		// follows any retargeting of the handle. The cast throws if the target is not an ISandbox,
		// and a handle with no target yields null.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (ISandbox)gcHandle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe NativeRecordAE* AllocateEmptyHandle(NativeRecordAE* handle)
	{
		// This allocates a normal GCHandle with no target and writes its IntPtr value into the
		// record. Its Target can be set later without changing the stored value, and it has to be
		// released by a matching free or it stays allocated.
		IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(long*)handle = pointer.ToInt64();
		return handle;
	}

	internal static unsafe void ClearWiContainer(std.NativeBeacon* container)
	{
		DestroyWiElements(container);
	}

	internal static unsafe void InitWiFromRange(std.NativeBeacon* container, std.WjIterator* first, std.WjIterator* last)
	{
		// The native container is reinterpreted as a WmVector in place; nothing is copied.
		DestroyWjRange(first, last, (std.WmVector*)container);
	}

	internal static unsafe std.WmVector* CastWlToWm(std.WlContainer* container)
	{
		// This is a pure pointer reinterpretation: the same memory is read through a different
		// struct type.
		return (std.WmVector*)container;
	}

	internal static unsafe std.WjIterator* AllocateWjBuffer(std.WmVector* vector, ulong count)
	{
		// 768614336404564650 is ulong.MaxValue / 24, rounded down, so any larger count would wrap
		// the 64-bit product. Such counts are saturated to ulong.MaxValue rather than wrapped to a
		// small size. For example, 100 elements need 2400 bytes.
		ulong bytes = count > 768614336404564650ul ? ulong.MaxValue : count * 24ul;
		void* block;
		// Requests of at least 4096 bytes go to the large-block allocator. For example, 200
		// elements need 4800 bytes and take this path, while 100 elements (2400 bytes) go to
		// OperatorNew.
		if (bytes >= 4096ul)
		{
			block = AllocateLargeBlock(bytes);
		}
		else if (bytes != 0ul)
		{
			block = OperatorNew(bytes);
		}
		else
		{
			// A count of zero allocates nothing and returns a null buffer.
			block = null;
		}
		return (std.WjIterator*)block;
	}

	internal static unsafe std.WsVector* CastWrToWs(std.WrContainer* container)
	{
		return (std.WsVector*)container;
	}

	internal static unsafe void ResetWpRange(std.NativeMarker* container, std.WqIterator* first, std.WqIterator* last)
	{
	}

	internal static unsafe std.WqIterator* AllocateWqBuffer(std.WsVector* vector, ulong count)
	{
		// This uses the same guard as the 24-byte case, with 2305843009213693951 = ulong.MaxValue
		// / 8. For example, 512 elements need exactly 4096 bytes and take the large-block path,
		// and 511 elements need 4088 bytes and use OperatorNew.
		ulong bytes = count > 2305843009213693951ul ? ulong.MaxValue : count * 8ul;
		void* block;
		if (bytes >= 4096ul)
		{
			block = AllocateLargeBlock(bytes);
		}
		else if (bytes != 0ul)
		{
			block = OperatorNew(bytes);
		}
		else
		{
			block = null;
		}
		return (std.WqIterator*)block;
	}

	internal static unsafe void ResetWtContainer(std.WtContainer* container)
	{
	}

	internal static unsafe IMetadata CreateSpectrumMetadata(BELLAVIA.AIDA.SpectrumTypeKey* key, IMetadataSchemaAida pSchema)
	{
		// A fresh metadata object is created from the factory behind the current factory provider,
		// so each call returns a new instance filled from the key and schema.
		IMetadata metadata = GetMetadataFactory(GetFactoryProvider()).Create();
		FillMetadataEntry(metadata, key, pSchema);
		return metadata;
	}

	internal static unsafe byte[] ConvertByteVectorToBytes(std.NativeProbe* vecIn)
	{
		// The Convert wrappers below return a new managed array whose length matches the source
		// vector or range. They only choose the matching typed copy overload.
		return CopyByteRange(vecIn);
	}

	internal static unsafe byte[] ConvertByteRangeToArray(byte* begin, byte* end)
	{
		return CopyByteRange(begin, end);
	}

	internal static unsafe int[] ConvertIntVectorToInts(std.IntVector* vecIn)
	{
		return CopyIntRange(vecIn);
	}

	internal static unsafe int[] ConvertIntRangeToArray(int* begin, int* end)
	{
		return CopyIntRange(begin, end);
	}

	internal static unsafe uint[] ConvertUIntRangeToArray(uint* begin, uint* end)
	{
		return CopyUIntRange(begin, end);
	}

	internal static unsafe float[] ConvertFloatRangeToArray(float* begin, float* end)
	{
		return CopyFloatRange(begin, end);
	}

	internal static unsafe double[] ConvertDoubleRangeToArray(double* begin, double* end)
	{
		return CopyDoubleRange(begin, end);
	}

	internal static unsafe uint[] ConvertUIntVectorToUInts(std.NativeRelay* vecIn)
	{
		return CopyUIntRange(vecIn);
	}

	internal static unsafe float[] ConvertFloatVectorToFloats(std.FloatVector* vecIn)
	{
		return CopyFloatRange(vecIn);
	}

	internal static unsafe double[] ConvertDoubleVectorToDoubles(std.DoubleVector* vecIn)
	{
		return CopyDoubleRange(vecIn);
	}

	internal static unsafe double[] ConvertFloatVectorToDoubleArray(std.FloatVector* vecIn)
	{
		// The element-type change from float to double is done in the called helper; this wrapper
		// only passes the vector through.
		return CopyFloatVectorAsDoubles(vecIn);
	}

	internal static unsafe float[] ConvertDoubleVectorToFloats(std.DoubleVector* vecIn)
	{
		return CopyDoubleVectorAsFloats(vecIn);
	}

	internal static unsafe void WriteBytesToByteVector(std.NativeProbe* vecOut, byte[] pArrayIn)
	{
		// The Write wrappers go the other way: they fill the native output vector from the managed
		// array through the overload chosen by the two argument types.
		CopyByteRange(vecOut, pArrayIn);
	}

	internal static unsafe void WriteIntsToIntVector(std.IntVector* vecOut, int[] pArrayIn)
	{
		CopyIntRange(vecOut, pArrayIn);
	}

	internal static unsafe void WriteUIntsToUIntVector(std.NativeRelay* vecOut, uint[] pArrayIn)
	{
		CopyUIntRange(vecOut, pArrayIn);
	}

	internal static unsafe void WriteFloatsToFloatVector(std.FloatVector* vecOut, float[] pArrayIn)
	{
		CopyFloatRange(vecOut, pArrayIn);
	}

	internal static unsafe void WriteDoublesToDoubleVector(std.DoubleVector* vecOut, double[] pArrayIn)
	{
		CopyDoubleRange(vecOut, pArrayIn);
	}

	internal static unsafe void WriteIntsToUIntVector(std.NativeRelay* vecOut, int[] pArrayIn)
	{
		// The mixed-type Write wrappers below, such as int to uint or double to float, delegate
		// the per-element conversion to the Fill helper for that pair.
		FillUIntVectorFromInts(vecOut, pArrayIn);
	}

	internal static unsafe void WriteIntsToFloatVector(std.FloatVector* vecOut, int[] pArrayIn)
	{
		FillFloatVectorFromInts(vecOut, pArrayIn);
	}

	internal static unsafe void WriteIntsToDoubleVector(std.DoubleVector* vecOut, int[] pArrayIn)
	{
		FillDoubleVectorFromInts(vecOut, pArrayIn);
	}

	internal static unsafe void WriteLongsToIntVector(std.IntVector* vecOut, long[] pArrayIn)
	{
		FillIntVectorFromLongs(vecOut, pArrayIn);
	}

	internal static unsafe void WriteLongsToUIntVector(std.NativeRelay* vecOut, long[] pArrayIn)
	{
		FillUIntVectorFromLongs(vecOut, pArrayIn);
	}

	internal static unsafe void WriteLongsToFloatVector(std.FloatVector* vecOut, long[] pArrayIn)
	{
		FillFloatVectorFromLongs(vecOut, pArrayIn);
	}

	internal static unsafe void WriteLongsToDoubleVector(std.DoubleVector* vecOut, long[] pArrayIn)
	{
		FillDoubleVectorFromLongs(vecOut, pArrayIn);
	}

	internal static unsafe void WriteUIntsToIntVector(std.IntVector* vecOut, uint[] pArrayIn)
	{
		FillIntVectorFromUInts(vecOut, pArrayIn);
	}

	internal static unsafe void WriteUIntsToFloatVector(std.FloatVector* vecOut, uint[] pArrayIn)
	{
		FillFloatVectorFromUInts(vecOut, pArrayIn);
	}

	internal static unsafe void WriteUIntsToDoubleVector(std.DoubleVector* vecOut, uint[] pArrayIn)
	{
		FillDoubleVectorFromUInts(vecOut, pArrayIn);
	}

	internal static unsafe void WriteDoublesToIntVector(std.IntVector* vecOut, double[] pArrayIn)
	{
		FillIntVectorFromDoubles(vecOut, pArrayIn);
	}

	internal static unsafe void WriteDoublesToUIntVector(std.NativeRelay* vecOut, double[] pArrayIn)
	{
		FillUIntVectorFromDoubles(vecOut, pArrayIn);
	}

	internal static unsafe void WriteDoublesToFloatVector(std.FloatVector* vecOut, double[] pArrayIn)
	{
		FillFloatVectorFromDoubles(vecOut, pArrayIn);
	}

	internal static unsafe void WriteFloatsToIntVector(std.IntVector* vecOut, float[] pArrayIn)
	{
		FillIntVectorFromFloats(vecOut, pArrayIn);
	}

	internal static unsafe void WriteFloatsToUIntVector(std.NativeRelay* vecOut, float[] pArrayIn)
	{
		FillUIntVectorFromFloats(vecOut, pArrayIn);
	}

	internal static unsafe void WriteFloatsToDoubleVector(std.DoubleVector* vecOut, float[] pArrayIn)
	{
		FillDoubleVectorFromFloats(vecOut, pArrayIn);
	}

	internal static unsafe byte[] CopyByteRange(byte* begin, byte* end)
	{
		// The element count is the pointer difference cast to int. For example, begin = 0x1000 and
		// end = 0x1010 for bytes gives 16 elements. If end is before begin, the count is negative
		// and the array allocation throws.
		int count = (int)(end - begin);
		byte[] result = new byte[count];
		// When the range is empty, Marshal.Copy is skipped and the pointer is never read, so an
		// empty or null range returns an empty array.
		if (count > 0)
		{
			Marshal.Copy(new IntPtr(begin), result, 0, result.Length);
		}
		return result;
	}

	internal static unsafe int[] CopyIntRange(int* begin, int* end)
	{
		// For int pointers the difference is already in elements, not bytes: 0x1000 to 0x1010
		// gives 4 ints.
		int count = (int)(end - begin);
		int[] result = new int[count];
		if (count > 0)
		{
			Marshal.Copy(new IntPtr(begin), result, 0, result.Length);
		}
		return result;
	}

	internal static unsafe float[] CopyFloatRange(float* begin, float* end)
	{
		// This is the same count-then-copy pattern. An empty range returns a zero-length float
		// array.
		int count = (int)(end - begin);
		float[] result = new float[count];
		if (count > 0)
		{
			Marshal.Copy(new IntPtr(begin), result, 0, result.Length);
		}
		return result;
	}

	internal static unsafe double[] CopyDoubleRange(double* begin, double* end)
	{
		// For doubles, 0x1000 to 0x1010 gives 2 elements. The bulk copy runs only when at least
		// one element exists.
		int count = (int)(end - begin);
		double[] result = new double[count];
		if (count > 0)
		{
			Marshal.Copy(new IntPtr(begin), result, 0, result.Length);
		}
		return result;
	}

	internal static unsafe ulong GetByteVectorMaxSize(std.NativeProbe* vector)
	{
		// The returned limit is fixed at long.MaxValue and does not depend on the vector's
		// contents.
		return 9223372036854775807ul;
	}

	internal static unsafe void AssignDoubleRangeToVector(std.DoubleVector* vector, double* first, double* last)
	{
		// The default forward-iterator tag is passed only to select the forward-iterator overload
		// of the assignment routine.
		std.forward_iterator_tag iteratorCategory = default(std.forward_iterator_tag);
		AssignDoubleRangeForward(vector, first, last, iteratorCategory);
	}

	internal static unsafe std.XbIterator* CopyPfToXbIterator(std.NativeQuota* source, std.XbIterator* target)
	{
		*(long*)target = *(long*)source;
		return target;
	}

	internal static unsafe std.XaIterator* SetXaIterator(std.XaIterator* iterator, std.FloatVector* element, std._Container_base0* container)
	{
		*(long*)iterator = (long)element;
		return iterator;
	}

	internal static void SetSingleMsMsStep(MsMsProcessingSequence pProcSequence)
	{
		MsMsProcessingStep step = CreateMsMsProcessingStep();
		step.MsLevel = 1u;
		// Any existing steps are discarded. The sequence ends up with exactly one step, at MS
		// level 1.
		pProcSequence.Steps = new MsMsProcessingStep[] { step };
	}

	internal static unsafe IMetadataFactory GetMetadataFactory(BELLAVIA.AIDA.MINOS.FactoryProvider* provider)
	{
		// The provider pointer is read as a NativeRecordF, so its first eight bytes are resolved
		// as the metadata factory's GCHandle.
		return GetMetadataFactoryFromHandle((NativeRecordF*)provider);
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe IDtoFactory GetDtoFactory(NativeRecordN* handle)
	{
		// This follows the same resolve pattern as the other Get methods: a target that does not
		// match the interface throws on the cast, and an empty target returns null.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (IDtoFactory)gcHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeDtoFactoryHandle(NativeRecordN* handle)
	{
		// The handle is released before the slot is zeroed; the next two Free methods keep the
		// same order.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ISchemaFactory GetSchemaFactory(NativeRecordD* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (ISchemaFactory)gcHandle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeSchemaFactoryHandle(NativeRecordD* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe IExperimentDescriptionFactory GetExperimentDescriptionFactory(NativeRecordC* handle)
	{
		// The experiment description factory is resolved fresh from the record on every call.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (IExperimentDescriptionFactory)gcHandle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeExperimentDescriptionFactoryHandle(NativeRecordC* handle)
	{
		// The Free methods must be called once per allocated handle, because the slot is zeroed
		// afterwards.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ISandboxReaderFactory GetSandboxReaderFactory(NativeRecordI* handle)
	{
		// The reader factory is resolved the same way as the writer factory below; each has its
		// own record type.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (ISandboxReaderFactory)gcHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeSandboxReaderFactoryHandle(NativeRecordI* handle)
	{
		// Releasing the handle frees only the GCHandle; the factory object it pointed to is not
		// disposed here.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe ISandboxWriterFactory GetSandboxWriterFactory(NativeRecordJ* handle)
	{
		// The writer factory is resolved fresh on each call, so changes to the handle's Target are
		// picked up.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (ISandboxWriterFactory)gcHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeSandboxWriterFactoryHandle(NativeRecordJ* handle)
	{
		// After this call the record holds zero, and it should not be passed back to
		// GetSandboxWriterFactory.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe IDataSourceFactory GetDataSourceFactory(NativeRecordAC* handle)
	{
		// The data source factory lookup follows the same resolve-and-cast pattern.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (IDataSourceFactory)gcHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeDataSourceFactoryHandle(NativeRecordAC* handle)
	{
		// The data source factory handle is released here and its slot cleared.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe IMetadataFactory GetMetadataFactoryFromHandle(NativeRecordF* handle)
	{
		// GetMetadataFactory reaches this method through a pointer reinterpretation.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (IMetadataFactory)gcHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeMetadataFactoryHandle(NativeRecordF* handle)
	{
		// The metadata factory handle is freed and its slot cleared.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	internal static ISProject OpenOrCreateProject(string path)
	{
		ISProject project;
		ISProjectInDotDDirectoryFactory projectFactory = new ProjectInDotDDirectoryFactory();
		CountedSProjectFactory countedFactory = new CountedSProjectFactory();
		string indexFileName = "Storage.mcf_idx";
		// There are three cases. If the directory exists and contains the index file, the project
		// is opened. If the directory exists without the index file, a project is created in it.
		// If the directory is missing, it is created first and then the project is created.
		if (Directory.Exists(path))
		{
			// Only the index file's presence separates opening from creating. A directory holding
			// other files but no index is treated as new.
			if (File.Exists(Path.Combine(path, indexFileName)))
			{
				project = projectFactory.OpenProject(path);
			}
			else
			{
				project = projectFactory.CreateProject(path);
			}
		}
		else
		{
			// Directory.CreateDirectory also creates any missing parent directories of the path.
			Directory.CreateDirectory(path);
			project = projectFactory.CreateProject(path);
		}
		// Whichever path was taken, the raw project is wrapped by the counted factory, and only
		// that wrapper is returned.
		return ((ICountedSProjectFactory)countedFactory).Create(project);
	}

	internal static IMetadataIdProvider CreateMetadataIdProvider(ISProject pProject)
	{
		return new BELLAVIA.AIDA.MINOS.g.MetadataIdProviderImpl(pProject);
	}

	internal static unsafe long RegisterSchemaMetadataStrings(ISProject pProject)
	{
		ISchemaFactory schemaFactory = GetSchemaFactoryFromProvider(GetFactoryProvider());
		// Both schema GUIDs come from the schema factory behind the current provider, and the
		// project's return value is passed straight back to the caller.
		return pProject.RegisterMetadataStrings(schemaFactory.PermanentNameSchemaGuid, schemaFactory.DisplayNameSchemaGuid);
	}

	internal static unsafe void ReplaceProjectHandle(msclr.ProjectHandleSlot* slot, ISProject newProject)
	{
		NativeRecordAD* record = (NativeRecordAD*)slot;
		// Setting the same project again does nothing, which avoids disposing the object that is
		// about to be stored.
		if ((object)GetSProjectTarget(record) != (object)newProject)
		{
			if (GetSProjectTarget(record) != null)
			{
				// The slot owns the project it holds, so the old one is disposed before it is
				// replaced. Passing null disposes the current project and leaves the slot empty.
				IDisposable current = GetSProjectTarget(record);
				if (current != null)
				{
					current.Dispose();
				}
			}
			// The existing GCHandle is retargeted instead of being replaced, so the handle value
			// stored in the record stays the same.
			SetProjectHandleTarget(record, newProject);
		}
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe IExperimentDescription GetExperimentDescription(NativeRecordB* handle)
	{
		// The experiment description handle is resolved on each call; no reference is kept here.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		return (IExperimentDescription)gcHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeExperimentDescriptionHandle(NativeRecordB* handle)
	{
		// The handle is freed and its slot zeroed.
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NativeRecordAD* SetProjectHandleTarget(NativeRecordAD* handle, ISProject target)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
		// Changing Target keeps the handle allocated. Only the referenced object changes, so
		// native code holding the record still sees a valid handle.
		gcHandle.Target = target;
		return handle;
	}

	internal static BELLAVIA.ProcessPeakFinder MapPeakFinderTypeToProcess(PeakFinderType peakFinder)
	{
		// The nine named members map one to one in both directions with
		// MapProcessToPeakFinderType. Any other value, including Undefined, becomes Undefined.
		switch (peakFinder)
		{
			case PeakFinderType.Centroid:
				return BELLAVIA.ProcessPeakFinder.Centroid;
			case PeakFinderType.Sum:
				return BELLAVIA.ProcessPeakFinder.Sum;
			case PeakFinderType.Snap:
				return BELLAVIA.ProcessPeakFinder.Snap;
			case PeakFinderType.Apex:
				return BELLAVIA.ProcessPeakFinder.Apex;
			case PeakFinderType.Snap2:
				return BELLAVIA.ProcessPeakFinder.Snap2;
			case PeakFinderType.Gauss:
				return BELLAVIA.ProcessPeakFinder.Gauss;
			case PeakFinderType.Spline:
				return BELLAVIA.ProcessPeakFinder.Spline;
			case PeakFinderType.Threshold:
				return BELLAVIA.ProcessPeakFinder.Threshold;
			case PeakFinderType.Wavelet:
				return BELLAVIA.ProcessPeakFinder.Wavelet;
			default:
				return BELLAVIA.ProcessPeakFinder.Undefined;
		}
	}

	internal static PeakFinderType MapProcessToPeakFinderType(BELLAVIA.ProcessPeakFinder peakFinder)
	{
		// This is the inverse of the mapping above. Unlisted process values fall back to
		// PeakFinderType.Undefined.
		switch (peakFinder)
		{
			case BELLAVIA.ProcessPeakFinder.Centroid:
				return PeakFinderType.Centroid;
			case BELLAVIA.ProcessPeakFinder.Sum:
				return PeakFinderType.Sum;
			case BELLAVIA.ProcessPeakFinder.Snap:
				return PeakFinderType.Snap;
			case BELLAVIA.ProcessPeakFinder.Apex:
				return PeakFinderType.Apex;
			case BELLAVIA.ProcessPeakFinder.Snap2:
				return PeakFinderType.Snap2;
			case BELLAVIA.ProcessPeakFinder.Gauss:
				return PeakFinderType.Gauss;
			case BELLAVIA.ProcessPeakFinder.Spline:
				return PeakFinderType.Spline;
			case BELLAVIA.ProcessPeakFinder.Threshold:
				return PeakFinderType.Threshold;
			case BELLAVIA.ProcessPeakFinder.Wavelet:
				return PeakFinderType.Wavelet;
			default:
				return PeakFinderType.Undefined;
		}
	}

	internal static BELLAVIA.AIDA.ParameterUsage MapVariableUsageToParameterUsage(VariableUsageType usage)
	{
		// Only Setpoint and Actual are carried over; every other usage becomes Undefined.
		switch (usage)
		{
			case VariableUsageType.Setpoint:
				return BELLAVIA.AIDA.ParameterUsage.Setpoint;
			case VariableUsageType.Actual:
				return BELLAVIA.AIDA.ParameterUsage.Actual;
			default:
				return BELLAVIA.AIDA.ParameterUsage.Undefined;
		}
	}

	internal static VariableUsageType MapParameterUsageToVariableUsage(BELLAVIA.AIDA.ParameterUsage usage)
	{
		// This inverse mapping also falls back to Undefined for anything other than Setpoint or
		// Actual.
		switch (usage)
		{
			case BELLAVIA.AIDA.ParameterUsage.Setpoint:
				return VariableUsageType.Setpoint;
			case BELLAVIA.AIDA.ParameterUsage.Actual:
				return VariableUsageType.Actual;
			default:
				return VariableUsageType.Undefined;
		}
	}

	internal static VariableType MapParameterDataTypeToVariableType(BELLAVIA.AIDA.ParameterDataType type)
	{
		// The six listed data types map by name; any other value becomes VariableType.Undefined.
		switch (type)
		{
			case BELLAVIA.AIDA.ParameterDataType.Int:
				return VariableType.Int;
			case BELLAVIA.AIDA.ParameterDataType.Double:
				return VariableType.Double;
			case BELLAVIA.AIDA.ParameterDataType.String:
				return VariableType.String;
			case BELLAVIA.AIDA.ParameterDataType.IntArray:
				return VariableType.IntArray;
			case BELLAVIA.AIDA.ParameterDataType.DoubleArray:
				return VariableType.DoubleArray;
			case BELLAVIA.AIDA.ParameterDataType.StringArray:
				return VariableType.StringArray;
			default:
				return VariableType.Undefined;
		}
	}

	internal static BELLAVIA.IsolationMode MapIsolationType(IsolationType isolType)
	{
		// Five isolation types map by name, and anything else becomes Unknown.
		switch (isolType)
		{
			case IsolationType.None:
				return BELLAVIA.IsolationMode.None;
			case IsolationType.Quadrupole:
				return BELLAVIA.IsolationMode.Quadrupole;
			case IsolationType.Trap:
				return BELLAVIA.IsolationMode.Trap;
			case IsolationType.Swift:
				return BELLAVIA.IsolationMode.Swift;
			case IsolationType.Multiple:
				return BELLAVIA.IsolationMode.Multiple;
			default:
				return BELLAVIA.IsolationMode.Unknown;
		}
	}

	internal static BELLAVIA.FragmentationMode MapReactionTypeToFragmentation(ReactionType reactionType)
	{
		const int knownReactionBits = 0xFFF;
		// int.MaxValue is handled first because masking it would otherwise produce 0xFFF instead
		// of Unknown.
		if ((int)reactionType == int.MaxValue)
		{
			return BELLAVIA.FragmentationMode.Unknown;
		}
		// Only the low 12 bits are kept and reinterpreted as a FragmentationMode. For example,
		// 0x1003 gives 0x003, and any higher flag bits are dropped.
		return (BELLAVIA.FragmentationMode)((int)reactionType & knownReactionBits);
	}

	internal static BELLAVIA.DetectionMode MapDetectionType(DetectionType detectType)
	{
		// Positive and Negative map directly; any other value becomes Unknown.
		switch (detectType)
		{
			case DetectionType.Positive:
				return BELLAVIA.DetectionMode.Positive;
			case DetectionType.Negative:
				return BELLAVIA.DetectionMode.Negative;
			default:
				return BELLAVIA.DetectionMode.Unknown;
		}
	}

	internal static unsafe bool ApplyIntReplacements(std.NativeStamp* vecRepl, VariableReplacementEntryBase pReplEntry)
	{
		// The entry is accepted only if it is the Int replacement type. A null entry or another
		// type returns false and leaves the vector unchanged.
		VariableReplacementEntry_Int intEntry = pReplEntry as VariableReplacementEntry_Int;
		if (intEntry == null)
		{
			return false;
		}
		StoreIntReplacements(vecRepl, intEntry.Replacements, intEntry.Values);
		return true;
	}

	internal static unsafe bool ApplyDoubleReplacements(std.NativeSlot* vecRepl, VariableReplacementEntryBase pReplEntry)
	{
		// This mirrors the Int case: true means the double replacements and values were stored,
		// and false means nothing was written.
		VariableReplacementEntry_Double doubleEntry = pReplEntry as VariableReplacementEntry_Double;
		if (doubleEntry == null)
		{
			return false;
		}
		StoreDoubleReplacements(vecRepl, doubleEntry.Replacements, doubleEntry.Values);
		return true;
	}

	internal static unsafe std.XyNodePtr* InitXyFromNode(std.XyNodePtr* target, std.NodePtr* node, std.NodeListPtr* list)
	{
		*(long*)target = (long)node;
		return target;
	}

	internal static unsafe void ClearYkContainer(std.NativeTally* container)
	{
		DestroyYkElements(container);
	}

	internal static unsafe void ClearXtContainer(std.NativeSlot* container)
	{
		DestroyXtElements(container);
	}

	internal static unsafe void ClearBdContainer(std.NativeStamp* container)
	{
		DestroyBdElements(container);
	}

	internal static unsafe std.YnContainer* CastYmToYn(std.YmContainer* container)
	{
		// This is a reinterpretation of the same memory; no elements are touched.
		return (std.YnContainer*)container;
	}

	internal static unsafe void InitXtRange(std.NativeSlot* container, std.YdIterator* first, std.YdIterator* last)
	{
		// The container is read as a YnContainer and passed on together with the iterator range.
		DestroyYdRange(first, last, (std.YnContainer*)container);
	}

	internal static unsafe std.YdIterator* AllocateYdBuffer(std.YnContainer* vector, ulong count)
	{
		// The guard here is ulong.MaxValue / 40, rounded down. For example, 100 elements need 4000
		// bytes and use OperatorNew, while 103 elements need 4120 bytes and use the large-block
		// allocator.
		ulong bytes = count > 461168601842738790ul ? ulong.MaxValue : count * 40ul;
		void* block;
		if (bytes >= 4096ul)
		{
			block = AllocateLargeBlock(bytes);
		}
		else if (bytes != 0ul)
		{
			block = OperatorNew(bytes);
		}
		else
		{
			block = null;
		}
		return (std.YdIterator*)block;
	}

	internal static unsafe void InitYbFromNode(std.YbContainer* container, std.NodePtr* node)
	{
		// The container is treated as a node vector base and linked to the given node.
		LinkNode((std.NodeVectorBase*)container, node);
	}

	internal static unsafe std.NodePtr* AllocateXzBuffer(std.NodeVectorBase* vector, ulong count)
	{
		// This is the 56-byte variant, with the guard at ulong.MaxValue / 56. For example, 73
		// elements need 4088 bytes and use OperatorNew, 74 need 4144 bytes and use the large-block
		// allocator, and zero returns null.
		ulong bytes = count > 329406144173384850ul ? ulong.MaxValue : count * 56ul;
		void* block;
		if (bytes >= 4096ul)
		{
			block = AllocateLargeBlock(bytes);
		}
		else if (bytes != 0ul)
		{
			block = OperatorNew(bytes);
		}
		else
		{
			block = null;
		}
		return (std.NodePtr*)block;
	}
}
