using System;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
 /// <summary>
 /// This factory is used to serialize and deserialized <see cref="Axis"/> transfer objects.
 /// </summary>
 public class AxisFactory : IDtoFactory
 {
  public DtoBase Create(Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
  {
   // The Guid argument is not used; the data goes to the Axis constructor with an empty
   // StreamingContext.
   return new Axis(info, new System.Runtime.Serialization.StreamingContext());
  }

  public DtoBase Create(Guid dtoGuid)
  {
   // Returns an Axis built by its parameterless constructor.
   return new Axis();
  }
 }
}
