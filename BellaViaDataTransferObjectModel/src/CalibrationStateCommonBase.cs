using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
 /// <summary>
 /// This transport object class describes a calibration state.
 /// </summary>
 [Serializable]
 [Guid("5E1D6D0D-FD4D-4f92-A4B1-A61E0680B601")]
 public class CalibrationStateCommonBase : CalibrationStateBase, ISerializable
 {
  #region Member variables

  string calibrationDate;
  string user;
  string comment;
  int calibrationAlgorithmId;
  int calibrationModeId;
  string sourceSpectrumDescription;
  string referenceMassListName;
  string programName;
  string programVersion;
  string calibrationResult;
  TransformatorBase previousTransformator;
  double? qualityValueBeforeReCalibration;
  double? qualityValueAfterReCalibration;
  double? coverage;
  Guid sourceSpectrumId;
  Guid rootSpectrumId;
  int? polarity;
  int? msScanMode;
  int? msAcquisitionMode;
  int? msLevel;

  /// <summary>
  /// Must match the Guid attribute on the class; it overrides the type id of the base so the
  /// derived type is recreated as itself.
  /// </summary>
  private static readonly Guid s_TypeGuid = new Guid("5E1D6D0D-FD4D-4f92-A4B1-A61E0680B601");

  #endregion Member variables

  /// <summary>
  /// Gets the <see cref="Guid"/> associated with the type of the current instance.
  /// </summary>
  /// <value>The <see cref="Guid"/> associated with the current type of this instance.</value>
  public override Guid TypeGuid
  {
   get { return s_TypeGuid; }
  }
 
  #region Construction and termination
   
  /// <summary>
  /// Initializes a new instance of the <see cref="CalibrationStateCommonBase"/> class with the serialized data.
  /// </summary>
  /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
  /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
  /// <exception cref="ArgumentNullException">
  /// The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).
  /// </exception>
  public CalibrationStateCommonBase(SerializationInfo info, StreamingContext context) : base(info, context)
  {
   // This check comes after the base constructor has already received info, so a null info reaches
   // the base first.
   if (info == null)
    throw new ArgumentNullException("info");

   // Entries of the base class are also seen in this loop and skipped because no name below
   // matches them.
   foreach (SerializationEntry entry in info)
   {
    if ("CalibrationDate" == entry.Name)
    {
     calibrationDate = (string) entry.Value;
     continue;
    }
    if ("User" == entry.Name)
    {
     user = (string) entry.Value;
     continue;
    }
    if ("Comment" == entry.Name)
    {
     comment = (string) entry.Value;
     continue;
    }
    if ("CalibrationAlgorithmId" == entry.Name)
    {
     // The cast to int requires a stored boxed int; a null or missing-then-present value of
     // another type throws InvalidCastException, while a missing entry leaves 0.
     calibrationAlgorithmId = (int) entry.Value;
     continue;
    }
    if ("CalibrationModeId" == entry.Name)
    {
     calibrationModeId = (int) entry.Value;
     continue;
    }
    if ("SourceSpectrumDescription" == entry.Name)
    {
     sourceSpectrumDescription = (string) entry.Value;
     continue;
    }
    if ("ReferenceMassListName" == entry.Name)
    {
     referenceMassListName = (string) entry.Value;
     continue;
    }
    if ("QualityValueBeforeReCalibration" == entry.Name)
    {
     qualityValueBeforeReCalibration = (double?) entry.Value;
     continue;
    }
    if ("QualityValueAfterReCalibration" == entry.Name)
    {
     qualityValueAfterReCalibration = (double?) entry.Value;
     continue;
    }
    if ("Coverage" == entry.Name)
    {
     coverage = (double?) entry.Value;
     continue;
    }
    if ("ProgramName" == entry.Name)
    {
     programName = (string) entry.Value;
     continue;
    }
    if ("ProgramVersion" == entry.Name)
    {
     programVersion = (string) entry.Value;
     continue;
    }
    if ("CalibrationResult" == entry.Name)
    {
     calibrationResult = (string) entry.Value;
     continue;
    }
    if ("SourceSpectrumId" == entry.Name)
    {
     // A missing entry leaves Guid.Empty; a stored null would throw on this unboxing cast.
     sourceSpectrumId = (Guid) entry.Value;
     continue;
    }
    if ("RootSpectrumId" == entry.Name)
    {
     rootSpectrumId = (Guid) entry.Value;
     continue;
    }
    if ("Polarity" == entry.Name)
    {
     // The nullable int fields accept a stored null, which leaves them without a value.
     polarity = (int?) entry.Value;
     continue;
    }
    if ("MsScanMode" == entry.Name)
    {
     msScanMode = (int?) entry.Value;
     continue;
    }
    if ("MsAcquisitionMode" == entry.Name)
    {
     msAcquisitionMode = (int?) entry.Value;
     continue;
    }
    if ("MsLevel" == entry.Name)
    {
     msLevel = (int?) entry.Value;
     continue;
    }
    if ("PreviousTransformator" == entry.Name)
    {
     // The previous transformator is restored as whatever object graph was stored; a null is kept
     // as null.
     previousTransformator = (TransformatorBase) entry.Value;
     continue;
    }
   }
  }

  /// <summary>
  /// <para>When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the object.</para>
  /// </summary>
  /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
  /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
  /// <exception cref="ArgumentNullException">
  /// The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).
  /// </exception>
  /// <filterpriority>1</filterpriority>
  /// <PermissionSet>
  /// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
  /// </PermissionSet>
  [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
  public override void GetObjectData(SerializationInfo info, StreamingContext context)
  {
   if (info == null)
    throw new ArgumentNullException("info");

   // Keys written here must match the names read in the serialization constructor one for one.
   info.AddValue("CalibrationDate", calibrationDate);
   info.AddValue("User", user);
   info.AddValue("Comment", comment);
   // The two ids are plain ints and are always written, even when never set, as 0.
   info.AddValue("CalibrationAlgorithmId", calibrationAlgorithmId);
   info.AddValue("CalibrationModeId", calibrationModeId);
   info.AddValue("SourceSpectrumDescription", sourceSpectrumDescription);
   info.AddValue("ReferenceMassListName", referenceMassListName);
   info.AddValue("QualityValueBeforeReCalibration", qualityValueBeforeReCalibration);
   info.AddValue("QualityValueAfterReCalibration", qualityValueAfterReCalibration);
   info.AddValue("Coverage", coverage);
   info.AddValue("ProgramName", programName);
   info.AddValue("ProgramVersion", programVersion);
   info.AddValue("CalibrationResult", calibrationResult);
   info.AddValue("SourceSpectrumId", sourceSpectrumId);
   info.AddValue("RootSpectrumId", rootSpectrumId);
   info.AddValue("Polarity", polarity);
   info.AddValue("MsScanMode", msScanMode);
   info.AddValue("MsAcquisitionMode", msAcquisitionMode);
   info.AddValue("MsLevel", msLevel);
   info.AddValue("PreviousTransformator", previousTransformator);
   // The base is called last so that its own entries are added to the same info after these; both
   // levels share one key space.
   base.GetObjectData(info, context);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="CalibrationStateCommonBase"/> class.
  /// </summary>
  public CalibrationStateCommonBase()
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="CalibrationStateCommonBase"/> class.
  /// </summary>
  /// <param name="transformator">The transformator.</param>
  /// <param name="calibrationDate">The calibration date.</param>
  /// <param name="user">The user.</param>
  /// <param name="comment">The comment.</param>
  /// <param name="calibrationAlgorithmId">The calibration algorithm id.</param>
  /// <param name="calibrationModeId">The calibration mode id.</param>
  /// <param name="sourceSpectrumDescription">The source spectrum description.</param>
  /// <param name="referenceMassListName">Name of the reference mass list.</param>
  /// <param name="programName">Name of the program.</param>
  /// <param name="programVersion">The program version.</param>
  /// <param name="calibrationResult">The calibration result.</param>
  /// <param name="previousTransformator">The previous transformator.</param>
  public CalibrationStateCommonBase(TransformatorBase transformator, string calibrationDate, string user,
          string comment, int calibrationAlgorithmId, int calibrationModeId, string sourceSpectrumDescription,
          string referenceMassListName, string programName, string programVersion, string calibrationResult,
          TransformatorBase previousTransformator)
          : base(transformator)
  {
   this.calibrationDate = calibrationDate;
   this.user = user;
   this.comment = comment;
   this.calibrationAlgorithmId = calibrationAlgorithmId;
   this.calibrationModeId = calibrationModeId;
   this.sourceSpectrumDescription = sourceSpectrumDescription;
   this.referenceMassListName = referenceMassListName;
   this.programName = programName;
   this.programVersion = programVersion;
   this.calibrationResult = calibrationResult;
   this.previousTransformator = previousTransformator;
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="CalibrationStateCommonBase"/> class.
  /// </summary>
  /// <param name="transformator">The transformator.</param>
  /// <param name="calibrationDate">The calibration date.</param>
  /// <param name="user">The user.</param>
  /// <param name="comment">The comment.</param>
  /// <param name="calibrationAlgorithmId">The calibration algorithm id.</param>
  /// <param name="calibrationModeId">The calibration mode id.</param>
  /// <param name="sourceSpectrumDescription">The source spectrum description.</param>
  /// <param name="referenceMassListName">Name of the reference mass list.</param>
  /// <param name="qualityValueBeforeReCalibration">The quality value before re calibration.</param>
  /// <param name="qualityValueAfterReCalibration">The quality value after re calibration.</param>
  /// <param name="coverage">The coverage.</param>
  /// <param name="programName">Name of the program.</param>
  /// <param name="programVersion">The program version.</param>
  /// <param name="calibrationResult">The calibration result.</param>
  /// <param name="sourceSpectrumId">The source spectrum id.</param>
  /// <param name="rootSpectrumId">The root spectrum id.</param>
  /// <param name="polarity">The polarity.</param>
  /// <param name="msScanMode">The MS scan mode.</param>
  /// <param name="msAcquisitionMode">The MS acquisition mode.</param>
  /// <param name="msLevel">The MS level.</param>
  /// <param name="previousTransformator">The previous transformator.</param>
  public CalibrationStateCommonBase(TransformatorBase transformator, string calibrationDate, string user,
          string comment, int calibrationAlgorithmId, int calibrationModeId, string sourceSpectrumDescription,
          string referenceMassListName, double? qualityValueBeforeReCalibration, double? qualityValueAfterReCalibration,
          double? coverage, string programName, string programVersion, string calibrationResult,
          Guid sourceSpectrumId, Guid rootSpectrumId, int? polarity, int? msScanMode, int? msAcquisitionMode,
          int? msLevel, TransformatorBase previousTransformator)
          : base(transformator)
  {
   this.calibrationDate = calibrationDate;
   this.user = user;
   this.comment = comment;
   this.calibrationAlgorithmId = calibrationAlgorithmId;
   this.calibrationModeId = calibrationModeId;
   this.sourceSpectrumDescription = sourceSpectrumDescription;
   this.referenceMassListName = referenceMassListName;
   this.qualityValueBeforeReCalibration = qualityValueBeforeReCalibration;
   this.qualityValueAfterReCalibration = qualityValueAfterReCalibration;
   this.coverage = coverage;
   this.programName = programName;
   this.programVersion = programVersion;
   this.calibrationResult = calibrationResult;
   this.sourceSpectrumId = sourceSpectrumId;
   this.rootSpectrumId = rootSpectrumId;
   this.polarity = polarity;
   this.msScanMode = msScanMode;
   this.msAcquisitionMode = msAcquisitionMode;
   this.msLevel = msLevel;
   this.previousTransformator = previousTransformator;
  }

  #endregion Construction and termination

  #region TransportObject Specific

  /// <summary>Gets or sets the calibration date.</summary>
  public string CalibrationDate
  {
   get { return calibrationDate; }
   set { calibrationDate = value; }
  }

  /// <summary>Gets or sets the user.</summary>
  public string User
  {
   get { return user; }
   set { user = value; }
  }

  /// <summary>Gets or sets the comment.</summary>
  public string Comment
  {
   get { return comment; }
   set { comment = value; }
  }

  /// <summary>Gets or sets the calibration algorithm id.</summary>
  public int CalibrationAlgorithmId
  {
   get { return calibrationAlgorithmId; }
   set { calibrationAlgorithmId = value; }
  }

  /// <summary>Gets or sets the calibration mode id.</summary>
  public int CalibrationModeId
  {
   get { return calibrationModeId; }
   set { calibrationModeId = value; }
  }

  /// <summary>Gets or sets the source spectrum description.</summary>
  public string SourceSpectrumDescription
  {
   get { return sourceSpectrumDescription; }
   set { sourceSpectrumDescription = value; }
  }

  /// <summary>Gets or sets the name of the reference mass list.</summary>
  public string ReferenceMassListName
  {
   get { return referenceMassListName; }
   set { referenceMassListName = value; }
  }

  /// <summary>Gets or sets the quality value before re calibration.</summary>
  public double? QualityValueBeforeReCalibration
  {
   get { return qualityValueBeforeReCalibration; }
   set { qualityValueBeforeReCalibration = value; }
  }

  /// <summary>Gets or sets the quality value after re calibration.</summary>
  public double? QualityValueAfterReCalibration
  {
   get { return qualityValueAfterReCalibration; }
   set { qualityValueAfterReCalibration = value; }
  }

  /// <summary>Gets or sets the coverage.</summary>
  public double? Coverage
  {
   get { return coverage; }
   set { coverage = value; }
  }

  /// <summary>Gets or sets the name of the program.</summary>
  public string ProgramName
  {
   get { return programName; }
   set { programName = value; }
  }

  /// <summary>Gets or sets the program version.</summary>
  public string ProgramVersion
  {
   get { return programVersion; }
   set { programVersion = value; }
  }

  /// <summary>Gets or sets the calibration result.</summary>
  public string CalibrationResult
  {
   get { return calibrationResult; }
   set { calibrationResult = value; }
  }

  /// <summary>Gets or sets the source spectrum id.</summary>
  public Guid SourceSpectrumId
  {
   get { return sourceSpectrumId; }
   set { sourceSpectrumId = value; }
  }

  /// <summary>Gets or sets the root spectrum id.</summary>
  public Guid RootSpectrumId
  {
   get { return rootSpectrumId; }
   set { rootSpectrumId = value; }
  }

  /// <summary>Gets or sets the polarity.</summary>
  public int? Polarity
  {
   get { return polarity; }
   set { polarity = value; }
  }

  /// <summary>Gets or sets the MS scan mode.</summary>
  public int? MsScanMode
  {
   get { return msScanMode; }
   set { msScanMode = value; }
  }

  /// <summary>Gets or sets the MS acquisition mode.</summary>
  public int? MsAcquisitionMode
  {
   get { return msAcquisitionMode; }
   set { msAcquisitionMode = value; }
  }

  /// <summary>Gets or sets the MS level.</summary>
  public int? MsLevel
  {
   get { return msLevel; }
   set { msLevel = value; }
  }

  /// <summary>Gets or sets the previous transformator.</summary>
  public TransformatorBase PreviousTransformator
  {
   get { return previousTransformator; }
   set { previousTransformator = value; }
  }

  #endregion TransportObject Specific
 }
}
