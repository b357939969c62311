/*
 * Integer-backed enumerations used across the object model; most reserve 0 for None and a high
 * sentinel for Unknown.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
    using System;

    #region Enums

    public enum DetectionType
    {
        None = 0,
        NeutralLoss = 1,
        Unknown = 255
    }

    public enum IonPolarityType
    {
        None = 0,
        /// <summary>
        /// Positive shares 0 with None, so the two compare equal and a stored 0 cannot distinguish
        /// them.
        /// </summary>
        Positive = 0,
        Negative = 1,
        Unknown = 255
    }

    /// <summary>
    /// ChromUserDefined at 9999 stands apart from the consecutive 0–7 range.
    /// </summary>
    public enum unused_TraceType
    {
        None = 0,
        ChromMs = 1,
        ChromDad = 2,
        ChromMultiUV= 3,
        ChromPressure = 4,
        ChromSolventMix = 5,
        ChromFlow= 6,
        ChromTemperature= 7,
        ChromUserDefined = 9999

    }

    /// <summary>
    /// Apart from Unknown, the members are distinct powers of two that can be combined with bitwise
    /// OR; Unknown, Int32.MaxValue, has all of those bits set.
    /// </summary>
    public enum IsolationType
    {
        None = 0,
        On = 1,
        Casi = 2,
        MultiIon = 4,
        Dreams = 8,
        Unknown = Int32.MaxValue
    }

    public enum MsAcquisitionType
    {
        None = 0,
        TofLinear = 1,
        TofReflector = 2,
        TofReflectorDouble = 3,
        TofFast = 4,
        TofFastPaste = 5,
        TofLift = 6,
        Unknown = 255
    }

    public enum MsScanType
    {
        None = 0,
        /// <summary>
        /// Ms and None are both 0, as in IonPolarityType.
        /// </summary>
        Ms = 0,
        MsHiRes = 1,
        MsMs = 2,
        MsMsHiRes = 3,
        IsCid = 4,
        BbCid = 5,
        Unknown = 255
    }

    public enum PeakFinderType
    {
        None = 0,
        Maximum = 1,
        Apex = 2,
        Centroid = 3,
        WeightAverage = 4,
        Snap = 5,
        SumPeak = 6,
        EnhancedSumPeak = 7,
        XmassApex = 8,
        XmassCentroid = 9,

        Unknown = 255
    }

    /// <summary>
    /// Same power-of-two scheme as IsolationType, running from 1 through 2048, with Unknown at
    /// Int32.MaxValue.
    /// </summary>
    public enum ReactionType
    {
        None = 0,
        Cid = 1,
        Etd = 2,
        IsCid = 4,
        Ptr = 8,
        BbCid = 16,
        QCid = 32,
        Sori = 64,
        Ecd = 128,
        Irmpd = 256,
        IrAi = 512,
        HCid = 1024,
        Lid = 2048,
        Unknown = Int32.MaxValue
    }

    /// <summary>
    /// No Unknown member here, unlike most of the other enums.
    /// </summary>
    public enum VariableType
    {
        None = 0,
        Int32 = 1,
        Real64 = 2,
        String = 3,
        Int32Array = 4,
        StringArray = 5,
        Real64Array = 6
    }

    public enum VariableUsageType
    {
        None = 0,
        TargetValue = 165,
        ActualValue = 166,
        Unknown = 255
    }

    #endregion
}
