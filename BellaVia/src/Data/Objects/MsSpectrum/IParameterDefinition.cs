using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// For each parameter meter one parameter definition have to be set in advance - this is
	/// needed for organising all parameter meter instances into groups and for defining additional
	/// informations like units, displays formats and etc.
	/// </summary>
	[ComVisible(true)]
	public interface IParameterDefinition
	{
		/// <summary>
		/// Parameter key. This key is the same as parameter meter key.
		/// </summary>
		int Key { get; }

		/// <summary>
		/// Unique name of the parameter meter without any type prefixes fi. "MaxMass", "MinMass"
		/// and not like "P_MaxMass", "P_MinMass".
		/// </summary>
		/// 
		/// <remarks>
		/// Must not contain any white spaces and wide characters.
		/// </remarks>
		string PermanentName { get; }

		/// <summary>
		/// This name is used when any form of user presentation of metadata content must take
		/// place.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// This format string is used when any form of user presentation of metadata content must take
		/// place.
		/// </summary>
		string DisplayFormat { get; }

		/// <summary>
		/// Every parameter meter definition must belong to the group. This groups are star of
		/// maps and arrows where ends are unique parameter meters and middle is name of the group.
		/// </summary>
		string GroupName { get; }

		/// <summary>
		/// Each parameter meter definition can specify one measurement unit of the parameter.
		/// This field is useful when conversions between different type of measurement systems have to
		/// be regarded.
		/// </summary>
		string Unit { get; }
	}
}
