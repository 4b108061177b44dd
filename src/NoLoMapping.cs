/*
 * Describes an LO mapping that never varies: every mode query answers Narrow and every auto-rule
 * query answers SA.CentralRule.Narrow, whatever frequencies, spans, bandwidths or user rule are
 * passed in. The readback strings are empty, so no frequency hint is shown for either position,
 * and spur avoidance is reported as absent. Callers can use it through BaseLoMapping like any
 * other mapping, and none of its answers depend on call order or shared state.
 */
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
    public class NoLoMapping : BaseLoMapping
    {
        /// <summary>
        /// All five arguments are ignored, so even a user rule of Wide or an MSR sweep maps to
        /// Narrow.
        /// </summary>
        public override LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth = double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default)
        {
            return LOMode.Narrow;
        }

        public override LOMode[] PhaseNoiseLOModeTable
        {
            // A fresh two-element array is built on each read, so a caller that changes it does
            // not affect later reads.
            get { return new[] { LOMode.Infer, LOMode.Infer }; }
        }

        /// <summary>
        /// Each AutoRule overload below returns the same constant, so none of their inputs have any
        /// effect.
        /// </summary>
        public override int AutoRule(double start, double stop)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule(double cf, double span, double rbw)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_FixTunedIFBW(double ifBandwidth)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_FMStereo(double ifBandwidth)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_IQA(double ifBandwidth)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_RTSA(double ifBandwidth)
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_SemFft()
        {
            return SA.CentralRule.Narrow;
        }

        public override int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency)
        {
            return SA.CentralRule.Narrow; 
        }

        public override int AutoRule_SemSwept(double cf, double span, double rbw)
        {
            return SA.CentralRule.Narrow;
        }

        public override string NarrowReadback
        {
            get { return string.Empty; }
        }

        public override string WideReadback
        {
            get { return string.Empty; }
        }

        public override string FastTuningReadback
        {
            get { return string.Empty; }
        }

        public override double BoundaryForBestPhaseNoise
        {
            // Zero here, where the tri-state mapping reports 85 kHz.
            get { return 0e3; }
        }

        public override double PhaseNoiseMaxDriveLevel
        {
            // Six, half the tri-state mapping's 12, and paired with PhaseNoiseOverDrive returning
            // true.
            get { return 6; }
        }

        public override bool PhaseNoiseOverDrive
        {
            get { return true; }
        }

        public override bool HasSpurAvoidance
        {
            get { return false; }
        }
    }


}
