using System;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
 /// <summary>
 /// This factory is used to serialize and deserialized <see cref="BuildingBlock"/> transfer objects.
 /// </summary>
 public class BuildingBlockFactory : IDtoFactory
 {
  /// <summary>
  /// The Guid argument is not used; one factory serves only this type, and the empty
  /// StreamingContext is passed because the constructor ignores it.
  /// </summary>
  public DtoBase Create(Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info) 
  { 
   return new BuildingBlock(info,new System.Runtime.Serialization.StreamingContext()); 
  }

  /// <summary>
  /// Returns an instance with every field at its default, ready to be filled through the
  /// properties.
  /// </summary>
  public DtoBase Create(Guid dtoGuid) 
  { 
   return new BuildingBlock(); 
  }
 }
}
