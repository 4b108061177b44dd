using Agilent.Physics;
using Agilent.SA.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.PlatformDatabase {
    public class M9421InstNFDatabase : InstrumentNoiseFigureDatabase {
        public M9421InstNFDatabase() {
            //
            //  These tables contain data for calculating instrument NF.
            //
            //  m_InstNFTable - Instrument noise figure in dB (includes preselector NFB correction.
            //  m_InstNFNoPATable - Instrument noise figure in dB with preselector bypassed (no NFB correction)
            //Frequency Bands:
            //   B1: 100 MHz ≤ f < 1.425 GHz
            //   B2: 1.425 GHz ≤ f < 3.6 GHz
            //   B3: 3.6 GHz ≤ f < 5.35 GHz
            //   B4: 5.35 GHz ≤ f < 7.75 GHz
            m_InstNFTable = new float[] {
               6.2f, 8.5f, //  B1: 100 MHz ≤ f < 1.425 GHz
               8.7f, 9.1f, //  B1a: 1.56GHz ≤ f < 1.62 GHz
               8.9f, 9.4f, //  B2: 1.425 GHz ≤ f < 3.6 GHz
               8.9f, 10.0f, // B2a: 2.03 GHz ≤ f < 2.100 GHz
               8.5f, 10.8f, // B2a: 2.2 GHz ≤ f < 2.300 GHz
               9.2f, 10.4f, // B2b: 2.7 GHz ≤ f < 3.2 GHz
               10.2f, 10.8f,  // B2c: 3.31 GHz ≤ f < 3.4 GHz
               11.6f, 16.6f, //  B3: 3.6 GHz ≤ f < 5.35 GHz
               11.9f, 12.5f //   B4: 5.35 GHz ≤ f < 7.75 GHz
            };
            // Both noise figure tables hold 18 values, the same count as m_NFFreqList, and
            // currently carry identical numbers; keep both lengths in step when editing a band.
            m_InstNFNoPATable = new float[] {
               6.2f, 8.5f, //  B1: 100 MHz ≤ f < 1.425 GHz
               8.7f, 9.1f, //  B1a: 1.56GHz ≤ f < 1.62 GHz
               8.9f, 9.4f, //  B2: 1.425 GHz ≤ f < 3.6 GHz
               8.9f, 10.0f, // B2a: 2.03 GHz ≤ f < 2.100 GHz
               8.5f, 10.8f, // B2a: 2.2 GHz ≤ f < 2.300 GHz
               9.2f, 10.4f, // B2b: 2.7 GHz ≤ f < 3.2 GHz
               10.2f, 10.8f,  // B2c: 3.31 GHz ≤ f < 3.4 GHz
               11.6f, 16.6f, //  B3: 3.6 GHz ≤ f < 5.35 GHz
               11.9f, 12.5f //   B4: 5.35 GHz ≤ f < 7.75 GHz
            };
            // Frequencies are in Hz and strictly ascending; 5.65e9 and 5.6500001e9 are only 100 Hz
            // apart, so keep that order when adding points.
            m_NFFreqList = new double[] {
                60.0e6, 1.0e9, 1.425e9, 1.56e9, 1.62e9, 2.03e9, 2.1E9, 2.2E9, 2.3E9, 2.7E9, 3.2E9, 3.31E9, 3.4E9, 3.9e9, 4.9e9, 5.65e9, 5.6500001e9, 5.9e9
            };
            // These values are hardcoded, but this is the current mechanism by which accuracy is specified.
            m_InstMatchTable = new float[] {
                1.58f, 0f,
                1.55f, 0f,
                1.35f, 0f,
                1.14f, 0f,
                1.35f, 0f,
                1.21f, 0f,
                1.40f, 0f,
                2.08f, 1.36f
            };
            // N9422 does not support NFE improvement
            m_NfeImprovementTable = new float[0];
            //
            //  These tables specify the uncertainty used to calculate instrument specifications on Noise Figure.
            //
            //Based on logged open port NF data (with NFB on) for 5 units, the worse case NF noise figure uncertainty was 
            //seen close to 18.5GHz (0.062dB rounded to 0.95dB), below 9.25GHz (0.039dB rounded to 0.044dB). Also provide below 
            //spreadsheet that contains these data as well as data from 14 points specified in the N9000A spec in the uncertainty 
            //bottoms out worst case above 22GHz, so we need to do additional assurance logging to confirm values. 
            //Updates due to jitter in data
            m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 }; //Frequency ranges for specified uncertainties
            // Paired by index with m_NFUncertaintyEnrList; both hold three entries, so 0.095 dB
            // goes with 18.5.
            m_NFUncertaintyTable = new float[] { 0.044f, 0.095f, 0.102f }; //Noise Figure Uncertainties (95% confidence) in dB
            // Low and high band share the same 0.13 dB value.
            m_LowBandGainUncertainty = 0.13f;
            m_HighBandGainUncertainty = 0.13f;
            // Ranges are in Hz; the first six repeat boundaries found in m_NFFreqList, for example
            // 2.03 to 2.1 GHz.
            ImageResponseFreqRanges = new FreqRange[] {new FreqRange(1.0E9, 1.425E9),
                     new FreqRange(1.56E9, 1.62E9),
                     new FreqRange(2.03E9, 2.1E9),
                     new FreqRange(2.2E9, 2.3E9),
                     new FreqRange(2.7E9, 3.2E9),
                     new FreqRange(3.31E9, 3.4E9),
                     new FreqRange(4.3E9, 4.9E9),
                     new FreqRange(5.9E9, 6.0E9)}; // Exclude 2nd LO harmonics in the BAND3 bypass switch region.
        }
    }
}
