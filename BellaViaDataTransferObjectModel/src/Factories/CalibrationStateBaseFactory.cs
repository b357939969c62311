using System;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
 /// <summary>
 /// This factory is used to serialize and deserialized <see cref="CalibrationStateBase"/> transfer objects.
 /// </summary>
 public class CalibrationStateBaseFactory : IDtoFactory
 {
  /// <summary>
  /// The Guid argument is not used; the data is handed to the CalibrationStateBase constructor with
  /// an empty StreamingContext.
  /// </summary>
  public DtoBase Create(Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
  {
   return new CalibrationStateBase(info, new System.Runtime.Serialization.StreamingContext());
  }

  /// <summary>
  /// Returns an instance built by the parameterless constructor of CalibrationStateBase.
  /// </summary>
  public DtoBase Create(Guid dtoGuid)
  {
   return new CalibrationStateBase();
  }
 }
}
