using System;
using System.Collections.Generic;

using BellaVia.Data.Objects.MsPeakList;
using BellaVia.Data.Objects.MsSpectrum;
using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Access.MsSpectrum
{
	/// <summary>
	/// Class to read MS spectrum data (as in sandboxes)
	/// </summary>
	public interface IMsReadAccess: IDisposable
	{
		/// <summary>
		/// Gets the spectrum schema.
		/// </summary>
		ISchemaBase Schema { get; }

		/// <summary>
		/// Returns an object to access peak lists.
		/// </summary>
		IMsPeakListReader PeakListReader { get; }
		/// <summary>
		/// Returns an object to access spectra.
		/// </summary>
		IMsSpectrumReader SpectrumReader { get; }
		
		/// <summary>
		/// Gets the parameter definitions available.
		/// </summary>
		IParameterDefinitionList ParameterDefinitions { get; }

		/// <summary>
		/// Gets the dictionary for integer parameters.
		/// </summary>
		IDictionary<long, int> MetadataInt32 { get; }
		/// <summary>
		/// Gets the dictionary for real number parameters.
		/// </summary>
		IDictionary<long, double> MetadataDouble { get; }
		/// <summary>
		/// Gets the dictionary for string parameters.
		/// </summary>
		IDictionary<long, string> MetadataString { get; }
	}

	/// <summary>
	/// Class to read (only) MS peak data.
	/// </summary>
	public interface IMsPeakListReader
	{
		/// <summary>
		/// Returns a list of all peak list guids in this sandbox.
		/// </summary>
		/// <returns>List of all peak list guids in this sandbox.</returns>
		IList<Guid> GetPeakListGuids();

		/// <summary>
		/// Reads a (full) peak list with the given guid.
		/// </summary>
		/// <param name="plGuid">GUID of the peak list.</param>
		/// <returns>Peak list.</returns>
		IMsPeakList GetPeakList(Guid plGuid);

		/// <summary>
		/// Returns the peak list metadata for a specified GUID.
		/// </summary>
		/// <param name="plGuid">GUID of the peak list.</param>
		/// <returns>Metadata of the peak list.</returns>
		IMsPeakListMetadata GetPeakListMetadata(Guid plGuid);

		/// <summary>
		/// Returns a list of all parent spectra in this sandbox which have peak lists.
		/// </summary>
		/// <returns>List of all parent spectra in this sandbox which have peak lists.</returns>
		IList<Guid> GetParentSpectrumGuids();

		/// <summary>
		/// Reads the peak list guid for a specified parent spectrum.
		/// </summary>
		/// <param name="parentGuid">GUID of the parent spectrum.</param>
		Guid GetPeakListGuidForParentSpectrum(Guid parentGuid);

		/// <summary>
		/// Returns a list of all raw data spectra of this sandbox which have peak lists.
		/// </summary>
		/// <returns>List of all raw data spectra in this sandbox which have peak lists.</returns>
		IList<Guid> GetRawSpectrumGuids();

		/// <summary>
		/// Reads the peak list guid for a specified raw data spectrum.
		/// </summary>
		/// <param name="rawGuid">GUID of the raw data spectrum.</param>
		Guid GetPeakListGuidForRawSpectrum(Guid rawGuid);

		/// <summary>
		/// Returns a list of int parameter values for a specified metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <returns>List of int parameter values for a specified metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<int> GetPeakListMetadataInt32(long id);
		/// <summary>
		/// Returns a list of peak list GUIDs for a specified int metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <param name="value">Metadata value.</param>
		/// <returns>List of peak list GUIDs for a specified int metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<Guid> GetPeakListGuidsForMetadataInt32(long id, int value);

		/// <summary>
		/// Returns a list of double parameter values for a specified metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <returns>List of double parameter values for a specified metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<double> GetPeakListMetadataDouble(long id);
		/// <summary>
		/// Returns a list of peak list GUIDs for a specified double metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <param name="value">Metadata value.</param>
		/// <returns>List of peak list GUIDs for a specified double metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<Guid> GetPeakListGuidsForMetadataDouble(long id, double value);

		/// <summary>
		/// Returns a list of string parameter values for a specified metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <returns>List of string parameter values for a specified metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<string> GetPeakListMetadataString(long id);
		/// <summary>
		/// Returns a list of peak list GUIDs for a specified string metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <param name="value">Metadata value.</param>
		/// <returns>List of peak list GUIDs for a specified string metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<Guid> GetPeakListGuidsForMetadataString(long id, string value);
	}

	/// <summary>
	/// Class to read (only) MS spectrum profile data.
	/// </summary>
	public interface IMsSpectrumReader
	{
		/// <summary>
		/// Checks whether a spectrum is present or not.
		/// </summary>
		/// <param name="specGuid">GUID of the spectrum to be checked.</param>
		/// <returns>True if the spectrum is present, false otherwise.</returns>
		bool HasSpectrum(Guid specGuid);

		/// <summary>
		/// Returns a list of spectrum GUIDs (also for processed ones).
		/// </summary>
		/// <returns>List of spectrum GUIDs (also for processed ones).</returns>
		IList<Guid> GetMsSpectrumGuids();

		/// <summary>
		/// Returns the mass-to-charge spectrum with the specified GUID.
		/// </summary>
		/// <param name="specGuid">GUID of the spectrum to be retrieved.</param>
		/// <param name="useRawCalibration">If true, uses raw calibration data, otherwise uses calibrated data.</param>
		/// <returns>MS spectrum plus retention time information .</returns>
		IMsSpectrumProfile GetMsSpectrumProfile(Guid specGuid, bool useRawCalibration);

		/// <summary>
		/// Returns the parameters (profile scans have no parameters).
		/// </summary>
		/// <param name="specGuid">GUID of the spectrum.</param>
		/// <returns>Parameters of the spectrum.</returns>
		IParameterValues GetMsSpectrumParameters(Guid specGuid);

		/// <summary>
		/// Returns the MS spectrum metadata for a specified GUID.
		/// </summary>
		/// <param name="specGuid">GUID of the spectrum.</param>
		/// <returns>Metadata of the spectrum.</returns>
		IMsSpectrumMetadata GetMsSpectrumMetadata(Guid specGuid);

		/// <summary>
		/// Reads the peak list guid for a specified raw data spectrum (profile or centroid scan).
		/// </summary>
		/// <param name="rawSpecGuid">GUID of the raw data spectrum.</param>
		Guid? GetPeakListForSpectrum(Guid rawSpecGuid);

		/// <summary>
		/// Reads the guid for a processed data spectrum (by raw spectrum guid).
		/// </summary>
		/// <param name="rawSpecGuid">GUID of the raw data spectrum.</param>
		Guid? GetProcessedSpectrum(Guid rawSpecGuid);

		/// <summary>
		/// Returns a list of int parameter values for a specified metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <returns>List of int parameter values for a specified metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<int> GetSpectrumMetadataInt32(long id);
		/// <summary>
		/// Returns a list of spectrum GUIDs for a specified int metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <param name="value">Metadata value.</param>
		/// <returns>List of spectrum GUIDs for a specified int metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<Guid> GetSpectrumGuidsForMetadataInt32(long id, int value);

		/// <summary>
		/// Returns a list of double parameter values for a specified metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <returns>List of double parameter values for a specified metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<double> GetSpectrumMetadataDouble(long id);
		/// <summary>
		/// Returns a list of spectrum GUIDs for a specified double metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <param name="value">Metadata value.</param>
		/// <returns>List of spectrum GUIDs for a specified double metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<Guid> GetSpectrumGuidsForMetadataDouble(long id, double value);

		/// <summary>
		/// Returns a list of string parameter values for a specified metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <returns>List of string parameter values for a specified metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<string> GetSpectrumMetadataString(long id);
		/// <summary>
		/// Returns a list of spectrum GUIDs for a specified string metadata id (used by Analysis Data Explorer's filter).
		/// </summary>
		/// <param name="id">Metadata Id.</param>
		/// <param name="value">Metadata value.</param>
		/// <returns>List of spectrum GUIDs for a specified string metadata id (used by Analysis Data Explorer&#x27;s filter).</returns>
		IList<Guid> GetSpectrumGuidsForMetadataString(long id, string value);
	}



	/// <summary>
	/// Opens MS spectrum and peak-list data read-only. Open addresses one sandbox by its GUID. The
	/// MALDI variants take the storage unit path, not its id, and pick the raw or tip sandbox
	/// themselves. The returned IMsReadAccess is IDisposable. On the readers,
	/// GetPeakListForSpectrum and GetProcessedSpectrum return Guid? and can yield null when nothing
	/// is linked. GetPeakListGuidForRawSpectrum and GetPeakListGuidForParentSpectrum return a plain
	/// Guid and have no null to signal absence. GetMsSpectrumProfile takes useRawCalibration; true
	/// selects raw calibration data, false calibrated data. The metadata filter methods pair up:
	/// one lists the distinct values for an id, and the other lists the GUIDs matching a chosen
	/// value.
	/// </summary>
	public interface IMsSpectrumReaderFactory
	{
		/// <summary>
		/// Open a MS sandbox
		/// </summary>
		IMsReadAccess Open(string path, Guid sandboxGuid);
		
		/// <summary>
		/// Opens a MALDI sandboxes of type raw.
		/// </summary>
		/// <param name="path">Path (not id) of the storage unit.</param>
		/// <returns>Access to raw sandbox of MALDI analysis data.</returns>
		IMsReadAccess OpenMaldiRawSandbox(string path);

		/// <summary>
		/// Opens the tip sandbox of a MALDI file.
		/// </summary>
		/// <param name="path">Path (not id) of the storage unit.</param>
		/// <returns>Access to tip sandbox of MALDI analysis data.</returns>
		IMsReadAccess OpenMaldiTipSandbox(string path);
	}
}
