using System.Runtime.InteropServices;

namespace BellaVia.CxT.Lc
{
	/// <summary>
	/// Indicates the unit of the values provided in LC analysis.
	/// </summary>
	[ComVisible(true)]
	[Guid("33FCC798-B4D0-4ace-9C1C-AF3172568F9B")]
	public enum Unit
	{
		/// <summary>
		/// Values are reported in nanometers.
		/// </summary>
		NanoMeter = 1,
		/// <summary>
		/// Flow values are reported in microliters per minute.
		/// </summary>
		MicroLiterPerMinute,
		/// <summary>
		/// All Pressure values are reported in bar.
		/// </summary>
		Bar,
		/// <summary>
		/// Relative values are reported in percent.
		/// </summary>
		Percent,
		/// <summary>
		/// All Temperature values are reported in Kelvin.
		/// </summary>
		Kelvin,
		///<summary>
		///	For detectors where values are not bar or length units.
		///</summary>
		Intensity,
		/// <summary>
		/// For user defined traces, the unit is unknown.
		/// </summary>
        Unknown = 7,
	}

	/// <summary>
	/// Indicates the type of a trace in LC analysis.
	/// </summary>
	[ComVisible(true)]
	[Guid("CE8BAFC4-018E-447b-B907-05ABE0579C58")]
	public enum TraceType
	{
		/// <summary>
		/// MS ion trace.
		/// </summary>
		ChromMs = 0x0001,
		/// <summary>
		/// DAD chromatogram.
		/// </summary>
		ChromDad = 0x0002,
		/// <summary>
		/// MultiUV channel.
		/// </summary>
		ChromMultiUv = 0x0003,
		/// <summary>
		/// Pressure trace.
		/// </summary>
		ChromPressure = 0x0004,
		/// <summary>
		/// Solvent Mix ratio.
		/// </summary>
		ChromSolventMix = 0x0005,
		/// <summary>
		/// Flow value.
		/// </summary>
		ChromFlow = 0x0006,
		/// <summary>
		/// Temperature.
		/// </summary>
		ChromTemperature = 0x0007,
		/// <summary>
		/// User defined trace.
		/// </summary>
        ChromUserDefined = 9999,
        /// <summary>
        /// Unknown trace.
        /// </summary>
        Unknown = 65535,
	};

	/// <summary>
	/// Base for the trace description interface.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("82502EF7-300D-49e8-B259-295DD1C69A32")]
	public interface ITraceDeclaration
	{
		/// <summary>
		/// Identifies trace.
		/// </summary>
		[DispId(1)]
		int TraceId { get; }
		/// <summary>
		/// Full name of trace.
		/// </summary>
		/// <example>PDA MultiUV_Vis: m/z 0.0 (Ch A+B+C_4nm)</example>
		[DispId(2)]
		string Description { get; }
		/// <summary>
		/// System name; shortened description.
		/// </summary>
		/// <example>PDA MultiUV_Vis</example>
		[DispId(3)]
		string Instrument { get; }
		/// <summary>
		/// SAP IB / serial number.
		/// </summary>
		[DispId(4)]
		string InstrumentId { get; }
		/// <summary>
		/// Specifies origin/identifies dimension of TraceDataCollection.Values.
		/// </summary>
		[DispId(5)]
		TraceType Type { get; }
		/// <summary>
		/// Specifies the unit of TraceDataCollection.Values.
		/// </summary>
		[DispId(6)]
		Unit TraceUnit { get; }
		/// <summary>
		/// Time difference to injection.
		/// </summary>
		[DispId(7)]
		double TimeOffset { get; }
	}

	/// <summary>
	/// Trace description for a pump-specific trace.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("2B8B5E7F-9DB0-4ec3-BBB0-3E5082F90BC9")]
	public interface ITraceDeclarationPump : ITraceDeclaration
	{
		/// <summary>
		/// Pump channel of the trace.
		/// </summary>
		[DispId(1)]
		int Pump { get; }
	}

	/// <summary>
	/// Trace description for a pump- and solvent-specific trace.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("1E40195A-652E-456f-A667-349652ECC943")]
	public interface ITraceDeclarationPumpSolvent : ITraceDeclarationPump
	{
		/// <summary>
		/// Solvent channel of the trace.
		/// </summary>
		[DispId(1)]
		int Solvent { get; }
	}

	/// <summary>
	/// Trace description for a column-specific multi-column DAD trace.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("108CFEE5-1A99-42e6-A0CF-F8B99FA0140A")]
	public interface ITraceDeclarationColumn : ITraceDeclaration
	{
		/// <summary>
		/// Column channel of DAD trace.
		/// </summary>
		[DispId(1)]
		int Column { get; }
	}

	/// <summary>
	/// Data points of a trace.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("BC62BD0A-E04E-453c-82CA-7820DACF83DB")]
	public interface ITraceDataCollection
	{
		/// <summary>
		/// Times of the data points.
		/// </summary>
		[DispId(1)]
		double[] Times { get; }
		/// <summary>
		/// Values of the data points.
		/// </summary>
		[DispId(2)]
		double[] Values { get; }
	}


	/// <summary>
	/// Base for the source declaration interface.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("623961FD-42C7-4686-ADCC-C5A72869F91A")]
	public interface ISpectrumSourceDeclaration
	{
		/// <summary>
		/// Identifies the spectrum collection (see IAnalysis.GetSpectrumCollection()).
		/// </summary>
		[DispId(1)]
		int SpectrumCollectionId { get; }
		/// <summary>
		/// Discretisation sampling intervals.
		/// </summary>
		[DispId(2)]
		double[] XAxis { get; }
		/// <summary>
		/// Full name: DAD 3D
		/// </summary>
		[DispId(3)]
		string Description { get; }
		/// <summary>
		/// Instrument; shortened description: DAD
		/// </summary>
		[DispId(4)]
		string Instrument { get; }
		/// <summary>
		/// SAP IB / serial number.
		/// </summary>
		[DispId(5)]
		string InstrumentId { get; }
		/// <summary>
		/// Time offset.
		/// </summary>
		[DispId(6)]
		double TimeOffset { get; }
		/// <summary>
		/// Specifies the unit.
		/// </summary>
		Unit XAxisUnit { get; }
	}






	/// <summary>
	/// Details of Events.
	/// </summary>
	[ComVisible(true)]
	[Guid("92C2BEEA-94A8-46f6-BBA9-C2D8B5AA8A54")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IEvent
	{
		/// <summary>
		/// Time of Event.
		/// </summary>
		[DispId(1)]
		double Time { get; }
		/// <summary>
		/// Native Description of Event.
		/// </summary>
		[DispId(2)]
		string Description { get; }
		/// <summary>
		/// Running number of event.
		/// </summary>
		[DispId(3)]
		int Number { get; }
	}


	/// <summary>
	/// Details of Events.
	/// </summary>
	[ComVisible(true)]
	[Guid("CCD7A7EA-F988-4777-ADD9-96AC48DEBB54")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IEventCollection : System.IDisposable
	{
		/// <summary>
		/// Number of Events.
		/// </summary>
		[DispId(1)]
		int NumberOfEvents { get; }
		/// <summary>
		/// Event by index.
		/// </summary>
		[DispId(2)]
		IEvent this[int i] { get;}
	}

	/// <summary>
	/// Access the data (x axis and y values).
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("1A98DAF0-FAFF-4e30-9C52-07F40AB6BA7C")]
	public interface ISpectrum : System.IDisposable
	{
		/// <summary>
		/// Time of spectrum.
		/// </summary>
		[DispId(1)]
		double Time { get; }
		/// <summary>
		/// Full intensity array.
		/// </summary>
		[DispId(2)]
		double[] Intensity { get; }
	}


	/// <summary>
	/// Access to spectrum data.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("52A029C4-EB34-47c1-90F0-1F7CEAADBB2F")]
	public interface ISpectrumCollection : System.IDisposable
	{
		/// <summary>
		/// Number of spectra available.
		/// </summary>
		[DispId(1)]
		int NumberOfSpectra { get; }
		/// <summary>
		/// Index accessor.
		/// </summary>
		[DispId(2)]
		ISpectrum this[int i] { get; }
		/// <summary>
		/// Array of Retention times of all Spectra in this collection.
		/// </summary>
		[DispId(3)]
		double[] GetRetentionTimes { get; }
	}





	/// <summary>
	/// Access to LC analysis data.
	/// </summary>
	[ComVisible(true)]
	[Guid("E4D328E6-106C-4425-B9D6-37C550366869")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAnalysis : System.IDisposable
	{
		/// <summary>
		/// Refreshes Data.
		/// </summary>
		[DispId(1)]
		void Refresh();
		/// <summary>
		/// Get Trace Declarations.
		/// </summary>
		[DispId(2)]
		ITraceDeclaration[] GetTraceDeclarations();
		/// <summary>
		/// Get TraceData.
		/// </summary>
		[DispId(3)]
		ITraceDataCollection GetTraceDataCollection(int traceId);
		/// <summary>
		/// Return all of the Spectrum Sources.
		/// </summary>
		[DispId(4)]
		ISpectrumSourceDeclaration[] GetSpectrumSourceDeclarations();
		/// <summary>
		/// Retrieve spectra data.
		/// </summary>
		[DispId(5)]
		ISpectrumCollection GetSpectrumCollection(int spectrumCollectionId);
		/// <summary>
		/// A copy of the full SampleInfo DataBlock.
		/// </summary>
		[DispId(6)]
		byte[] SampleInfo { get; }
		/// <summary>
		/// Closes Analysis.
		/// </summary>
		[DispId(7)]
		void Close();
        /// <summary>
        /// Returns the event collection
        /// </summary>
        [DispId(8)]
        IEventCollection GetEventCollection();
	}



	/// <summary>
	/// This factory is the COM entry point for LC files. All interfaces in this namespace are dual,
	/// so late-bound COM clients call members by DispId, and changing a DispId or a GUID breaks
	/// existing clients. Ids taken from GetTraceDeclarations and GetSpectrumSourceDeclarations are
	/// the inputs to GetTraceDataCollection and GetSpectrumCollection. The returned analysis, and
	/// the spectrum and event collections it hands out, implement IDisposable. Unit numbering
	/// starts at 1, so default(Unit) is 0, a value with no named member. TraceType codes are
	/// explicit, including 9999 and 65535.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("0B8DA041-8592-456e-A7BF-40016D3B23E1")]
	public interface IAnalysisFactory
	{
		/// <summary>
		/// Access LC analysis file.
		/// </summary>
		[DispId(1)]
		IAnalysis Open(string path);
	}
}
