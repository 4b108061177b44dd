using Agilent.SA.Types;
using System;
using System.Collections;
using Agilent.Physics;

namespace Agilent.SA.PlatformDatabase
{
    /// <summary>
    /// Transforms a user's selection of tuning speed/PN performance into command-ready values.
    /// For example, picks the right LO path, (firmware) IFBW filter for optimized tuning speed, or best phase noise.
    /// A custom implementation would typically let the user specify particular instrument setting groups to be used.
    /// </summary>
    public interface ILoMapping
    {
        #region Derived from N8973B/56B spreadsheets
        /// <summary>
        /// Accepts user input of auto phase noise IBW rule and returns an LO path/mode to use.
        /// Custom implementations can pick a different LO mode if span is within their ability or
        /// if the attenuator is below a threshold, etc.
        /// </summary>
        /// <param name="userSelectedRule">PhaseNoiseOpt setting</param>
        /// <param name="sweepType">sweep type, since results can differ based on fft vs swept</param>
        /// <param name="span">Span in Hz</param>
        /// <param name="ifBandwidth">Optional parameter used for high phase noise optimized mode selection</param>
        /// <param name="tableSelection">Phase noise mapping table selection (extended Q or not)</param>
        /// <returns></returns>
        LOMode Mapping(int userSelectedRule, AcquisitionTech sweepType, double span, double ifBandwidth=Double.NaN, PNOMappingTable tableSelection = PNOMappingTable.Default);

        /// <summary>
        /// Change auto rule when attenuation is too low.
        /// </summary>
        int AutoRule_PhaseNoiseOptDefaultValue(int userSelectedRule);

        /// <summary>
        /// Picks an LO path based on start and stop frequency.
        /// </summary>
        int AutoRule(double start, double stop);

        /// <summary>
        /// Picks an LO path based on span and RBW.
        /// </summary>
        int AutoRule(double cf, double span, double rbw);

        /// <summary>
        /// PhaseNoiseOpt auto rule for adjacent channel power measurements.
        /// Rule varies with the closest and farthest offset frequencies.
        /// </summary>
        int AutoRule_ACP(double closestOffsetFrequency, double farthestOffsetFrequency);

        /// <summary>
        /// PhaseNoiseOpt auto rule if FftSweepType = FftUw.
        /// </summary>
        int AutoRule_SemFft();

        /// <summary>
        /// PhaseNoiseOpt auto rule if FftSweepType = Swept.
        /// Assumes swept signal analyzer mode.
        /// Rule varies with span and resolution BW.
        /// </summary>
        int AutoRule_SemSwept(double cf, double span, double rbw);

        /// <summary>
        /// PhaseNoiseOpt auto rule if FftSweepType = Swept.
        /// Assumes swept signal analyzer mode.
        /// Rule varies with the closest and farthest offset frequencies.
        /// </summary>
        int AutoRule_SemSwept(double closestOffsetFrequency, double farthestOffsetFrequency);

        /// <summary>
        /// PhaseNoiseOpt auto rule if AcqTech = FixTunedIFBW.
        /// High resolution bandwidth
        /// Low noise = wideband
        /// FixTunedCoarseSearch or Paused mode
        /// </summary>
        int AutoRule_FixTunedIFBW(double ifBandwidth);

        /// <summary>
        /// PhaseNoiseOpt auto rule if AcqTech = DtsStereo.
        /// Low noise = wideband
        /// FixTunedCoarseSearch or Paused mode
        /// </summary>
        int AutoRule_FMStereo(double ifBandwidth);

        /// <summary>
        /// PhaseNoiseOpt auto rule if AcqTech = Iqa && IsDIF
        /// Low noise = wideband
        /// FixTunedCoarseSearch or Paused mode
        /// </summary>
        int AutoRule_IQA(double ifBandwidth);

        /// <summary>
        /// PhaseNoiseOpt auto rule for Rtsa mode.
        /// Low noise = wideband
        /// </summary>
        int AutoRule_RTSA(double ifBandwidth);

        /// <summary>
        /// PlatformDatabase.LoModeReadbackNarrow holds path ID to type for narrow SA mode (aka opt:phasenoise,low).
        /// Cache of "low" column in Hardware Control table
        /// </summary>
        string NarrowReadback { get; }

        /// <summary>
        /// PlatformDatabase.LoModeReadbackWide holds path ID to type for wide SA mode (aka opt:phsenoise,best).
        /// Cache of "Best" column in Hardware Control table
        /// </summary>
        string WideReadback { get; }

        /// <summary>
        /// PlatformDatabase.LoModeReadbackFastTuning holds path ID to type for fast tuning mode (aka opt:phasenoise,fast).
        /// Cache of "Fast" column in Hardware Control table
        /// </summary>
        string FastTuningReadback { get; }

        #endregion

        #region Phase Noise Optimization, post modal split
        /// <summary>
        /// Phase Noise Optimized Rule, boundary between Narrow and Wide IFBW filters.
        /// Cached freq point from Hardware Control table
        /// </summary>
        double BoundaryForBestPhaseNoise { get; }

        /// <summary>
        /// A threshold for LO drive that indicates high enough attenuation to change filters
        /// </summary>
        double PhaseNoiseMaxDriveLevel { get; }

        /// <summary>
        /// Can the LO OverDrive for Best?
        /// </summary>
        bool PhaseNoiseOverDrive { get; }

        /// <summary>
        /// Does the WBIF path switch spurs?
        /// </summary>
        bool HasSpurAvoidance { get; }
        #endregion

        /// <summary>
        /// PhaseNoiseMappingTable is indexed by PhaseNoiseOpt user selection (above constants).
        /// User might choose not to keep automatic control of the PN knob selection.
        /// Hardware Control options like PNO override setup will work with a self-selected PNO if care is taken.
        /// If user selects 4, MaxLODrive = LoModeAvailable &gt;&gt; 1 to avoid huge IF BW.
        /// </summary>
        LOMode[] PhaseNoiseLOModeTable { get; }

        /// <summary>
        /// Implements the method by which the PN Optimized Rule gets an entry from the optional hardware configuration mapping tables,
        /// whether for Open Loop (anti-drift) or normal display mode (compromise).
        /// Derived classes utilizing the optional configuration table need not implement this.
        /// If mode select is PhaseNoiseOptimizeTable, returns a copy of the appropriate mapping table contents.
        /// If can't grab the table, returns an empty collection.
        /// </summary>
        /// <param name="mappingTableSelection">Mode to request. PhaseNoiseOptimizeTable requires instrument support.</param>
        /// <returns></returns>
        Hashtable GetMappingTable(PNOMappingTable mappingTableSelection);

    }
}
