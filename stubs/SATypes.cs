// Stand-in for the shared types of the signal-analyzer application (Agilent.SA, Agilent.SA.Types):
// the enumerations, keys and helpers that the platform database uses. The Windows registry is not
// there: RegHelper reports every value as not found. UnsupportedFeature reads environment variables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.SA
{
    /// <summary>
    /// The phase noise optimization rules that the LO mappings pick between.
    /// </summary>
    public static class CentralRule
    {
        public const int Auto = 1;
        public const int Narrow = 2;
        public const int Wide = 3;
    }
}

namespace Agilent.SA.Types
{
    public enum LOMode
    {
        Infer,
        Narrow,
        Wide,
        NarrowFast,
        NarrowClosein,
        WideFast,
        WideClosein,
        BalWagJunction,
        CloseWide,
        CloseNarrow,
        SingleLoop,
        Triplex,
    }

    public enum AcquisitionTech
    {
        Swept,
        Fft,
        IQA,
        RtSa,
        Msr,
    }

    /// <summary>
    /// Phase noise optimization mapping tables.
    /// </summary>
    public enum PNOMappingTable
    {
        Default = 0,
        BalanceLow = 1,
    }

    public enum PNORules
    {
        Fast = 0,
        WideLoopBW = 1,
        WideLoopClosein = 2,
        NarrowLoopClosein = 3,
        NarrowLoopBW = 4,
        AutoSelectByBwBalance = 5,
        AutoSelectByBW = 6,
    }

    /// <summary>
    /// User selections of phase noise optimization; each is a key of the mapping tables.
    /// </summary>
    public enum PhaseNoiseOpt
    {
        Fft = 4,
        LowSpur = 5,
        SwpBalanced = 6,
    }

    public enum Detector
    {
        Average,
        RmsAvg,
        NormalLog,
        Positive,
        Sample,
        Negative,
        NormalVoltage,
        Peak,
    }

    /// <summary>
    /// Keys of the platform database; each key is its own name.
    /// </summary>
    public static class CommonKeys
    {
        public const string ExternalWBDIFAvailable = nameof(ExternalWBDIFAvailable);
        public const string ExternalWBDIFCapabilities = nameof(ExternalWBDIFCapabilities);
        public const string InstrumentMmrData = nameof(InstrumentMmrData);
        public const string InstrumentNoiseFigureData = nameof(InstrumentNoiseFigureData);
        public const string MaxIFBWSupported = nameof(MaxIFBWSupported);
        public const string MaxIFBw = nameof(MaxIFBw);
        public const string MaxRealTimeIFBw = nameof(MaxRealTimeIFBw);
        public const string MinRTSAAcquisitionTimes = nameof(MinRTSAAcquisitionTimes);
        public const string Name = nameof(Name);
        public const string RTSAIFBW255 = nameof(RTSAIFBW255);
        public const string StopDefaultNominal = nameof(StopDefaultNominal);
        public const string UsbDevicesInfo = nameof(UsbDevicesInfo);
    }

    public enum UsbExternalDeviceField
    {
        ID,
        Type,
        ModelNum,
        SerialNum,
        FpgaVersion,
        FpgaVersionOk,
        CalLoadedOk,
        AlignNeededAtHotplug,
        EmLossMin,
        EmLossMax,
        EmLossDelta,
    }

    public enum ExternalDeviceType
    {
        External,
        AaeonCpu,
        AmpCeSource,
        WbdcRack,
        MPA,
        SMU,
    }

    [Flags]
    public enum FpgaCapability
    {
        None = 0,
        FpgaChoiceUsb = 1,
        FpgaChoiceStrato = 2,
    }

    public enum FpgaLoadingChoices
    {
        Unknown,
        Usb,
        Strato,
        StratoOnly,
    }

    /// <summary>
    /// Features that are switched on outside the product: here by the environment variable
    /// UnsupportedFeature_NAME set to 1 or true.
    /// </summary>
    public static class UnsupportedFeature
    {
        public static bool Enabled(string feature)
        {
            string value = Environment.GetEnvironmentVariable("UnsupportedFeature_" + feature);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class RegistryKeys
    {
        public const string FPGA = "FPGA";
    }

    /// <summary>
    /// Reads the Windows registry, which these machines lack: no value is ever found.
    /// </summary>
    public static class RegHelper
    {
        public static bool TryGetKeyValue<T>(string keyName, string valueName, out T value, T defaultValue)
        {
            value = defaultValue;
            return false;
        }
    }

    public static class CollectionExtensions
    {
        /// <summary>
        /// The entry of the key as T, or the default of T when it is missing or of another type.
        /// </summary>
        public static T SafeGet<T>(this Hashtable table, object key)
        {
            return table[key] is T value ? value : default(T);
        }

        /// <summary>
        /// One line "key = value" per entry.
        /// </summary>
        public static string ToStringAll<TKey, TValue>(this SortedList<TKey, TValue> list)
        {
            return string.Join(Environment.NewLine, list.Select(pair => pair.Key + " = " + pair.Value));
        }
    }
}
