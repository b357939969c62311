using BellaVia.Storage;

namespace BellaVia.Data.Access.MsSpectrum
{
    /// <summary>
    /// The blob resource types under which a spectrum keeps its parts.
    /// </summary>
    internal static class BlobType
    {
        /// <summary>
        /// The parameter values of a spectrum.
        /// </summary>
        public const ResourceTypeValue SpectrumPara = ResourceTypeValue.VariableValues;

        /// <summary>
        /// The profile spectrum.
        /// </summary>
        public const ResourceTypeValue SpectrumProfile = ResourceTypeValue.ProfileSpectrum;
    }
}
