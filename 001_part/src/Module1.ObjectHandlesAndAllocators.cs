/*
 * Connects managed objects to native records and supplies the small native helpers those records
 * need. Each handle-holding record keeps a GCHandle value in its first eight bytes: an Alloc
 * method creates an empty handle there, a Store method points it at an object, Get methods read
 * the target back, and a Free method releases the handle and writes zero into the slot. These
 * calls therefore run in that order, with one Free per Alloc. The element allocators turn a count
 * into a byte size and choose a large-block allocation, a plain allocation or null by that size.
 * The remaining methods register an assembly resolver, build the factory, data source and metadata
 * objects, or forward to other helpers, and several return fixed values or do nothing.
 */
using System;
using System.Collections.Generic;
using BellaVia.Storage;
using BellaVia.Data.Schema;
using BellaVia.Data;
using System.IO;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer.ObjectModel;
using System.Reflection;
using BellaVia.Data.Access.StorageManagement;

internal partial class Module1
{
    /// <summary>
    /// Reads the handle that AllocSandboxDtoWriterHandle wrote into the record's first slot and
    /// replaces its target with t, so the record now keeps t reachable. The slot itself is not
    /// rewritten, so the same pointer can be returned for chaining, as in
    /// StoreSandboxDtoWriter(AllocSandboxDtoWriterHandle(p), writer). A slot that is still zero is
    /// not a valid handle, and the cast throws InvalidOperationException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe NativeRecordH* StoreSandboxDtoWriter(NativeRecordH* a, BellaVia.Data.ObjectModel.ISandboxDtoWriter t)
    {
        IntPtr _metadataSchemaCalibration_safe;
        System.Runtime.InteropServices.GCHandle _metadataSchemaCalibration_gc;
        // The record's first bytes hold the handle value, not the object, so the record can live
        // in native memory while the object stays on the managed heap.
        _metadataSchemaCalibration_safe = *(IntPtr*)a;
        _metadataSchemaCalibration_gc = (System.Runtime.InteropServices.GCHandle)_metadataSchemaCalibration_safe;
        _metadataSchemaCalibration_gc.Target = t;
        return a;
    }

    /// <summary>
    /// Releases the handle so the writer it targeted can be collected, then zeroes the slot to mark
    /// the record empty. A second call on the same record casts zero to a handle and throws, so
    /// each Alloc pairs with exactly one Free.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeSandboxDtoWriter(NativeRecordH* a)
    {
        IntPtr _metadataSchemaCalibration_safe;
        System.Runtime.InteropServices.GCHandle _metadataSchemaCalibration_gc;
        _metadataSchemaCalibration_safe = *(IntPtr*)a;
        _metadataSchemaCalibration_gc = (System.Runtime.InteropServices.GCHandle)_metadataSchemaCalibration_safe;
        _metadataSchemaCalibration_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Creates a normal handle with no target yet and writes its value into the record's first
    /// slot; a Store call sets the object later. The handle must still be released by
    /// FreeSandboxDtoWriter, since the collector never frees GCHandle entries on its own.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeRecordH* AllocSandboxDtoWriterHandle(NativeRecordH* a)
    {
        IntPtr _metadataSchemaCalibration_safe = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)_metadataSchemaCalibration_safe;
        return a;
    }

    /// <summary>
    /// Replaces the sandbox held by the record and disposes the previous one first. The reference
    /// comparison skips everything when the same object is assigned again, so a sandbox is never
    /// disposed while it stays stored. Assigning null disposes the old sandbox and then stores
    /// null.
    /// </summary>
    internal static unsafe void AssignSandbox(ManagedHandleSlot* a, ISandbox _new_ptr)
    {
        if (((object)GetSandbox((NativeRecordAE*)a) != (object)_new_ptr))
        {
            if ((GetSandbox((NativeRecordAE*)a) != null))
            {
                // ISandbox converts to IDisposable here without a cast, so every sandbox can be
                // disposed through this variable.
                System.IDisposable dispose = GetSandbox((NativeRecordAE*)a);
                if ((dispose != null))
                {
                    dispose.Dispose();
                }
            }
            // Runs only after the old sandbox is disposed, so a Dispose that throws leaves the old
            // sandbox in the record.
            SetSandbox((NativeRecordAE*)a, _new_ptr);
        }
    }

    /// <summary>
    /// Returns the object that the record's handle targets, as IMetadataSchemaCalibration. A handle
    /// whose target was never stored gives null, and a target of another type makes the cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe IMetadataSchemaCalibration GetSchemaCalibration(NativeRecordL* a)
    {
        IntPtr _metadataSchemaCalibration_safe;
        System.Runtime.InteropServices.GCHandle _metadataSchemaCalibration_gc;
        _metadataSchemaCalibration_safe = *(IntPtr*)a;
        _metadataSchemaCalibration_gc = (System.Runtime.InteropServices.GCHandle)_metadataSchemaCalibration_safe;
        return ((IMetadataSchemaCalibration)(_metadataSchemaCalibration_gc.Target));
    }

    /// <summary>
    /// Uses the same release-and-zero steps as FreeSandboxDtoWriter, for the calibration record;
    /// afterwards the object stays alive only if something else still references it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeSchemaCalibration(NativeRecordL* a)
    {
        IntPtr _metadataSchemaCalibration_safe;
        System.Runtime.InteropServices.GCHandle _metadataSchemaCalibration_gc;
        _metadataSchemaCalibration_safe = *(IntPtr*)a;
        _metadataSchemaCalibration_gc = (System.Runtime.InteropServices.GCHandle)_metadataSchemaCalibration_safe;
        _metadataSchemaCalibration_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Returns 0 whatever the application record holds; a is not read.
    /// </summary>
    internal static unsafe uint GetDefaultUintZero(CWinApp* a)
    {
        return 0;
    }

    /// <summary>
    /// Returns null without reading a.
    /// </summary>
    internal static unsafe void* GetNullPointer(CWinApp* a)
    {
        return null;
    }

    /// <summary>
    /// Gives a fixed 5000 milliseconds, which is five seconds, for every application record.
    /// </summary>
    internal static unsafe uint GetTimeoutMilliseconds(CWinApp* a)
    {
        return 5000;
    }

    /// <summary>
    /// Shuts the app down through the base application's destroy routine. The cast to CWinApp*
    /// relies on the base part sitting at the start of the app record.
    /// </summary>
    internal static unsafe void ShutdownBafMinosApp( CBAFMinosApp* a)
    {
        DestroyWinApp(( CWinApp*)a);
    }

    /// <summary>
    /// Called when the runtime can not find a specified assembly;
    /// loads it from the directory of this assembly.
    /// </summary>
    internal static Assembly BafMinosResolveEventHandler(object sender, ResolveEventArgs args)
    {
        // No resources are provided in this Assembly
        if (args.Name.Contains(".resources,"))
            return null;

        // Stays null when the loaded file does not match the request, and a null result tells the
        // runtime that the assembly was not found.
        Assembly myAssembly = null;
            
        // The name may look like BellaVia.DataManagement, Version=0.9.0.0, Culture=neutral, PublicKeyToken=null
        string[] names = args.Name.Split(',');

        if (1 <= names.Length)
        {    
            // No resources are provided in this Assembly
            if (names[0].EndsWith(".resources"))
            {
                return null;
            }

            // Only the simple name builds the file path, so the example name above loads
            // BellaVia.DataManagement.dll from the folder of this assembly. Errors from LoadFrom,
            // such as a missing file, are not caught here.
            myAssembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), names[0] + ".dll"));

            //Recheck:
            if( myAssembly != null && !myAssembly.FullName.Contains( args.Name ) )
            {
                myAssembly = null;
            }
        }

        return myAssembly;
    }

    /// <summary>
    /// Hooks the resolver into the current application domain. Each call adds one more
    /// subscription, so the handler then runs once per subscription on every failed lookup.
    /// </summary>
    internal static void InitAssemblyResolve()
    {
        AppDomain.CurrentDomain.AssemblyResolve
            += new ResolveEventHandler(BafMinosResolveEventHandler);
    }
    
    internal static unsafe BELLAVIA.AIDA.BAF.IBAFObjectFactory* CreateBAFMinosFactory(std.NativeString* sActiveCompressor)
    {
        BELLAVIA.AIDA.MINOS.BafObjectFactory* CBafFactory = (BELLAVIA.AIDA.MINOS.BafObjectFactory*)@new(96ul);
        BELLAVIA.AIDA.MINOS.BafObjectFactory* createdFactory = null;
        bool constructed = false;
        try 
        { 
            if (CBafFactory != null)
            { 
                createdFactory = ConstructBafObjectFactory(CBafFactory, sActiveCompressor);
            }
            // This line is reached only when nothing threw, so the block is no longer freed here
            // and passes to the caller.
            constructed = true;
        }
        finally
        { 
            if (!constructed)
            {
                delete((void*)CBafFactory, 96ul);
            }
        }
        return (BELLAVIA.AIDA.BAF.IBAFObjectFactory*)createdFactory;
    }

    /// <summary>
    /// Always returns null; the factory argument is not read.
    /// </summary>
    internal static unsafe BELLAVIA.AIDA.BAF.WRITE.IExternalWriteHandler* GetExternalWriteHandler(BELLAVIA.AIDA.MINOS.BafObjectFactory* a)
    {
        return null;
    }

    /// <summary>
    /// Keeps nothing from the handler, so GetExternalWriteHandler still returns null afterwards.
    /// </summary>
    internal static unsafe void SetExternalWriteHandler(BELLAVIA.AIDA.MINOS.BafObjectFactory* a, BELLAVIA.AIDA.BAF.WRITE.IExternalWriteHandler* A_0)
    {
    }

    /// <summary>
    /// Always returns null; the factory argument is not read.
    /// </summary>
    internal static unsafe BELLAVIA.AIDA.BAF.WRITE.IExternalSizeHandler* GetExternalSizeHandler(BELLAVIA.AIDA.MINOS.BafObjectFactory* a)
    {
        return null;
    }

    /// <summary>
    /// Keeps nothing from the handler, so GetExternalSizeHandler still returns null afterwards.
    /// </summary>
    internal static unsafe void SetExternalSizeHandler(BELLAVIA.AIDA.MINOS.BafObjectFactory* a, BELLAVIA.AIDA.BAF.WRITE.IExternalSizeHandler* A_0)
    {
    }

    /// <summary>
    /// Builds a data source that describes the running executable. The internal name and file
    /// version come from the main module's version information, and "unknown" replaces either one
    /// when it is null. The four remaining arguments are empty strings, so with both values null
    /// the call becomes Create("unknown", "unknown", "", "", "", "").
    /// </summary>
    internal static unsafe IDataSource CreateProcessDataSource()
    {
        // MainModule belongs to the current process, so the values describe the host executable
        // and not this assembly.
        System.Diagnostics.FileVersionInfo bafMinosProcessFileVersionInfo = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo;
        string emptyValue;
        string fileVersion;
        string internalName;
        if ((null == bafMinosProcessFileVersionInfo.InternalName))
        {
            internalName = "unknown";
        }
        else
        {
            internalName = bafMinosProcessFileVersionInfo.InternalName;
        }
        if ((null == bafMinosProcessFileVersionInfo.FileVersion))
        {
            fileVersion = "unknown";
        }
        else
        {
            fileVersion = bafMinosProcessFileVersionInfo.FileVersion;
        }
        emptyValue = "";
        // The same empty string fills the last four parameters of Create.
        IDataSource newSource = GetDataSourceFactory(GetFactoryProvider()).Create(internalName, fileVersion, emptyValue, emptyValue, emptyValue, emptyValue);
        return newSource;
    }

    /// <summary>
    /// Creates an empty metadata set through the factory provider and adds one entry to it. The key
    /// comes from RegisterSchemaMetadataStrings for the project, and the value is the schema's GUID
    /// as text.
    /// </summary>
    internal static unsafe IMetadata CreateProjectMetadata(ISProject pProject, ISchemaBase pSchema)
    {
        IMetadata pMetadata = GetMetadataFactory(GetFactoryProvider()).Create();
        Guid guid = pSchema.SchemaGuid;
        // Guid.ToString() gives the hyphenated form: groups of eight, four, four, four and twelve
        // hex digits.
        pMetadata.Add(RegisterSchemaMetadataStrings(pProject), guid.ToString());
        return pMetadata;
    }

    /// <summary>
    /// Reads back the formatter behind the record's handle, or null if no formatter was stored.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe IFormatter GetFormatterTarget(NativeRecordAR* a)
    {
        IntPtr _formatter_safe;
        System.Runtime.InteropServices.GCHandle _formatter_gc;
        _formatter_safe = *(IntPtr*)a;
        _formatter_gc = (System.Runtime.InteropServices.GCHandle)_formatter_safe;
        return ((IFormatter)(_formatter_gc.Target));
    }

    /// <summary>
    /// Releases the formatter handle and zeroes the slot. After that, GetFormatterTarget on this
    /// record throws on the zero handle until a new handle is written.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeFormatterHandle(NativeRecordAR* a)
    {
        IntPtr _formatter_safe;
        System.Runtime.InteropServices.GCHandle _formatter_gc;
        _formatter_safe = *(IntPtr*)a;
        _formatter_gc = (System.Runtime.InteropServices.GCHandle)_formatter_safe;
        _formatter_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Sets the target of the handle already in the record to t and returns the record unchanged.
    /// AllocSchemaAidaHandle must have run first, or the zero slot makes the cast throw.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe NativeRecordK* StoreSchemaAida(NativeRecordK* a, IMetadataSchemaAida t)
    {
        IntPtr _metadataSchemaAidaWrapper_safe;
        System.Runtime.InteropServices.GCHandle _metadataSchemaAidaWrapper_gc;
        _metadataSchemaAidaWrapper_safe = *(IntPtr*)a;
        _metadataSchemaAidaWrapper_gc = (System.Runtime.InteropServices.GCHandle)_metadataSchemaAidaWrapper_safe;
        _metadataSchemaAidaWrapper_gc.Target = t;
        return a;
    }

    /// <summary>
    /// Starts the record with a handle that has no target; StoreSchemaAida fills it later.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeRecordK* AllocSchemaAidaHandle(NativeRecordK* a)
    {
        IntPtr _metadataSchemaAidaWrapper_safe = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)_metadataSchemaAidaWrapper_safe;
        return a;
    }

    /// <summary>
    /// Uses the same handle layout for a project record and casts the target to ISProject.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ISProject GetSProjectTarget(NativeRecordAD* a)
    {
        IntPtr _metadataSchemaAidaWrapper_safe;
        System.Runtime.InteropServices.GCHandle _metadataSchemaAidaWrapper_gc;
        _metadataSchemaAidaWrapper_safe = *(IntPtr*)a;
        _metadataSchemaAidaWrapper_gc = (System.Runtime.InteropServices.GCHandle)_metadataSchemaAidaWrapper_safe;
        return ((ISProject)(_metadataSchemaAidaWrapper_gc.Target));
    }

    /// <summary>
    /// Releases the project handle and zeroes the slot, so a later GetSProjectTarget on this record
    /// throws.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeSProjectHandle(NativeRecordAD* a)
    {
        IntPtr _metadataSchemaAidaWrapper_safe;
        System.Runtime.InteropServices.GCHandle _metadataSchemaAidaWrapper_gc;
        _metadataSchemaAidaWrapper_safe = *(IntPtr*)a;
        _metadataSchemaAidaWrapper_gc = (System.Runtime.InteropServices.GCHandle)_metadataSchemaAidaWrapper_safe;
        _metadataSchemaAidaWrapper_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Forwards to the base release and treats the heap binary as its base type at the same
    /// address.
    /// </summary>
    internal static unsafe void ReleaseHeapBinary(BELLAVIA.BFL.GENERIC.IHeapBinary* a)
    {
        ReleaseBinaryBase(( BELLAVIA.BFL.GENERIC.IBinaryBase*)a);
    }

    /// <summary>
    /// Forwards to the base release and treats the random-access binary as its base type at the
    /// same address.
    /// </summary>
    internal static unsafe void ReleaseRanAccessBinary(BELLAVIA.BFL.GENERIC.ORanAccessBinary* a)
    {
        ReleaseOBinaryBase(( BELLAVIA.BFL.GENERIC.OBinaryBase*)a);
    }

    /// <summary>
    /// Returns the pool itself, not a copy, from the record's handle.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ExtensionEntryPool GetExtensionEntryPool(NativeRecordP* a)
    {
        IntPtr _extensionEntryPool_safe;
        System.Runtime.InteropServices.GCHandle _extensionEntryPool_gc;
        _extensionEntryPool_safe = *(IntPtr*)a;
        _extensionEntryPool_gc = (System.Runtime.InteropServices.GCHandle)_extensionEntryPool_safe;
        return ((ExtensionEntryPool)(_extensionEntryPool_gc.Target));
    }

    /// <summary>
    /// Releases the pool handle and zeroes the slot; the pool object is not disposed here.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeExtensionEntryPool(NativeRecordP* a)
    {
        IntPtr _extensionEntryPool_safe;
        System.Runtime.InteropServices.GCHandle _extensionEntryPool_gc;
        _extensionEntryPool_safe = *(IntPtr*)a;
        _extensionEntryPool_gc = (System.Runtime.InteropServices.GCHandle)_extensionEntryPool_safe;
        _extensionEntryPool_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Forwards the buffer to ReleaseNativeProbe without other work.
    /// </summary>
    internal static unsafe void ReleaseStdBuffer(NativeProbe* a)
    {
        ReleaseNativeProbe(a);
    }

    /// <summary>
    /// Returns the same address typed as a view; no data is copied.
    /// </summary>
    internal static unsafe std.ProbeView* GetProbeView(std.ProbeSource* a)
    {
        return ( std.ProbeView*)a;
    }

    /// <summary>
    /// Has no body, so the visitor is never called for extension data.
    /// </summary>
    internal static unsafe void AcceptExtensionDataVisitor(BELLAVIA.AIDA.MINOS.ExtensionDataWrite* a, BELLAVIA.AIDA.BAF.CVisitor* visitor)
    {
    }

    /// <summary>
    /// Reads the processing sequence behind the record's handle, or null before one is stored.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe MsMsProcessingSequence GetMsMsProcessingSequence(NativeRecordS* a)
    {
        IntPtr _msmsProcessingSequence_safe;
        System.Runtime.InteropServices.GCHandle _msmsProcessingSequence_gc;
        _msmsProcessingSequence_safe = *(IntPtr*)a;
        _msmsProcessingSequence_gc = (System.Runtime.InteropServices.GCHandle)_msmsProcessingSequence_safe;
        return ((MsMsProcessingSequence)(_msmsProcessingSequence_gc.Target));
    }

    /// <summary>
    /// Points the existing handle at t and returns the same record for chaining.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe NativeRecordS* StoreMsMsProcessingSequence(NativeRecordS* a, MsMsProcessingSequence t)
    {
        IntPtr _msmsProcessingSequence_safe;
        System.Runtime.InteropServices.GCHandle _msmsProcessingSequence_gc;
        _msmsProcessingSequence_safe = *(IntPtr*)a;
        _msmsProcessingSequence_gc = (System.Runtime.InteropServices.GCHandle)_msmsProcessingSequence_safe;
        _msmsProcessingSequence_gc.Target = t;
        return a;
    }

    /// <summary>
    /// Releases the sequence handle and zeroes the slot to mark the record empty.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeMsMsProcessingSequence(NativeRecordS* a)
    {
        IntPtr _msmsProcessingSequence_safe;
        System.Runtime.InteropServices.GCHandle _msmsProcessingSequence_gc;
        _msmsProcessingSequence_safe = *(IntPtr*)a;
        _msmsProcessingSequence_gc = (System.Runtime.InteropServices.GCHandle)_msmsProcessingSequence_safe;
        _msmsProcessingSequence_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Creates the empty handle that StoreMsMsProcessingSequence later fills and
    /// FreeMsMsProcessingSequence releases.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe NativeRecordS* AllocMsMsSequenceHandle(NativeRecordS* a)
    {
        IntPtr _msmsProcessingSequence_safe = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)_msmsProcessingSequence_safe;
        return a;
    }

    /// <summary>
    /// Returns the list itself, not a copy, so changes made through it are seen by every holder of
    /// this handle.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Collections.Generic.List<ExtensionEntry> GetExtensionEntryList(NativeRecordAP* a)
    {
        IntPtr _listref_safe;
        System.Runtime.InteropServices.GCHandle _listref_gc;
        _listref_safe = *(IntPtr*)a;
        _listref_gc = (System.Runtime.InteropServices.GCHandle)_listref_safe;
        return ((System.Collections.Generic.List<ExtensionEntry>)(_listref_gc.Target));
    }

    /// <summary>
    /// Releases the list handle and zeroes the slot; the entries in the list are left untouched.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeExtensionEntryList(NativeRecordAP* a)
    {
        IntPtr _listref_safe;
        System.Runtime.InteropServices.GCHandle _listref_gc;
        _listref_safe = *(IntPtr*)a;
        _listref_gc = (System.Runtime.InteropServices.GCHandle)_listref_safe;
        _listref_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Forwards to TidyNativeQuota, which does the actual cleanup.
    /// </summary>
    internal static unsafe void DestroyNativeQuota(NativeQuota* a)
    {
        TidyNativeQuota(a);
    }

    /// <summary>
    /// Forwards to TidyNativeTicket, which does the actual cleanup.
    /// </summary>
    internal static unsafe void DestroyNativeTicket(NativeTicket* a)
    {
        TidyNativeTicket(a);
    }

    /// <summary>
    /// Forwards to TidyNativeRelay, which does the actual cleanup.
    /// </summary>
    internal static unsafe void DestroyNativeRelay(NativeRelay* a)
    {
        TidyNativeRelay(a);
    }

    /// <summary>
    /// Returns the same address typed as the allocator; nothing is created.
    /// </summary>
    internal static unsafe std.TicketEntryAllocator* GetTicketEntryAllocator(std.TicketEntryAllocatorSource* a)
    {
        return ( std.TicketEntryAllocator*)a;
    }

    internal static unsafe std.FloatVectorAllocator* GetFloatVectorAllocator(std.FloatVectorAllocatorSource* a)
    {
        return ( std.FloatVectorAllocator*)a;
    }

    internal static unsafe std.UIntAllocator* GetUIntAllocator(std.UIntAllocatorSource* a)
    {
        return ( std.UIntAllocator*)a;
    }

    /// <summary>
    /// Reads the quota record as the float-vector allocator and passes the range and that allocator
    /// on unchanged.
    /// </summary>
    internal static unsafe void DestroyFloatVectorRange(NativeQuota* a, FloatVector* _First, FloatVector* _Last)
    {
        DestroyFloatVectorRangeWith(_First, _Last, ( std.FloatVectorAllocator*)a);
    }

    /// <summary>
    /// Returns floor(ulong.MaxValue / 24), the largest count of 24-byte float vectors whose byte
    /// size still fits in a ulong; AllocateFloatVectors uses the same limit.
    /// </summary>
    internal static unsafe ulong GetFloatVectorListMaxSize(NativeQuota* a)
    {
        return 768614336404564650ul;
    }

    internal static unsafe FloatVector* AllocateFloatVectors(std.FloatVectorAllocator* a, ulong _Count)
    {
        // The product wraps for counts above the limit, but then the first branch wins and this
        // value is never used.
        ulong _Size = _Count * 24ul;
        void* _Ptr;
        if (768614336404564650ul < _Count)
        {
            // Asking for ulong.MaxValue bytes means a wrapped, too-small size is never requested.
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            // An empty request returns null, so the result of a zero count must not be
            // dereferenced.
            _Ptr = null;
        }
        return ( FloatVector*)_Ptr;
    }

    /// <summary>
    /// Has no body; the entries between _First and _Last are left as they are.
    /// </summary>
    internal static unsafe void DestroyTicketEntryRange(NativeTicket* a, std.TicketEntry* _First, std.TicketEntry* _Last)
    {
    }

    /// <summary>
    /// Returns floor(ulong.MaxValue / 8), the same limit that AllocateTicketEntries checks.
    /// </summary>
    internal static unsafe ulong GetTicketMaxSize(NativeTicket* a)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe std.TicketEntry* AllocateTicketEntries(std.TicketEntryAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 8ul;
        void* _Ptr;
        if (2305843009213693951ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( std.TicketEntry*)_Ptr;
    }

    /// <summary>
    /// Has no body; the values in the range are left as they are.
    /// </summary>
    internal static unsafe void DestroyUIntRange(NativeRelay* a, uint* _First, uint* _Last)
    {
    }

    /// <summary>
    /// Returns floor(ulong.MaxValue / 4), the count limit that AllocateUInts uses.
    /// </summary>
    internal static unsafe ulong GetUIntVectorMaxSize(NativeRelay* a)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe uint* AllocateUInts(std.UIntAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 4ul;
        void* _Ptr;
        if (4611686018427387903ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( uint*)_Ptr;
    }

    /// <summary>
    /// Has no body, so releasing a marker does nothing.
    /// </summary>
    internal static unsafe void ReleaseNativeMarker(std.NativeMarker* a)
    {
    }

    /// <summary>
    /// Forwards to TidyFloatVector, which does the actual cleanup.
    /// </summary>
    internal static unsafe void DestroyFloatVector(FloatVector* a)
    {
        TidyFloatVector(a);
    }

    /// <summary>
    /// Returns the same address typed as the float allocator.
    /// </summary>
    internal static unsafe std.FloatAllocator* GetFloatAllocator(std.FloatAllocatorSource* a)
    {
        return ( std.FloatAllocator*)a;
    }

    /// <summary>
    /// Has no body; the floats in the range are left as they are.
    /// </summary>
    internal static unsafe void DestroyFloatRange(FloatVector* a, float* _First, float* _Last)
    {
    }

    /// <summary>
    /// Returns floor(ulong.MaxValue / 4), the same limit that AllocateFloats checks.
    /// </summary>
    internal static unsafe ulong GetFloatVectorMaxSize(FloatVector* a)
    {
        return 4611686018427387903ul;
    }

    /// <summary>
    /// Uses the same branches and limit as AllocateUInts for 4-byte floats, and a zero count gives
    /// null.
    /// </summary>
    internal static unsafe float* AllocateFloats(std.FloatAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 4ul;
        void* _Ptr;
        if (4611686018427387903ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( float*)_Ptr;
    }

    /// <summary>
    /// Reads the instrument info behind the record's handle, or null before one is stored.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe InstrumentInfo GetInstrumentInfo(NativeRecordQ* a)
    {
        IntPtr _instrumentInfo_safe;
        System.Runtime.InteropServices.GCHandle _instrumentInfo_gc;
        _instrumentInfo_safe = *(IntPtr*)a;
        _instrumentInfo_gc = (System.Runtime.InteropServices.GCHandle)_instrumentInfo_safe;
        return ((InstrumentInfo)(_instrumentInfo_gc.Target));
    }

    /// <summary>
    /// Releases the instrument-info handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeInstrumentInfo(NativeRecordQ* a)
    {
        IntPtr _instrumentInfo_safe;
        System.Runtime.InteropServices.GCHandle _instrumentInfo_gc;
        _instrumentInfo_safe = *(IntPtr*)a;
        _instrumentInfo_gc = (System.Runtime.InteropServices.GCHandle)_instrumentInfo_safe;
        _instrumentInfo_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Has no body, so the visitor is never called for instrument info.
    /// </summary>
    internal static unsafe void AcceptInstrumentInfoVisitor(BELLAVIA.AIDA.MINOS.InstrumentInfoWrite* a, BELLAVIA.AIDA.BAF.CVisitor* visitor)
    {
    }

    /// <summary>
    /// Does the same lookup as GetInstrumentInfo on the same record type.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe InstrumentInfo GetInstrumentInfoValue(NativeRecordQ* a)
    {
        IntPtr _instrumentInfo_safe;
        System.Runtime.InteropServices.GCHandle _instrumentInfo_gc;
        _instrumentInfo_safe = *(IntPtr*)a;
        _instrumentInfo_gc = (System.Runtime.InteropServices.GCHandle)_instrumentInfo_safe;
        return ((InstrumentInfo)(_instrumentInfo_gc.Target));
    }

    /// <summary>
    /// Points the existing handle at t and returns the record unchanged.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeRecordQ* StoreInstrumentInfo(NativeRecordQ* a, InstrumentInfo t)
    {
        IntPtr _instrumentInfo_safe;
        System.Runtime.InteropServices.GCHandle _instrumentInfo_gc;
        _instrumentInfo_safe = *(IntPtr*)a;
        _instrumentInfo_gc = (System.Runtime.InteropServices.GCHandle)_instrumentInfo_safe;
        _instrumentInfo_gc.Target = t;
        return a;
    }

    /// <summary>
    /// The usual order is AllocInstrumentInfoHandle, then StoreInstrumentInfo, then
    /// GetInstrumentInfo as often as needed, and FreeInstrumentInfo once at the end.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe NativeRecordQ* AllocInstrumentInfoHandle(NativeRecordQ* a)
    {
        IntPtr _instrumentInfo_safe = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)_instrumentInfo_safe;
        return a;
    }

    /// <summary>
    /// Reads the line spectrum behind the record's handle, or null before one is stored.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe LineSpectrum GetLineSpectrum(NativeRecordR* a)
    {
        IntPtr _lineSpectrum_safe;
        System.Runtime.InteropServices.GCHandle _lineSpectrum_gc;
        _lineSpectrum_safe = *(IntPtr*)a;
        _lineSpectrum_gc = (System.Runtime.InteropServices.GCHandle)_lineSpectrum_safe;
        return ((LineSpectrum)(_lineSpectrum_gc.Target));
    }

    /// <summary>
    /// Releases the line-spectrum handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeLineSpectrum(NativeRecordR* a)
    {
        IntPtr _lineSpectrum_safe;
        System.Runtime.InteropServices.GCHandle _lineSpectrum_gc;
        _lineSpectrum_safe = *(IntPtr*)a;
        _lineSpectrum_gc = (System.Runtime.InteropServices.GCHandle)_lineSpectrum_safe;
        _lineSpectrum_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Treats the record's first eight bytes as the transformator pointer and returns it; no
    /// GCHandle is involved.
    /// </summary>
    internal static unsafe bellavia.calibration.ICalibrationTransformator* GetCalibrationTransformator(PaddedRecord45* a)
    {
        return (bellavia.calibration.ICalibrationTransformator*)*(long*)a;
    }

    /// <summary>
    /// Copies the vector's first eight bytes, its pointer to the first element, into the caller's
    /// iterator and returns that iterator.
    /// </summary>
    internal static unsafe std.DoubleIterator* GetDoubleVectorBegin(DoubleVector* a, std.DoubleIterator* __ret_retval)
    {
        *(long*)__ret_retval = *(long*)a;
        return __ret_retval;
    }

    /// <summary>
    /// Reads the vector record as its allocator and forwards the range and destination unchanged.
    /// </summary>
    internal static unsafe void CopyDoubles(DoubleVector* a, double* _First, double* _Last, double* _Dest)
    {
        CopyDoublesWith(_First, _Last, _Dest, ( StdCtPointer*)a);
    }

    /// <summary>
    /// Has no body, so the visitor is never called for line spectra.
    /// </summary>
    internal static unsafe void AcceptLineSpectrumVisitor(BELLAVIA.AIDA.MINOS.LineSpectrumWrite* a, BELLAVIA.AIDA.BAF.CVisitor* visitor)
    {
    }

    /// <summary>
    /// Does the same lookup as GetLineSpectrum.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe LineSpectrum GetLineSpectrumValue(NativeRecordR* a)
    {
        IntPtr _lineSpectrum_safe;
        System.Runtime.InteropServices.GCHandle _lineSpectrum_gc;
        _lineSpectrum_safe = *(IntPtr*)a;
        _lineSpectrum_gc = (System.Runtime.InteropServices.GCHandle)_lineSpectrum_safe;
        return ((LineSpectrum)(_lineSpectrum_gc.Target));
    }

    /// <summary>
    /// Points the existing handle at t and returns the same record for chaining.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeRecordR* StoreLineSpectrum(NativeRecordR* a, LineSpectrum t)
    {
        IntPtr _lineSpectrum_safe;
        System.Runtime.InteropServices.GCHandle _lineSpectrum_gc;
        _lineSpectrum_safe = *(IntPtr*)a;
        _lineSpectrum_gc = (System.Runtime.InteropServices.GCHandle)_lineSpectrum_safe;
        _lineSpectrum_gc.Target = t;
        return a;
    }

    /// <summary>
    /// Adds _Pos times 8 to the vector's first-element pointer, so position 3 gives the address 24
    /// bytes past the start. _Pos is not compared with any size, so callers must keep it below the
    /// element count.
    /// </summary>
    internal static unsafe double* GetDoubleAt(DoubleVector* a, ulong _Pos)
    {
        return ( double*)((long)(_Pos * 8ul) + *(long*)a);
    }

    /// <summary>
    /// Always reports the level as disabled, and U1 marshals the result as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLogLevelEnabled(bellavia.logging.Logger* a, bellavia.logging.Level.type level)
    {
        return false;
    }

    /// <summary>
    /// Has no body, so every message passed here is dropped.
    /// </summary>
    internal static unsafe void WriteLogMessage(bellavia.logging.Logger* a, bellavia.logging.Level.type level, std.NativeString* msg)
    {
    }

    /// <summary>
    /// Copies the ticket's first eight bytes, its start pointer, into the caller's iterator and
    /// returns it.
    /// </summary>
    internal static unsafe std.TicketIterator* GetTicketBegin(NativeTicket* a, std.TicketIterator* __ret_retval)
    {
        *(long*)__ret_retval = *(long*)a;
        return __ret_retval;
    }

    /// <summary>
    /// Returns the same address typed as the shared-record allocator.
    /// </summary>
    internal static unsafe std.SharedRecordAllocator* GetSharedRecordAllocator(std.SharedRecordAllocatorSource* a)
    {
        return ( std.SharedRecordAllocator*)a;
    }

    internal static unsafe PaddedRecord45* AllocateSharedRecords(std.SharedRecordAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 16ul;
        void* _Ptr;
        if (1152921504606846975ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( PaddedRecord45*)_Ptr;
    }

    /// <summary>
    /// Stores only the element pointer; _Pvector is not recorded anywhere.
    /// </summary>
    internal static unsafe std.UIntIterator* InitUIntIterator(std.UIntIterator* a, uint* _Parg, std._Container_base0* _Pvector)
    {
        *(long*)a = (long)_Parg;
        return a;
    }

    /// <summary>
    /// Reads the vector record as its allocator and forwards the range unchanged.
    /// </summary>
    internal static unsafe void DestroySharedRecordRange(std.SharedRecordVector* a, PaddedRecord45* _First, PaddedRecord45* _Last)
    {
        DestroySharedRecordRangeWith(_First, _Last, ( std.SharedRecordAllocator*)a);
    }

    /// <summary>
    /// Reads the relay record as the uint allocator and forwards the range and destination
    /// unchanged.
    /// </summary>
    internal static unsafe void CopyUInts(NativeRelay* a, uint* _First, uint* _Last, uint* _Dest)
    {
        CopyUIntsWith(_First, _Last, _Dest, ( std.UIntAllocator*)a);
    }

    /// <summary>
    /// Has no body; the 64-bit values in the range are left as they are.
    /// </summary>
    internal static unsafe void DestroyUInt64Range(NativeSample* a, ulong* _First, ulong* _Last)
    {
    }

    /// <summary>
    /// Returns the same address typed as the 64-bit allocator.
    /// </summary>
    internal static unsafe std.UInt64Allocator* GetUInt64Allocator(std.UInt64AllocatorSource* a)
    {
        return ( std.UInt64Allocator*)a;
    }

    /// <summary>
    /// Has no body, like the next three range destroyers; the enum values are left in place.
    /// </summary>
    internal static unsafe void DestroyScanModeRange(std.ScanModeVector* a, BELLAVIA.ScanMode* _First, BELLAVIA.ScanMode* _Last)
    {
    }

    internal static unsafe void DestroyAcquisitionModeRange(std.AcquisitionModeVector* a, BELLAVIA.AcquisitionMode* _First, BELLAVIA.AcquisitionMode* _Last)
    {
    }

    internal static unsafe void DestroyIonPolarityRange(std.IonPolarityVector* a, BELLAVIA.IonPolarity* _First, BELLAVIA.IonPolarity* _Last)
    {
    }

    internal static unsafe void DestroyProcessFlagsRange(std.ProcessFlagsVector* a, BELLAVIA.ProcessFlags* _First, BELLAVIA.ProcessFlags* _Last)
    {
    }

    /// <summary>
    /// Returns the same address retyped, and the next three getters do the same for their own
    /// element types.
    /// </summary>
    internal static unsafe std.ScanModeAllocator* GetScanModeAllocator(std.ScanModeAllocatorSource* a)
    {
        return ( std.ScanModeAllocator*)a;
    }

    internal static unsafe std.AcquisitionModeAllocator* GetAcquisitionModeAllocator(std.AcquisitionModeAllocatorSource* a)
    {
        return ( std.AcquisitionModeAllocator*)a;
    }

    internal static unsafe std.IonPolarityAllocator* GetIonPolarityAllocator(std.IonPolarityAllocatorSource* a)
    {
        return ( std.IonPolarityAllocator*)a;
    }

    internal static unsafe std.ProcessFlagsAllocator* GetProcessFlagsAllocator(std.ProcessFlagsAllocatorSource* a)
    {
        return ( std.ProcessFlagsAllocator*)a;
    }

    /// <summary>
    /// Reads the sample record as the 64-bit allocator and forwards the copy unchanged.
    /// </summary>
    internal static unsafe void CopyUInt64s(NativeSample* a, ulong* _First, ulong* _Last, ulong* _Dest)
    {
        CopyUInt64sWith(_First, _Last, _Dest, ( std.UInt64Allocator*)a);
    }

    /// <summary>
    /// Handles 8-byte values with the same thresholds and limit as AllocateTicketEntries.
    /// </summary>
    internal static unsafe ulong* AllocateUInt64s(std.UInt64Allocator* a, ulong _Count)
    {
        ulong _Size = _Count * 8ul;
        void* _Ptr;
        if (2305843009213693951ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( ulong*)_Ptr;
    }

    /// <summary>
    /// Stores only the element pointer, in the same way as InitUIntIterator; _Pvector is not
    /// recorded.
    /// </summary>
    internal static unsafe std.FloatIterator* InitFloatIterator(std.FloatIterator* a, float* _Parg, std._Container_base0* _Pvector)
    {
        *(long*)a = (long)_Parg;
        return a;
    }

    /// <summary>
    /// Reads the vector record as its allocator and forwards the copy; the three copy methods that
    /// follow do the same for their element types.
    /// </summary>
    internal static unsafe void CopyScanModes(std.ScanModeVector* a, BELLAVIA.ScanMode* _First, BELLAVIA.ScanMode* _Last, BELLAVIA.ScanMode* _Dest)
    {
        CopyScanModesWith(_First, _Last, _Dest, ( std.ScanModeAllocator*)a);
    }

    /// <summary>
    /// Handles 4-byte scan modes with the same branches and limit as AllocateUInts.
    /// </summary>
    internal static unsafe BELLAVIA.ScanMode* AllocateScanModes(std.ScanModeAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 4ul;
        void* _Ptr;
        if (4611686018427387903ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( BELLAVIA.ScanMode*)_Ptr;
    }

    internal static unsafe void CopyAcquisitionModes(std.AcquisitionModeVector* a, BELLAVIA.AcquisitionMode* _First, BELLAVIA.AcquisitionMode* _Last, BELLAVIA.AcquisitionMode* _Dest)
    {
        CopyAcquisitionModesWith(_First, _Last, _Dest, ( std.AcquisitionModeAllocator*)a);
    }

    /// <summary>
    /// Handles 4-byte acquisition modes with the same branches and limit as AllocateUInts.
    /// </summary>
    internal static unsafe BELLAVIA.AcquisitionMode* AllocateAcquisitionModes(std.AcquisitionModeAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 4ul;
        void* _Ptr;
        if (4611686018427387903ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( BELLAVIA.AcquisitionMode*)_Ptr;
    }

    internal static unsafe void CopyIonPolarities(std.IonPolarityVector* a, BELLAVIA.IonPolarity* _First, BELLAVIA.IonPolarity* _Last, BELLAVIA.IonPolarity* _Dest)
    {
        CopyIonPolaritiesWith(_First, _Last, _Dest, ( std.IonPolarityAllocator*)a);
    }

    /// <summary>
    /// Handles 4-byte ion polarities with the same branches and limit as AllocateUInts.
    /// </summary>
    internal static unsafe BELLAVIA.IonPolarity* AllocateIonPolarities(std.IonPolarityAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 4ul;
        void* _Ptr;
        if (4611686018427387903ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( BELLAVIA.IonPolarity*)_Ptr;
    }

    internal static unsafe void CopyProcessFlags(std.ProcessFlagsVector* a, BELLAVIA.ProcessFlags* _First, BELLAVIA.ProcessFlags* _Last, BELLAVIA.ProcessFlags* _Dest)
    {
        CopyProcessFlagsWith(_First, _Last, _Dest, ( std.ProcessFlagsAllocator* )a);
    }

    /// <summary>
    /// Handles 4-byte process flags with the same branches and limit as AllocateUInts.
    /// </summary>
    internal static unsafe BELLAVIA.ProcessFlags* AllocateProcessFlags(std.ProcessFlagsAllocator* a, ulong _Count)
    {
        ulong _Size = _Count * 4ul;
        void* _Ptr;
        if (4611686018427387903ul < _Count)
        {
            _Ptr = AllocateLargeBlock(ulong.MaxValue);
        }
        else if (_Size >= 4096ul)
        {
            _Ptr = AllocateLargeBlock(_Size);
        }
        else if (_Size != 0ul)
        {
            _Ptr = @new(_Size);
        }
        else
        {
            _Ptr = null;
        }
        return ( BELLAVIA.ProcessFlags*)_Ptr;
    }

    /// <summary>
    /// Reads the float vector as its allocator and forwards the copy unchanged.
    /// </summary>
    internal static unsafe void CopyFloats(FloatVector* a, float* _First, float* _Last, float* _Dest)
    {
        CopyFloatsWith(_First, _Last, _Dest, ( std.FloatAllocator*)a);
    }

    /// <summary>
    /// Reads the compressed spectrum behind the record's handle, or null before one is stored.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ProfileSpectrumCompressed GetCompressedProfileSpectrum(NativeRecordV* a)
    {
        IntPtr _profileSpectrumCompressed_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumCompressed_gc;
        _profileSpectrumCompressed_safe = *(IntPtr*)a;
        _profileSpectrumCompressed_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumCompressed_safe;
        return ((ProfileSpectrumCompressed)(_profileSpectrumCompressed_gc.Target));
    }

    /// <summary>
    /// Releases the compressed-spectrum handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeCompressedProfileHandle(NativeRecordV* a)
    {
        IntPtr _profileSpectrumCompressed_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumCompressed_gc;
        _profileSpectrumCompressed_safe = *(IntPtr*)a;
        _profileSpectrumCompressed_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumCompressed_safe;
        _profileSpectrumCompressed_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Forwards to TidyNativeStorage, which does the actual cleanup.
    /// </summary>
    internal static unsafe void DestroyNativeStorage(std.NativeStorage* a)
    {
        TidyNativeStorage(a);
    }

    /// <summary>
    /// Reads the int vector as its allocator and forwards the copy unchanged.
    /// </summary>
    internal static unsafe void CopyInts(IntVector* a, int* _First, int* _Last, int* _Dest)
    {
        CopyIntsWith(_First, _Last, _Dest, ( std.IntAllocator*)a);
    }

    /// <summary>
    /// Reads the double spectrum behind the record's handle; a target of another type makes the
    /// cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ProfileSpectrumDouble GetDoubleProfileSpectrum(NativeRecordW* a)
    {
        IntPtr _profileSpectrumDouble_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumDouble_gc;
        _profileSpectrumDouble_safe = *(IntPtr*)a;
        _profileSpectrumDouble_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumDouble_safe;
        return ((ProfileSpectrumDouble)(_profileSpectrumDouble_gc.Target));
    }

    /// <summary>
    /// Releases the double-spectrum handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeDoubleProfileHandle(NativeRecordW* a)
    {
        IntPtr _profileSpectrumDouble_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumDouble_gc;
        _profileSpectrumDouble_safe = *(IntPtr*)a;
        _profileSpectrumDouble_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumDouble_safe;
        _profileSpectrumDouble_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Reads the float spectrum behind the record's handle; a target of another type makes the cast
    /// throw.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ProfileSpectrumFloat GetFloatProfileSpectrum(NativeRecordX* a)
    {
        IntPtr _profileSpectrumFloat_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumFloat_gc;
        _profileSpectrumFloat_safe = *(IntPtr*)a;
        _profileSpectrumFloat_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumFloat_safe;
        return ((ProfileSpectrumFloat)(_profileSpectrumFloat_gc.Target));
    }

    /// <summary>
    /// Releases the float-spectrum handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeFloatProfileHandle(NativeRecordX* a)
    {
        IntPtr _profileSpectrumFloat_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumFloat_gc;
        _profileSpectrumFloat_safe = *(IntPtr*)a;
        _profileSpectrumFloat_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumFloat_safe;
        _profileSpectrumFloat_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Reads the 64-bit spectrum behind the record's handle; a target of another type makes the
    /// cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ProfileSpectrumInt64 GetInt64ProfileSpectrum(NativeRecordZ* a)
    {
        IntPtr _profileSpectrumInt64_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumInt64_gc;
        _profileSpectrumInt64_safe = *(IntPtr*)a;
        _profileSpectrumInt64_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumInt64_safe;
        return ((ProfileSpectrumInt64)(_profileSpectrumInt64_gc.Target));
    }

    /// <summary>
    /// Releases the 64-bit-spectrum handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeInt64ProfileHandle(NativeRecordZ* a)
    {
        IntPtr _profileSpectrumInt64_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumInt64_gc;
        _profileSpectrumInt64_safe = *(IntPtr*)a;
        _profileSpectrumInt64_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumInt64_safe;
        _profileSpectrumInt64_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Reads the 32-bit spectrum behind the record's handle; a target of another type makes the
    /// cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ProfileSpectrumInt32 GetInt32ProfileSpectrum(NativeRecordY* a)
    {
        IntPtr _profileSpectrumInt32_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumInt32_gc;
        _profileSpectrumInt32_safe = *(IntPtr*)a;
        _profileSpectrumInt32_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumInt32_safe;
        return ((ProfileSpectrumInt32)(_profileSpectrumInt32_gc.Target));
    }

    /// <summary>
    /// Releases the 32-bit-spectrum handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeInt32ProfileHandle(NativeRecordY* a)
    {
        IntPtr _profileSpectrumInt32_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumInt32_gc;
        _profileSpectrumInt32_safe = *(IntPtr*)a;
        _profileSpectrumInt32_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumInt32_safe;
        _profileSpectrumInt32_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Reads the unsigned 32-bit spectrum behind the record's handle; a target of another type
    /// makes the cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ProfileSpectrumUInt32 GetUInt32ProfileSpectrum(NativeRecordAA* a)
    {
        IntPtr _profileSpectrumUInt32_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumUInt32_gc;
        _profileSpectrumUInt32_safe = *(IntPtr*)a;
        _profileSpectrumUInt32_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumUInt32_safe;
        return ((ProfileSpectrumUInt32)(_profileSpectrumUInt32_gc.Target));
    }

    /// <summary>
    /// Releases the unsigned 32-bit-spectrum handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeUInt32ProfileHandle(NativeRecordAA* a)
    {
        IntPtr _profileSpectrumUInt32_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrumUInt32_gc;
        _profileSpectrumUInt32_safe = *(IntPtr*)a;
        _profileSpectrumUInt32_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrumUInt32_safe;
        _profileSpectrumUInt32_gc.Free();
        *(long*)a = 0;
    }

    /// <summary>
    /// Has no body, so the visitor is never called for scan spectra.
    /// </summary>
    internal static unsafe void AcceptScanSpectrumVisitor(BELLAVIA.AIDA.MINOS.ScanSpectrumWrite* a, BELLAVIA.AIDA.BAF.CVisitor* visitor)
    {
    }

    /// <summary>
    /// Reads the handle's target as ProfileSpectrumBase. A null target gives null, and a target
    /// that is not a ProfileSpectrumBase makes the cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ProfileSpectrumBase GetProfileSpectrumBase(NativeRecordU* a)
    {
        IntPtr _profileSpectrum_safe;
        System.Runtime.InteropServices.GCHandle _profileSpectrum_gc;
        _profileSpectrum_safe = *(IntPtr*)a;
        _profileSpectrum_gc = (System.Runtime.InteropServices.GCHandle)_profileSpectrum_safe;
        return ((ProfileSpectrumBase)(_profileSpectrum_gc.Target));
    }
}
