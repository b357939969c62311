/*
 * Defines three enumerations used as numeric codes in storage: a 16-bit resource type tag whose
 * high byte groups related kinds, and two int enumerations for sandbox access mode and sandbox
 * kind. No behaviour lives here; the values matter only as numbers.
 */
namespace BellaVia.Storage {
  /// <summary>
  /// Backed by ushort, so every value must fit in 0 to 0xFFFF; the high byte marks the group, as
  /// with 0x101 and 0x107 both in the 0x1xx spectra group.
  /// </summary>
  public enum ResourceTypeValue : ushort {
    None = 0,
    Default = 0x1,
    BlobResult = 0x2,
    #region spectra

    Spectrum = 0x100,
    LineSpectrum = 0x101,
    ProfileSpectrum = 0x102,
    VariableValues = 0x103,
    Transformator = 0x104,
    ExtensionPool = 0x105,
    MsMsProcessingSequence = 0x106,
    AnnotationPool = 0x107,

    #endregion // spectra 

    #region InstrumentInfo

    InstrumentInfo = 0x201,
    ReferenceCalibration = 0x202,
    Segment = 0x203,
    Calibration = 0x204,
    VariableDeclaration = 0x205,
    VariableDeclarationTyped = 0x206,
    VariableReplacementEntry = 0x207,
    VariableDeclarationPool = 0x208,

    #endregion // InstrumentInfo

    #region Tracepoints

    /// <summary>
    /// Regions are only visual, so MetaInfo keeps its 0x3xx code among 0x4xx tracepoint codes.
    /// </summary>
    MetaInfo = 0x301,
    Tracepoint = 0x400,
    TracepointPool = 0x401,
    TraceSourceDeclarationPool = 0x402,
    TraceSourceDeclaration = 0x403,
    TraceSourceDeclarationPump = 0x404,
    TraceSourceDeclarationPumpSolvent = 0x405,
    TraceSourceDeclarationColumn = 0x406,
    SpectrumSourceDeclaration = 0x410,
    SpectrumSourceDeclarationPool = 0x411,

    #endregion

    #region Pumps

    HardwareSetup = 0x420,
    ColumnInformation = 0x421,
    SampleInformation = 0x422,
    SystemEvent = 0x430,
    SystemEventPool = 0x431,
    TreatmentEvent = 0x432,
    TreatmentEventPool = 0x433,

    #endregion // pumps

    #region PeakDetails

    MsPeak = 0x501,
    MsPeakList = 0x502,

    #endregion // PeakDetails


    AuditTrailEntries = 0x600,

#region DoubleList

    Axis = 0x700,


#endregion // DoubleList

InternalHeader = 0xCF10,
InternalFooter = 0xCF20,



  }

 

  /// <summary>
  /// With no explicit values, members number from 0 in declaration order (None 0, ReadOnly 1,
  /// ReadWrite 2), so reordering changes the numbers.
  /// </summary>
  public enum SandboxModeValue : int {

    None,

    ReadOnly,
    ReadWrite,


  }

  /// <summary>
  /// Implicit numbering runs from None at 0 to XmlExtern at 6.
  /// </summary>
  public enum SandboxTypeValue : int {

    None,
    AcqSandbox,
    ResultSandbox,
    Normal,
    Frozen,
    TipSandbox,
    XmlExtern,

  }



}
