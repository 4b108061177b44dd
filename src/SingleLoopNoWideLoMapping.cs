/*
 * Adjusts the tri-state mapping so that Mapping never yields LOMode.Infer: where the base would
 * infer, this version chooses Wide, and the phase-noise table holds only Wide and Narrow. Its own
 * auto rule for centre, span and RBW uses different thresholds. All other auto rules, readbacks
 * and limits are inherited unchanged.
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
    public class SingleLoopNoWideLoMapping : SingleLoopTriStateLoMapping
    {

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
                    // Auto and any other rule, including Wide, land here and get Wide.
                    default /*case 1: auto Modeso no break*/:
                        return LOMode.Wide;
                }
            }
            else if (sweepType == AcquisitionTech.Swept)
            {
                if (span <= 5E7 && userSelectedRule == SA.CentralRule.Narrow)
                {
                    return LOMode.Narrow;
                }
                if ((span > 5E7 && userSelectedRule == SA.CentralRule.Narrow) || userSelectedRule == SA.CentralRule.Wide)
                {
                    return LOMode.Wide;
                }
            }

            // Reached by Swept with a rule other than Narrow or Wide, and by any other sweep type;
            // anything but Narrow maps to Wide.
            if (userSelectedRule == SA.CentralRule.Narrow)
                return LOMode.Narrow;
            return LOMode.Wide;
        }

        public override LOMode[] PhaseNoiseLOModeTable
        {
            get { return new[] { LOMode.Wide, LOMode.Narrow }; }
        }

        public override int AutoRule(double cf, double span, double rbw)
        {
            if (cf < 50e3)
            {
                return SA.CentralRule.Auto;
            }

            if (span >= 1.995E7 || rbw > 400E3)
            {
                return SA.CentralRule.Wide;
            }

            // && binds before ||, so Narrow is chosen for cf up to 699 kHz with span over 99 kHz,
            // or for any span over 395 kHz or RBW over 25 kHz; for example cf 1 MHz, span 200 kHz,
            // RBW 10 kHz falls through to Auto.
            if (cf <= 699000 && span > 99000 || (span > 395000 || rbw > 25000))
            {
                return SA.CentralRule.Narrow;
            }

            return SA.CentralRule.Auto;
        }
    }

}
