/*
 * Adds a typed Clone to System.ICloneable, so an implementer supplies both the object-returning
 * and the typed form.
 */
using System;
namespace BellaVia.Generic
{
    public interface ICloneable<T> : ICloneable
    {
        T Clone();
    }
}
