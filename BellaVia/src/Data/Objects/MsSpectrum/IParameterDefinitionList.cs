using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Each object of type IParameterDefinitionList is simply container for list of parameter
	/// meter definitions.
	/// </summary>
	[ComVisible(true)]
	public interface IParameterDefinitionList
	{
		/// <summary>
		/// Each Key and PermanentName in this list should also appear as a pair in NameKeyMapping.
		/// </summary>
		IList<IParameterDefinition> Definitions { get; }

		/// <summary>
		/// Gets the name-key mapping of every parameter.
		/// </summary>
		/// <remarks>
		/// Name-strings are the same as defined in
		/// IParameterDefinitions with method PermanentName of interface IParameterDefinitions while
		/// keys are values defined in IParameterDefinitions with method Key of
		/// IParameterDefinitions interface.
		/// </remarks>
		/// <value>
		/// Name-key mapping.
		/// </value>
		IDictionary<string, int> NameKeyMapping { get; }
	}
}
