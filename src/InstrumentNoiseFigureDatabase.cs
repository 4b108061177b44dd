namespace Agilent.SA.PlatformDatabase
{
    /// <summary>
    /// This struct holds a range of frequencies
    /// </summary>
    public struct FreqRange
    {
        /// <summary>
        /// The start of the frequency range
        /// </summary>
        public double Start;

        /// <summary>
        /// The end of the frequency range
        /// </summary>
        public double Stop;

        /// <summary>
        /// Constructor for FreqRange struct
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        public FreqRange(double start, double stop) { Start = start; Stop = stop; }
    }

    /// <summary>
    /// This class is the base class for instrument families. this class provides access to noise figure caches
    /// </summary>
    public abstract class InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// Image response frequency rages
        /// </summary>
        public FreqRange[] ImageResponseFreqRanges { get; set; }

        /// <summary>
        /// The stop frequency where the instrument uses a low NF cache vs. high NF cache
        /// </summary>
        protected double m_HighBandStartFreq = 3.6e9;

        /// <summary>
        /// NF Cache frequency list
        /// </summary>
        protected double[] m_NFFreqList;
        
        /// <summary>
        /// NF frequency list for the preamp on state
        /// </summary>
        public double[] NFFreqList
        {
            // Each entry is the frequency in Hz for the same index in InstNFTable and
            // InstNFNoPATable, so all three arrays must keep the same length and order. In every
            // subclass the list starts at 1 GHz and steps by 1 GHz. The getter returns the stored
            // array itself.
            get { return m_NFFreqList; }
        }

        /// <summary>
        /// NF frequency cache
        /// </summary>
        protected float[] m_InstNFTable;

        /// <summary>
        /// NF cache for the preamp on state
        /// </summary>
        public float[] InstNFTable
        {
            get { return m_InstNFTable; }
        }

        /// <summary>
        /// NF cache for the preamp off state
        /// </summary>
        protected float[] m_InstNFNoPATable;

        /// <summary>
        /// NF cache for the preamp off state
        /// </summary>
        public float[] InstNFNoPATable
        {
            get { return m_InstNFNoPATable; }
        }

        /// <summary>
        /// Inst match cache
        /// </summary>
        protected float[] m_InstMatchTable;

        /// <summary>
        /// Inst match cache
        /// </summary>
        public float[] InstMatchTable
        {
            // This table's length is not tied to NFFreqList. The subclasses here hold 1, 5, 7 or
            // 11 entries.
            get { return m_InstMatchTable; }
        }

        /// <summary>
        /// Noise Figure Expanded improvement cache. Improvement provided by NFE in normal measurement acquisition mode.
        /// </summary>
        protected float[] m_NfeImprovementTable;

        /// <summary>
        /// Noise Figure Expanded improvement cache. Improvement provided by NFE in normal measurement acquisition mode.
        /// </summary>
        public float[] NfeImprovementTable
        {
            // This table may hold NaN (both CXA classes) or be empty (M9393, M9391). Indexing an
            // empty array throws IndexOutOfRangeException. NaN carries through any sum or product
            // and makes every comparison false, so callers must test for it.
            get { return m_NfeImprovementTable; }
        }

        /// <summary>
        /// Low range gain error constant value (dB)
        /// </summary>
        protected float m_LowBandGainUncertainty;

        /// <summary>
        /// Low range gain error (dB)
        /// </summary>
        public float LowBandGainUncertainty
        {
            get { return m_LowBandGainUncertainty; }
        }

        /// <summary>
        /// High range gain error constant value (dB)
        /// </summary>
        protected float m_HighBandGainUncertainty;

        /// <summary>
        /// High range gain error (dB)
        /// </summary>
        public float HighBandGainUncertainty
        {
            // Where the low and high values are equal (CXA, M9393, M9391), the split at
            // HighBandStartFreq makes no difference.
            get { return m_HighBandGainUncertainty; }
        }

        /// <summary>
        /// The frequency that uses the high range gain error (dB) vs. the low range gain error value (dB). High and low are relative to this frequency.
        /// </summary>
        public double HighBandStartFreq
        {
            // This is 3.6e9 Hz, set in the base class, and no subclass here changes it.
            get { return m_HighBandStartFreq; }
        }

        /// <summary>
        /// NF and ENR uncertainty results output dependencies
        /// </summary>
        /// <remarks>
        /// specifically "SADev.NF.ENR9.25dB" "SADev.NF.ENR18.5dBandSADev.NF.ENR22dB" "SADev.NF_asUncert" "SADev.ENR_asUncert".
        /// Null means dependency doesn’t exist for the instrument.
        /// If not null, add an element in the first dimension of the computed NF and ENR uncertainty results output arrays that are 64 elements long (because you need to store the spectrum data for uncertainty dependency).
        /// </remarks>
        protected double[] m_NFUncertaintyEnrList;
        /// <summary>
        /// Return NF ENR uncertainty dependency as an array of double. (Rows of the 2D array. See NFUncertaintyTable for more info.)
        /// </summary>
        public double[] NFUncertaintyEnrList
        {
            get { return m_NFUncertaintyEnrList; }
        }

        /// <summary>
        /// NF and ENR uncertainty results output cache.
        /// </summary>
        protected float[] m_NFUncertaintyTable;

        /// <summary>
        /// Return cache data as an array of float (which is considered to be 2D) for NF vs. uncertainty.
        /// Number of columns is length of m_NFUncertaintyEnrList.
        /// </summary>
        public float[] NFUncertaintyTable
        {
            // The array length must be a whole multiple of NFUncertaintyEnrList.Length. Every
            // subclass here has 3 entries over 3 ENR values, giving 3 / 3 = 1 row, where entry j
            // belongs to ENR value j. For example, the EXA value at 18.5 dB is 0.025.
            get { return m_NFUncertaintyTable; }
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for X-series instruments.
    /// </summary>
    public class Cxa26GHzInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// Cxa26GHzInstNFDatabase Constructor
        /// </summary>
        public Cxa26GHzInstNFDatabase()
            : base()
        {
            // There are 26 entries, one per NFFreqList frequency from 1 to 26 GHz.
            this.m_InstNFTable = new float[] { 12.5F, 13.2F, 12.4F, 13.4F, 13.2F, 12.5F, 13.9F, 11.2F, 11.9F, 12.3F, 12.3F, 13.6F, 13.8F, 14.4F, 15.3F, 15.6F, 16.2F, 16.3F, 16.9F, 16.1F, 16.5F, 17.1F, 17.6F, 19.1F, 21.6F, 24.1F };
            this.m_InstNFNoPATable = new float[] { 26.2F, 29.2F, 29.2F, 29.2F, 29.2F, 29.2F, 31.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 36.2F, 36.2F, 36.2F, 36.2F, 36.2F, 36.2F, 38.2F, 38.2F, 38.2F, 38.2F, 38.2F, 47.2F, 47.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10 };
            // This table has 11 entries, and the NaN table below is built with the same count.
            this.m_InstMatchTable = new float[] { 1.66F, 1.6F, 1.5F, 1.44F, 1.31F, 1.39F, 1.24F, 1.28F, 1.44F, 1.5F, 1.79F };
            // no NF Enhanced improvement for CXA
            this.m_NfeImprovementTable = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };

            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            // This must stay at three entries while NFUncertaintyEnrList holds three ENR values.
            this.m_NFUncertaintyTable = new float[] { 0.05F, 0.05F, 0.1F };   // ENR1, ENR2, ENR3 as columns

            // Low and high are equal, so HighBandStartFreq does not change the result for this
            // instrument.
            this.m_LowBandGainUncertainty = 0.17F;
            this.m_HighBandGainUncertainty = 0.17F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for X-series instruments.
    /// </summary>
    public class Cxa7GHzInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// Cxa7GHzInstNFDatabase Constructor
        /// </summary>
        public Cxa7GHzInstNFDatabase()
            : base()
        {
            this.m_InstNFTable = new float[] { 10.4F, 12.2F, 15.3F, 15.3F, 18.4F, 18.4F, 22.8F };
            this.m_InstNFNoPATable = new float[] { 26.2F, 29.2F, 33.2F, 36.2F, 40.2F, 40.2F, 45.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09 };
            this.m_InstMatchTable = new float[] { 1.64F, 1.92F, 1.72F, 1.52F, 1.59F, 1.38F, 1.86F };
            // There is one NaN per InstMatchTable entry (seven), as for the 26 GHz CXA: no NF
            // Enhanced improvement.
            this.m_NfeImprovementTable = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }; ;
            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.05F, 0.05F, 0.1F };   // ENR1, ENR2, ENR3 as columns

            this.m_LowBandGainUncertainty = 0.17F;
            this.m_HighBandGainUncertainty = 0.17F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for EXA instruments.
    /// </summary>
    public class ExaInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// ExaInstNFDatabase Constructor
        /// </summary>
        /// <param name="maxFreq">Max instrument freq</param>
        public ExaInstNFDatabase(double maxFreq)
            : base()
        {
            this.m_InstNFTable = new float[] { 13F, 13.5F, 14F, 9.5F, 9F, 8.5F, 8.5F, 8.5F, 8.8F, 9F, 9.5F, 10F, 10.3F, 10.9F, 11.3F, 11.3F, 12.2F, 13F, 13.5F, 14F, 14F, 14.8F, 15.2F, 16F, 17F, 18F };
            this.m_InstNFNoPATable = new float[] { 26.2F, 26.2F, 27.2F, 27.2F, 27.2F, 27.2F, 27.2F, 29.2F, 29.2F, 29.2F, 29.2F, 29.2F, 29.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 36.2F, 36.2F, 36.2F, 36.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10 };
            this.m_InstMatchTable = new float[] { 1.77F, 1.68F, 1.69F, 1.66F, 1.66F };
            // This runs after the array is built and changes only index 0. The strict less-than
            // keeps 1.77 when maxFreq is exactly 4e9. maxFreq has no other use in this class.
            if (maxFreq < 4E+09)
            {
                m_InstMatchTable[0] = 1.8F;
            }

            // The bare 11 is an int literal that converts implicitly to float. There are five
            // entries, the same count as InstMatchTable.
            this.m_NfeImprovementTable = new float[] { 9F, 9F, 9F, 11, 9F };

            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            // There is one row of three, one entry per ENR value in NFUncertaintyEnrList.
            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns

            this.m_LowBandGainUncertainty = 0.15F;
            this.m_HighBandGainUncertainty = 0.223F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for MXA instruments.
    /// </summary> 
    public class MxaInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// MxaInstNFDatabase Constructor
        /// </summary>
        /// <param name="maxFreq">Max instrument freq</param>
        public MxaInstNFDatabase(double maxFreq)
            : base()
        {
            // The NF arrays match NFFreqList's 26 frequencies. Index 0 through 2 run higher than
            // index 3, so the table does not rise steadily with frequency.
            this.m_InstNFTable = new float[] { 9.4F, 10F, 11F, 9.2F, 9F, 8.6F, 8.6F, 8.5F, 8.8F, 9F, 9.5F, 10F, 10.3F, 10.9F, 11.3F, 11.3F, 12.2F, 13F, 13.5F, 14F, 14F, 14.8F, 15.2F, 16F, 17F, 18F };
            this.m_InstNFNoPATable = new float[] { 22.2F, 22.2F, 24.2F, 23.2F, 23.2F, 23.2F, 23.2F, 23.2F, 25.2F, 25.2f, 25.2F, 25.2F, 25.2F, 30.2F, 30.2F, 30.2F, 30.2F, 31.2F, 31.2F, 31.2F, 35.2F, 35.2f, 35.2F, 35.2F, 35.2F, 35.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10 };
            this.m_InstMatchTable = new float[] { 1.77F, 1.68F, 1.69F, 1.66F, 1.66F };
            // This is the same cutoff and override as EXA, with a strict less-than, so exactly 4e9
            // keeps 1.77.
            if (maxFreq < 4E+09)
            {
                m_InstMatchTable[0] = 1.8F;
            }

            this.m_NfeImprovementTable = new float[] { 10, 9, 10, 10, 9 };

            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns
            this.m_LowBandGainUncertainty = 0.1F;
            this.m_HighBandGainUncertainty = 0.193F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for PXA instruments.
    /// </summary> 
    public class PxaInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// PxaInstNFDatabase Constructor
        /// </summary>
        /// <param name="maxFreq">Max instrument freq</param>
        public PxaInstNFDatabase(double maxFreq)
            : base()
        {
            this.m_InstNFTable = new float[] { 9.8F, 10.5F, 11.6F, 8.8F, 8.5F, 8.5F, 8.5F, 8.5F, 9F, 9.5F, 10F, 10.2F, 10.5F, 10.7F, 11.2F, 12F, 12.5F, 13.5F, 13.7F, 14F, 14.7F, 15.7F, 16F, 17F, 17.5F, 19F };
            this.m_InstNFNoPATable = new float[] { 19.2F, 21.2F, 22.2F, 26.2F, 24.2F, 24.2F, 24.2F, 24.2F, 25.2F, 25.2f, 25.2F, 25.2F, 25.2F, 29.2F, 29.2F, 29.2F, 31.2F, 31.2F, 31.2F, 31.2F, 36.2F, 36.2f, 36.2F, 36.2F, 36.2F, 36.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10 };
            this.m_InstMatchTable = new float[] { 1.68F, 1.54F, 1.57F, 1.48F, 1.54F };
            // PXA replaces index 0 with 1.71 rather than 1.8, under the same strict less-than
            // test.
            if (maxFreq < 4E+09)
            {
                m_InstMatchTable[0] = 1.71F;
            }

            // There are five entries, matching the five InstMatchTable entries.
            this.m_NfeImprovementTable = new float[] { 10, 9, 10, 10, 8 };
            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns
            this.m_LowBandGainUncertainty = 0.07F;
            this.m_HighBandGainUncertainty = 0.179F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for PXA instruments.
    /// </summary> 
    public class Pxa50GHzInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// Pxa50GHzInstNFDatabase Constructor
        /// </summary>
        public Pxa50GHzInstNFDatabase()
            : base()
        {
            // There are 50 entries, one per GHz from 1 to 50 GHz. The value drops from 23.0 at 26
            // GHz to 17.2 at 27 GHz, so a lookup must not assume the table rises with frequency.
            this.m_InstNFTable = new float[] { 9.8F, 10.5F, 11.6F, 11.8F, 11.5F, 11.5F, 11.5F, 11.5F, 11F, 11.5F, 12.0F, 12.2F, 12.5F, 12.7F, 13.2F, 14F, 14.5F, 15.5F, 15.7F, 16.0F, 18.7F, 19.7F, 20.0F, 21.0F, 21.5F, 23.0F, 17.2F, 17.2F, 17.2F, 17.2F, 18.2F, 18.2F, 18.2F, 18.2F, 19.2F, 19.2F, 19.2F, 20.2F, 20.2F, 20.2F, 22.2F, 22.2F, 22.2F, 22.2F, 22.2F, 22.2F, 26.2F, 26.2F, 26.2F, 26.2F };
            this.m_InstNFNoPATable = new float[] { 19.2F, 21.2F, 22.2F, 29.2F, 28.2F, 28.2F, 27.2F, 27.2F, 27.2F, 27.2F, 27.2F, 27.2F, 27.2F, 28.2F, 28.2F, 28.2F, 28.2F, 30.2F, 30.2F, 30.2F, 30.2F, 30.2F, 33.2F, 33.2F, 33.2F, 33.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 37.2F, 37.2F, 37.2F, 37.2F, 37.2F, 38.2F, 38.2F, 38.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 43.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10, 2.7E+10, 2.8E+10, 2.9E+10, 3E+10, 3.1E+10, 3.2E+10, 3.3E+10, 3.4E+10, 3.5E+10, 3.6E+10, 3.7E+10, 3.8E+10, 3.9E+10, 4E+10, 4.1E+10, 4.2E+10, 4.3E+10, 4.4E+10, 4.5E+10, 4.6E+10, 4.7E+10, 4.8E+10, 4.9E+10, 5E+10 };
            // Unlike the 26 GHz classes, there is no maxFreq override. All seven values are fixed.
            this.m_InstMatchTable = new float[] { 1.393F, 1.5F, 1.31F, 1.33F, 1.339F, 1.41F, 1.42F };

            this.m_NfeImprovementTable = new float[] { 9, 9, 8, 8, 9, 8, 7 };
            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns

            this.m_LowBandGainUncertainty = 0.07F;
            this.m_HighBandGainUncertainty = 0.179F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for 50 GHz EXA instruments.
    /// </summary> 
    public class Exa50GHzInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// Exa50GHzInstNFDatabase Constructor
        /// </summary>
        public Exa50GHzInstNFDatabase()
            : base()
        {
            // This is identical entry for entry to the 50 GHz PXA table. The two classes differ in
            // the no-preamp table, the NFE improvement and the gain uncertainties.
            this.m_InstNFTable = new float[] { 9.8F, 10.5F, 11.6F, 11.8F, 11.5F, 11.5F, 11.5F, 11.5F, 11F, 11.5F, 12.0F, 12.2F, 12.5F, 12.7F, 13.2F, 14F, 14.5F, 15.5F, 15.7F, 16.0F, 18.7F, 19.7F, 20.0F, 21.0F, 21.5F, 23.0F, 17.2F, 17.2F, 17.2F, 17.2F, 18.2F, 18.2F, 18.2F, 18.2F, 19.2F, 19.2F, 19.2F, 20.2F, 20.2F, 20.2F, 22.2F, 22.2F, 22.2F, 22.2F, 22.2F, 22.2F, 26.2F, 26.2F, 26.2F, 26.2F };
            this.m_InstNFNoPATable = new float[] { 21.2F, 22.2F, 24.2F, 30.2F, 28.2F, 28.2F, 28.2F, 28.2F, 28.2F, 28.2F, 28.2F, 28.2F, 28.2F, 30.2F, 30.2F, 30.2F, 30.2F, 30.2F, 30.2F, 30.2F, 30.2F, 30.2F, 33.2F, 33.2F, 33.2F, 33.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 39.2F, 41.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10, 2.7E+10, 2.8E+10, 2.9E+10, 3E+10, 3.1E+10, 3.2E+10, 3.3E+10, 3.4E+10, 3.5E+10, 3.6E+10, 3.7E+10, 3.8E+10, 3.9E+10, 4E+10, 4.1E+10, 4.2E+10, 4.3E+10, 4.4E+10, 4.5E+10, 4.6E+10, 4.7E+10, 4.8E+10, 4.9E+10, 5E+10 }; ;
            this.m_InstMatchTable = new float[] { 1.393F, 1.5F, 1.31F, 1.33F, 1.339F, 1.41F, 1.42F };
            // There are seven entries, matching InstMatchTable. Mxa50GHzInstNFDatabase and
            // Nfa50GHzInstNFDatabase inherit these values unchanged.
            this.m_NfeImprovementTable = new float[] { 9, 5, 8, 8, 6, 6, 5 };

            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns

            this.m_LowBandGainUncertainty = 0.15F;
            this.m_HighBandGainUncertainty = 0.223F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for 50 GHz MXA instruments.
    /// </summary> 
    public class Mxa50GHzInstNFDatabase : Exa50GHzInstNFDatabase
    {
        /// <summary>
        /// Mxa50GHzInstNFDatabase Constructor
        /// </summary>
        public Mxa50GHzInstNFDatabase() : base()
        {
            // The base constructor runs first, so these two assignments overwrite the Exa50
            // values. Every table stays exactly as Exa50GHzInstNFDatabase built it.
            this.m_LowBandGainUncertainty = 0.1F;
            this.m_HighBandGainUncertainty = 0.193F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for the UXA instrument.
    /// </summary> 
    public class UxaInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// UxaInstNFDatabase Constructor
        /// </summary>
        public UxaInstNFDatabase() : base()
        {
            // This is the same as the PXA preamp-on table, while the no-preamp table differs at
            // several indices.
            this.m_InstNFTable = new float[] { 9.8F, 10.5F, 11.6F, 8.8F, 8.5F, 8.5F, 8.5F, 8.5F, 9F, 9.5F, 10F, 10.2F, 10.5F, 10.7F, 11.2F, 12F, 12.5F, 13.5F, 13.7F, 14F, 14.7F, 15.7F, 16F, 17F, 17.5F, 19F };
            this.m_InstNFNoPATable = new float[] { 20.2F, 21.2F, 23.2F, 24.2F, 24.2F, 24.2F, 24.2F, 24.2F, 25.2F, 25.2f, 25.2F, 25.2F, 25.2F, 29.2F, 29.2F, 29.2F, 30.2F, 30.2F, 30.2F, 30.2F, 37.2F, 37.2f, 37.2F, 37.2F, 37.2F, 37.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10 };
            this.m_InstMatchTable = new float[] { 1.56F, 1.47F, 1.57F, 1.72F, 1.69F };
            this.m_NfeImprovementTable = new float[] { 10, 9, 10, 9, 8 };
            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns

            this.m_LowBandGainUncertainty = 0.07F;
            this.m_HighBandGainUncertainty = 0.179F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for the 50 GHz UXA instrument.
    /// </summary> 
    public class Uxa50GHzInstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// Uxa50GHzInstNFDatabase Constructor
        /// </summary>
        public Uxa50GHzInstNFDatabase() : base()
        {
            // There are 50 entries over 1 to 50 GHz, matching NFFreqList.
            this.m_InstNFTable = new float[] { 9.4F, 10.4F, 11.4F, 12.6F, 11.5F, 11.6F, 12.3F, 13F, 13.4F, 12.7F, 12.1F, 12F, 11.4F, 11.4F, 11.3F, 11.5F, 11.9F, 12.1F, 12.4F, 12.9F, 12.9F, 13.2F, 13.3F, 13.8F, 14.4F, 15F, 15.1F, 15.2F, 15.3F, 15.7F, 16F, 16F, 16.5F, 16.7F, 17.4F, 17.8F, 18.1F, 18.5F, 18.7F, 19.6F, 20.3F, 20.2F, 20.3F, 20F, 20.1F, 20.6F, 21.1F, 21.9F, 23.3F, 23.2F };
            this.m_InstNFNoPATable = new float[] { 19.2F, 21.2F, 22.2F, 29.2F, 28.2F, 28.2F, 27.2F, 27.2F, 27.2F, 27.2F, 27.2F, 27.2F, 27.2F, 28.2F, 28.2F, 28.2F, 28.2F, 30.2F, 30.2F, 30.2F, 30.2F, 30.2F, 33.2F, 33.2F, 33.2F, 33.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 34.2F, 37.2F, 37.2F, 37.2F, 37.2F, 37.2F, 38.2F, 38.2F, 38.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 41.2F, 43.2F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09, 7E+09, 8E+09, 9E+09, 1E+10, 1.1E+10, 1.2E+10, 1.3E+10, 1.4E+10, 1.5E+10, 1.6E+10, 1.7E+10, 1.8E+10, 1.9E+10, 2E+10, 2.1E+10, 2.2E+10, 2.3E+10, 2.4E+10, 2.5E+10, 2.6E+10, 2.7E+10, 2.8E+10, 2.9E+10, 3E+10, 3.1E+10, 3.2E+10, 3.3E+10, 3.4E+10, 3.5E+10, 3.6E+10, 3.7E+10, 3.8E+10, 3.9E+10, 4E+10, 4.1E+10, 4.2E+10, 4.3E+10, 4.4E+10, 4.5E+10, 4.6E+10, 4.7E+10, 4.8E+10, 4.9E+10, 5E+10 }; ;
            // There are seven entries, the same count as the NFE improvement table below.
            this.m_InstMatchTable = new float[] { 1.4F, 1.53F, 1.389F, 1.316F, 1.337F, 1.42F, 1.46F };
            this.m_NfeImprovementTable = new float[] { 9, 9, 8, 8, 8, 8, 7 };
            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns

            this.m_LowBandGainUncertainty = 0.07F;
            this.m_HighBandGainUncertainty = 0.179F;
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for the NFA instrument.
    /// </summary> 
    public class NfaInstNFDatabase : ExaInstNFDatabase
    {
        /// <summary>
        /// NfaInstNFDatabase Constructor
        /// </summary>
        /// <param name="maxFreq">Max instrument freq</param>
        public NfaInstNFDatabase(double maxFreq) : base(maxFreq)
        { }
    }

    /// <summary>
    /// This class provides access to static resource cache data for 50 GHz NFA instruments.
    /// </summary> 
    public class Nfa50GHzInstNFDatabase : Exa50GHzInstNFDatabase
    {
        /// <summary>
        /// Nfa50GHzInstNFDatabase Constructor
        /// </summary>
        public Nfa50GHzInstNFDatabase() : base()
        { }
    }

    /// <summary>
    /// This class provides access to static resource cache data for the UXE instrument.
    /// </summary> 
    public class M9393InstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// M9393InstNFDatabase Constructor
        /// </summary>
        public M9393InstNFDatabase() : base()
        {
            // The preamp-on and preamp-off tables hold the same three values, so the preamp state
            // does not change the NF looked up for this instrument.
            this.m_InstNFTable = new float[] { 12.4F, 13.3F, 14.7F};
            this.m_InstNFNoPATable = new float[] { 12.4F, 13.3F, 14.7F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09 };
            this.m_InstMatchTable = new float[] { 2.58F };
            // This is empty while InstMatchTable has one entry, so callers must check Length
            // before reading index 0.
            this.m_NfeImprovementTable = new float[] {  };
            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            this.m_NFUncertaintyTable = new float[] { 0.02F, 0.025F, 0.03F };  // ENR1, ENR2, ENR3 as columns
            this.m_LowBandGainUncertainty = 0.1F;
            // Low and high are equal, so HighBandStartFreq has no effect here.
            this.m_HighBandGainUncertainty = 0.1F;

            // This is the only subclass that sets the property; in every other class it stays
            // null. The single range starts at 3.6e9, the same value as the base
            // HighBandStartFreq, and runs to double.MaxValue, so it has no practical upper bound.
            this.ImageResponseFreqRanges = new FreqRange[]
            {
                new FreqRange(3.6E9, double.MaxValue)
            };
        }
    }

    /// <summary>
    /// This class provides access to static resource cache data for the UXE instrument.
    /// </summary> 
    public class M9391InstNFDatabase : InstrumentNoiseFigureDatabase
    {
        /// <summary>
        /// M9391InstNFDatabase Constructor
        /// </summary>
        public M9391InstNFDatabase()
            : base()
        {
            // As with M9393, the preamp-on and preamp-off tables hold identical values, here six
            // entries over 1 to 6 GHz.
            this.m_InstNFTable = new float[] { 9.0F, 10.3F, 10.9F, 12.3F, 14.8F, 16.8F};
            this.m_InstNFNoPATable = new float[] { 9.0F, 10.3F, 10.9F, 12.3F, 14.8F, 16.8F };
            this.m_NFFreqList = new double[] { 1E+09, 2E+09, 3E+09, 4E+09, 5E+09, 6E+09 };
            this.m_InstMatchTable = new float[] { 1.41F, 1.48F, 1.42F, 1.35F, 1.16F };
            // This is empty while InstMatchTable has five entries, so it cannot be indexed
            // alongside it.
            this.m_NfeImprovementTable = new float[] { };
            // NF and ENR uncertainty dependencies
            this.m_NFUncertaintyEnrList = new double[] { 9.25, 18.5, 22.0 };

            // The per-ENR values here are larger than in every other class, which uses 0.02,
            // 0.025, 0.03 or 0.05, 0.05, 0.1.
            this.m_NFUncertaintyTable = new float[] { 0.054F, 0.102F, 0.119F };  // ENR1, ENR2, ENR3 as columns
            this.m_LowBandGainUncertainty = 0.21F;
            this.m_HighBandGainUncertainty = 0.21F;
        }
    }

}
