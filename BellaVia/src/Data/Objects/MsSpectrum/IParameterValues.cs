using System;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsSpectrum
{
    /// <summary>
    /// Check the matching Has method before calling a Get method for a key. The typed Get methods
    /// accept only keys stored with that type.
    /// </summary>
    [ComVisible(true)]
    public interface IParameterValues
    {
        // wrapper methods for general parameter
        bool HasParameter(int key);
        /// <summary>
        /// Returns the value untyped, for keys whose type is not known in advance.
        /// </summary>
        object GetParameter(int key);

        // wrapper methods for Int32 parameter
        bool HasParameterInt32(int key);
        int GetParameterInt32( int key );

        // wrapper methods for Int32 array parameter
        bool HasParameterInt32Array(int key);
        int[] GetParameterInt32Array( int key );

        // wrapper methods for Double parameter
        bool HasParameterDouble(int key);
        double GetParameterDouble(int key);

        // wrapper methods for Double array parameter
        bool HasParameterDoubleArray(int key);
        double[] GetParameterDoubleArray(int key);

        // wrapper methods for String parameter
        bool HasParameterString(int key);
        String GetParameterString(int key);

        // wrapper methods for String array parameter
        bool HasParameterStringArray(int key);
        String[] GetParameterStringArray(int key);
    }
}
