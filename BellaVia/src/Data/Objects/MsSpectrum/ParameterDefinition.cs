using System;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Implementation of IParameterDefinition using ObjectModel DTOs.
	/// </summary>
	internal class ParameterDefinition : IParameterDefinition
	{
		/// <summary>
		/// Creates an empty parameter definition.
		/// </summary>
		public ParameterDefinition()
		{
			
		}

		/// <summary>
		/// Creates a parameter definition based on a dto.
		/// Dto needs to be a VariableDeclaration dto.
		/// </summary>
		/// <param name="dto"></param>
		public ParameterDefinition(DtoBase dto)
		{
			VariableDeclaration dtoDef = dto as VariableDeclaration;
			if (null == dtoDef)
			{
				throw new ArgumentException(Resource.Spec_Obj_Not_Definition);
			}
			// The fields are copied once, so the definition stays fixed even if the DTO changes
			// later.
			m_DisplayFormat = dtoDef.DisplayFormat;
			m_DisplayName = dtoDef.DisplayName;
			m_GroupName = dtoDef.GroupName;
			// The key links this definition to the entries in ParameterValues.
			m_Key = dtoDef.Key;
			m_PermanentName = dtoDef.PermanentName;
			m_Unit = dtoDef.Unit;
		}
		#region IParameterDefinition Members
		private string m_DisplayFormat;
		/// <summary>
		/// Display Format. Default is "name = value unit"
		/// toString() override
		/// </summary>
		public string DisplayFormat
		{
			get { return m_DisplayFormat; }
		}

		private string m_DisplayName;
		/// <summary>
		/// Display name of parameter
		/// </summary>
		public string DisplayName
		{
			get { return m_DisplayName; }
		}

		private string m_GroupName;
		/// <summary>
		/// Group name. (generic type name that is associated with parameter)
		/// </summary>
		public string GroupName
		{
			get { return m_GroupName; }
		}

		private int m_Key;
		/// <summary>
		/// KeyValue unique Id of RAW Parameter ID
		/// </summary>
		public int Key
		{
			get { return m_Key; }
		}

		private string m_PermanentName;
		/// <summary>
		/// Permanet name of parameter. [external id]
		/// </summary>
		public string PermanentName
		{
			get { return m_PermanentName; }
		}

		private string m_Unit;
		/// <summary>
		/// Unit of parameter value.
		/// </summary>
		public string Unit
		{
			get { return m_Unit; }
		}

		#endregion
	}
}
