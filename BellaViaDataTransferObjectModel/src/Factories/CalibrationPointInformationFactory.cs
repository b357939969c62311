using System;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
 /// <summary>
 /// This factory is used to serialize and deserialized <see cref="CalibrationPointInformation"/> transfer objects.
 /// </summary>
 public class CalibrationPointInformationFactory : IDtoFactory
 {
  /// <summary>
  /// The Guid argument is not used; the serialized data goes straight to the constructor with an
  /// empty StreamingContext.
  /// </summary>
  public DtoBase Create(Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
  {
   return new CalibrationPointInformation(info, new System.Runtime.Serialization.StreamingContext());
  }

  /// <summary>
  /// Returns an instance whose arrays are all null.
  /// </summary>
  public DtoBase Create(Guid dtoGuid)
  {
   return new CalibrationPointInformation();
  }
 }
}
