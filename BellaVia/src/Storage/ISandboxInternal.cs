/*
 * Exposes the numeric stream ids that belong to a sandbox.
 */
using System.Collections.Generic;

namespace BellaVia.Storage
{
    public interface ISandboxInternal
    {
        ICollection<uint> StreamsOfSandbox { get; }
    }
}
