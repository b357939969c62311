using System;
using System.Collections.Generic;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Implementation of ParameterValues using ObjectModel DTOs.
	/// ParameterValuesDto can be accessed using
	/// the key of the parameter.
	/// </summary>
	internal class ParameterValues : IParameterValues
	{
		/// <summary>
		/// There is one dictionary per value type; the same key can appear in several of them.
		/// </summary>
		private IDictionary<int, int> m_dicParamInt32 = new Dictionary<int, int>();
		private IDictionary<int, int[]> m_dicParamInt32Arr = new Dictionary<int, int[]>();

		private IDictionary<int, double> m_dicParamDouble = new Dictionary<int, double>();
		private IDictionary<int, double[]> m_dicParamDoubleArr = new Dictionary<int, double[]>();

		private IDictionary<int, string> m_dicParamString = new Dictionary<int, string>();
		private IDictionary<int, string[]> m_dicParamStringArr = new Dictionary<int, string[]>();

		/// <summary>
		/// Creates an empty parameter value list.
		/// </summary>
		public ParameterValues()
		{
			
		}
		/// <summary>
		/// Creates a parameter values object based on a dto.
		/// Dto needs to be a ParameterIdValuePool.
		/// </summary>
		/// <param name="dto"></param>
		public ParameterValues(DtoBase dto)
		{
			ParameterIdValuePool dtoPool = dto as ParameterIdValuePool;
			if (null == dtoPool)
			{
				throw new ArgumentException(Resource.Spec_Obj_Not_ParamValues);
			}

			// A null group is skipped, so a DTO with no values gives an empty object.
			if (null != dtoPool.IntValues)
			{
				foreach(ParameterIdValue_Int element in dtoPool.IntValues)
				{
					// A key repeated within one group makes Add throw ArgumentException, which
					// aborts construction.
					m_dicParamInt32.Add((int)element.Key, element.Value);
				}
			}
			if (null != dtoPool.IntArrayValues)
			{
				foreach (ParameterIdValue_IntArray element in dtoPool.IntArrayValues)
				{
					m_dicParamInt32Arr.Add((int)element.Key, element.Value);
				}
			}
			if (null != dtoPool.DoubleValues)
			{
				foreach (ParameterIdValue_Double element in dtoPool.DoubleValues)
				{
					m_dicParamDouble.Add((int)element.Key, element.Value);
				}
			}
			if (null != dtoPool.DoubleArrayValues)
			{
				foreach (ParameterIdValue_DoubleArray element in dtoPool.DoubleArrayValues)
				{
					m_dicParamDoubleArr.Add((int)element.Key, element.Value);
				}
			}
			if (null != dtoPool.StringValues)
			{
				foreach (ParameterIdValue_String element in dtoPool.StringValues)
				{
					m_dicParamString.Add((int)element.Key, element.Value);
				}
			}
			if (null != dtoPool.StringArrayValues)
			{
				foreach (ParameterIdValue_StringArray element in dtoPool.StringArrayValues)
				{
					m_dicParamStringArr.Add((int)element.Key, element.Value);
				}
			}
		}
	
		/// <summary>
		/// The ref is never reassigned; a missing key throws ArgumentException rather than
		/// KeyNotFoundException.
		/// </summary>
		private static T ParameterHelper<T>(ref IDictionary<int, T> dic, int key)
		{
			T value;
			if (!dic.TryGetValue(key, out value))
			{
				throw new ArgumentException(Resource.Spec_Obj_Invalid_Para_Key);
			}
			return value;
		}

		/// <summary>
		/// Retrieves parameter of any type by key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public object GetParameter(int key)
		{
			// The check order sets precedence: when a key exists in several types, double wins,
			// then double[], int, int[], string, and string[].
			if (HasParameterDouble(key))
			{
				return m_dicParamDouble[key];
			}
			else if (HasParameterDoubleArray(key))
			{
				return m_dicParamDoubleArr[key];
			}
			else if (HasParameterInt32(key))
			{
				return m_dicParamInt32[key];
			}
			else if (HasParameterInt32Array(key))
			{
				return m_dicParamInt32Arr[key];
			}
			else if (HasParameterString(key))
			{
				return m_dicParamString[key];
			}
			else if (HasParameterStringArray(key))
			{
				return m_dicParamStringArr[key];
			}

			// Reached only when the key is in no dictionary.
			throw new ArgumentException(Resource.Spec_Obj_Invalid_Para_Key);
		}

		/// <summary>
		/// Retrieves double parameter by key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public double GetParameterDouble(int key)
		{
			return ParameterHelper<double>(ref m_dicParamDouble, key);
		}

		/// <summary>
		/// Retrieves double array parameter by key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public double[] GetParameterDoubleArray(int key)
		{
			return ParameterHelper<double[]>(ref m_dicParamDoubleArr, key);
		}

		/// <summary>
		/// Retrieves int parameter by key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public int GetParameterInt32(int key)
		{
			return ParameterHelper<int>(ref m_dicParamInt32, key);
		}

		/// <summary>
		/// Retrieves int array parameter by key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public int[] GetParameterInt32Array(int key)
		{
			return ParameterHelper<int[]>(ref m_dicParamInt32Arr, key);
		}

		/// <summary>
		/// Retrieves string parameter by key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetParameterString(int key)
		{
			return ParameterHelper<string>(ref m_dicParamString, key);
		}

		/// <summary>
		/// Retrieves string array parameter by key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string[] GetParameterStringArray(int key)
		{
			return ParameterHelper<string[]>(ref m_dicParamStringArr, key);
		}

		/// <summary>
		/// Checks if a parameter by key is included.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool HasParameter(int key)
		{
			// True when the key exists in any one of the type dictionaries.
			return HasParameterDouble(key) || HasParameterDoubleArray(key)
				|| HasParameterInt32(key) || HasParameterInt32Array(key)
				|| HasParameterString(key) || HasParameterStringArray(key);
		}
		/// <summary>
		/// Checks if a parameter by key is included.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool HasParameterDouble(int key)
		{
			return m_dicParamDouble.ContainsKey(key);
		}

		/// <summary>
		/// Checks if a parameter by key is included.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool HasParameterDoubleArray(int key)
		{
			return m_dicParamDoubleArr.ContainsKey(key);
		}

		/// <summary>
		/// Checks if a parameter by key is included.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool HasParameterInt32(int key)
		{
			return m_dicParamInt32.ContainsKey(key);
		}

		/// <summary>
		/// Checks if a parameter by key is included.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool HasParameterInt32Array(int key)
		{
			return m_dicParamInt32Arr.ContainsKey(key);
		}

		/// <summary>
		/// Checks if a parameter by key is included.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool HasParameterString(int key)
		{
			return m_dicParamString.ContainsKey(key);
		}

		/// <summary>
		/// Checks if a parameter by key is included.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool HasParameterStringArray(int key)
		{
			return m_dicParamStringArr.ContainsKey(key);
		}
	}
}
