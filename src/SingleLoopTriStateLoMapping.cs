/*
 * Chooses between narrow and wide LO loop positions, with a third Infer state when the user's rule
 * does not settle it. Mapping turns the user's rule and acquisition type into an LOMode, while the
 * AutoRule family turns frequencies or IF bandwidths into an SA.CentralRule value, often Auto
 * where the input shows no clear preference. The properties give readback strings built from the
 * two kHz constants and the 85 kHz boundary that the frequency rules also use as a threshold. No
 * state is kept, so calls can come in any order.
 */
using System;
using Agilent.Physics;
using Agilent.SA.Types;
using Agilent.SA.ApplicationStructure;

namespace Agilent.SA.PlatformDatabase
{
    /// <summary>
    /// IF/2 is 2nd mixer image of 2nd LO, harmonic mixing enabled
    /// NARROW: LO10 is also 2nd LO, lower PN, faster tuning
    /// WIDE: LO10*2 is 2nd LO, higher PN, slower tuning
    /// </summary>
    public class SingleLoopTriStateLoMapping : BaseLoMapping
    {
        /// <summary>
        /// Only used to build the readback strings, giving "&lt; 70 kHz" and "&gt; 100 kHz".
        /// </summary>
        private const double NARROW_FREQ = 70;
        private const double WIDE_FREQ = 100;

        public override LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default)
        {
            if (sweepType == AcquisitionTech.Msr)
            {
                return LOMode.Wide;
            }

            if (sweepType == AcquisitionTech.RtSa) // RtSa support all postion mapping
            {
                switch (userSelectedRule)
                {
                    case SA.CentralRule.Narrow:
                        return LOMode.Narrow;
                    case SA.CentralRule.Wide:
                        return LOMode.Wide;
                    // Auto or any unrecognised rule leaves the choice to Infer.
                    default /*case 1: auto Modeso no break*/:
                        return LOMode.Infer;
                }
            }
            else if(sweepType == AcquisitionTech.Swept)
            {
                // At exactly 50 MHz span Narrow is kept; above it a Narrow request is overridden
                // to Wide.
                if (span <= 5E7 && userSelectedRule == SA.CentralRule.Narrow)
                {
                    return LOMode.Narrow;
                }
                if ((span > 5E7 && userSelectedRule == SA.CentralRule.Narrow) || userSelectedRule == SA.CentralRule.Wide)
                {
                    return LOMode.Wide;
                }
                return LOMode.Infer;
            }

            if (userSelectedRule == SA.CentralRule.Narrow)
                return LOMode.Narrow;
            if (userSelectedRule == SA.CentralRule.Wide)
                return LOMode.Wide;
            return LOMode.Infer;
        }

        public override LOMode[] PhaseNoiseLOModeTable
        {
            get { return new[] { LOMode.Infer, LOMode.Narrow }; }
        }

        public override int AutoRule(double cf, double span, double rbw)
        {
            double spanThreshold = 85E3;
            // Lower edge of the span; for cf 5 MHz and span 2 MHz it is 4 MHz, so the cf <= 12 MHz
            // check below returns Wide.
            double lowerLimit = cf - span / 2;

            // Below 85 kHz, or above 12 MHz with span under 495 kHz and RBW under 40 kHz, no
            // preference is given.
            if (cf < spanThreshold || (cf > 12e6 && span < 495E3 && rbw < 40E3))
            {
                return SA.CentralRule.Auto;
            }

            if (span >= 2.2E7 || rbw > 400E3)
            {
                return SA.CentralRule.Wide;
            }

            // Order matters: a wide span or RBW wins even at low cf, and only after that does a cf
            // up to 1 MHz pick Narrow.
            if (cf <= 1e6)
            {
                return SA.CentralRule.Narrow;
            }

            if (cf <= 12e6 && lowerLimit > 5e5)
            {
                return SA.CentralRule.Wide;
            }

            return SA.CentralRule.Narrow;
        }

        public override int AutoRule(double start, double stop)
        {
            double spanThreshold = 85E3;

            // span in octave
            double spanInOctave = Math.Log(stop / start, 2);
            // distance of center freq from the spanThreshold in octave
            double cfInOctave = Math.Log(Math.Sqrt(stop * start) / spanThreshold, 2);

            if (stop < spanThreshold)
            {
                return SA.CentralRule.Auto;
            }

            // A start above 2.55 MHz selects Wide before the 85 kHz check, which would otherwise
            // pick Narrow.
            if (start > 2.55e6)
            {
                return SA.CentralRule.Wide;
            }

            if (start > spanThreshold)
            {
                return SA.CentralRule.Narrow;
            }

               // For a sweep straddling 85 kHz that covers more than an octave, the geometric
               // centre decides: start 10 kHz, stop 1 MHz gives about 6.64 octaves and a centre
               // 0.23 octaves above 85 kHz, a ratio near 0.035, so Wide.
               if (spanInOctave > 1)
                {
                    if (cfInOctave / spanInOctave > 0.333)
                        return SA.CentralRule.Narrow;
                    if (cfInOctave / spanInOctave < -0.333)
                        return SA.CentralRule.Auto;
                    return SA.CentralRule.Wide;
                }

                else
                {
                    // Within one octave the arithmetic mean decides; start 60 kHz and stop 100 kHz
                    // average 80 kHz, giving Auto.
                    if ((start + stop) / 2 > spanThreshold)
                        return SA.CentralRule.Narrow;
                    return SA.CentralRule.Auto;
                }
 
        }

        public override int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            // Averages the offsets; 50 kHz and 100 kHz give 75 kHz, which is below 85 kHz and so
            // returns Auto.
            double averageFrequency = (closestOffsetFrequency + farthestOffsetFrequency) / 2;
            if (averageFrequency < 85E3)
                return SA.CentralRule.Auto;
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_FixTunedIFBW(double ifBandwidth)
        {
            // Only IF bandwidths above 590 kHz force Wide; the same rule serves FM stereo and is
            // repeated for RTSA.
            if (ifBandwidth > 590E3)
                return SA.CentralRule.Wide;
            return SA.CentralRule.Auto;
        }

        public override int AutoRule_FMStereo(double ifBandwidth)
        {
            return AutoRule_FixTunedIFBW(ifBandwidth);
        }

        public override int AutoRule_IQA(double ifBandwidth)
        {
            // Unlike the other bandwidth rules, a wide IQA bandwidth selects Narrow.
            if (ifBandwidth > 480E3)
                return SA.CentralRule.Narrow;
            return SA.CentralRule.Auto;
        }

        public override int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule)
        {
            return SA.CentralRule.Wide;
        }

        public override int AutoRule_RTSA(double ifBandwidth)
        {
            if (ifBandwidth > 590E3)
                return SA.CentralRule.Wide;
            return SA.CentralRule.Auto;
        }

        public override int AutoRule_SemFft()
        {
            return SA.CentralRule.Wide;
        }

        public override int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            return SA.CentralRule.Wide;
        }

        public override int AutoRule_SemSwept(double cf, double span, double rbw)
        {
            return SA.CentralRule.Wide;
        }

        public override string NarrowReadback
        {
            get { return "< " + NARROW_FREQ + " kHz"; }
        }

        public override string WideReadback
        {
            get { return "> " + WIDE_FREQ + " kHz"; }
        }

        public override string FastTuningReadback
        {
            get { return "medium loop bandwidth"; }
        }

        public override double BoundaryForBestPhaseNoise
        {
            // The same 85 kHz figure that the frequency-based auto rules use as their lower
            // threshold.
            get { return 85e3; }
        }

        public override double PhaseNoiseMaxDriveLevel
        {
            get { return 12; }
        }

        public override bool PhaseNoiseOverDrive
        {
            get { return false; }
        }

        public override bool HasSpurAvoidance
        {
            get { return false; }
        }
    }
}
