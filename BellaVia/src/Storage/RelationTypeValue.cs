/*
 * Relation kinds between objects, passed when querying parent or child objects on a sandbox.
 */
namespace BellaVia.Storage
{
	public enum RelationTypeValue
	{
		None = 0,
		ChildToParent = 1,
		SpectrumToCalibrationSpectrum = 2,
		SpectrumToMSParentSpectrum = 3,
		CalibratorToSpectrum = 4,
		AnnotationPoolToSpectrum = 5
	}
}
