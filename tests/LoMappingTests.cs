/*
 * Checks each ILoMapping implementation by asserting what it returns for chosen inputs. Mapping
 * turns a rule number, an acquisition type and one or two numbers into an LOMode, and the AutoRule
 * family picks a rule number from two or three values. The first argument of Mapping is used here
 * both as a CentralRule value (1 Auto, 2 Narrow, 3 Wide) and as a PhaseNoiseOpt value (4 to 6).
 * The last test checks that LOMappingUtility.DetermineMappedLOMode takes its mapping from a
 * hashtable under "LOMapping".
 */
using System.Collections;
using Agilent.SA.Types;
using Xunit;

namespace Agilent.SA.PlatformDatabase.Tests
{
    public class LoMappingTests
    {
        /// <summary>
        /// AutoRule results are compared with ints, as the NoLoMapping test compares them with
        /// CentralRule constants, so the three PNORules members used are cast once here: Fast is 0,
        /// WideLoopBW 1 and WideLoopClosein 2.
        /// </summary>
        private const int Fast = (int)PNORules.Fast;
        private const int WideLoopBW = (int)PNORules.WideLoopBW;
        private const int WideLoopClosein = (int)PNORules.WideLoopClosein;

        [Fact]
        public void SingleLoopTwoVCOLoMapping_MapsSweepAndFftAndPicksRules()
        {
            ILoMapping mapping = new SingleLoopTwoVCOLoMapping();

            // For swept acquisition rule 2 gives Narrow and rule 1 gives Wide, at very different
            // third arguments.
            Assert.Equal(LOMode.Narrow, mapping.Mapping(2, AcquisitionTech.Swept, 1e9));
            Assert.Equal(LOMode.Wide, mapping.Mapping(1, AcquisitionTech.Swept, 1e6));
            // For FFT with rule 2 the result flips from Narrow to Wide between 100e6 and 101e6, so
            // moving that switch point breaks one of these two lines.
            Assert.Equal(LOMode.Narrow, mapping.Mapping(2, AcquisitionTech.Fft, 100e6));
            Assert.Equal(LOMode.Wide, mapping.Mapping(2, AcquisitionTech.Fft, 101e6));

            // A large first and middle value (1e9, 1e6) gives Fast even though the third value is
            // larger than the middle one.
            Assert.Equal(Fast, mapping.AutoRule(1e9, 1e6, 2e6));
            Assert.Equal(WideLoopBW, mapping.AutoRule(50e3, 10e3, 1e3));
            // With 10e6 and 10e3 held, raising the middle value from 500e3 to 1e6 moves the pick
            // from WideLoopBW to WideLoopClosein.
            Assert.Equal(WideLoopBW, mapping.AutoRule(10e6, 500e3, 10e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(10e6, 1e6, 10e3));
            // The specialised overloads each take their own inputs; these lines pin one point of
            // each, not their thresholds.
            Assert.Equal(WideLoopBW, mapping.AutoRule_ACP(100e3, 120e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule_SemSwept(200e3, 300e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule_FixTunedIFBW(400e3));
            Assert.Equal(WideLoopBW, mapping.AutoRule_FMStereo(400e3));
        }

        [Fact]
        public void SingleLoopLoMapping_MapsFftSpanAndPicksRulesByStartStop()
        {
            ILoMapping mapping = new SingleLoopLoMapping();

            // FFT with rule 2 switches from Narrow to Wide between 50e6 and 60e6, lower than the
            // 100e6 to 101e6 step of the two-VCO mapping.
            Assert.Equal(LOMode.Narrow, mapping.Mapping(2, AcquisitionTech.Fft, 50e6));
            Assert.Equal(LOMode.Wide, mapping.Mapping(2, AcquisitionTech.Fft, 60e6));
            Assert.Equal(LOMode.Wide, mapping.Mapping(3, AcquisitionTech.Swept, 1e6));

            // Two-argument AutoRule: a first value of 1e3 gives WideLoopBW with second values of
            // 20e3 and 30e3, first values of 10e3 and 100e3 give WideLoopClosein, and 1e6 with 2e6
            // gives Fast.
            Assert.Equal(WideLoopBW, mapping.AutoRule(1e3, 20e3));
            Assert.Equal(Fast, mapping.AutoRule(1e6, 2e6));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(100e3, 200e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(10e3, 100e3));
            Assert.Equal(WideLoopBW, mapping.AutoRule(1e3, 30e3));
            // Three-argument form: with 2e6 first and 1e3 last, a middle value of 100e3 gives
            // WideLoopBW and 1e6 gives WideLoopClosein.
            Assert.Equal(Fast, mapping.AutoRule(1e9, 20e6, 1e3));
            Assert.Equal(WideLoopBW, mapping.AutoRule(2e6, 100e3, 1e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(2e6, 1e6, 1e3));
            Assert.Equal(25e3, mapping.BoundaryForBestPhaseNoise);
            Assert.Equal(WideLoopClosein, mapping.AutoRule_RTSA(100e3));
        }

        [Fact]
        public void DualLoopLoMapping_MapsRulesToLoopsAndPicksRules()
        {
            ILoMapping mapping = new DualLoopLoMapping();

            // Swept acquisition maps the rule numbers 1, 2 and 3 to CloseWide, CloseNarrow and
            // SingleLoop.
            Assert.Equal(LOMode.CloseWide, mapping.Mapping(1, AcquisitionTech.Swept, 1e6));
            Assert.Equal(LOMode.CloseNarrow, mapping.Mapping(2, AcquisitionTech.Swept, 1e6));
            Assert.Equal(LOMode.SingleLoop, mapping.Mapping(3, AcquisitionTech.Swept, 1e6));
            // FFT also depends on the third argument: rule 1 gives SingleLoop at 200e6 but
            // CloseWide at 1e6, and rule 2 gives Triplex at 50e6 but CloseNarrow at 1e6.
            Assert.Equal(LOMode.SingleLoop, mapping.Mapping(1, AcquisitionTech.Fft, 200e6));
            Assert.Equal(LOMode.Triplex, mapping.Mapping(2, AcquisitionTech.Fft, 50e6));
            Assert.Equal(LOMode.CloseWide, mapping.Mapping(1, AcquisitionTech.Fft, 1e6));
            Assert.Equal(LOMode.CloseNarrow, mapping.Mapping(2, AcquisitionTech.Fft, 1e6));

            // With a middle value of 10e3 and a last value of 1e3, a first value of 100e3 gives
            // WideLoopBW and 500e3 gives WideLoopClosein. The pair 1e9 and 50e6 gives Fast.
            Assert.Equal(Fast, mapping.AutoRule(1e9, 50e6, 1e3));
            Assert.Equal(WideLoopBW, mapping.AutoRule(100e3, 10e3, 1e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(500e3, 10e3, 1e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(10e6, 1e6, 1e3));
            Assert.Equal(WideLoopBW, mapping.AutoRule(10e6, 100e3, 10e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule_IQA(500e3));
        }

        [Fact]
        public void DdsLoopLoMapping_MapsThroughDefaultAndBalanceLowTables()
        {
            ILoMapping mapping = new DdsLoopLoMapping();
            // PhaseNoiseOpt values are passed as the int rule, so the default and BalanceLow
            // tables can be compared for the same key.
            int fft = (int)PhaseNoiseOpt.Fft;
            int swpBalanced = (int)PhaseNoiseOpt.SwpBalanced;

            // the default argument of ILoMapping names the balanced default table
            Assert.Equal(LOMode.NarrowClosein, mapping.Mapping(fft, AcquisitionTech.Swept, 1e6));
            Assert.Equal(LOMode.BalWagJunction, mapping.Mapping(swpBalanced, AcquisitionTech.Swept, 1e6));
            Assert.Equal(LOMode.WideClosein, mapping.Mapping((int)PhaseNoiseOpt.LowSpur, AcquisitionTech.Swept, 1e6));
            // BalanceLow swaps the two results of the default table: Fft gives BalWagJunction
            // instead of NarrowClosein, and SwpBalanced gives NarrowClosein instead of
            // BalWagJunction. NaN fills the fourth argument so that the fifth can be given.
            Assert.Equal(LOMode.BalWagJunction, mapping.Mapping(fft, AcquisitionTech.Swept, 1e6, double.NaN, PNOMappingTable.BalanceLow));
            Assert.Equal(LOMode.NarrowClosein, mapping.Mapping(swpBalanced, AcquisitionTech.Swept, 1e6, double.NaN, PNOMappingTable.BalanceLow));

            // For IQA, rule 2 gives NarrowFast and rule 1 gives WideClosein.
            Assert.Equal(LOMode.NarrowFast, mapping.Mapping(2, AcquisitionTech.IQA, 1e6));
            Assert.Equal(LOMode.WideClosein, mapping.Mapping(1, AcquisitionTech.IQA, 1e6));
            // A fourth argument of 200e6 turns swept rule 1 into WideFast, as a third argument of
            // 200e6 does for FFT.
            Assert.Equal(LOMode.WideFast, mapping.Mapping(1, AcquisitionTech.Swept, 1e6, 200e6));
            Assert.Equal(LOMode.WideFast, mapping.Mapping(1, AcquisitionTech.Fft, 200e6));
            // For FFT at 1e6, rule 3 gives WideFast and rule 2 gives NarrowFast.
            Assert.Equal(LOMode.WideFast, mapping.Mapping(3, AcquisitionTech.Fft, 1e6));
            Assert.Equal(LOMode.NarrowFast, mapping.Mapping(2, AcquisitionTech.Fft, 1e6));

            // Unlike the other mappings tested, this one can return AutoSelectByBW. With 1e9 first
            // and 1e3 last, the middle value picks the rule: 1e6 gives AutoSelectByBW, 10e6 gives
            // WideLoopClosein and 200e6 gives Fast.
            Assert.Equal((int)PNORules.AutoSelectByBW, mapping.AutoRule(500e3, 10e3, 1e3));
            Assert.Equal(Fast, mapping.AutoRule(1e9, 200e6, 1e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(1e9, 10e6, 1e3));
            Assert.Equal((int)PNORules.AutoSelectByBW, mapping.AutoRule(1e9, 1e6, 1e3));
            // The two-argument form at (1e6, 2e6) gives WideLoopClosein here, where
            // SingleLoopLoMapping and FixedLoMapping give Fast.
            Assert.Equal(WideLoopClosein, mapping.AutoRule(1e6, 2e6));
        }

        [Fact]
        public void GetMappingTable_HasBalanceLowOnlyForDdsLoop()
        {
            // Only DdsLoopLoMapping has a BalanceLow table; SingleLoopLoMapping returns null for
            // it, so code that indexes the result must check for null first. The default table is
            // indexed by the PhaseNoiseOpt value: LowSpur (5) maps to NarrowLoopBW.
            Assert.NotNull(new DdsLoopLoMapping().GetMappingTable(PNOMappingTable.BalanceLow));
            Assert.Null(new SingleLoopLoMapping().GetMappingTable(PNOMappingTable.BalanceLow));
            Assert.Equal(PNORules.NarrowLoopBW, new SingleLoopLoMapping().GetMappingTable(PNOMappingTable.Default)[(int)PhaseNoiseOpt.LowSpur]);
        }

        [Fact]
        public void FixedLoMapping_AlwaysMapsWideAndPicksRules()
        {
            ILoMapping mapping = new FixedLoMapping();

            // Rule 2, the value of CentralRule.Narrow, with FFT still gives Wide.
            Assert.Equal(LOMode.Wide, mapping.Mapping(2, AcquisitionTech.Fft, 1e6));
            // Its AutoRule answers match SingleLoopLoMapping for (1e6, 2e6), (1e3, 20e3) and (2e6,
            // 1e6, 1e3).
            Assert.Equal(Fast, mapping.AutoRule(1e6, 2e6));
            Assert.Equal(WideLoopBW, mapping.AutoRule(1e3, 20e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule(2e6, 1e6, 1e3));
            Assert.Equal(WideLoopClosein, mapping.AutoRule_IQA(200e3));
            Assert.Equal(WideLoopBW, mapping.AutoRule_ACP(10e3, 20e3));
        }

        [Fact]
        public void NoLoMapping_AlwaysNarrow()
        {
            ILoMapping mapping = new NoLoMapping();

            // Rule 3, the value of CentralRule.Wide, still yields Narrow at 1e9.
            Assert.Equal(LOMode.Narrow, mapping.Mapping(3, AcquisitionTech.Swept, 1e9));
            // Both AutoRule forms and AutoRule_PhaseNoiseOptDefaultValue return
            // CentralRule.Narrow, the last one even when it is handed CentralRule.Wide.
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(1e9, 1e6, 1e6));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(1e3, 1e9));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule_PhaseNoiseOptDefaultValue(CentralRule.Wide));
        }

        [Fact]
        public void SingleLoopTriStateLoMapping_MapsEachSweepTypeAndPicksRules()
        {
            ILoMapping mapping = new SingleLoopTriStateLoMapping();

            // Mapping takes CentralRule values here. Narrow gives Wide for Msr but Narrow for
            // RtSa, and Auto gives LOMode.Infer rather than a concrete mode for RtSa, swept and
            // FFT.
            Assert.Equal(LOMode.Wide, mapping.Mapping(CentralRule.Narrow, AcquisitionTech.Msr, 1e6));
            Assert.Equal(LOMode.Narrow, mapping.Mapping(CentralRule.Narrow, AcquisitionTech.RtSa, 1e6));
            Assert.Equal(LOMode.Wide, mapping.Mapping(CentralRule.Wide, AcquisitionTech.RtSa, 1e6));
            Assert.Equal(LOMode.Infer, mapping.Mapping(CentralRule.Auto, AcquisitionTech.RtSa, 1e6));
            // Swept Narrow switches to Wide between 50e6 and 60e6, the same interval as the FFT
            // switch of SingleLoopLoMapping.
            Assert.Equal(LOMode.Narrow, mapping.Mapping(CentralRule.Narrow, AcquisitionTech.Swept, 50e6));
            Assert.Equal(LOMode.Wide, mapping.Mapping(CentralRule.Narrow, AcquisitionTech.Swept, 60e6));
            Assert.Equal(LOMode.Infer, mapping.Mapping(CentralRule.Auto, AcquisitionTech.Swept, 1e6));
            Assert.Equal(LOMode.Wide, mapping.Mapping(CentralRule.Wide, AcquisitionTech.Fft, 1e6));
            Assert.Equal(LOMode.Infer, mapping.Mapping(CentralRule.Auto, AcquisitionTech.Fft, 1e6));

            // AutoRule returns CentralRule values, not PNORules ones. At a last value of 1e3,
            // (500e3, 100e3) gives Narrow, (5e6, 1e6) gives Wide, (5e6, 9.5e6) gives Narrow again
            // and (50e6, 30e6) gives Wide.
            Assert.Equal(CentralRule.Auto, mapping.AutoRule(50e3, 10e3, 1e3));
            Assert.Equal(CentralRule.Auto, mapping.AutoRule(20e6, 100e3, 10e3));
            Assert.Equal(CentralRule.Wide, mapping.AutoRule(50e6, 30e6, 1e3));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(500e3, 100e3, 1e3));
            Assert.Equal(CentralRule.Wide, mapping.AutoRule(5e6, 1e6, 1e3));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(5e6, 9.5e6, 1e3));

            // Two-argument form: at a second value of 100e3, first values of 1e3 and 60e3 give
            // Auto and 80e3 gives Narrow, so the step from Auto to Narrow lies between 60e3 and
            // 80e3. The pair (20e3, 361e3) gives Wide, while (100e3, 200e3) and (50e3, 10e6) give
            // Narrow.
            Assert.Equal(CentralRule.Auto, mapping.AutoRule(1e3, 50e3));
            Assert.Equal(CentralRule.Wide, mapping.AutoRule(3e6, 4e6));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(100e3, 200e3));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(50e3, 10e6));
            Assert.Equal(CentralRule.Wide, mapping.AutoRule(20e3, 361e3));
            Assert.Equal(CentralRule.Auto, mapping.AutoRule(1e3, 100e3));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(80e3, 100e3));
            Assert.Equal(CentralRule.Auto, mapping.AutoRule(60e3, 100e3));

            // The specialised forms also return CentralRule values at these inputs: Auto for ACP,
            // Wide for FM stereo and Narrow for IQA.
            Assert.Equal(CentralRule.Auto, mapping.AutoRule_ACP(50e3, 100e3));
            Assert.Equal(CentralRule.Wide, mapping.AutoRule_FMStereo(600e3));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule_IQA(500e3));
        }

        [Fact]
        public void SingleLoopNoWideLoMapping_MapsAutoToWideAndPicksRules()
        {
            ILoMapping mapping = new SingleLoopNoWideLoMapping();

            // Auto maps to Wide instead of Infer, which sets this mapping apart from
            // SingleLoopTriStateLoMapping; Narrow stays Narrow.
            Assert.Equal(LOMode.Wide, mapping.Mapping(CentralRule.Auto, AcquisitionTech.RtSa, 1e6));
            Assert.Equal(LOMode.Narrow, mapping.Mapping(CentralRule.Narrow, AcquisitionTech.RtSa, 1e6));
            Assert.Equal(LOMode.Wide, mapping.Mapping(CentralRule.Auto, AcquisitionTech.Swept, 1e6));
            Assert.Equal(LOMode.Narrow, mapping.Mapping(CentralRule.Narrow, AcquisitionTech.Fft, 1e6));
            // PhaseNoiseLOModeTable holds exactly Wide and then Narrow, in that order.
            Assert.Equal(new[] { LOMode.Wide, LOMode.Narrow }, mapping.PhaseNoiseLOModeTable);

            // The triple (500e3, 200e3, 1e3) gives Narrow and (1e9, 20e6, 1e3) gives Wide, while a
            // small first value and the triple (1e6, 100e3, 10e3) give Auto.
            Assert.Equal(CentralRule.Auto, mapping.AutoRule(10e3, 1e3, 1e3));
            Assert.Equal(CentralRule.Wide, mapping.AutoRule(1e9, 20e6, 1e3));
            Assert.Equal(CentralRule.Narrow, mapping.AutoRule(500e3, 200e3, 1e3));
            Assert.Equal(CentralRule.Auto, mapping.AutoRule(1e6, 100e3, 10e3));
        }

        [Fact]
        public void DetermineMappedLOMode_AsksTheTablesMappingOnlyWhenDetermining()
        {
            // DetermineMappedLOMode reads the mapping object stored under the key "LOMapping", the
            // key that PlatformDatabase fills.
            var platformConfig = new Hashtable { ["LOMapping"] = new DualLoopLoMapping() };

            Assert.Equal(LOMode.Triplex, LOMappingUtility.DetermineMappedLOMode(true, LOMode.Infer, platformConfig, PhaseNoiseOpt.Fft, AcquisitionTech.Fft, 50e6, double.NaN, PNOMappingTable.Default));
            // With false, the given LOMode.Infer comes back even though the table is empty, so the
            // table is not needed in that case.
            Assert.Equal(LOMode.Infer, LOMappingUtility.DetermineMappedLOMode(false, LOMode.Infer, new Hashtable(), PhaseNoiseOpt.Fft, AcquisitionTech.Fft, 50e6, double.NaN, PNOMappingTable.Default));
        }
    }
}
