/*
 * Initialize fills a shared Hashtable with lookup data for one instrument model: 1-2-5 frequency
 * step sequences, several resolution and video bandwidth sets, channel-bandwidth tables sized from
 * the wideband IF capability, a high-band threshold, per-detector point budgets and FFT segment
 * widths. It reads entries that must already be in the table ("WBDIFAvailable", "WBDIFMaxIFBw",
 * optionally "MaxInfoBWForFftSweep" and then "DIFB40MAvailable"). It writes every result back into
 * the same table under fixed string keys. The arrays are built fresh on each call and stored by
 * reference, so a caller that edits a returned array changes what the table holds.
 */
using Agilent.SA.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.SAPhysics;

namespace Agilent.SA.PlatformDatabase
{
    /// <summary>
    /// Holds no state of its own; all output goes into the Hashtable passed to Initialize.
    /// </summary>
    public class ZorroDatabase
    {
        /// <summary>
        /// The model picks the high-band threshold and FftWidthHi; from hwCapability only
        /// MaxElecAttenFreq is read. Casting a missing "WBDIFAvailable" or "WBDIFMaxIFBw" entry to
        /// a value type throws, so those keys must be set before this runs.
        /// </summary>
        public static void Initialize(Agilent.SAPhysics.HWCapability.CompleteEventArgs hwCapability, Hashtable data, PlatformDatabase.ModelId model)
        {
            // Ascending 1-2-5 steps from 10 Hz up to 20 GHz (29 values), with a final 27 GHz entry
            // that breaks the pattern, for 30 entries in all.
            double[] stepUp125Seq = new double[]
            {
                10.0,
                20.0,
                50.0,
                100.0,
                200.0,
                500.0,
                1000.0,
                2000.0,
                5000.0,
                10000.0,
                20000.0,
                50000.0,
                100000.0,
                200000.0,
                500000.0,
                1000000.0,
                2000000.0,
                5000000.0,
                10000000.0,
                20000000.0,
                50000000.0,
                100000000.0,
                200000000.0,
                500000000.0,
                1000000000.0,
                2000000000.0,
                5000000000.0,
                10000000000.0,
                20000000000.0,
                27000000000.0      // 27 GHz
            };

            // The exact reverse of the ascending sequence, 27 GHz down to 10 Hz. It is kept as a
            // separate array so callers can walk downward by index without reversing anything.
            double[] stepDown125Seq = new double[]
            {
                27000000000.0,     // 27 GHz
                20000000000.0,
                10000000000.0,
                5000000000.0,
                2000000000.0,
                1000000000.0,
                500000000.0,
                200000000.0,
                100000000.0,
                50000000.0,
                20000000.0,
                10000000.0,
                5000000.0,
                2000000.0,
                1000000.0,
                500000.0,
                200000.0,
                100000.0,
                50000.0,
                20000.0,
                10000.0,
                5000.0,
                2000.0,
                1000.0,
                500.0,
                200.0,
                100.0,
                50.0,
                20.0,
                10.0
            };

            // Follows the E24 preferred-number steps, 1, 1.1, 1.2 ... 9.1 per decade, from 1 Hz up
            // to 3 MHz. Above that the steps coarsen to 4, 5, 6, 8 and 10 MHz, and the list ends
            // at 25 MHz.
            double[] setTenPercent = new double[]
            {
                1,   1.1,  1.2,  1.3,  1.5,  1.6,  1.8,  2,   2.2,  2.4,  2.7,
                3,   3.3,  3.6,  3.9,  4.3,  4.7,  5.1,  5.6,  6.2,  6.8,  7.5,
                8.2, 9.1,  10,   11,   12,   13,   15,   16,   18,   20,   22,
                24,  27,   30,   33,   36,   39,   43,   47,   51,   56,   62,
                68,  75,   82,   91,   100,  110,  120,  130,  150,  160,  180,
                200, 220,  240,  270,  300,  330,  360,  390,  430,  470,  510,
                560, 620,  680,  750,  820,  910,  1000, 1100, 1200, 1300, 1500,
                1600,1800, 2000, 2200, 2400, 2700, 3000, 3300, 3600, 3900, 4300,
                4700, 5100, 5600, 6200, 6800, 7500, 8200, 9100, 10000, 11000, 12000,
                13000, 15000, 16000, 18000, 20000, 22000, 24000, 27000, 30000, 33000, 36000,
                39000, 43000, 47000, 51000, 56000, 62000, 68000, 75000, 82000, 91000, 100000,
                110000, 120000, 130000, 150000, 160000, 180000, 200000, 220000, 240000, 270000,
                300000, 330000, 360000, 390000, 430000, 470000, 510000, 560000, 620000, 680000, 750000,
                820000, 910000, 1000000, 1100000, 1200000, 1300000, 1500000, 1600000, 1800000,
                2000000, 2200000, 2400000, 2700000, 3000000, 4000000, 5000000, 6000000, 8000000,
                10000000, 25000000
            };

            // Matches the RBW ten-percent set step for step up to 8 MHz. It then jumps straight to
            // 50 MHz instead of 10 and 25 MHz, so the two lists differ in length and top value.
            double[] setRpgTenPercent = new double[]
            {
                1.0,1.1,1.2,1.3,1.5,1.6,1.8,2.0,2.2,2.4,2.7,3.0,3.3,3.6,
                3.9,4.3,4.7,5.1,5.6,6.2,6.8,7.5,8.2,9.1,10.0,11.0,12.0,13.0,15.0,
                16.0,18.0,20.0,22.0,24.0,27.0,30.0,33.0,36.0,39.0,43.0,47.0,51.0,
                56.0,62.0,68.0,75.0,82.0,91.0,100.0,110.0,120.0,130.0,150.0,160.0,
                180.0,200.0,220.0,240.0,270.0,300.0,330.0,360.0,390.0,430.0,470.0,
                510.0,560.0,620.0,680.0,750.0,820.0,910.0,1000.0,1100.0,1200.0,1300.0,
                1500.0,1600.0,1800.0,2000.0,2200.0,2400.0,2700.0,3000.0,3300.0,3600.0,
                3900.0,4300.0,4700.0,5100.0,5600.0,6200.0,6800.0,7500.0,8200.0,9100.0,
                10000.0,11000.0,12000.0,13000.0,15000.0,16000.0,18000.0,20000.0,22000.0,
                24000.0,27000.0,30000.0,33000.0,36000.0,39000.0,43000.0,47000.0,51000.0,
                56000.0,62000.0,68000.0,75000.0,82000.0,91000.0,100000.0,110000.0,120000.0,
                130000.0,150000.0,160000.0,180000.0,200000.0,220000.0,240000.0,270000.0,
                300000.0,330000.0,360000.0,390000.0,430000.0,470000.0,510000.0,560000.0,620000.0,
                680000.0,750000.0,820000.0,910000.0,1000000.0,1100000.0,1200000.0,1300000.0,
                1500000.0,1600000.0,1800000.0,2000000.0,2200000.0,2400000.0,2700000.0,3000000.0,
                4000000.0,5000000.0,6000000.0,8000000.0,50000000.0
            };

            // This table, the noise table and the impulse table each hold 160 values.
            double[] sixdBtable = new double[]    // Quasi-Peak 6dB Bandwidth Set Table
            {
                1.41,    1.55,    1.69,    1.83,    2.11,    2.25,    2.53,    2.81,
                3.09,    3.38,    3.8,     4.22,    4.64,    5.06,    5.49,    6.05,
                6.61,    7.17,    7.87,    8.72,    9.55,    10.5,    11.5,    12.8,
                14.0,    15.4,    16.9,    18.3,    21.1,    22.5,    25.3,    28.1,
                30.9,    33.8,    38.0,    42.3,    46.3,    50.7,    54.9,    60.5,
                66.1,    71.7,    78.9,    87.3,    95.5,    106.0,   115.0,   128.0,
                141.0,   154.0,   169.0,   183.0,   211.0,   225.0,   253.0,   281.0,
                309.0,   337.0,   380.0,   422.0,   463.0,   507.0,   550.0,   605.0,
                662.0,   719.0,   789.0,   872.0,   958.0,   1060.0,  1150.0,  1280.0,
                1410.0,  1550.0,  1690.0,  1830.0,  2110.0,  2260.0,  2540.0,  2820.0,
                3100.0,  3380.0,  3800.0,  4230.0,  4650.0,  5060.0,  5480.0,  6070.0,
                6620.0,  7160.0,  7870.0,  8740.0,  9580.0,  10500.0, 11500.0, 12800.0,
                14100.0, 15400.0, 16900.0, 18300.0, 21200.0, 22400.0, 25200.0, 28400.0,
                31200.0, 33800.0, 38100.0, 42100.0, 46800.0, 50100.0, 54800.0, 61100.0,
                66200.0, 72300.0, 79500.0, 86300.0, 96500.0, 106000.0,114000.0,129000.0,
                140000.0,154000.0,169000.0,182000.0,210000.0,223000.0,253000.0,280000.0,
                308000.0,336000.0,380000.0,420000.0,467000.0,506000.0,550000.0,599000.0,
                660000.0,715000.0,786000.0,867000.0,952000.0,1.05e+06,1.14e+06,1.27e+06,
                1.40e+06,1.53e+06,1.66e+06,1.80e+06,2.06e+06,2.19e+06,2.51e+06,2.75e+06,
                3.00e+06,3.30e+06,3.63e+06,4.09e+06,5.30e+06,5.78e+06,6.31e+06,8.07e+06
            };

            double[] noiseTable = new double[]    // Quasi-Peak Noise Bandwidth Set Table
            {
                1.06,    1.16,    1.27,    1.37,    1.59,    1.69,    1.90,    2.12,
                2.33,    2.54,    2.86,    3.17,    3.49,    3.81,    4.12,    4.55,
                4.97,    5.39,    5.92,    6.56,    7.18,    7.93,    8.66,    9.64,
                10.6,    11.6,    12.7,    13.7,    15.9,    16.9,    19.1,    21.1,
                23.2,    25.4,    28.6,    31.8,    34.8,    38.1,    41.3,    45.5,
                49.7,    53.9,    59.3,    65.6,    71.8,    79.4,    86.8,    96.4,
                106.0,   116.0,   127.0,   137.0,   159.0,   169.0,   190.0,   211.0,
                232.0,   254.0,   286.0,   317.0,   348.0,   381.0,   413.0,   455.0,
                498.0,   540.0,   593.0,   655.0,   720.0,   794.0,   866.0,   964.0,
                1060.0,  1160.0,  1270.0,  1380.0,  1590.0,  1700.0,  1910.0,  2120.0,
                2330.0,  2540.0,  2860.0,  3180.0,  3490.0,  3810.0,  4120.0,  4560.0,
                4980.0,  5390.0,  5920.0,  6570.0,  7200.0,  7920.0,  8660.0,  9640.0,
                10600.0, 11600.0, 12700.0, 13700.0, 15900.0, 16800.0, 19000.0, 21300.0,
                23400.0, 25400.0, 28700.0, 31700.0, 35200.0, 37700.0, 41200.0, 46000.0,
                49800.0, 54300.0, 59800.0, 64900.0, 72600.0, 79700.0, 86000.0, 97300.0,
                105000.0,116000.0,127000.0,137000.0,158000.0,168000.0,190000.0,211000.0,
                232000.0,253000.0,286000.0,316000.0,352000.0,380000.0,414000.0,451000.0,
                497000.0,538000.0,592000.0,653000.0,717000.0,791000.0,859000.0,960000.0,
                1.06e+06,1.15e+06,1.26e+06,1.36e+06,1.56e+06,1.66e+06,1.91e+06,2.10e+06,
                2.30e+06,2.54e+06,2.81e+06,3.18e+06,4.23e+06,4.81e+06,5.50e+06,7.21e+06
            };

            double[] impulseTable = new double[]    // Impulse Bandwidth Set Table
            {
                1.49,    1.63,    1.77,    1.92,    2.22,    2.37,    2.66,    2.96,    3.25,
                3.55,    3.99,    4.44,    4.88,    5.32,    5.77,    6.36,    6.95,    7.54,
                8.27,    9.17,    10.0,    11.1,    12.1,    13.5,    14.8,    16.2,    17.7,
                19.2,    22.2,    23.7,    26.6,    29.5,    32.5,    35.5,    40.0,    44.5,
                48.7,    53.3,    57.7,    63.6,    69.5,    75.3,    83.0,    91.7,    100.0,
                111.0,   121.0,   135.0,   148.0,   162.0,   178.0,   192.0,   222.0,   237.0,
                266.0,   295.0,   325.0,   355.0,   400.0,   444.0,   487.0,   533.0,   578.0,
                636.0,   696.0,   755.0,   829.0,   916.0,   1010.0,  1110.0,  1210.0,  1350.0,
                1480.0,  1630.0,  1780.0,  1930.0,  2220.0,  2370.0,  2670.0,  2960.0,  3260.0,
                3560.0,  4000.0,  4440.0,  4890.0,  5320.0,  5760.0,  6380.0,  6960.0,  7530.0,
                8270.0,  9180.0,  10100.0, 11100.0, 12100.0, 13500.0, 14800.0, 16200.0, 17800.0,
                19200.0, 22300.0, 23500.0, 26500.0, 29800.0, 32800.0, 35600.0, 40100.0, 44300.0,
                49200.0, 52700.0, 57600.0, 64300.0, 69600.0, 76000.0, 83600.0, 90800.0, 101000.0,
                111000.0,120000.0,136000.0,147000.0,162000.0,178000.0,192000.0,221000.0,235000.0,
                266000.0,295000.0,324000.0,353000.0,400000.0,441000.0,491000.0,532000.0,578000.0,
                629000.0,693000.0,750000.0,826000.0,912000.0,1e+06,1.1e+06,1.19e+06,1.34e+06,
                1.47e+06,1.61e+06,1.75e+06,1.89e+06,2.17e+06,2.39e+06,2.63e+06,2.88e+06,3.14e+06,
                3.45e+06,3.78e+06,4.22e+06,5.30e+06,5.41e+06,5.82e+06,6.90e+06
            };

            // Starts at 3 Hz rather than 1 Hz. Above 300 kHz it skips many E24 steps (360 kHz, 470
            // kHz and others are absent) before ending at 25 MHz.
            double[] flattopTable = new double[]    // Flat-Top RBW Set Table
            {
                3.0,  3.3,  3.6,  3.9,  4.3,  4.7,  5.1,  5.6,  6.2,  6.8,  7.5,  8.2,
                9.1,  10,   11,   12,   13,   15,   16,   18,   20,   22,   24,   27,
                30,   33,   36,   39,   43,   47,   51,   56,   62,   68,   75,   82,
                91,   100,  110,  120,  130,  150,  160,  180,  200,  220,  240,  270,
                300,  330,  360,  390,  430,  470,  510,  560,  620,  680,  750,  820,
                910,  1000, 1100, 1200, 1300, 1500, 1600, 1800, 2000, 2200, 2400, 2700,
                3000, 3300, 3600, 3900, 4300, 4700, 5100, 5600, 6200, 6800, 7500, 8200,
                9100, 10000, 11000, 12000, 13000, 15000, 16000, 18000, 20000, 22000, 24000, 27000,
                30000, 33000, 36000, 39000, 43000, 47000, 51000, 56000, 62000, 68000, 75000, 82000,
                91000, 100000, 110000, 120000, 130000, 150000, 160000, 180000, 200000, 220000, 240000, 270000,
                300000, 330000, 390000, 430000, 510000, 620000, 750000, 1e+06, 1.5e+06, 3e+06, 4e+06, 5e+06,
                6e+06, 8e+06, 10e+06, 25e+06
            };

            // Fourteen nominal values. The three 3 dB sets below also have 14 entries each, one
            // per position in this table.
            double[] cisprTable = new double[]    // CISPR-style RBW Set, no custom
            {
                10.0, 30.0, 100.0, 200.0, 300.0, 1000.0, 3000.0, 9000.0, 30000.0, 120000.0, 300000.0, 1000000.0, 3000000.0, 10000000.0
            };

            // The three 3 dB variants differ only in a few positions. The CISPR3db set uses 91 kHz
            // where this one has 75 kHz. The RmsAvg set also has 130 Hz instead of 150 Hz and 6.8
            // kHz instead of 6.2 kHz.
            double[] cisprTable3db = new double[]    // CISPR-style RBW Set, no custom (3dB)
            {
                6.8, 20.0, 68.0, 150.0, 200.0, 680.0, 2000.0, 6200.0, 20000.0, 75000.0, 200000.0, 680000.0, 2000000.0, 8000000.0
            };

            double[] cisprTableCispr3db = new double[]    // CISPR3db-style RBW Set, no custom
            {
                6.8, 20.0, 68.0, 150.0, 200.0, 680.0, 2000.0, 6200.0, 20000.0, 91000.0, 200000.0, 680000.0, 2000000.0, 8000000.0
            };

            double[] cisprTableCispr3dbRmsAvg = new double[]    // CISPR3db-RmsAvg-style RBW Set, no custom
            {
                6.8, 20.0, 68.0, 130.0, 200.0, 680.0, 2000.0, 6800.0, 20000.0, 91000.0, 200000.0, 680000.0, 2000000.0, 8000000.0
            };

            // Thirteen values; the 3 dB variant below has the same count.
            double[] milTable = new double[]    // Mil-style RBW Set, no custom
            {
                10.0, 30.0, 100.0, 300.0, 1000.0, 3000.0, 10000.0, 30000.0, 100000.0, 300000.0, 1000000.0, 3000000.0, 10000000.0
            };

            double[] milTable3db = new double[]    // Mil-style RBW Set, no custom (3dB)
            {
                6.8, 20.0, 68.0, 200.0, 680.0, 2000.0, 6800.0, 20000.0, 68000.0, 200000.0, 680000.0, 2000000.0, 8000000.0
            };

            // Each array is published under its key here. Later code in this method reads
            // cisprTable, cisprTable3db, milTable and milTable3db again through the local
            // variables, not through the table.
            data["StepUp125Seq"] = stepUp125Seq;
            data["StepDown125Seq"] = stepDown125Seq;
            data["RbwSetTenPercent"] = setTenPercent;
            data["RbwSixdBTable"] = sixdBtable;
            data["RbwNoiseTable"] = noiseTable;
            data["RbwImpulseTable"] = impulseTable;
            data["RbwFlattopTable"] = flattopTable;
            data["RbwCisprTable"] = cisprTable;
            data["RbwCispr3dbTable"] = cisprTable3db;
            data["RbwCisprPeak3dbTable"] = cisprTableCispr3db;
            data["RbwCisprRmsAvg3dbTable"] = cisprTableCispr3dbRmsAvg;
            data["RbwMilTable"] = milTable;
            data["RbwMil3dbTable"] = milTable3db;
            // The RPG set is stored under a Vbw key even though its values track the RBW
            // ten-percent set.
            data["VbwSetRpgTenPercent"] = setRpgTenPercent;
            // Value is in seconds.
            data["SweepTimeDefault"] = 0.01; // 10 msec
            
            // Define Channel BW set
            double[] rbwChannelTable;
            // The channel table is chosen by the first threshold the maximum IF bandwidth meets.
            // For example, exactly 1.6e8 takes the 160 MHz row ending at 133 MHz, 1.5e8 falls
            // through to the 140 MHz row ending at 116 MHz, and anything below 85e6 gets an empty
            // table.
            if ((bool)data["WBDIFAvailable"])
            {
                // Read only when wideband IF is reported available, so this key need not exist on
                // narrowband hardware.
                double maxifBandWidth = (double)data["WBDIFMaxIFBw"];
                if (maxifBandWidth >= 2.55E8)
                {
                    rbwChannelTable = new double[]{   // Max IF BW >= 255 MHz
                        10e6, 15e6, 20e6, 25e6, 30e6, 40e6, 50e6, 60e6, 70e6, 80e6, 100e6, 133e6, 150e6, 200e6, 212e6};
                }
                else if (maxifBandWidth >= 1.6E8)
                {
                    rbwChannelTable = new double[]{ // Max IF BW = 160 MHz
                        10e6, 15e6, 20e6, 25e6, 30e6, 40e6, 50e6, 60e6, 70e6, 80e6, 100e6, 133e6};
                }
                else if (maxifBandWidth >=1.4E8)
                {
                    rbwChannelTable = new double[]{ // Max IF BW = 140 MHz
                        10e6, 15e6, 20e6, 25e6, 30e6, 40e6, 50e6, 60e6, 70e6, 80e6, 100e6, 116e6};
                }
                else if (maxifBandWidth >=85E6)
                {
                    rbwChannelTable = new double[]{ // Max IF BW = 85 MHz
                        10e6, 15e6, 20e6, 25e6, 30e6, 40e6, 50e6, 60e6, 70e6};
                }
                else rbwChannelTable = new double[]{};
            }
            else
            {
                // An empty table still flows through the concatenations below; each combined table
                // then equals its base table.
                rbwChannelTable = new double[]{}; // Narrowband HW
            }
            // The combined channel tables below are built after this and do not share storage with
            // it; ToArray makes new arrays.
            data["RbwChannelTable"] = rbwChannelTable;
            // Skip(1) drops the leading 10 MHz channel entry because the CISPR set already ends at
            // 10 MHz, which prevents a duplicate. With the 85 MHz channel table, the result is the
            // 14 CISPR values followed by 15 MHz through 70 MHz, 22 entries in total.
            double[] rbwChannelCisprTable = cisprTable.Concat(rbwChannelTable.Skip(1)).ToArray(); // For 4KC
            data["RbwChannelTableCispr"] = rbwChannelCisprTable;
            // Same duplicate removal as above: the Mil set also ends at 10 MHz, so the first
            // channel entry is skipped.
            double[] rbwChannelMilTable = milTable.Concat(rbwChannelTable.Skip(1)).ToArray(); // For 4KD
            data["RbwChannelTableMil"] = rbwChannelMilTable;
            // No Skip here, because the 3 dB sets end at 8 MHz, below the first 10 MHz channel
            // entry. The full channel table is appended.
            double[] rbwChannelCisprTable3db = cisprTable3db.Concat(rbwChannelTable).ToArray(); // For 4KH
            data["RbwChannelTableCispr3db"] = rbwChannelCisprTable3db;
            // Appends the whole channel table for the same reason: the Mil 3 dB set tops out at 8
            // MHz.
            double[] rbwChannelMilTable3db = milTable3db.Concat(rbwChannelTable).ToArray(); // For 4KI
            data["RbwChannelTableMil3db"] = rbwChannelMilTable3db;

            //  Define HighBandThreshold.
            switch (model)
            {
                // Both CXA model IDs share a fixed 3 GHz threshold and ignore the hardware
                // capability value.
                case PlatformDatabase.ModelId.CXA:
                case PlatformDatabase.ModelId.CXA_m:
                    data["HighBandThreshold"] = 3e9;  // 3GHz
                    break;
                default:
                    // For other models the threshold comes from the reported electronic-attenuator
                    // frequency limit. A value of zero is treated as not reported and replaced by
                    // 3.6 GHz.
                    double hb = hwCapability.MaxElecAttenFreq;
                    if (hb == 0) hb = 3.6e9;  // allowance for Elec/Attn crossover region
                    data["HighBandThreshold"] = hb;
                    break;
            }

            //  Define detectors and points per detector
            data["TotalDetectorPoints"] = 4;
            //  PointsPerDetector:  Key=Detector, Value=int
            Dictionary<Detector, int> points = new Dictionary<Detector, int>();
            // Each detector is charged a number of detector points, either 1 or 2, against the
            // TotalDetectorPoints budget set just above.
            points[Detector.Average] = 2;
            points[Detector.RmsAvg] = 1;
            points[Detector.NormalLog] = 2;
            points[Detector.Positive] = 1;
            points[Detector.Sample] = 1;
            points[Detector.Negative] = 1;
            points[Detector.NormalVoltage] = 1;
            points[Detector.Peak] = 1;
            data["PointsPerDetector"] = points;
            // The VBW point budget works like the detector one: each detector below costs 1 or 2
            // of these two points.
            data["TotalVbwPoints"] = 2;

            // The VBW costs are not the same as the detector costs. For example, Average costs 2
            // detector points but 1 VBW point, while RmsAvg and Negative cost 1 detector point but
            // 2 VBW points.
            Dictionary<Detector,int> vbwPoints = new Dictionary<Detector,int>();
            vbwPoints[Detector.Average] = 1;
            vbwPoints[Detector.RmsAvg] = 2;
            vbwPoints[Detector.NormalLog] = 2;
            vbwPoints[Detector.Positive] = 1;
            vbwPoints[Detector.Sample] = 1;
            vbwPoints[Detector.Negative] = 2;
            vbwPoints[Detector.NormalVoltage] = 1;
            vbwPoints[Detector.Peak] = 1;
            data["VbwPointsPerDetector"] = vbwPoints;

            // True for Positive, Sample, NormalVoltage and Peak. The averaging detectors,
            // NormalLog and Negative are marked false.
            Dictionary<Detector, bool> sharable = new Dictionary<Detector, bool>();
            sharable[Detector.Average] = false;
            sharable[Detector.RmsAvg] = false;
            sharable[Detector.NormalLog] = false;
            sharable[Detector.Positive] = true;
            sharable[Detector.Sample] = true;
            sharable[Detector.Negative] = false;
            sharable[Detector.NormalVoltage] = true;
            sharable[Detector.Peak] = true;
            data["SharableVbw"] = sharable;

            // A separate cap on how many detectors may run at once, independent of the point
            // budgets above.
            data["MaxNumDetectors"] = 3;

            data["ZoomSearchMaxFOS"] = 0.005; // 0.5 %

            // FFT sweep differs from analyzer sweep
            if (data["MaxInfoBWForFftSweep"] != null) // if the database is available to us
            {
                // When MaxInfoBWForFftSweep is absent, neither FftWidths nor FftWidthUwPreselected
                // is written. Once it is present, DIFB40MAvailable must be too, since it is cast
                // to bool without a null check.
                double maxInfoBw = (double)data["MaxInfoBWForFftSweep"];
                if ((bool)data["DIFB40MAvailable"])
                {
                    // When the 40 MHz digital IF is available, the starting bandwidth is replaced
                    // by whatever the helper returns for the DIFB40MCapabilities entry.
                    maxInfoBw = PlatformDatabase.GetMaxAvailableIFBW(data, maxInfoBw,
                        "DIFB40MCapabilities");
                }

                // Six base widths always appear, and larger ones are appended by threshold. With
                // maxInfoBw = 40e6, 25 and 40 MHz are added but not maxInfoBw itself, since 40e6
                // is not above 41e6, giving 8 entries. With 160e6, 25 MHz, 40 MHz and 160 MHz are
                // added. With 3e8, 254 MHz is added before 300 MHz.
                List<double> listFftWidths = new List<double>(new double[] { 4010, 28810, 167400, 411900, 7.99E6, 10e6 });
                if (maxInfoBw >= 25E6) listFftWidths.Add(25E6);
                if (maxInfoBw >= 40E6) listFftWidths.Add(40E6);
                if (maxInfoBw > 2.6E8) listFftWidths.Add(254E6);
                // maxInfoBw is appended after 254 MHz. For values between 41 MHz and 260 MHz it
                // becomes the last entry.
                if (maxInfoBw > 41E6) listFftWidths.Add(maxInfoBw); // prepare for special instrument
                // Stored as a List<double>, not an array like the other width tables.
                data["FftWidths"] = listFftWidths;
                // Takes the last width, capped at 40 MHz. For example, a list ending at 160 MHz
                // gives 40 MHz, while a list ending at 10 MHz, when maxInfoBw is below 25e6, gives
                // 10 MHz.
                data["FftWidthUwPreselected"] = System.Math.Min(listFftWidths.Last(), 40E6);
            }

            if (model == PlatformDatabase.ModelId.CXA || model == PlatformDatabase.ModelId.CXA_m)
            {
                // 411.9 kHz is one of the base FFT widths above. Every other model gets -1.0.
                data["FftWidthHi"] = 411.9E3;
            }
            else data["FftWidthHi"] = -1.0;

            // Equals the 7.99 MHz base FFT width.
            data["NarrowbandCutoff"] = 7.99E6;
        }
    }
}
