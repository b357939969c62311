using System;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Storage;

namespace BellaVia.Data.Access.ExperimentDescription
{
	/// <summary>
	/// Ionization technique of the experiment.
	/// </summary>
	public enum Ionization {
		/// <summary>
		/// NotSet and None share the value 0, so they compare equal, and formatting 0 may print
		/// either name.
		/// </summary>
		NotSet = 0,
		None = 0,

		/// <summary>
		/// Implicit numbering continues from 0, so EI is 1 and RAD is 12. Inserting a member shifts
		/// every later value.
		/// </summary>
		EI,
		CI,
		APCI,
		ESI,
		NanoESI,
		TS,
		MALDI,
		CAESIUM,
		APMALDI,
		APPI,
		CAD,
		RAD
	}
	/// <summary>
	/// Hyphenation technique of the experiment.
	/// </summary>
	public enum Hyphenation {
		/// <summary>
		/// NotSet and None are the same value 0 and cannot be told apart at runtime.
		/// </summary>
		NotSet = 0,
		None = 0,

		/// <summary>
		/// LC is 1 through Syringe at 5 by implicit numbering, so the order of members fixes their
		/// stored values.
		/// </summary>
		LC,
		LCUV,
		GC,
		GCUV,
		Syringe
	}
	/// <summary>
	/// MS data type (no MS data, MS, MSn).
	/// </summary>
	public enum MSData {
		/// <summary>
		/// As above, 0 carries two names. MS is 1 and MSn is 2.
		/// </summary>
		NotSet = 0,
		None = 0,

		MS,
		MSn
	}
	/// <summary>
	/// MS type (none, single spectrum, multi spectrum or imaging).
	/// </summary>
	public enum MSType {
		/// <summary>
		/// 0 is both NotSet and None. SingleSpectrum is 1, MultiSpectrum is 2 and Imaging is 3.
		/// </summary>
		NotSet = 0,
		None = 0,

		SingleSpectrum,
		MultiSpectrum,
		Imaging
	}

	/// <summary>
	/// Meta-data management of projects.
	/// </summary>
	public interface IExperimentDescription : IDisposable
	{
		/// <summary>
		/// If Hyphenation is set.
		/// </summary>
		bool HasHyphenation { get; }
		/// <summary>
		/// If Ionization is set.
		/// </summary>
		bool HasIonization { get; }
		/// <summary>
		/// If MSData is set.
		/// </summary>
		bool HasMSData { get; }
		/// <summary>
		/// If MSType is set.
		/// </summary>
		bool HasMSType { get; }

		/// <summary>
		/// Gets/Sets the Hyphenation.
		/// </summary>
		Hyphenation Hyphenation { get; set; }
		/// <summary>
		/// Gets/Sets the Ionization.
		/// </summary>
		Ionization Ionization { get; set; }
		/// <summary>
		/// Gets/Sets the MSData.
		/// </summary>
		MSData MSData { get; set; }
		/// <summary>
		/// Gets/Sets the MSType.
		/// </summary>
		MSType MSType { get; set; }
	}


	/// <summary>
	/// Factory to create a IExperimentDescription.
	/// </summary>
	public interface IExperimentDescriptionFactory
	{
		/// <summary>
		/// Two overloads yield the same description interface for either kind of project object.
		/// </summary>
		IExperimentDescription GetInterface(StorageManagement.IStorageUnit project);
		IExperimentDescription GetInterface(ISProject project);
	}
}
