using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
 /// <summary>
 /// This transport object class describes one calibration point.
 /// </summary>
 [Serializable]
 [Guid("EA6EC7BC-078A-4b7a-9ED1-E566EED9D0C8")]
 public class CalibrationPointInformation : DtoBase, ISerializable
 {
  #region Member variables

  /// <summary>
  /// The arrays carry no length check; nothing here keeps them the same length as each other.
  /// </summary>
  double[] referencePeakMasses;
  double[] rawValuesMeasured;
  double[] intensities;
  string[] nameOfReferencePeaks;
  double[] massesOldTransformator;
  double[] massesNewCalibrator;
  double[] massesError;

  private static readonly Guid s_TypeGuid = new Guid("EA6EC7BC-078A-4b7a-9ED1-E566EED9D0C8");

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
  /// Initializes a new instance of the <see cref="CalibrationPointInformation"/> class with the serialized data.
  /// </summary>
  /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
  /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
  /// <exception cref="ArgumentNullException">
  /// The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).
  /// </exception>
  public CalibrationPointInformation(SerializationInfo info, StreamingContext context)
  {
   if (info == null)
    throw new ArgumentNullException("info");

   // Entries are matched by name, so any array that was not stored stays null rather than causing
   // a failure.
   foreach (SerializationEntry entry in info)
   {
    if ("ReferencePeakMasses" == entry.Name)
    {
     // The stored value must be a double array; an array of another element type throws
     // InvalidCastException here.
     referencePeakMasses = (double[]) entry.Value;
     continue;
    }
    if ("RawValuesMeasured" == entry.Name)
    {
     rawValuesMeasured = (double[]) entry.Value;
     continue;
    }
    if ("Intensities" == entry.Name)
    {
     intensities = (double[]) entry.Value;
     continue;
    }
    if ("NameOfReferencePeaks" == entry.Name)
    {
     nameOfReferencePeaks = (string[]) entry.Value;
     continue;
    }
    if ("MassesOldTransformator" == entry.Name)
    {
     massesOldTransformator = (double[]) entry.Value;
     continue;
    }
    if ("MassesNewCalibrator" == entry.Name)
    {
     massesNewCalibrator = (double[]) entry.Value;
     continue;
    }
    if ("MassesError" == entry.Name)
    {
     massesError = (double[]) entry.Value;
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
  public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
  {
   if (info == null)
    throw new ArgumentNullException("info");

   // Arrays are stored by reference to this object's arrays, and the properties likewise hand out
   // and accept the caller's arrays, so later changes to them show through.
   info.AddValue("ReferencePeakMasses", referencePeakMasses);
   info.AddValue("RawValuesMeasured", rawValuesMeasured);
   info.AddValue("Intensities", intensities);
   info.AddValue("NameOfReferencePeaks", nameOfReferencePeaks);
   info.AddValue("MassesOldTransformator", massesOldTransformator);
   info.AddValue("MassesNewCalibrator", massesNewCalibrator);
   info.AddValue("MassesError", massesError);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="CalibrationPointInformation"/> class.
  /// </summary>
  public CalibrationPointInformation()
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="CalibrationPointInformation"/> class.
  /// </summary>
  /// <param name="referencePeakMasses">The reference peak masses.</param>
  /// <param name="rawValuesMeasured">The raw values measured.</param>
  /// <param name="intensities">The intensities.</param>
  /// <param name="nameOfReferencePeaks">The name of reference peaks.</param>
  /// <param name="massesOldTransformator">The masses old transformator.</param>
  /// <param name="massesNewCalibrator">The masses new calibrator.</param>
  /// <param name="massesError">The masses error.</param>
  public CalibrationPointInformation(double[] referencePeakMasses, double[] rawValuesMeasured, double[] intensities,
          string[] nameOfReferencePeaks, double[] massesOldTransformator, double[] massesNewCalibrator,
          double[] massesError)
  {
   // The arrays are kept as given, without copying, and may be null.
   this.referencePeakMasses = referencePeakMasses;
   this.rawValuesMeasured = rawValuesMeasured;
   this.intensities = intensities;
   this.nameOfReferencePeaks = nameOfReferencePeaks;
   this.massesOldTransformator = massesOldTransformator;
   this.massesNewCalibrator = massesNewCalibrator;
   this.massesError = massesError;
  }

  #endregion Construction and termination

  #region TransportObject Specific

  /// <summary>Gets or sets the reference peak masses.</summary>
  public double[] ReferencePeakMasses
  {
   get { return referencePeakMasses; }
   set { referencePeakMasses = value; }
  }

  /// <summary>Gets or sets the raw values measured.</summary>
  public double[] RawValuesMeasured
  {
   get { return rawValuesMeasured; }
   set { rawValuesMeasured = value; }
  }

  /// <summary>Gets or sets the intensities.</summary>
  public double[] Intensities
  {
   get { return intensities; }
   set { intensities = value; }
  }

  /// <summary>Gets or sets the name of reference peaks.</summary>
  public string[] NameOfReferencePeaks
  {
   get { return nameOfReferencePeaks; }
   set { nameOfReferencePeaks = value; }
  }

  /// <summary>Gets or sets the masses old transformator.</summary>
  public double[] MassesOldTransformator
  {
   get { return massesOldTransformator; }
   set { massesOldTransformator = value; }
  }

  /// <summary>Gets or sets the masses new calibrator.</summary>
  public double[] MassesNewCalibrator
  {
   get { return massesNewCalibrator; }
   set { massesNewCalibrator = value; }
  }

  /// <summary>Gets or sets the masses error.</summary>
  public double[] MassesError
  {
   get { return massesError; }
   set { massesError = value; }
  }

  #endregion TransportObject Specific
 }
}
