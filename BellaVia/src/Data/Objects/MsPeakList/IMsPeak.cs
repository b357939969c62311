using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	/// <summary>
	/// This interface is visible to COM, so changing its members changes the COM contract.
	/// </summary>
	[ComVisible(true)]
	public interface IMsPeak
	{
		/// <summary>
		/// Peak intensity.
		/// </summary>
		double Intensity { get; }

		/// <summary>
		/// Peak mass.
		/// </summary>
		double Mass { get; }
	}
}
