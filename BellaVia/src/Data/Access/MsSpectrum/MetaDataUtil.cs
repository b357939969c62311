/*
 * Copies MALDI peak-list metadata, MALDI spectrum metadata and ESI spectrum metadata from an
 * id-keyed IMetadata store into typed metadata objects. Each method takes a schema that maps
 * fields to metadata ids, fills the caller's object in place and returns that same object. Entries
 * missing from the store leave the matching property untouched, so values the caller set
 * beforehand survive. The MALDI spectrum overload reads the typed int, double and string
 * dictionaries directly, and for two fields it falls back from one numeric storage type to the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BellaVia.Data.Objects.MsPeakList;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.Schema;
using BellaVia.Data.Objects.MsSpectrum;

namespace BellaVia.Data.Access.MsSpectrum
{
    class MetaDataUtil
    {
        /// <summary>
        /// Sets the peak list metadata.
        /// </summary>
        /// <param name="maldiSchema">The maldi schema.</param>
        /// <param name="metadata">The metadata.</param>
        /// <param name="plMetadataMaldi">The pl metadata maldi.</param>
        /// <returns></returns>
        public static IMsPeakListMetadata SetPeakListMetadata(IMetadataSchemaMaldi maldiSchema, IMetadata metadata, IMsPeakListMetadataMaldi plMetadataMaldi)
        {
            // Each field is copied only when Has reports its id, so the typed getter is never
            // called for a missing entry.
            if (metadata.Has(maldiSchema.PeakListParentMass))
            {
                plMetadataMaldi.ParentMass = metadata.GetDouble(maldiSchema.PeakListParentMass);
            }
            if (metadata.Has(maldiSchema.PeakListSummedSpectra))
            {
                // The count is stored as an int and is cast to uint for CountOfAveragedSpectra.
                plMetadataMaldi.CountOfAveragedSpectra = (uint)metadata.GetInt(maldiSchema.PeakListSummedSpectra);
            }
            if (metadata.Has(maldiSchema.PeakListProgramName))
            {
                plMetadataMaldi.ProgramName = metadata.GetString(maldiSchema.PeakListProgramName);
            }
            if (metadata.Has(maldiSchema.PeakListProgramVersion))
            {
                plMetadataMaldi.ProgramVersion = metadata.GetString(maldiSchema.PeakListProgramVersion);
            }
            if (metadata.Has(maldiSchema.DateTime))
            {
                plMetadataMaldi.DateTime = metadata.GetString(maldiSchema.DateTime);
            }
            if (metadata.Has(maldiSchema.PeakListParentCharge))
            {
                plMetadataMaldi.ParentCharge = metadata.GetInt(maldiSchema.PeakListParentCharge);
            }
            // An empty root spectrum id leaves RawSpectrumGuid unset; a non-empty one must be a
            // valid Guid string, or the Guid constructor throws FormatException.
            if (metadata.Has(maldiSchema.PeakListRootSpectrumId))
            {
                string rootSpectrumId = metadata.GetString(maldiSchema.PeakListRootSpectrumId);
                if (rootSpectrumId.Length > 0)
                {
                    plMetadataMaldi.RawSpectrumGuid = new Guid(rootSpectrumId);
                }
            }

            return plMetadataMaldi;
        }

        /// <summary>
        /// Sets the spectrum metadata.
        /// </summary>
        /// <param name="maldiSchema">The maldi schema.</param>
        /// <param name="metadata">The metadata.</param>
        /// <param name="specMetadataMaldi">The spec metadata maldi.</param>
        public static IMsSpectrumMetadata SetSpectrumMetadata(IMetadataSchemaMaldi maldiSchema, IMetadata metadata, IMsSpectrumMetadataMaldi specMetadataMaldi)
        {
            // Looking each field up in its typed dictionary with TryGetValue needs only one
            // lookup, but a value stored under another type counts as absent, except for
            // LaserRepRate and ShotCount.
            IDictionary<long, int> intEntries = metadata.IntEntries;
            IDictionary<long, double> doubleEntries = metadata.DoubleEntries;
            IDictionary<long, string> stringEntries = metadata.StringEntries;

            // These initial values never reach the metadata object, because TryGetValue overwrites
            // them before any assignment.
            int intValue = 0; double doubleValue = 0.0; string stringValue = "";

            if (intEntries.TryGetValue(maldiSchema.Polarity, out intValue))
            {
                specMetadataMaldi.Polarity = intValue;
            }
            if (intEntries.TryGetValue(maldiSchema.MsAcquisitionMode, out intValue))
            {
                specMetadataMaldi.AcquisitionMode = intValue;
            }
            if (intEntries.TryGetValue(maldiSchema.MsLevel, out intValue))
            {
                specMetadataMaldi.MsLevel = intValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.AbsSampleCarrierPosition, out stringValue))
            {
                specMetadataMaldi.AbsSampleCarrierPosition = stringValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.CalibDateTime, out stringValue))
            {
                specMetadataMaldi.CalibDateTime = stringValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.ChipNumber, out stringValue))
            {
                specMetadataMaldi.ChipNumber = stringValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.DateTime, out stringValue))
            {
                specMetadataMaldi.DateTime = stringValue;
            }
            if (intEntries.TryGetValue(maldiSchema.ExpNumber, out intValue))
            {
                specMetadataMaldi.ExpNo = intValue;
            }
            // Any positive stored int marks a calibrant; 0 or a negative value yields false.
            if (intEntries.TryGetValue(maldiSchema.IsCalibrant, out intValue))
            {
                specMetadataMaldi.IsCalibrant = intValue > 0;
            }
            if (doubleEntries.TryGetValue(maldiSchema.LaserAtten, out doubleValue))
            {
                specMetadataMaldi.LaserAtten = doubleValue;
            }
            if (intEntries.TryGetValue(maldiSchema.LaserFocus, out intValue))
            {
                specMetadataMaldi.LaserFocus = intValue;
            }
            // A double entry takes precedence, and the int form is consulted only when no double
            // is stored; for example, an int of 2000 becomes 2000.0.
            if (doubleEntries.TryGetValue(maldiSchema.LaserRepRate, out doubleValue))
            {
                specMetadataMaldi.LaserRepRate = doubleValue;
            }
            // INT is stored for old (not conform) datasets
            else if (intEntries.TryGetValue(maldiSchema.LaserRepRate, out intValue))
            {
                specMetadataMaldi.LaserRepRate = (double)intValue;
            }
            // ParentMass is read from the schema's ParentMass_2 id.
            if (doubleEntries.TryGetValue(maldiSchema.ParentMass_2, out doubleValue))
            {
                specMetadataMaldi.ParentMass = doubleValue;
            }
            if (doubleEntries.TryGetValue(maldiSchema.RetentionTime, out doubleValue))
            {
                specMetadataMaldi.RetentionTime = doubleValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.RunId, out stringValue))
            {
                specMetadataMaldi.RunId = stringValue;
            }
            // Int storage is tried first; a double such as 199.7 is truncated toward zero by the
            // cast, giving 199.
            if (intEntries.TryGetValue(maldiSchema.ShotCount, out intValue))
            {
                specMetadataMaldi.ShotCount = intValue;
            }
            // Merged spectra store ShotCount as double values
            else if (doubleEntries.TryGetValue(maldiSchema.ShotCount, out doubleValue))
            {
                specMetadataMaldi.ShotCount = (int)doubleValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.MsSpectrumType, out stringValue))
            {
                specMetadataMaldi.SpectrumType = stringValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.SpotNumber, out stringValue))
            {
                specMetadataMaldi.SpotNumber = stringValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.TargetId, out stringValue))
            {
                specMetadataMaldi.TargetId = stringValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.UserComment1, out stringValue))
            {
                specMetadataMaldi.UserComment1 = stringValue;
            }
            if (stringEntries.TryGetValue(maldiSchema.UserComment2, out stringValue))
            {
                specMetadataMaldi.UserComment2 = stringValue;
            }

            return specMetadataMaldi;
        }

        /// <summary>
        /// Unlike the MALDI overload, this one uses Has with the typed getters and copies only
        /// polarity, acquisition mode, scan mode, MS level and retention time.
        /// </summary>
        public static IMsSpectrumMetadata SetSpectrumMetadata(IMetadataSchemaAida esiSchema, IMetadata metadata, IMsSpectrumMetadataEsi specMetadataEsi)
        {
            if (metadata.Has(esiSchema.Polarity))
            {
                specMetadataEsi.Polarity = metadata.GetInt(esiSchema.Polarity);
            }
            if (metadata.Has(esiSchema.MsAcquisitionMode))
            {
                specMetadataEsi.AcquisitionMode = metadata.GetInt(esiSchema.MsAcquisitionMode);
            }
            if (metadata.Has(esiSchema.MsScanMode))
            {
                specMetadataEsi.ScanMode = metadata.GetInt(esiSchema.MsScanMode);
            }
            if (metadata.Has(esiSchema.MsLevel))
            {
                specMetadataEsi.MsLevel = metadata.GetInt(esiSchema.MsLevel);
            }
            if (metadata.Has(esiSchema.RetentionTime))
            {
                specMetadataEsi.RetentionTime = metadata.GetDouble(esiSchema.RetentionTime);
            }

            return specMetadataEsi;
        }
    }
}
