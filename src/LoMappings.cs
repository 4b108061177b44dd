/*
 * Maps phase noise optimization selections to LO modes and picks automatic PNORules values for
 * several LO architectures. BaseLoMapping keeps a Hashtable, keyed by PNOMappingTable, of rule
 * tables that map an integer selection to a PNORules value; its constructor fills the Default
 * entry, and DdsLoopLoMapping then replaces it and adds a BalanceLow entry. Only
 * DdsLoopLoMapping.Mapping reads those rule tables; the other Mapping overrides test the raw
 * selection number together with acquisition type and span. The AutoRule methods return a PNORules
 * value as an int from frequency, span, bandwidth or offset thresholds. Readback text and
 * BoundaryForBestPhaseNoise come from NARROW_FREQ and WIDE_FREQ in some classes and from literals
 * in others.
 */
using Agilent.Physics;
using Agilent.SA.Types;
using System;
using System.Collections;

namespace Agilent.SA.PlatformDatabase
{
    // base class is mainly for Default Mapping table and Auto-rule function
    public abstract class BaseLoMapping : ILoMapping
    {
        // Phase Noise Optimization to LO mode mapping tables
        // Note that this table does not take sweep time into consideration!
        protected Hashtable _mappingTables;

        // constructor
        protected BaseLoMapping()
        {
            // The table is built here so that every subclass has at least the Default entry;
            // DdsLoopLoMapping's constructor body runs afterwards and relies on _mappingTables
            // already existing. An override of InitializeMappingTables runs before the derived
            // constructor body.
            InitializeMappingTables();
        }

        // abstract method requiring implementation in derived classes
        public abstract LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = Double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default);

        // abstract method is used by Preselection class to determine phase noise LO Mode
        public abstract LOMode[] PhaseNoiseLOModeTable { get; }

        // AutoRule overloads for measurements that consider Span/Frequency and BW parameters
        public abstract int AutoRule(double start, double stop);
        /// <summary>
        /// Both overloads return a PNORules value cast to int; the (start, stop) overload compares
        /// a frequency range against a class-specific boundary, while the (cf, span, rbw) overload
        /// applies cf, span and rbw thresholds.
        /// </summary>
        public abstract int AutoRule(double cf, double span, double rbw);

        // Returns mapping table given a table selection index
        //   if table is not supported, null is returned
        public virtual Hashtable GetMappingTable(PNOMappingTable mappingTableSelection)
        {
            // Returns null when the selection was never added; only Default exists in the classes
            // shown, except DdsLoopLoMapping, which also adds BalanceLow. The stored value is an
            // object and is cast back to Hashtable.
            Hashtable mappingTable = null;
            if (_mappingTables.ContainsKey(mappingTableSelection))
            {
                mappingTable = (Hashtable)_mappingTables[mappingTableSelection];
            }
            return mappingTable;
        }

        // Default Table creator
        protected virtual void InitializeMappingTables()
        {
            // A fresh outer table keyed by PNOMappingTable values; each entry is itself a
            // Hashtable from an int selection to a PNORules value.
            _mappingTables = new System.Collections.Hashtable();
            _mappingTables[PNOMappingTable.Default] = CreateDefaultMappingTable();
        }

        /// <summary>
        /// Keys 1 to 6 are boxed ints, and DdsLoopLoMapping.Mapping looks them up with an int, so
        /// any new entry must also use an int key; a Hashtable treats a boxed enum and a boxed int
        /// of the same value as different keys. Each call builds a new table, so derived tables can
        /// modify their copy freely.
        /// </summary>
        protected Hashtable CreateDefaultMappingTable()
        {
            Hashtable defaultMapping = new System.Collections.Hashtable();
            defaultMapping[1] = PNORules.WideLoopBW;
            defaultMapping[2] = PNORules.WideLoopClosein;
            defaultMapping[3] = PNORules.Fast;
            defaultMapping[4] = PNORules.NarrowLoopClosein;
            defaultMapping[5] = PNORules.NarrowLoopBW;
            defaultMapping[6] = PNORules.AutoSelectByBwBalance;
            return defaultMapping;
        }

        /// <summary>
        /// In every class shown, the ACP and offset-based swept SEM rules average the closest and
        /// farthest offsets and compare that mean with one threshold, the IF-bandwidth rules each
        /// compare ifBandwidth with a single threshold, and AutoRule_SemFft returns
        /// WideLoopClosein.
        /// </summary>
        public abstract int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency);
        public abstract int AutoRule_FixTunedIFBW(double ifBandwidth);
        public abstract int AutoRule_FMStereo(double ifBandwidth);
        public abstract int AutoRule_IQA(double ifBandwidth);
        /// <summary>
        /// Every class returns userSelectedRule unchanged.
        /// </summary>
        public abstract int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule);
        public abstract int AutoRule_RTSA(double ifBandwidth);
        public abstract int AutoRule_SemFft();
        public abstract int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency);
        public abstract int AutoRule_SemSwept(double cf, double span, double rbw);

        // boundary readback is for GUI displaying
        public abstract string NarrowReadback { get; }
        public abstract string WideReadback { get; }
        public abstract string FastTuningReadback { get; }
        /// <summary>
        /// Values across the classes are 115000, 25000, 150000, 0.7e6 and 0.025e6; the two-VCO and
        /// single-loop classes scale it by 3 or 5 for their IF-bandwidth thresholds, while the
        /// others repeat the product as a literal.
        /// </summary>
        public abstract double BoundaryForBestPhaseNoise { get; }
        public abstract double PhaseNoiseMaxDriveLevel { get; }
        public abstract bool PhaseNoiseOverDrive { get; }
        /// <summary>
        /// True only for DdsLoopLoMapping.
        /// </summary>
        public abstract bool HasSpurAvoidance { get; }
    }

    // includes factory default table and low spur table
    public class SingleLoopTwoVCOLoMapping : BaseLoMapping
    {
        /// <summary>
        /// These constants only feed NarrowReadback and WideReadback here;
        /// BoundaryForBestPhaseNoise in this class is a separate literal, so changing them moves no
        /// threshold.
        /// </summary>
        private const double NARROW_FREQ = 100; // frequency in kHz,Wide Loop in N9030 Base
        private const double WIDE_FREQ = 130; // frequency in kHz, Close in for N9030 divider

        // implements the abstract method
        public override LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = Double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default)
        {
            // Any non-FFT acquisition, IQA included, counts as swept here. Selection 2 gives
            // Narrow and every other value, including out-of-range ones, gives Wide.
            if (sweepType != AcquisitionTech.Fft)
            {
                // sweep
                if (userSelectedRule == 2)
                {
                    return LOMode.Narrow;
                }
                else
                {
                    return LOMode.Wide;
                }
            }
            else
            {
                // fft
                if ((span <= 100e6) && (userSelectedRule == 2))
                {
                    // FFT allows Narrow only for spans up to 100e6: selection 2 with span 80e6
                    // gives Narrow, with span 150e6 gives Wide.
                    return LOMode.Narrow;
                }
                return LOMode.Wide;
            }
        }

        // implement the Narrow LO Mode in the phase noise LO Mode table
        public override LOMode[] PhaseNoiseLOModeTable
        {
            get
            {
                // A new array is built on each read, so a caller that changes it does not affect
                // later reads.
                return new LOMode[] { LOMode.Wide, LOMode.Narrow }; //0th index is for NFE
            }
        }

        // default mapping table
        // A neccessary overide request from base class
        public override int AutoRule(double cf, double span, double rbw)
        {
            // this will work for the M9485A, but unclear if it will work for X-series, we may have to differentiate it in the future.
            int autoOut;
            // The Fast test comes first, so a wide span wins over a low cf: cf 0.05e6 with span
            // 200e6 gives Fast. Otherwise cf 10e6, span 0.5e6, rbw 0.01e6 meets the second test
            // and gives WideLoopBW, while rbw 0.05e6 fails it and gives WideLoopClosein.
            if (rbw > 1.1e6 || span > 100e6)
            {
                autoOut = (int)PNORules.Fast;
            }
            else if (cf < 0.11E6 || (cf >= 5.0e6 && span <= 0.666e6 && rbw <= 0.027e6))
            {
                autoOut = (int)PNORules.WideLoopBW;
            }
            else
            {
                autoOut = (int)PNORules.WideLoopClosein;
            }
            return autoOut;
        }

        public override int AutoRule(double start, double stop)
        {
            // Ignores the range and always returns WideLoopBW.
            return (int)PNORules.WideLoopBW;
        }

        //ACP
        public override int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency) //Used to determine when ACP will automatically switch from close-in to wide
        {
            // Example: offsets 0.1e6 and 0.12e6 average 0.11e6, below 0.115e6, so WideLoopBW;
            // offsets 0.1e6 and 0.2e6 average 0.15e6 and give WideLoopClosein.
            double offsetAverage = (closestOffsetFrequency + farthestOffsetFrequency) / 2;
            if (offsetAverage < 0.115E6) return (int)PNORules.WideLoopBW;//narrow;
            return (int)PNORules.WideLoopClosein;//wide;
        }

        //Fix Tuned
        public override int AutoRule_FixTunedIFBW(double ifBandwidth)
        {
            // Threshold is 3 × 115000 = 345000, so an ifBandwidth of 400e3 gives WideLoopClosein
            // and 300e3 gives WideLoopBW; AutoRule_RTSA uses the same threshold.
            if (ifBandwidth > BoundaryForBestPhaseNoise * 3)
                return (int)PNORules.WideLoopClosein;
            return (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_FMStereo(double ifBandwidth)
        {
            // FM stereo uses five times the boundary, 575000, a higher switch point than the
            // fixed-tuned rule.
            if (ifBandwidth > BoundaryForBestPhaseNoise * 5)
                return (int)PNORules.WideLoopClosein;
            return (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_IQA(double ifBandwidth)
        {
            // The IQA threshold is a fixed 0.150e6, not derived from BoundaryForBestPhaseNoise.
            if (ifBandwidth > 0.150e6)
                return (int)PNORules.WideLoopClosein;
            return (int)PNORules.WideLoopBW;
        }

        //wide LS: this intentionally return a value - just retaining the same code that was present in Preselector to its new home in Base Lo Mapping.
        public override int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule)
        {
            return userSelectedRule;
        }

        public override int AutoRule_RTSA(double ifBandwidth)
        {
            if (ifBandwidth > BoundaryForBestPhaseNoise * 3)
                return (int)PNORules.WideLoopClosein;
            return (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_SemFft()
        {
            return (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            // Swept SEM follows the ACP and (cf, span, rbw) rules exactly, so changing those also
            // changes SEM.
            return AutoRule_ACP(closestOffsetFrequency, farthestOffsetFrequency);
        }

        public override int AutoRule_SemSwept(double cf, double span, double rbw)
        {
            return AutoRule(cf, span, rbw);
        }

        public override string NarrowReadback
        {
            // Builds text such as "< 100 kHz" from the constant; ToString of the whole-number
            // double gives no decimal part.
            get { return "< " + NARROW_FREQ.ToString() + " kHz"; }
        }

        public override string WideReadback
        {
            get { return "> " + WIDE_FREQ.ToString() + " kHz"; }
        }

        public override string FastTuningReadback
        {
            get { return "same as Close-in"; }
        }

        // boundary for closin -> wide loop or wide loop bw is 115kHz 
        public override double BoundaryForBestPhaseNoise
        {
            get { return 115000; /* this is from the X-series */ }
        }

        public override double PhaseNoiseMaxDriveLevel
        {
            get { return 12; }
        }

        public override bool PhaseNoiseOverDrive
        {
            get
            {
                return true;
            }
        }

        public override bool HasSpurAvoidance
        {
            get { return false; }
        }
    }

    // Supports N9030A, M9410 and N9320B. These share same method calls and same index/band settings
    // single loop with wide loop bw and closein
    public class SingleLoopLoMapping : BaseLoMapping
    {
        /// <summary>
        /// Unlike the two-VCO class, these also set BoundaryForBestPhaseNoise, (20 + 30) / 2 × 1000
        /// = 25000, so changing either one moves the fixed-tuned, FM stereo and RTSA thresholds as
        /// well as the readback text.
        /// </summary>
        private readonly double NARROW_FREQ = 20.0; // frequency in kHz,Wide Loop in N9030 Base
        private readonly double WIDE_FREQ = 30.0; // frequency in kHz, Close in for N9030 divider

        public override LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = Double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default)
        {
            if (sweepType != AcquisitionTech.Fft)
            {
                // sweep
                if (userSelectedRule == 2)
                {
                    return LOMode.Narrow;
                }
                else
                {
                    return LOMode.Wide;
                }
            }
            else
            {
                // fft
                if ((span <= 50e6) && (userSelectedRule == 2))
                {
                    // FFT narrows only at spans up to 50e6, half the two-VCO limit; span 60e6 with
                    // selection 2 gives Wide.
                    return LOMode.Narrow;
                }
                return LOMode.Wide;
            }
        }

        // implement the Narrow LO Mode in the phase noise LO Mode table
        public override LOMode[] PhaseNoiseLOModeTable
        {
            get
            {
                return new LOMode[] { LOMode.Wide, LOMode.Narrow }; //0th index is for NFE
            }
        }

        public override int AutoRule(double cf, double span, double rbw)
        {
            int autoOut;
            // Example: cf 1e9, span 0.1e6, rbw 3e3 passes the Fast test and meets the second
            // branch, giving WideLoopBW; the same with rbw 10e3 misses it and gives
            // WideLoopClosein, and any span over 12.34e6 gives Fast first.
            if (rbw > 0.25e6 || span > 12.34e6)
            {
                autoOut = (int)PNORules.Fast;
            }
            else if (cf < 0.25e5 || (cf >= 1e6 && span <= 0.1414e6 && rbw <= 0.5e4))
            {
                autoOut = (int)PNORules.WideLoopBW;
            }
            else
            {
                autoOut = (int)PNORules.WideLoopClosein;
            }
            return autoOut;
        }

        public override int AutoRule(double start, double stop)
        {
            // Range rule with boundary 0.025e6: a range ending below it is narrow, one starting
            // above 30 × boundary = 0.75e6 is Fast, one starting above the boundary is close-in,
            // and one straddling it is decided by its midpoint. Example: start 0.01e6, stop 0.05e6
            // has midpoint 0.03e6, above the boundary, so WideLoopClosein; stop 0.03e6 gives
            // midpoint 0.02e6 and WideLoopBW.
            double boundary = 0.025e6;
            if (stop < boundary)  // narrow
            {
                return (int)PNORules.WideLoopBW;
            }
            else
            {
                if (start > 30.0 * boundary)
                {
                    return (int)PNORules.Fast;
                }
                else if (start > boundary)
                {
                    return (int)PNORules.WideLoopClosein;
                }
                else
                {
                    if ((start + stop) / 2.0 > boundary)
                    {
                        return (int)PNORules.WideLoopClosein;
                    }
                    else
                    {
                        return (int)PNORules.WideLoopBW;
                    }
                }
            }
        }

        //ACP
        public override int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency) //Used to determine when ACP will automatically switch from close-in to wide
        {
            double offsetAverage = (closestOffsetFrequency + farthestOffsetFrequency) / 2;
            // Same averaging as elsewhere with a 0.025e6 threshold, equal to
            // BoundaryForBestPhaseNoise here but written as a literal.
            if (offsetAverage < 0.025e6) return (int)PNORules.WideLoopBW;//narrow;
            return (int)PNORules.WideLoopClosein;//wide;
        }

        //Fix Tuned
        public override int AutoRule_FixTunedIFBW(double ifBandwidth)
        {
            // 3 × 25000 = 75000; AutoRule_FMStereo delegates here, so FM stereo and fixed tuned
            // share this threshold, and AutoRule_RTSA repeats it.
            if (ifBandwidth > BoundaryForBestPhaseNoise * 3)
                return (int)PNORules.WideLoopClosein;
            return (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_FMStereo(double ifBandwidth)
        {
            return AutoRule_FixTunedIFBW(ifBandwidth);
        }

        public override int AutoRule_IQA(double ifBandwidth)
        {
            if (ifBandwidth > 0.150e6)
                return (int)PNORules.WideLoopClosein;
            return (int)PNORules.WideLoopBW;
        }

        //wide LS: this intentionally return a value - just retaining the same code that was present in Preselector to its new home in Base Lo Mapping.
        public override int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule)
        {
            return userSelectedRule;
        }

        public override int AutoRule_RTSA(double ifBandwidth)
        {
            if (ifBandwidth > BoundaryForBestPhaseNoise * 3)
                return (int)PNORules.WideLoopClosein;
            return (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_SemFft()
        {
            return (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            return AutoRule_ACP(closestOffsetFrequency, farthestOffsetFrequency);
        }

        public override int AutoRule_SemSwept(double cf, double span, double rbw)
        {
            return AutoRule(cf, span, rbw);
        }

        public override string NarrowReadback
        {
            get { return "< " + NARROW_FREQ.ToString() + " kHz"; }
        }

        public override string WideReadback
        {
            get { return "> " + WIDE_FREQ.ToString() + " kHz"; }
        }

        public override string FastTuningReadback
        {
            get { return "same as Close-in"; }
        }

        public override double BoundaryForBestPhaseNoise
        {
            get { return (NARROW_FREQ + WIDE_FREQ) / 2 * 1000; }
        }

        public override double PhaseNoiseMaxDriveLevel
        {
            get { return 12; }
        }

        public override bool PhaseNoiseOverDrive
        {
            get
            {
                return false;
            }
        }

        public override bool HasSpurAvoidance
        {
            get { return false; }
        }
    }

    // This is used to support M8190 and N9020A. The Double loop LO is default
    public class DualLoopLoMapping : BaseLoMapping
    {
        /// <summary>
        /// Also feed BoundaryForBestPhaseNoise: (140 + 160) / 2 × 1000 = 150000. The IF-bandwidth
        /// rules below use literals instead, so changing these moves only the readbacks and that
        /// property.
        /// </summary>
        private readonly double NARROW_FREQ = 140.0;
        private readonly double WIDE_FREQ = 160.0;

        public override LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = Double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default)
        {
            // specify dual loop TriplexMode or CloseSum
            if (sweepType != AcquisitionTech.Fft)
            {
                // Swept selections: 1 gives CloseWide, 2 CloseNarrow, and 3 or any other value,
                // including 0 or 4 to 6, gives SingleLoop.
                switch (userSelectedRule)
                {
                    case 1: return LOMode.CloseWide;
                    case 2: return LOMode.CloseNarrow;
                    case 3:
                    default: return LOMode.SingleLoop;
                }
            }
            else
            {   // FFT
                // FFT order: span over 100e6 or selection 3 gives SingleLoop first; then any span
                // over 10e6 gives Triplex whatever the selection; only spans up to 10e6 use the
                // selection, where 1 gives CloseWide and every other value CloseNarrow. Example:
                // selection 1 with span 50e6 gives Triplex, with span 5e6 CloseWide; selection 5
                // at span 5e6 gives CloseNarrow though swept it would give SingleLoop.
                if ((span > 100e6) || (userSelectedRule == 3))
                {
                    return LOMode.SingleLoop;
                }
                else
                {
                    if (span > 10e6)
                    {
                        return LOMode.Triplex;
                    }
                    else
                    {
                        return userSelectedRule == 1 ? LOMode.CloseWide : LOMode.CloseNarrow;  // default for close in is close sum
                    }
                }
            }
        }

        // implement the Narrow LO Mode in the phase noise LO Mode table
        public override LOMode[] PhaseNoiseLOModeTable
        {
            get
            {
                return new LOMode[] { LOMode.CloseWide, LOMode.CloseNarrow }; //0th index is for NFE
            }
        }

        public override int AutoRule(double cf, double span, double rbw)
        {
            int autoOut;
            // Example: span 50e6 gives Fast regardless of cf. With cf 1e9 the last branch applies:
            // span 0.5e6 and rbw 30e3 give WideLoopBW, while span 1e6 or rbw 100e3 gives
            // WideLoopClosein. Any cf from 0.195e6 up to below 1e6 gives WideLoopClosein when not
            // Fast.
            if (span >= 44.4e6 || rbw > 1.9e6)
            {
                autoOut = (int)PNORules.Fast;
            }
            else if (cf < 0.195e6)
            {
                autoOut = (int)PNORules.WideLoopBW;
            }
            else if (cf < 1e6)
            {
                autoOut = (int)PNORules.WideLoopClosein;
            }
            else
            {
                autoOut = span > 0.780e6 || rbw > 75e3 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
            }
            return autoOut;
        }

        public override int AutoRule(double start, double stop)
        {
            // Same range rule as SingleLoopLoMapping with boundary 0.150e6, so Fast applies once
            // start is above 4.5e6.
            double boundary = 0.150e6;
            if (stop < boundary)  // narrow
            {
                return (int)PNORules.WideLoopBW;
            }
            else
            {
                if (start > 30.0 * boundary)
                {
                    return (int)PNORules.Fast;
                }
                else if (start > boundary)
                {
                    return (int)PNORules.WideLoopClosein;
                }
                else
                {
                    if ((start + stop) / 2.0 > boundary)
                    {
                        return (int)PNORules.WideLoopClosein;
                    }
                    else
                    {
                        return (int)PNORules.WideLoopBW;
                    }
                }
            }
        }

        public override int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency) //Used to determine when ACP will automatically switch from close-in to wide
        {
            double offsetAverage = (closestOffsetFrequency + farthestOffsetFrequency) / 2;
            // Threshold 0.150e6 equals this class's BoundaryForBestPhaseNoise but is written as a
            // literal.
            return offsetAverage < 0.150e6 ? (int)PNORules.WideLoopBW : (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_FixTunedIFBW(double ifBandwidth)
        {
            // 0.45e6 equals 3 × BoundaryForBestPhaseNoise (150000) but is a literal; FM stereo
            // delegates here and RTSA repeats the same value.
            return ifBandwidth > 0.45e6 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_FMStereo(double ifBandwidth)
        {
            return AutoRule_FixTunedIFBW(ifBandwidth);
        }

        public override int AutoRule_IQA(double ifBandwidth)
        {
            // IQA switches at 0.4e6, lower than the 0.45e6 used by the other IF-bandwidth rules.
            return ifBandwidth > 0.4e6 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        //wide LS: this intentionally return a value - just retaining the same code that was present in Preselector to its new home in Base Lo Mapping.
        public override int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule)
        {
            return userSelectedRule;
        }

        public override int AutoRule_RTSA(double ifBandwidth)
        {
            return ifBandwidth > 0.45e6 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_SemFft()
        {
            return (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            return AutoRule_ACP(closestOffsetFrequency, farthestOffsetFrequency);
        }

        public override int AutoRule_SemSwept(double cf, double span, double rbw)
        {
            return AutoRule(cf, span, rbw);
        }

        public override string NarrowReadback
        {
            get { return "< " + NARROW_FREQ.ToString() + " kHz"; }
        }

        public override string WideReadback
        {
            get { return "> " + WIDE_FREQ.ToString() + " kHz"; }
        }

        public override string FastTuningReadback
        {
            // Mapping chooses SingleLoop for selection 3 and, when swept, for any selection other
            // than 1 or 2.
            get { return "single loop"; }
        }

        public override double BoundaryForBestPhaseNoise
        {
            get { return (NARROW_FREQ + WIDE_FREQ) / 2 * 1000; }
        }

        public override double PhaseNoiseMaxDriveLevel
        {
            get { return 12; }
        }

        public override bool PhaseNoiseOverDrive
        {
            get
            {
                return false;
            }
        }

        public override bool HasSpurAvoidance
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Unlike the other classes, Mapping here goes through the rule tables, so the selection is
    /// first turned into a PNORules value and the LO mode follows from that rule, the acquisition
    /// type, span and IF bandwidth.
    /// </summary>
    public class DdsLoopLoMapping : BaseLoMapping
    {
        /// <summary>
        /// Feed only the readbacks; BoundaryForBestPhaseNoise is a separate literal 0.7e6.
        /// </summary>
        private const double NARROW_FREQ = 600;
        private const double WIDE_FREQ = 800;

        // constructor override
        public DdsLoopLoMapping()
            : base()
        {
            // for PXA, we need to further augment the constructed mapping tables (the default table)
            InitializeBalanceMappingTables();
        }

        // Additional Mapping table for Balance and Low Spur
        // N9030/M9410 specific
        protected void InitializeBalanceMappingTables()
        {
            // Runs after the base constructor, so this overwrites the base Default table rather
            // than adding to it; both new tables start as copies of the default table with some
            // entries replaced.
            _mappingTables[PNOMappingTable.Default] = CreateBalanceMappingTable();
            _mappingTables[PNOMappingTable.BalanceLow] = CreateBalanceLowMappingTable();
        }

        protected Hashtable CreateBalanceMappingTable()  // PxaBalanceMapping
        {
            Hashtable balanced = CreateDefaultMappingTable();
            // The PhaseNoiseOpt keys are cast to int to match the int keys of the default table
            // and the int lookup in Mapping; without the cast the entry would sit under an enum
            // key that Mapping never finds.
            balanced[(int)PhaseNoiseOpt.LowSpur] = PNORules.AutoSelectByBW;
            balanced[(int)PhaseNoiseOpt.Fft] = PNORules.NarrowLoopClosein;
            return balanced;
        }

        protected Hashtable CreateBalanceLowMappingTable()  // PxaBalanceLowMapping
        {
            Hashtable balancedLow = CreateDefaultMappingTable();
            balancedLow[(int)PhaseNoiseOpt.LowSpur] = PNORules.AutoSelectByBW;
            balancedLow[(int)PhaseNoiseOpt.Fft] = PNORules.AutoSelectByBwBalance;
            // BalanceLow differs from the balanced Default table in its Fft entry and in also
            // overriding the SwpBalanced entry.
            balancedLow[(int)PhaseNoiseOpt.SwpBalanced] = PNORules.NarrowLoopClosein;
            return balancedLow;
        }

        public override LOMode Mapping(int selectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = Double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default)
        {
            // get the rule that correspond to selected table
            Hashtable mappingTable = GetMappingTable(tableSelection);
            // tableSelection must be Default or BalanceLow, and selectedRule a key in that table;
            // otherwise the table or the looked-up value is null, and indexing or unboxing to
            // PNORules throws.
            PNORules rule = (PNORules)mappingTable[selectedRule];

            // IQA is decided from the rule alone, before any span or bandwidth test; unlike the
            // shared block below, Fast here falls to WideClosein.
            if (sweepType == AcquisitionTech.IQA)
            {
                // check IQA first
                if (rule == PNORules.WideLoopClosein)
                {
                    return LOMode.NarrowFast;
                }
                else if (rule == PNORules.NarrowLoopClosein)
                {
                    return LOMode.NarrowClosein;
                }
                else if (rule == PNORules.NarrowLoopBW)
                {
                    return LOMode.WideFast;
                }
                else
                {
                    return LOMode.WideClosein;
                }
            }
            else if (sweepType != AcquisitionTech.Fft)
            {
                // sweep
                if (!double.IsNaN(ifBandwidth) && (ifBandwidth > 100e6))
                {
                    // ifBandwidth defaults to NaN, which skips this test, so only a caller that
                    // passes a bandwidth above 100e6 forces WideFast in a sweep.
                    return LOMode.WideFast;
                }
                else if (rule == PNORules.AutoSelectByBwBalance)
                {
                    // Only swept acquisition reaches BalWagJunction; in FFT an
                    // AutoSelectByBwBalance rule falls to the final else and gives WideClosein.
                    return LOMode.BalWagJunction;
                }
            }
            else
            {
                if (span > 100e6)
                {
                    // FFT spans above 100e6 give WideFast whatever the rule; smaller spans fall
                    // through to the shared rule block.
                    return LOMode.WideFast;
                }
            }

            // fft check
            {
                // Shared by sweeps that matched no earlier test and by FFT spans up to 100e6.
                // Example: FFT span 50e6 with rule WideLoopClosein gives NarrowFast;
                // AutoSelectByBW or WideLoopBW gives WideClosein.
                if (rule == PNORules.Fast)
                {
                    return LOMode.WideFast;
                }
                else if (rule == PNORules.WideLoopClosein)
                {
                    return LOMode.NarrowFast;
                }
                else if (rule == PNORules.NarrowLoopClosein)
                {
                    return LOMode.NarrowClosein;
                }
                else if (rule == PNORules.NarrowLoopBW)
                {
                    return LOMode.WideFast;
                }
                else
                {
                    return LOMode.WideClosein;
                }
            }
        }

        // implement the Narrow LO Mode in the phase noise LO Mode table
        public override LOMode[] PhaseNoiseLOModeTable
        {
            get
            {
                return new LOMode[] { LOMode.WideClosein, LOMode.NarrowFast }; //0th index is for NFE
            }
        }

        public override int AutoRule(double cf, double span, double rbw)
        {
            // The cf test comes first, so any cf below 0.6999e6 gives AutoSelectByBW even with a
            // span or rbw that would otherwise be Fast. Example: cf 1e9, span 10e6, rbw 0.1e6
            // gives WideLoopClosein; span 2e6 with the same rbw gives AutoSelectByBW.
            if (cf < 0.6999E6)
            {
                return (int)PNORules.AutoSelectByBW;
            }
            else if (span > 1.141e8 || rbw > 0.8e6)
            {   // shouldn't be used by 85462
                return (int)PNORules.Fast;
            }
            else if (span > 4.2e6 || rbw > 0.29e6)
            {
                return (int)PNORules.WideLoopClosein;
            }
            else  // span < 4.2e6
            {
                return (int)PNORules.AutoSelectByBW;
            }
        }

        public override int AutoRule(double start, double stop)
        {
            // Same range rule as the other classes with boundary 0.6999e6, but the narrow outcomes
            // are AutoSelectByBW instead of WideLoopBW; Fast applies once start is above 20.997e6.
            double boundary = 0.6999E6;
            if (stop < boundary)  // narrow
            {
                return (int)PNORules.AutoSelectByBW;
            }
            else
            {
                if (start > 30.0 * boundary)
                {
                    return (int)PNORules.Fast;
                }
                else if (start > boundary)
                {
                    return (int)PNORules.WideLoopClosein;
                }
                else
                {
                    if ((start + stop) / 2.0 > boundary)
                    {
                        return (int)PNORules.WideLoopClosein;
                    }
                    else
                    {
                        return (int)PNORules.AutoSelectByBW;
                    }
                }
            }
        }

        public override int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency) //Used to determine when ACP will automatically switch from close-in to wide
        {
            double offsetAverage = (closestOffsetFrequency + farthestOffsetFrequency) / 2;
            // Threshold 0.150e6 is not tied to this class's 0.7e6 boundary.
            return offsetAverage < 0.150e6 ? (int)PNORules.WideLoopBW : (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_FixTunedIFBW(double ifBandwidth)
        {
            // 2.1e6 equals 3 × 0.7e6 but is written as a literal; FM stereo delegates here, and
            // IQA and RTSA repeat the same value.
            return ifBandwidth > 2.1e6 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_FMStereo(double ifBandwidth)
        {
            return AutoRule_FixTunedIFBW(ifBandwidth);
        }

        public override int AutoRule_IQA(double ifBandwidth)
        {
            return ifBandwidth > 2.1e6 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        //wide LS: this intentionally return a value - just retaining the same code that was present in Preselector to its new home in Base Lo Mapping.
        public override int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule)
        {
            return userSelectedRule;
        }

        public override int AutoRule_RTSA(double ifBandwidth)
        {
            return ifBandwidth > 2.1e6 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_SemFft()
        {
            return (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            return AutoRule_ACP(closestOffsetFrequency, farthestOffsetFrequency);
        }

        public override int AutoRule_SemSwept(double cf, double span, double rbw)
        {
            return AutoRule(cf, span, rbw);
        }

        public override string NarrowReadback
        {
            get { return "< " + NARROW_FREQ.ToString() + " kHz"; }
        }

        public override string WideReadback
        {
            get { return "> " + WIDE_FREQ.ToString() + " kHz"; }
        }

        /* no single loop tuning supported */
        public override string FastTuningReadback
        {
            get { return String.Empty; }
        }

        public override double BoundaryForBestPhaseNoise
        {
            get { return 0.7e6; }
        }

        public override double PhaseNoiseMaxDriveLevel
        {
            get { return 12; }
        }

        public override bool PhaseNoiseOverDrive
        {
            get
            {
                return false;
            }
        }

        public override bool HasSpurAvoidance
        {
            get { return true; }
        }
    }

    //mapping table only for M9421 or M8195 platform
    public class FixedLoMapping : BaseLoMapping
    {
        private const double NARROW_FREQ = 20;
        private const double WIDE_FREQ = 30;

        public override LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = Double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default)
        {
            // Always Wide; every argument, tableSelection included, is ignored.
            return LOMode.Wide;
        }

        public override LOMode[] PhaseNoiseLOModeTable
        {
            get
            {
                // Both entries are Wide, matching Mapping.
                return new LOMode[] { LOMode.Wide, LOMode.Wide }; //0th index is for NFE
            }
        }

        public override int AutoRule(double cf, double span, double rbw)
        {
            //As defined by the MCG, see IntegerTuning.cs for details of LO Mode calaculations
            int autoOut;
            // Same thresholds as SingleLoopLoMapping.AutoRule, so cf 1e9, span 0.1e6, rbw 3e3
            // gives WideLoopBW here too.
            if (rbw > 0.25e6 || span > 12.34e6)
            {
                autoOut = (int)PNORules.Fast;//0 
            }
            else if (cf < 0.25e5 || (cf >= 1e6 && span <= 0.1414e6 && rbw <= 0.5e4))
            {
                autoOut = (int)PNORules.WideLoopBW;//1 = Narrow
            }
            else
            {
                autoOut = (int)PNORules.WideLoopClosein;// 2
            }
            return autoOut;
        }

        public override int AutoRule(double start, double stop)
        {
            //As defined by the MCG, see FreqDivider and Preselector classes for specifics on how this value is calculated.
            double boundary = 0.025e6;

            if (stop < boundary)  // narrow
            {
                return (int)PNORules.WideLoopBW;
            }
            else
            {
                // The Fast threshold uses WIDE_FREQ: 30 × 0.025e6 = 0.75e6, the same as
                // SingleLoopLoMapping, but changing WIDE_FREQ here also moves this threshold along
                // with WideReadback.
                if (start > WIDE_FREQ * boundary)
                {
                    return (int)PNORules.Fast;
                }
                else if (start > boundary)
                {
                    return (int)PNORules.WideLoopClosein;
                }
                else
                {
                    if ((start + stop) / 2.0 > boundary)
                    {
                        return (int)PNORules.WideLoopClosein;
                    }
                    else
                    {
                        return (int)PNORules.WideLoopBW;
                    }
                }
            }
        }

        public override int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            double offsetAverage = (closestOffsetFrequency + farthestOffsetFrequency) / 2;
            // 25e3 matches BoundaryForBestPhaseNoise but is a literal; fixed tuned, FM stereo and
            // RTSA switch at 75e3, three times it, and IQA at 150e3.
            return offsetAverage < 25e3 ? (int)PNORules.WideLoopBW : (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_FixTunedIFBW(double ifBandwidth)
        {
            return ifBandwidth > 75e3 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_FMStereo(double ifBandwidth)
        {
            return AutoRule_FixTunedIFBW(ifBandwidth);
        }

        public override int AutoRule_IQA(double ifBandwidth)
        {
            return ifBandwidth > 150e3 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        //wide LS: this intentionally return a value - just retaining the same code that was present in Preselector to its new home in Base Lo Mapping.
        public override int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule)
        {
            return userSelectedRule;
        }

        public override int AutoRule_RTSA(double ifBandwidth)
        {
            return ifBandwidth > 75e3 ? (int)PNORules.WideLoopClosein : (int)PNORules.WideLoopBW;
        }

        public override int AutoRule_SemFft()
        {
            return (int)PNORules.WideLoopClosein;
        }

        public override int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            return AutoRule_ACP(closestOffsetFrequency, farthestOffsetFrequency);
        }

        public override int AutoRule_SemSwept(double cf, double span, double rbw)
        {
            return AutoRule(cf, span, rbw);
        }

        public override string NarrowReadback
        {
            // String concatenation converts the double itself, giving "< 20 kHz".
            get { return "< " + NARROW_FREQ + " kHz"; }
        }

        public override string WideReadback
        {
            get { return "> " + WIDE_FREQ + " kHz"; }
        }

        public override string FastTuningReadback
        {
            get { return "same as Close-in"; }
        }

        //M9421 and M8195 platform, the frequency switching       
        public override double BoundaryForBestPhaseNoise
        {
            get { return 0.025e6; }
        }

        public override double PhaseNoiseMaxDriveLevel
        {
            // 6, where the other classes report 12.
            get { return 6; }
        }

        public override bool PhaseNoiseOverDrive
        {
            get
            {
                return true;
            }
        }

        public override bool HasSpurAvoidance
        {
            get { return false; }
        }
    }
}
