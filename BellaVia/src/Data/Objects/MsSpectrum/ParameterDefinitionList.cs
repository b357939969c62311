using System;
using System.Collections.Generic;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Implementation of IParameterDefinitionList using ObjectModel DTOs.
	/// </summary>
	internal class ParameterDefinitionList : IParameterDefinitionList
	{
		#region IParameterDefinition Members
		/// <summary>
		/// The list and dictionary are exposed directly, so callers can change them.
		/// </summary>
		private IList<IParameterDefinition> m_listParamDef;
		/// <summary>
		/// List of parameter definitions.
		/// </summary>
		public IList<IParameterDefinition> Definitions
		{
			get { return m_listParamDef; }
		}

		private IDictionary<string, int> m_dicNameKey;
		/// <summary>
		/// Look-up relationship between Permanent Name and Id.
		/// </summary>
		public IDictionary<string, int> NameKeyMapping
		{
			get { return m_dicNameKey; }
		}
		#endregion

		/// <summary>
		/// Creates an empty parameter definition list.
		/// </summary>
		public ParameterDefinitionList()
		{
			m_listParamDef = new List<IParameterDefinition>();
			// The empty list starts with empty collections rather than null.
			m_dicNameKey = new Dictionary<string, int>();;
		}

		/// <summary>
		/// Creates a parameter definition list based on a dto.
		/// Dto needs to be a VariableDeclarationPool dto.
		/// </summary>
		/// <param name="dto"></param>
		public ParameterDefinitionList(DtoBase dto)
		{
			VariableDeclarationPool dtoDefList = dto as VariableDeclarationPool;
			if (null == dtoDefList)
			{
				throw new ArgumentException(Resource.Spec_Obj_Not_DefinitionList);
			}

			// work around because IParameterDefinition wraps
			VariableDeclaration[] dtoArr = dtoDefList.Declarations;

			// Both collections are pre-sized from the declaration count; a null Declarations array
			// throws here.
			m_listParamDef = new List<IParameterDefinition>(dtoArr.Length);
			m_dicNameKey = new Dictionary<string, int>(dtoArr.Length);
			foreach (VariableDeclaration element in dtoArr)
			{
				object paramDef = new ParameterDefinition(element);
				m_listParamDef.Add(paramDef as IParameterDefinition);
				// Add throws on a duplicate permanent name, and on a null name.
				m_dicNameKey.Add(element.PermanentName, element.Key);
			}
		}
	}
}
