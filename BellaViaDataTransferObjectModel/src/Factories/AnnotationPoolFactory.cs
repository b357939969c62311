using System;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
 /// <summary>
 /// This factory is used to serialize and deserialized <see cref="AnnotationPool"/> transfer objects.
 /// </summary>
 public class AnnotationPoolFactory : IDtoFactory
 {
  public DtoBase Create(Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
  {
   // The Guid argument is not used; the data goes to the AnnotationPool constructor with an empty
   // StreamingContext.
   return new AnnotationPool(info, new System.Runtime.Serialization.StreamingContext());
  }

  public DtoBase Create(Guid dtoGuid)
  {
      // Returns an AnnotationPool built by its parameterless constructor.
      return new AnnotationPool();
    }
  }
}
