/*
 * Exercises how ZorroDatabase.Initialize fills a caller's Hashtable with derived bandwidth tables
 * and thresholds, and how PlatformDatabase.GetMaxAvailableIFBW picks an IF bandwidth. Each test
 * seeds a table with only the hardware keys it needs, runs initialization through the local
 * helper, and then reads the keys written back into that same table.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.SA.Types;
using Agilent.SAPhysics.HWCapability;
using Xunit;

namespace Agilent.SA.PlatformDatabase.Tests
{
    public class ZorroDatabaseTests
    {
        /// <summary>
        /// Defaults to the PXA model and a zero attenuator frequency; the seeded table is filled in
        /// place and returned so assertions can read its new keys.
        /// </summary>
        private static Hashtable Initialize(Hashtable data, PlatformDatabase.ModelId model = PlatformDatabase.ModelId.PXA, double maxElecAttenFreq = 0)
        {
            ZorroDatabase.Initialize(new CompleteEventArgs { MaxElecAttenFreq = maxElecAttenFreq }, data, model);
            return data;
        }

        [Theory]
        [InlineData(true, 510e6, 15, 212e6)]
        [InlineData(true, 160e6, 12, 133e6)]
        [InlineData(true, 140e6, 12, 116e6)]
        [InlineData(true, 85e6, 9, 70e6)]
        [InlineData(true, 40e6, 0, 0.0)]
        [InlineData(false, 0.0, 0, 0.0)]
        public void ChannelTables_FollowTheWidebandDif(bool wbdifAvailable, double maxIFBw, int count, double widest)
        {
            var data = Initialize(new Hashtable { ["WBDIFAvailable"] = wbdifAvailable, ["WBDIFMaxIFBw"] = maxIFBw });

            var channels = (double[])data["RbwChannelTable"];
            Assert.Equal(count, channels.Length);
            Assert.Equal(widest, channels.LastOrDefault());
            // The CISPR table drops the first channel entry and the MIL 3 dB table keeps all
            // channels; with a count of 0 each combined table equals its base table.
            Assert.Equal(((double[])data["RbwCisprTable"]).Concat(channels.Skip(1)), (double[])data["RbwChannelTableCispr"]);
            Assert.Equal(((double[])data["RbwMil3dbTable"]).Concat(channels), (double[])data["RbwChannelTableMil3db"]);
        }

        [Fact]
        public void FftWidths_WidenWithThe40MHzDif()
        {
            // Both setups share a 25 MHz sweep limit, so only the 40 MHz DIF differs: it appends
            // 40e6 to the widths and raises the preselected width from 25e6 to 40e6.
            var without = Initialize(new Hashtable { ["WBDIFAvailable"] = false, ["MaxInfoBWForFftSweep"] = 25e6, ["DIFB40MAvailable"] = false });
            var with = Initialize(new Hashtable
            {
                ["WBDIFAvailable"] = false,
                ["MaxInfoBWForFftSweep"] = 25e6,
                ["DIFB40MAvailable"] = true,
                ["DIFB40MCapabilities"] = new Hashtable { [CommonKeys.MaxIFBw] = 40e6 },
            });

            Assert.Equal(new[] { 4010, 28810, 167400, 411900, 7.99E6, 10e6, 25e6 }, (List<double>)without["FftWidths"]);
            Assert.Equal(25e6, without["FftWidthUwPreselected"]);
            Assert.Equal(new[] { 4010, 28810, 167400, 411900, 7.99E6, 10e6, 25e6, 40e6 }, (List<double>)with["FftWidths"]);
            Assert.Equal(40e6, with["FftWidthUwPreselected"]);
        }

        [Fact]
        public void FftWidths_AreLeftUnsetWithoutAStandardDif()
        {
            // With only WBDIFAvailable seeded, initialization writes no FftWidths key at all.
            var data = Initialize(new Hashtable { ["WBDIFAvailable"] = false });

            Assert.False(data.ContainsKey("FftWidths"));
        }

        [Fact]
        public void HighBandThreshold_IsFixedForCxaAndElseFollowsTheElectronicAttenuator()
        {
            // CXA keeps 3 GHz despite a 5 GHz attenuator, PXA takes the 5 GHz, and PXA with the
            // zero default gets 3.6 GHz; FftWidthHi is 411.9 kHz for CXA_m and -1 for PXA.
            Assert.Equal(3e9, Initialize(new Hashtable { ["WBDIFAvailable"] = false }, PlatformDatabase.ModelId.CXA, 5e9)["HighBandThreshold"]);
            Assert.Equal(411.9E3, Initialize(new Hashtable { ["WBDIFAvailable"] = false }, PlatformDatabase.ModelId.CXA_m)["FftWidthHi"]);
            Assert.Equal(5e9, Initialize(new Hashtable { ["WBDIFAvailable"] = false }, PlatformDatabase.ModelId.PXA, 5e9)["HighBandThreshold"]);
            Assert.Equal(3.6e9, Initialize(new Hashtable { ["WBDIFAvailable"] = false })["HighBandThreshold"]);
            Assert.Equal(-1.0, Initialize(new Hashtable { ["WBDIFAvailable"] = false })["FftWidthHi"]);
        }

        [Fact]
        public void GetMaxAvailableIFBW_TakesTheWiderOfInitialAndCapability()
        {
            var pdb = new Hashtable { ["Caps"] = new Hashtable { [CommonKeys.MaxIFBw] = 40e6 } };

            // The larger value wins: 25e6 against a 40e6 capability gives 40e6, 160e6 stays 160e6,
            // and a missing key returns the initial value.
            Assert.Equal(40e6, PlatformDatabase.GetMaxAvailableIFBW(pdb, 25e6, "Caps"));
            Assert.Equal(160e6, PlatformDatabase.GetMaxAvailableIFBW(pdb, 160e6, "Caps"));
            Assert.Equal(25e6, PlatformDatabase.GetMaxAvailableIFBW(pdb, 25e6, "Missing"));
        }
    }
}
