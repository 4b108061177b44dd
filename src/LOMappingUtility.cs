/*
 * Picks the LO mode for a measurement: if determineLoMode is false the current mode comes back
 * unchanged; otherwise the platform configuration's "LOMapping" object maps the settings to a
 * mode.
 */
using Agilent.Physics;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using System.Collections;

namespace Agilent.SA.PlatformDatabase
{
    public static class LOMappingUtility
    {
        public static LOMode DetermineMappedLOMode(bool determineLoMode, LOMode currentLoMode, Hashtable platformConfig, PhaseNoiseOpt phaseNoiseOptimization, AcquisitionTech tech, double span, double ifBandwidth, PNOMappingTable tableSelection)
        {
            LOMode mode = currentLoMode;
            if (determineLoMode)
            {   
                //dig out the LO mapping object
                ILoMapping mappings = platformConfig.SafeGet<ILoMapping>("LOMapping");
                // The option goes in as its integer value, the key the mapping tables use.
                mode = mappings.Mapping((int)phaseNoiseOptimization, tech, span, ifBandwidth, tableSelection);
            }
            return mode;
        }
    }
}
