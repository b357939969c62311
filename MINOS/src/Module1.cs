internal partial class Module1 {
    /// <summary>
    /// Returns 0 without doing any work, so a caller that checks this result for nonzero always
    /// sees the zero outcome.
    /// </summary>
    internal static int _AfxInitManaged() {
        return 0;
    }
    /// <summary>
    /// Passes the address of bze to _atexit_m as an unmanaged function pointer taking no arguments
    /// and returning nothing; bze itself is neither called nor inspected here.
    /// </summary>
    internal static unsafe void RegisterExitHandler() {
        _atexit_m((delegate*<void>)(&bze));
    }
    /// <summary>
    /// Ignores app and returns 0 for every input, including a null pointer.
    /// </summary>
    internal static unsafe uint GetAppStatusFlags(CWinApp* app) {
        return 0u;
    }
    /// <summary>
    /// Ignores app and returns null for every input.
    /// </summary>
    internal static unsafe void* GetAppHandle(CWinApp* app) {
        return null;
    }
    /// <summary>
    /// Ignores app and returns the fixed value 5000 for every input.
    /// </summary>
    internal static unsafe uint GetAppTimeoutMs(CWinApp* app) {
        return 5000u;
    }
    /// <summary>
    /// Reinterprets the app pointer as a CWinApp* at the same address and hands it to
    /// ExitApplication unchanged.
    /// </summary>
    internal static unsafe void CloseAidaMinosApp(CAIDAMinosApp* app) {
        ExitApplication((CWinApp*)app);
    }
    /// <summary>
    /// Body is empty, so the buffer behind self is left untouched.
    /// </summary>
    internal static unsafe void ClearAuBuffer(std.au* self) {
    }
    /// <summary>
    /// Body is empty, so the state behind self is left untouched.
    /// </summary>
    internal static unsafe void ResetBxtyState(std.aw._Bxty* self) {
    }
    /// <summary>
    /// Returns long.MaxValue (9223372036854775807) whatever self points to, so a size check against
    /// this limit never reads the string object.
    /// </summary>
    internal static unsafe ulong GetMaxStringSize(std.an* self) {
        return 9223372036854775807ul;
    }
    /// <summary>
    /// Returns the pointer whose pointed-to value is the smaller of the two, and _Left when they
    /// are equal. Example: *_Left = 3 and *_Right = 7 gives _Left; *_Left = 9 and *_Right = 4 gives
    /// _Right.
    /// </summary>
    internal static unsafe ulong* GetLargerPointer(ulong* _Left, ulong* _Right) {
        ulong* result;
        // Because the test is >=, a tie goes to _Left, so the first argument wins when both values
        // match.
        if (*_Right >= *_Left) {
            result = _Left;
        } else {
            result = _Right;
        }
        return result;
    }
    /// <summary>
    /// Treats the first 8 bytes of self as the counter and calls cbc only when it is nonzero; the
    /// field is not reset afterwards, so calling this twice on the same object calls cbc twice.
    /// </summary>
    internal static unsafe void ReleaseSharedCount(boost.detail.shared_count* self) {
        ulong counter = (ulong)(*(long*)self);
        if (counter != 0ul) {
            cbc(counter);
        }
    }
    /// <summary>
    /// Returns how many wide characters the conversion needs, plus one. The first call to
    /// MultiByteToWideChar passes a null output buffer, so it only measures and writes nothing.
    /// </summary>
    internal static unsafe ulong GetWideCharCount(sbyte* _str, ulong _count) {
        // The count is later narrowed to int, so anything above int.MaxValue (2147483647) is
        // rejected before the cast can wrap to a negative length.
        if (_count > 2147483647ul) {
            throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // The code page and flags are passed through as given; the result is the wide length for
        // exactly _count input bytes, with no terminator counted unless the input contains one.
        ulong wideCount = (ulong)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
        // A zero result is an error only when there was input to convert. An empty input (_count
        // 0) measures as 0 and falls through, so the method returns 1 rather than throwing.
        if (wideCount == 0ul && _count != 0ul) {
            throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // Example: if the measure reports 5 wide characters, the method returns 6.
        return wideCount + 1ul;
    }
    /// <summary>
    /// Returns null for every factory and directory, so callers must handle a null IAcquiredData*
    /// here and in OpenWriteAcquiredData.
    /// </summary>
    internal static unsafe BELLAVIA.AIDA.WRITE.IAcquiredData* CreateWriteAcquiredData(BELLAVIA.AIDA.MINOS.AIDAObjectFactory* factory, std.an* sAnalysisDirectory) {
        return null;
    }
    internal static unsafe BELLAVIA.AIDA.WRITE.IAcquiredData* OpenWriteAcquiredData(BELLAVIA.AIDA.MINOS.AIDAObjectFactory* factory, std.an* sAnalysisDirectory) {
        return null;
    }
    /// <summary>
    /// Body is empty; ptr is not released or changed. The same holds for the READ overload below.
    /// </summary>
    internal static unsafe void ReleaseReadAcquiredData(BELLAVIA.AIDA.MINOS.AIDAObjectFactory* factory, BELLAVIA.AIDA.WRITE.IAcquiredData* ptr) {
    }
    /// <summary>
    /// Returns null for every input, like the write-side creators above.
    /// </summary>
    internal static unsafe BELLAVIA.AIDA.READ.IAcquiredData* OpenReadAcquiredData(BELLAVIA.AIDA.MINOS.AIDAObjectFactory* factory, std.an* sAnalysisDirectory) {
        return null;
    }
    internal static unsafe void ReleaseReadAcquiredData(BELLAVIA.AIDA.MINOS.AIDAObjectFactory* factory, BELLAVIA.AIDA.READ.IAcquiredData* ptr) {
    }
    /// <summary>
    /// Builds a data source labelled with the running executable's identity. Each piece of version
    /// info that is null is replaced by the text "unknown" before it reaches Create.
    /// </summary>
    internal static unsafe BellaVia.Storage.IDataSource CreateDataSource() {
        // Reads the version resource of the process's main module, so the name and version
        // describe the host executable, not this assembly.
        System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo;
        string empty, version, name;
        // Both checks test only for null. An empty InternalName or FileVersion is passed on as it
        // is, not replaced.
        if (versionInfo.InternalName == null) {
            name = "unknown";
        } else {
            name = versionInfo.InternalName;
        }
        if (versionInfo.FileVersion == null) {
            version = "unknown";
        } else {
            version = versionInfo.FileVersion;
        }
        empty = "";
        // The last four Create arguments all receive the same empty string. Example: an executable
        // with InternalName "app" and no FileVersion yields Create("app", "unknown", "", "", "",
        // "").
        return ebc(eax()).Create(name, version, empty, empty, empty, empty);
    }
    /// <summary>
    /// The first 8 bytes of self hold the storage value. ccs runs only when that value is nonzero,
    /// and it is given both self and the value read. The field is not cleared afterwards.
    /// </summary>
    internal static unsafe void ReleaseStorage(NativeRecord08* self) {
        long storage = *(long*)self;
        if (storage != 0L) {
            ccs((std.ez*)self, storage);
        }
    }
    /// <summary>
    /// Passes the pointer stored in the first field of self to FreeBlock. The field keeps its old
    /// value, and ReleaseDetailsBuffer below does the same for its own type.
    /// </summary>
    internal static unsafe void ReleaseDetailsHandle(msclr.interop.details.et* self) {
        FreeBlock(*(void**)self);
    }
    internal static unsafe void ReleaseDetailsBuffer(msclr.interop.details.eu* self) {
        FreeBlock(*(void**)self);
    }
    /// <summary>
    /// Each Get*FromHandle method reads a 64-bit GCHandle value from the first field of its native
    /// holder, converts it back to a GCHandle, and casts Target to the expected managed type. A
    /// null target returns null. A target of another type throws InvalidCastException, and a zeroed
    /// field (after a Free* call) makes the conversion throw InvalidOperationException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Runtime.Serialization.IFormatter GetFormatterFromHandle(EventWindow* handle) {
        // The holder stores the handle as a raw long, so the value is widened back into an IntPtr
        // before it can be turned into a GCHandle.
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (System.Runtime.Serialization.IFormatter)gcHandle.Target;
    }
    /// <summary>
    /// Replaces the managed object the existing handle points to. The slot must already hold a live
    /// handle from AllocFormatterHandle; only Target changes and the slot value stays the same.
    /// Returns the same holder pointer for chaining.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe EventWindow* SetFormatterHandle(EventWindow* handle, System.Runtime.Serialization.IFormatter formatter) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        // Setting Target does not allocate a new handle, so every copy of the slot value sees the
        // new formatter.
        gcHandle.Target = formatter;
        return handle;
    }
    /// <summary>
    /// Frees the GCHandle stored in the holder and then writes 0 into the slot. After that, a Get
    /// or Set on the same holder fails, and a second Free fails too, instead of touching a released
    /// handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeFormatterHandle(EventWindow* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        // Free must come before the slot is zeroed, because the handle value is read from the slot
        // first.
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its value in the holder's first 8
    /// bytes. Intended order is Alloc, then SetFormatterHandle, then reads, then
    /// FreeFormatterHandle; skipping the Free leaves the handle allocated.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe EventWindow* AllocFormatterHandle(EventWindow* handle) {
        // Alloc(null) gives a valid handle whose Target is null, so GetFormatterFromHandle returns
        // null until a formatter is set.
        System.IntPtr handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = handlePtr.ToInt64();
        return handle;
    }
    /// <summary>
    /// Same handle-read pattern as GetFormatterFromHandle, with the target cast to ISProject.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Storage.ISProject GetProjectFromHandle(EntryKey* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Storage.ISProject)gcHandle.Target;
    }
    /// <summary>
    /// Same free-then-zero pattern as FreeFormatterHandle for the project holder.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeProjectHandle(EntryKey* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Resolves a missing assembly by loading a DLL named after the request's simple name from the
    /// folder holding the executing assembly. A result is returned only if its full name contains
    /// the full requested name.
    /// </summary>
    internal static System.Reflection.Assembly AidaMinosResolveEventHandler(object sender, System.ResolveEventArgs args) {
        // Requests for satellite resource assemblies get null at once, so no
        // "<name>.resources.dll" lookup is attempted.
        if (args.Name.Contains(".resources,")) {
            return null;
        }
        System.Reflection.Assembly assembly = null;
        string[] nameParts;
        char[] separators = new char[1];
        separators[0] = ',';
        nameParts = args.Name.Split(separators);
        // String.Split returns at least one element, so this test always passes.
        if (1 <= nameParts.Length) {
            // The path is <directory of executing assembly>\<simple name>.dll. LoadFrom throws if
            // that file cannot be loaded, and the exception leaves this handler.
            assembly = System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), string.Concat(nameParts[0], ".dll")));
            // Version, culture and key must match as text. A file with the right name but a
            // different version has a FullName that does not contain args.Name, so it is dropped
            // and null is returned.
            if (assembly != null && !assembly.FullName.Contains(args.Name)) {
                assembly = null;
            }
        }
        return assembly;
    }
    /// <summary>
    /// Adds the handler on each call, so calling this twice subscribes it twice.
    /// </summary>
    internal static void InitAssemblyResolve() {
        System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(AidaMinosResolveEventHandler);
    }
    internal static unsafe BELLAVIA.AIDA.IAIDAObjectFactory* CreateAIDAMinosFactory() {
        // The 16-byte size here must match the size passed to delete below.
        BELLAVIA.AIDA.MINOS.AIDAObjectFactory* memory = (BELLAVIA.AIDA.MINOS.AIDAObjectFactory*)@new(16ul);
        bool constructed = false;
        BELLAVIA.AIDA.MINOS.AIDAObjectFactory* factory;
        // constructed becomes true only after cbv returns, so the finally block can tell a failed
        // construction from a successful one.
        try {
            if (memory != null) {
                factory = cbv(memory);
            } else {
                factory = null;
            }
            constructed = true;
        } finally {
            // On success the block is kept, because it is now owned by the returned factory. On
            // failure it would otherwise be lost.
            if (!constructed) {
                delete((void*)memory, 16ul);
            }
        }
        // A null result from @new flows through as a null factory, with no exception.
        return (BELLAVIA.AIDA.IAIDAObjectFactory*)factory;
    }
    /// <summary>
    /// Reports NotAvailable for every peak list and never writes through bFragAll;
    /// GetReadFragNonAvailable below behaves the same way.
    /// </summary>
    internal static unsafe BELLAVIA.AIDA.Available GetReadFragAllAvailable(BELLAVIA.AIDA.MINOS.MSPeakListRead* peakList, bool* bFragAll) {
        return BELLAVIA.AIDA.Available.NotAvailable;
    }
    internal static unsafe BELLAVIA.AIDA.Available GetReadFragNonAvailable(BELLAVIA.AIDA.MINOS.MSPeakListRead* peakList, bool* bFragNon) {
        return BELLAVIA.AIDA.Available.NotAvailable;
    }
    /// <summary>
    /// Handle read for the peak pool holder, cast to MsPeakPool; ResolvePeakPoolHandle below does
    /// the same on the same holder type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.MsPeakPool GetPeakPoolFromHandle(FrameRef* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.MsPeakPool)gcHandle.Target;
    }
    /// <summary>
    /// Frees the peak pool handle and zeroes its slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreePeakPoolHandle(FrameRef* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Handle read for the metadata holder, cast to IMetadata.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.IMetadata GetMetadataFromHandle(FileStamp* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.IMetadata)gcHandle.Target;
    }
    /// <summary>
    /// Frees the metadata handle and zeroes its slot so it is not reused.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeMetadataHandle(FileStamp* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Handle read for the schema holder, cast to IMetadataSchemaAida.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Schema.IMetadataSchemaAida GetSchemaFromHandle(FileTimeValue* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Schema.IMetadataSchemaAida)gcHandle.Target;
    }
    /// <summary>
    /// Frees the schema handle and zeroes its slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeSchemaHandle(FileTimeValue* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Pointer reinterpretation only: the same address is returned under another type, and no data
    /// is converted or copied.
    /// </summary>
    internal static unsafe std.fw* CastFvToFw(std.fv* self) {
        return (std.fw*)self;
    }
    /// <summary>
    /// Forwards the [_First, _Last) peak range to cfe, with self reinterpreted as the std.fw* it
    /// expects.
    /// </summary>
    internal static unsafe void CopyPeakRange(NativeRecord10* self, BELLAVIA.AIDA.MSPeak* _First, BELLAVIA.AIDA.MSPeak* _Last) {
        cfe(_First, _Last, (std.fw*)self);
    }
    internal static unsafe BELLAVIA.AIDA.MSPeak* AllocatePeakArray(std.fw* self, ulong _Count) {
        // The product can wrap for huge counts; the check below replaces it before it is used.
        ulong bytes = _Count * 16ul;
        // 1152921504606846975 is ulong.MaxValue / 16, the largest count whose byte size fits.
        // Anything larger asks for ulong.MaxValue bytes instead of a small wrapped size.
        if (1152921504606846975ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        // Example: 300 peaks is 4800 bytes and goes to cay; 10 peaks is 160 bytes and goes to
        // @new.
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            // A zero count returns null with no allocation.
            block = null;
        }
        return (BELLAVIA.AIDA.MSPeak*)block;
    }
    /// <summary>
    /// Reads the node pointer stored in the first field of self and passes it to DeallocateNode.
    /// </summary>
    internal static unsafe void DeallocateNodeHead(std.fz* self) {
        DeallocateNode((std.fy*)self, *(std.gb**)self);
    }
    /// <summary>
    /// Passes the node to delete with size 72, which matches one element of AllocateNodes; _Al is
    /// not used.
    /// </summary>
    internal static unsafe void DeallocateNode(std.fy* _Al, std.gb* _Ptr) {
        delete((void*)_Ptr, 72ul);
    }
    /// <summary>
    /// Copy-assigns _Right into self: cfl runs on self, then cgb copies from _Right. The same self
    /// pointer is returned.
    /// </summary>
    internal static unsafe std.fp* CopyAssignTree(std.fp* self, std.fp* _Right) {
        // Skipping self-assignment matters because cfl runs on self before cgb reads _Right. If
        // both were the same object, cgb would read an object cfl had already processed.
        if (self != _Right) {
            cfl(self);
            cgb(self, _Right, default(std.fp._Copy_tag));
        }
        return self;
    }
    internal static unsafe std.gb* AllocateNodes(std.fy* self, ulong _Count) {
        ulong bytes = _Count * 72ul;
        // 256204778801521550 is ulong.MaxValue / 72, rounded down. Example: 100 nodes is 7200
        // bytes and goes to cay; 50 nodes is 3600 bytes and goes to @new.
        if (256204778801521550ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.gb*)block;
    }
    /// <summary>
    /// Same as DeallocateNode, with self reinterpreted as the allocator type.
    /// </summary>
    internal static unsafe void DeallocateNodeAt(std.fz* self, std.gb* _Pnode) {
        DeallocateNode((std.fy*)self, _Pnode);
    }
    /// <summary>
    /// Reports NotAvailable for every spectrum ID; the two write-side fragment queries below also
    /// return NotAvailable whatever the flag.
    /// </summary>
    internal static unsafe BELLAVIA.AIDA.Available GetWriteSpectrumAvailable(BELLAVIA.AIDA.MINOS.MSPeakListWrite* peakList, std.an* sSpectrumID) {
        return BELLAVIA.AIDA.Available.NotAvailable;
    }
    internal static unsafe BELLAVIA.AIDA.Available GetWriteFragAllAvailable(BELLAVIA.AIDA.MINOS.MSPeakListWrite* peakList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bFragAll) {
        return BELLAVIA.AIDA.Available.NotAvailable;
    }
    internal static unsafe BELLAVIA.AIDA.Available GetWriteFragNonAvailable(BELLAVIA.AIDA.MINOS.MSPeakListWrite* peakList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bFragNon) {
        return BELLAVIA.AIDA.Available.NotAvailable;
    }
    /// <summary>
    /// Body is empty; nothing is written to device.
    /// </summary>
    internal static unsafe void FlushPeakListWrite(BELLAVIA.AIDA.MINOS.MSPeakListWrite* peakList, BELLAVIA.AIDA.WRITE.FlushDevice* device) {
    }
    /// <summary>
    /// Converts a native peak into a managed transfer peak. Invalid peaks give null; Snap peaks
    /// give an MsPeakSnap; all other finders give an MsPeakStandard.
    /// </summary>
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.MsPeakBase CreatePeakBase(BELLAVIA.AIDA.MSPeak* peakIn) {
        BellaVia.Data.Transfer.ObjectModel.MsPeakBase peak = null;
        // When IsPeakValid is false, no object is created and the caller receives null, so callers
        // must check for it.
        if (IsPeakValid(peakIn)) {
            BellaVia.Data.Transfer.ObjectModel.MsPeakStandard standardPeak;
            // Only the Snap finder takes the snap branch. Every other ProcessPeakFinder value,
            // including any added later, falls to the standard branch.
            if (GetPeakFinder(peakIn) == BELLAVIA.ProcessPeakFinder.Snap) {
                BellaVia.Data.Transfer.ObjectModel.MsPeakSnap snapPeak = eia();
                chb(snapPeak, peakIn);
                peak = snapPeak;
            } else {
                standardPeak = ehz();
                cha(standardPeak, peakIn);
                peak = standardPeak;
            }
        }
        return peak;
    }
    /// <summary>
    /// Same read as GetPeakPoolFromHandle on the same holder type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.MsPeakPool ResolvePeakPoolHandle(FrameRef* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.MsPeakPool)gcHandle.Target;
    }
    /// <summary>
    /// Forwards self to chf unchanged.
    /// </summary>
    internal static unsafe void ClearHashNodes(NativeRecord20* self) {
        chf(self);
    }
    /// <summary>
    /// Reinterprets the pointer only; the casting helpers below do the same for their own type
    /// pairs.
    /// </summary>
    internal static unsafe std.gk* CastGlToGk(std.gl* self) {
        return (std.gk*)self;
    }
    internal static unsafe std.gm* CastGjToGm(std.gj* self) {
        return (std.gm*)self;
    }
    /// <summary>
    /// Forwards the [_First, _Last) string range to chn, with self reinterpreted as std.gm*.
    /// </summary>
    internal static unsafe void CopyHashRange(NativeRecord20* self, std.an* _First, std.an* _Last) {
        chn(_First, _Last, (std.gm*)self);
    }
    internal static unsafe std.gm* CastGlToGm(std.gl* self) {
        return (std.gm*)self;
    }
    internal static unsafe std.gk* CastGlToGkView(std.gl* self) {
        return (std.gk*)self;
    }
    /// <summary>
    /// Handle read for the parameter pool holder, cast to ParameterIdValuePool.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ParameterIdValuePool GetParameterPoolFromHandle(GatewayRef* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ParameterIdValuePool)gcHandle.Target;
    }
    /// <summary>
    /// Frees the parameter pool handle and zeroes its slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeParameterPoolHandle(GatewayRef* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Returns self at the same address under the PairFirstRef* type.
    /// </summary>
    internal static unsafe PairFirstRef* CastHbToHc(std.hb* self) {
        return (PairFirstRef*)self;
    }
    /// <summary>
    /// Forwards self to cjs; ClearGpContainer below forwards to cjt in the same way.
    /// </summary>
    internal static unsafe void ClearHfContainer(NativeRecord19* self) {
        cjs(self);
    }
    internal static unsafe void ClearGpContainer(NativeRecord15* self) {
        cjt(self);
    }
    internal static unsafe PairFirstRef* CastHhToHc(PairBase* self) {
        return (PairFirstRef*)self;
    }
    internal static unsafe std.hn* CastHmToHn(std.hm* self) {
        return (std.hn*)self;
    }
    internal static unsafe std.hq* CastHgToHq(std.hg* self) {
        return (std.hq*)self;
    }
    internal static unsafe PairStorage* CastHhToHi(PairBase* self) {
        return (PairStorage*)self;
    }
    /// <summary>
    /// Body is empty, so the range is not touched; FillDoubleRange below is empty as well.
    /// </summary>
    internal static unsafe void FillIntRange(NativeRecord19* self, int* _First, int* _Last) {
    }
    internal static unsafe void FillDoubleRange(NativeRecord15* self, double* _First, double* _Last) {
    }
    internal static unsafe PairStorage* CastHhToHiView(PairBase* self) {
        return (PairStorage*)self;
    }
    /// <summary>
    /// Exchanges the two stored pointers through a temporary. Neither pointed-to object is touched
    /// or released.
    /// </summary>
    internal static unsafe void SwapCalibrationTransformators(bellavia.calibration.ICalibrationTransformator** _Left, bellavia.calibration.ICalibrationTransformator** _Right) {
        bellavia.calibration.ICalibrationTransformator* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }
    /// <summary>
    /// Body is empty; the range and _Al are ignored.
    /// </summary>
    internal static unsafe void ReleaseDoubleRange(double* _First, double* _Last, PairFirstRef* _Al) {
    }
    /// <summary>
    /// Forwards the range to cmf with self reinterpreted as std.hj*. The three Copy*Range methods
    /// that follow forward to cmh, cmj and cml in the same way.
    /// </summary>
    internal static unsafe void CopyGxRange(NativeRecord32* self, std.gx* _First, std.gx* _Last) {
        cmf(_First, _Last, (std.hj*)self);
    }
    /// <summary>
    /// Allocates _Count 32-byte elements. 576460752303423487 is ulong.MaxValue / 32, and larger
    /// counts request ulong.MaxValue bytes.
    /// </summary>
    internal static unsafe std.gx* AllocateGxArray(std.hj* self, ulong _Count) {
        ulong bytes = _Count * 32ul;
        if (576460752303423487ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.gx*)block;
    }
    internal static unsafe void CopyGyRange(NativeRecord30* self, std.gy* _First, std.gy* _Last) {
        cmh(_First, _Last, (std.hk*)self);
    }
    /// <summary>
    /// Same 32-byte allocator as AllocateGxArray. Example: 128 elements is exactly 4096 bytes,
    /// which meets the threshold and goes to cay.
    /// </summary>
    internal static unsafe std.gy* AllocateGyArray(std.hk* self, ulong _Count) {
        ulong bytes = _Count * 32ul;
        if (576460752303423487ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.gy*)block;
    }
    internal static unsafe void CopyGzRange(NativeRecord31* self, std.gz* _First, std.gz* _Last) {
        cmj(_First, _Last, (std.hl*)self);
    }
    internal static unsafe std.gz* AllocateGzArray(std.hl* self, ulong _Count) {
        ulong bytes = _Count * 32ul;
        if (576460752303423487ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.gz*)block;
    }
    internal static unsafe void CopyHaRange(NativeRecord29* self, std.ha* _First, std.ha* _Last) {
        cml(_First, _Last, (std.hn*)self);
    }
    /// <summary>
    /// Allocates _Count 40-byte elements; 461168601842738790 is ulong.MaxValue / 40, rounded down.
    /// </summary>
    internal static unsafe std.ha* AllocateHaArray(std.hn* self, ulong _Count) {
        // Example: 103 elements is 4120 bytes and goes to cay; 102 elements is 4080 bytes and goes
        // to @new.
        ulong bytes = _Count * 40ul;
        if (461168601842738790ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.ha*)block;
    }
    /// <summary>
    /// Body is empty, so the range is left untouched; ClearHeRange below is empty too.
    /// </summary>
    internal static unsafe void ClearHdRange(NativeRecord27* self, std.hd* _First, std.hd* _Last) {
    }
    /// <summary>
    /// 16-byte allocator with the same ulong.MaxValue / 16 limit as AllocatePeakArray.
    /// </summary>
    internal static unsafe std.hd* AllocateHdArray(std.ho* self, ulong _Count) {
        ulong bytes = _Count * 16ul;
        if (1152921504606846975ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.hd*)block;
    }
    internal static unsafe void ClearHeRange(NativeRecord28* self, std.he* _First, std.he* _Last) {
    }
    /// <summary>
    /// Allocates _Count 8-byte elements. 2305843009213693951 is ulong.MaxValue / 8, and 512
    /// elements is the first count that reaches cay.
    /// </summary>
    internal static unsafe std.he* AllocateHeArray(std.hp* self, ulong _Count) {
        ulong bytes = _Count * 8ul;
        if (2305843009213693951ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.he*)block;
    }
    /// <summary>
    /// Forwards source range and destination to cmp, with self reinterpreted as PairFirstRef*.
    /// </summary>
    internal static unsafe void CopyDoubleRangeTo(NativeRecord15* self, double* _First, double* _Last, double* _Dest) {
        cmp(_First, _Last, _Dest, (PairFirstRef*)self);
    }
    /// <summary>
    /// Returns the fixed limit ulong.MaxValue / 8 for 8-byte doubles, the same value at which
    /// AllocateDoubleArray stops trusting the product.
    /// </summary>
    internal static unsafe ulong GetDoubleMaxCount(NativeRecord15* self) {
        return 2305843009213693951ul;
    }
    internal static unsafe double* AllocateDoubleArray(PairFirstRef* self, ulong _Count) {
        ulong bytes = _Count * 8ul;
        if (2305843009213693951ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (double*)block;
    }
    /// <summary>
    /// Same fixed double limit as GetDoubleMaxCount, taken from the allocator type instead.
    /// </summary>
    internal static unsafe ulong GetDoubleMaxCountHc(PairFirstRef* allocator) {
        return 2305843009213693951ul;
    }
    internal static unsafe PairFirstRef* CastHhToHcView(PairBase* self) {
        return (PairFirstRef*)self;
    }
    /// <summary>
    /// Ignores _Al and returns self unchanged, so nothing is assigned.
    /// </summary>
    internal static unsafe std.gm* SelfAssignContainer(std.gm* self, std.gm* _Al) {
        return self;
    }
    internal static unsafe std.gm* CastGlToGmView(std.gl* self) {
        return (std.gm*)self;
    }
    /// <summary>
    /// Allocates _Count 32-byte std.an elements with the same 32-byte limit as above.
    /// </summary>
    internal static unsafe std.an* AllocateAnArray(std.gm* self, ulong _Count) {
        ulong bytes = _Count * 32ul;
        if (576460752303423487ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (std.an*)block;
    }
    /// <summary>
    /// Returns ulong.MaxValue / 4, the count limit for 4-byte elements.
    /// </summary>
    internal static unsafe ulong GetIntMaxCount(NativeRecord19* self) {
        return 4611686018427387903ul;
    }
    internal static unsafe int* AllocateIntArray(std.hq* self, ulong _Count) {
        ulong bytes = _Count * 4ul;
        if (4611686018427387903ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (int*)block;
    }
    /// <summary>
    /// Returns the 32-byte element limit, matching the check in AllocateAnArray.
    /// </summary>
    internal static unsafe ulong GetGmMaxCount(std.gm* allocator) {
        return 576460752303423487ul;
    }
    /// <summary>
    /// Returns the argument unchanged.
    /// </summary>
    internal static unsafe std.gm* IdentityGm(std.gm* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Body is empty; ClearHsContainer below is empty too.
    /// </summary>
    internal static unsafe void ClearHrContainer(std.hr* self) {
    }
    internal static unsafe void ClearHsContainer(std.hs* self) {
    }
    /// <summary>
    /// Handle read for the compressed spectrum holder, cast to ProfileSpectrumCompressed.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumCompressed GetCompressedSpectrumFromHandle(InputPort* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumCompressed)gcHandle.Target;
    }
    /// <summary>
    /// Frees the compressed spectrum handle and zeroes its slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeCompressedSpectrumHandle(InputPort* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Returns the transformator pointer stored in the first field of self; the object it points to
    /// is not checked.
    /// </summary>
    internal static unsafe bellavia.calibration.ICalibrationTransformator* GetCalibrationPointer(EmptyFlagPointer* self) {
        return *(bellavia.calibration.ICalibrationTransformator**)self;
    }
    /// <summary>
    /// Each Clear*Container method here forwards self to its own helper: cpw, then cqb, cqc and
    /// cqd.
    /// </summary>
    internal static unsafe void ClearIqContainer(NativeRecord34* self) {
        cpw(self);
    }
    internal static unsafe void ClearIoContainer(std.io* self) {
        cqb(self);
    }
    internal static unsafe void ClearItContainer(NativeRecord12* self) {
        cqc(self);
    }
    internal static unsafe void ClearImContainer(NativeRecord35* self) {
        cqd(self);
    }
    /// <summary>
    /// Copies the first 8 bytes of self into result and returns result, so result ends up holding
    /// the same leading pointer value.
    /// </summary>
    internal static unsafe std.ib* AssignGpToIb(NativeRecord15* self, std.ib* result) {
        *(long*)result = *(long*)self;
        return result;
    }
    /// <summary>
    /// Reinterprets the pointer only; the next two casts do the same for their type pairs.
    /// </summary>
    internal static unsafe std.iu* CastIrToIu(std.ir* self) {
        return (std.iu*)self;
    }
    internal static unsafe std.iz* CastIvToIz(std.iv* self) {
        return (std.iz*)self;
    }
    internal static unsafe std.jb* CastIwToJb(std.iw* self) {
        return (std.jb*)self;
    }
    /// <summary>
    /// Body is empty; FillUIntRange below is empty too.
    /// </summary>
    internal static unsafe void FillFloatRange(std.io* self, float* _First, float* _Last) {
    }
    internal static unsafe void FillUIntRange(NativeRecord35* self, uint* _First, uint* _Last) {
    }
    /// <summary>
    /// Forwards source range and destination to crw, with self reinterpreted as std.iz*;
    /// CopyUIntRangeTo and CopyIntRangeTo use crx and cry.
    /// </summary>
    internal static unsafe void CopyFloatRangeTo(std.io* self, float* _First, float* _Last, float* _Dest) {
        crw(_First, _Last, _Dest, (std.iz*)self);
    }
    /// <summary>
    /// Fixed 4-byte element limit, ulong.MaxValue / 4, matching AllocateFloatArray.
    /// </summary>
    internal static unsafe ulong GetFloatMaxCount(std.io* self) {
        return 4611686018427387903ul;
    }
    /// <summary>
    /// Allocates _Count 4-byte floats; counts above ulong.MaxValue / 4 request ulong.MaxValue
    /// bytes.
    /// </summary>
    internal static unsafe float* AllocateFloatArray(std.iz* self, ulong _Count) {
        ulong bytes = _Count * 4ul;
        if (4611686018427387903ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (float*)block;
    }
    internal static unsafe void CopyUIntRangeTo(NativeRecord35* self, uint* _First, uint* _Last, uint* _Dest) {
        crx(_First, _Last, _Dest, (std.jb*)self);
    }
    /// <summary>
    /// Fixed 4-byte element limit for uint storage.
    /// </summary>
    internal static unsafe ulong GetUIntMaxCount(NativeRecord35* self) {
        return 4611686018427387903ul;
    }
    /// <summary>
    /// Allocates _Count 4-byte uints using the same size rules as AllocateFloatArray.
    /// </summary>
    internal static unsafe uint* AllocateUIntArray(std.jb* self, ulong _Count) {
        ulong bytes = _Count * 4ul;
        if (4611686018427387903ul < _Count) {
            bytes = ulong.MaxValue;
        }
        void* block;
        if (bytes >= 4096ul) {
            block = cay(bytes);
        } else if (bytes != 0ul) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (uint*)block;
    }
    internal static unsafe void CopyIntRangeTo(NativeRecord19* self, int* _First, int* _Last, int* _Dest) {
        cry(_First, _Last, _Dest, (std.hq*)self);
    }
    /// <summary>
    /// Handle read for the double profile spectrum holder. Each typed spectrum below pairs a Get
    /// with a Free in the same way.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumDouble GetDoubleSpectrumFromHandle(JobKey* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumDouble)gcHandle.Target;
    }
    /// <summary>
    /// Frees the double spectrum handle and zeroes its slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeDoubleSpectrumHandle(JobKey* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Handle read cast to ProfileSpectrumFloat.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumFloat GetFloatSpectrumFromHandle(JobLink* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumFloat)gcHandle.Target;
    }
    /// <summary>
    /// Frees the float spectrum handle and zeroes its slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeFloatSpectrumHandle(JobLink* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Handle read cast to ProfileSpectrumInt64.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumInt64 GetInt64SpectrumFromHandle(JobMarker* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumInt64)gcHandle.Target;
    }
    /// <summary>
    /// Frees the Int64 spectrum handle and zeroes its slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeInt64SpectrumHandle(JobMarker* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Handle read cast to ProfileSpectrumUInt32.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumUInt32 GetUInt32SpectrumFromHandle(JobNode* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumUInt32)gcHandle.Target;
    }
    /// <summary>
    /// Frees the UInt32 spectrum handle and zeroes its slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeUInt32SpectrumHandle(JobNode* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Handle read cast to ProfileSpectrumInt32.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumInt32 GetInt32SpectrumFromHandle(JobOwner* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumInt32)gcHandle.Target;
    }
    /// <summary>
    /// Frees the Int32 spectrum handle and zeroes its slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeInt32SpectrumHandle(JobOwner* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
    /// <summary>
    /// Body is empty; neither profileData nor device is touched.
    /// </summary>
    internal static unsafe void FlushProfileDataWrite(BELLAVIA.AIDA.MINOS.MSProcSpectrumProfileDataWrite* profileData, BELLAVIA.AIDA.WRITE.FlushDevice* device) {
    }
    /// <summary>
    /// Reads the base-typed spectrum. Because the cast is to ProfileSpectrumBase, any derived
    /// spectrum stored in the handle is accepted.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumBase GetProfileSpectrumFromHandle(JobRecord* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumBase)gcHandle.Target;
    }
    /// <summary>
    /// Same read as GetProfileSpectrumFromHandle on the same holder.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumBase ResolveProfileSpectrumHandle(JobRecord* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumBase)gcHandle.Target;
    }
    /// <summary>
    /// Replaces the spectrum the existing handle points to. The slot must already hold a live
    /// handle, and the same holder pointer is returned.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe JobRecord* SetProfileSpectrumHandle(JobRecord* handle, BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumBase spectrum) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Target = spectrum;
        return handle;
    }
    /// <summary>
    /// Frees the profile spectrum handle and zeroes its slot. Any later Get, Resolve or Set on this
    /// holder then fails at the handle conversion.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeProfileSpectrumHandle(JobRecord* handle) {
        nint handlePtr = new System.IntPtr(*(long*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(long*)handle = 0L;
    }
}
