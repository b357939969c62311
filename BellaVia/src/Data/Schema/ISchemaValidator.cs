using System.Collections.Generic;

namespace BellaVia.Data.Schema
{
    /// <summary>
    /// Interface that defines a schema validation. It validates several list of IDs against an internal list of IDs.
    /// </summary>
    public interface ISchemaValidator
    {
        /// <summary>
        /// Validates the parameter ints.
        /// </summary>
        /// <param name="ids">The list of ids.</param>
        void ValidateParameterInts(ICollection<long> ids);
        /// <summary>
        /// Validates the parameter doubles.
        /// </summary>
        /// <param name="ids">The list of ids.</param>
        void ValidateParameterDoubles(ICollection<long> ids);
        /// <summary>
        /// Validates the parameter strings.
        /// </summary>
        /// <param name="ids">The list of ids.</param>
        void ValidateParameterStrings(ICollection<long> ids);
        /// <summary>
        /// Validates the parameter blobs.
        /// </summary>
        /// <param name="ids">The list of ids.</param>
        void ValidateParameterBlobs(ICollection<long> ids);
    }
}
