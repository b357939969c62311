using System;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
 /// <summary>
 /// This factory is used to serialize and deserialized <see cref="Annotation"/> transfer objects.
 /// </summary>
 public class AnnotationFactory : IDtoFactory
 {
  public DtoBase Create(Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
  {
   // The Guid argument is not used; the data goes to the Annotation constructor with an empty
   // StreamingContext.
   return new Annotation(info, new System.Runtime.Serialization.StreamingContext());
  }

  public DtoBase Create(Guid dtoGuid)
  {
   // Returns an Annotation built by its parameterless constructor.
   return new Annotation();
  }
 }
}
