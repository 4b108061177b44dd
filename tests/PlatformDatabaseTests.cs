/*
 * Builds a PlatformDatabase from an ISystemApplication registered with InstrumentServiceProvider
 * and a physics factory that answers from a SimulatedInstrument, then checks the keys the database
 * fills. Each test edits m_instrument, may set the static UsbSimulateExtDif, calls Construct, and
 * reads entries through the indexer or Items. The factory keeps a reference to the same
 * SimulatedInstrument, so changes made after construction reach the database on Update. Dispose
 * clears both pieces of static state, so no test sees another test's model or USB simulation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.Physics;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SAPhysics;
using Keysight.SA.InstConfInterfaces;
using Xunit;

namespace Agilent.SA.PlatformDatabase.Tests
{
    /// <summary>
    /// Constructs PlatformDatabase as the host does. Its hardware data and the service provider are
    /// one per process, so these tests run one after the other, in this one class.
    /// </summary>
    public class PlatformDatabaseTests : IDisposable
    {
        /// <summary>
        /// A settable ISystemApplication, so that Construct can choose the model and product family
        /// for each test.
        /// </summary>
        private class SystemApplication : ISystemApplication
        {
            public ProductFamilyEnum ProductFamily { get; set; }
            public string Model { get; set; }
        }

        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts from this 26.5e9
        /// Hz instrument with a 5e9 Hz attenuator and empty lists.
        /// </summary>
        private readonly SimulatedInstrument m_instrument = new SimulatedInstrument { MaxFrequency = 26.5e9, MaxElecAttenFreq = 5e9 };

        public void Dispose()
        {
            // Registering null removes the service, so a model set by this test cannot reach a
            // later construction in the same process.
            InstrumentServiceProvider.AddService<ISystemApplication>(null);
            // UsbSimulateExtDif is static; if it stayed set, every later construction would get
            // the simulated USB data.
            PlatformDatabase.UsbSimulateExtDif = false;
        }

        /// <summary>
        /// A DIF capability table with only the Name and MaxIFBw keys.
        /// </summary>
        private static Hashtable Dif(string name, double maxIFBw)
        {
            return new Hashtable { [CommonKeys.Name] = name, [CommonKeys.MaxIFBw] = maxIFBw };
        }

        private PlatformDatabase Construct(string model, ProductFamilyEnum family = ProductFamilyEnum.XSeries)
        {
            // A null model removes the service rather than registering an application whose Model
            // is null.
            InstrumentServiceProvider.AddService<ISystemApplication>(model == null ? null : new SystemApplication { Model = model, ProductFamily = family });
            // The database reaches m_instrument only through this factory, passed in via
            // PhysicsRequesetFactoryWrapper.
            return new PlatformDatabase(new PhysicsRequesetFactoryWrapper(new PhysicsRequestFactory(m_instrument)), null);
        }

        /// <summary>
        /// Each row pairs a model with the LO mapping, noise figure database and two thresholds it
        /// should produce. N9000B is the only row with a HighBandThreshold of 3e9 and an FftWidthHi
        /// other than -1. The bare prefix "N90" gives SingleLoop with the Exa database, and a
        /// missing application gives the same pairing as N9030B.
        /// </summary>
        [Theory]
        [InlineData("N9030B", typeof(DdsLoopLoMapping), typeof(PxaInstNFDatabase), 5e9, -1.0)]
        [InlineData("N9020B", typeof(DualLoopLoMapping), typeof(MxaInstNFDatabase), 5e9, -1.0)]
        [InlineData("N9000B", typeof(SingleLoopLoMapping), typeof(Cxa26GHzInstNFDatabase), 3e9, 411.9e3)]
        [InlineData("M9421A", typeof(FixedLoMapping), typeof(M9421InstNFDatabase), 5e9, -1.0)]
        [InlineData("N90", typeof(SingleLoopLoMapping), typeof(ExaInstNFDatabase), 5e9, -1.0)]
        [InlineData(null, typeof(DdsLoopLoMapping), typeof(PxaInstNFDatabase), 5e9, -1.0)]
        public void Model_ChoosesLoMappingNoiseFigureDataAndThresholds(string model, Type loMapping, Type noiseFigureData, double highBandThreshold, double fftWidthHi)
        {
            var platform = Construct(model);

            Assert.IsType(loMapping, platform["LOMapping"]);
            Assert.IsType(noiseFigureData, platform[CommonKeys.InstrumentNoiseFigureData]);
            Assert.Equal(highBandThreshold, platform["HighBandThreshold"]);
            Assert.Equal(fftWidthHi, platform["FftWidthHi"]);
        }

        /// <summary>
        /// A MaxFrequency of 110e9 comes out as a StopDefaultNominal of 90e9, so the stop value is
        /// capped there. The 50e9 and 110e9 rows both use the 50 GHz databases.
        /// </summary>
        [Theory]
        [InlineData(26.5e9, 26.5e9, typeof(PxaInstNFDatabase), typeof(PxaInstMmrDatabase))]
        [InlineData(50e9, 50e9, typeof(Pxa50GHzInstNFDatabase), typeof(Pxa50GHzInstMmrDatabase))]
        [InlineData(110e9, 90e9, typeof(Pxa50GHzInstNFDatabase), typeof(Pxa50GHzInstMmrDatabase))]
        public void StopFrequency_IsCappedAndChoosesTheDatabases(double maxFrequency, double stopDefaultNominal, Type noiseFigureData, Type mmrData)
        {
            m_instrument.MaxFrequency = maxFrequency;

            var platform = Construct("N9030B");

            Assert.Equal(stopDefaultNominal, platform[CommonKeys.StopDefaultNominal]);
            // The indexer and Items must agree; the string literal equals
            // CommonKeys.StopDefaultNominal because each key is its own name.
            Assert.Equal(stopDefaultNominal, platform.Items["StopDefaultNominal"]);
            Assert.IsType(noiseFigureData, platform[CommonKeys.InstrumentNoiseFigureData]);
            Assert.IsType(mmrData, platform[CommonKeys.InstrumentMmrData]);
        }

        [Fact]
        public void Difs_SetTheirKeysAndWidenTheTables()
        {
            // Two standard DIFs, a 40e6 medium band IF and a 160e6 wide band IF.
            m_instrument.DIFCapabilities.Add(Dif("DIF10MHz", 10e6));
            m_instrument.DIFCapabilities.Add(Dif("DIF25MHz", 25e6));
            m_instrument.DIFCapabilities.Add(Dif("MediumBandIF", 40e6));
            m_instrument.DIFCapabilities.Add(Dif("WideBandIF", 160e6));

            var platform = Construct("N9030B");

            // WideBandIF sets WBDIFAvailable and supplies 160e6 as WBDIFMaxIFBw, while
            // MaxInfoBWForFftSweep takes 25e6 from DIF25MHz rather than from the widest DIF.
            Assert.Equal(true, platform["WBDIFAvailable"]);
            Assert.Equal(160e6, platform["WBDIFMaxIFBw"]);
            Assert.Equal(25e6, platform["MaxInfoBWForFftSweep"]);
            // MediumBandIF at 40e6 is published as DIFB40M together with its capability table, and
            // its width joins FftWidths.
            Assert.Equal(true, platform["DIFB40MAvailable"]);
            Assert.Equal(40e6, ((Hashtable)platform["DIFB40MCapabilities"])[CommonKeys.MaxIFBw]);
            // With these DIFs the RBW channel table ends at 133e6; with DIF10MHz alone it is
            // empty.
            Assert.Equal(133e6, ((double[])platform["RbwChannelTable"])[^1]);
            Assert.Contains(40e6, (List<double>)platform["FftWidths"]);
        }

        [Fact]
        public void Difs_OnlyTheNarrowStandardDifLeavesTheTablesNarrow()
        {
            m_instrument.DIFCapabilities.Add(Dif("DIF10MHz", 10e6));

            var platform = Construct("N9030B");

            Assert.Equal(false, platform["WBDIFAvailable"]);
            Assert.Equal(false, platform["DIFB40MAvailable"]);
            Assert.Equal(10e6, platform["MaxInfoBWForFftSweep"]);
            Assert.Empty((double[])platform["RbwChannelTable"]);
            // With DIF10MHz alone, FftWidths is exactly these six values and ends at that DIF's
            // 10e6.
            Assert.Equal(new[] { 4010, 28810, 167400, 411900, 7.99E6, 10e6 }, (List<double>)platform["FftWidths"]);
        }

        [Fact]
        public void Difs_NoStandardDifLeavesFftSweepUnset()
        {
            var platform = Construct("N9030B");

            // With no DIF at all, MaxInfoBWForFftSweep is missing from Items and FftWidths reads
            // as null.
            Assert.False(platform.Items.ContainsKey("MaxInfoBWForFftSweep"));
            Assert.Null(platform["FftWidths"]);
        }

        [Fact]
        public void UsbDevices_AreCopiedFieldByField()
        {
            var id = Guid.NewGuid();
            // The source uses the physics layer's string keys and the copy uses
            // UsbExternalDeviceField keys: Model becomes ModelNum, Serial becomes SerialNum and
            // MinExternalLoss becomes EmLossMin. EmLossMax stays absent because the source has no
            // value for it.
            m_instrument.USBDevices.Add(new Hashtable
            {
                ["ID"] = id,
                ["Type"] = USBDeviceType.MPA,
                ["Model"] = "MPA-1",
                ["Serial"] = "SN0001",
                ["FpgaVersionOk"] = true,
                ["MinExternalLoss"] = -3.0,
                ["HasGPS"] = true,
            });
            // A type outside USBDeviceType (99) maps to ExternalDeviceType.External, and its Model
            // is not copied: the result has no ModelNum key.
            m_instrument.USBDevices.Add(new Hashtable { ["Type"] = (USBDeviceType)99, ["Model"] = "Other" });

            var devices = (Hashtable[])Construct("N9030B")[CommonKeys.UsbDevicesInfo];

            Assert.Equal(2, devices.Length);
            Assert.Equal(id, devices[0][UsbExternalDeviceField.ID]);
            Assert.Equal(ExternalDeviceType.MPA, devices[0][UsbExternalDeviceField.Type]);
            Assert.Equal("MPA-1", devices[0][UsbExternalDeviceField.ModelNum]);
            Assert.Equal("SN0001", devices[0][UsbExternalDeviceField.SerialNum]);
            Assert.Equal(true, devices[0][UsbExternalDeviceField.FpgaVersionOk]);
            Assert.Equal(-3.0, devices[0][UsbExternalDeviceField.EmLossMin]);
            Assert.False(devices[0].ContainsKey(UsbExternalDeviceField.EmLossMax));
            Assert.Equal(ExternalDeviceType.External, devices[1][UsbExternalDeviceField.Type]);
            Assert.False(devices[1].ContainsKey(UsbExternalDeviceField.ModelNum));
        }

        [Fact]
        public void UsbDevices_AreSkippedForCrt()
        {
            m_instrument.USBDevices.Add(new Hashtable { ["Type"] = USBDeviceType.SMU });

            // For the CRT family UsbDevicesInfo is null, not the empty array that XSeries gives
            // with no devices.
            Assert.Null(Construct("N9030B", ProductFamilyEnum.CRT)[CommonKeys.UsbDevicesInfo]);
        }

        [Fact]
        public void UsbDevices_UsbSimulateExtDifStandsInAStrato()
        {
            m_instrument.USBDevices.Add(new Hashtable { ["Type"] = USBDeviceType.SMU });
            // With UsbSimulateExtDif set, the result is a single WbdcRack entry with the model
            // DSOS804A; the instrument's SMU does not appear.
            PlatformDatabase.UsbSimulateExtDif = true;

            var devices = (Hashtable[])Construct("N9030B")[CommonKeys.UsbDevicesInfo];

            Assert.Single(devices);
            Assert.Equal(ExternalDeviceType.WbdcRack, devices[0][UsbExternalDeviceField.Type]);
            Assert.Equal("DSOS804A", devices[0][UsbExternalDeviceField.ModelNum]);
        }

        [Fact]
        public void Update_ReadsTheChangedHardware()
        {
            var platform = Construct("N9030B");
            // Before any device is added, the XSeries result is an empty array rather than null,
            // and no external WB DIF is reported.
            Assert.Empty((Hashtable[])platform[CommonKeys.UsbDevicesInfo]);
            Assert.Equal(false, platform[CommonKeys.ExternalWBDIFAvailable]);
            Assert.Null(platform[CommonKeys.ExternalWBDIFCapabilities]);

            // The factory holds this same SimulatedInstrument, so Update sees these additions
            // without a new construction. The amplifier maps to AmpCeSource, and the DIF named
            // ExternalWBDIF fills the external WB DIF keys.
            m_instrument.USBDevices.Add(new Hashtable { ["Type"] = USBDeviceType.Amplifier, ["Serial"] = "SN0002" });
            m_instrument.DIFCapabilities.Add(Dif("ExternalWBDIF", 2e9));
            platform.Update();

            var devices = (Hashtable[])platform[CommonKeys.UsbDevicesInfo];
            Assert.Equal(ExternalDeviceType.AmpCeSource, Assert.Single(devices)[UsbExternalDeviceField.Type]);
            Assert.Equal(true, platform[CommonKeys.ExternalWBDIFAvailable]);
            Assert.Equal(2e9, ((Hashtable)platform[CommonKeys.ExternalWBDIFCapabilities])[CommonKeys.MaxIFBw]);
        }

        [Fact]
        public void MapDifNameToIFType_MapsPhysicsNamesAndRejectsOthers()
        {
            var platform = Construct("N9030B");

            // Names that match IFTypes members map to those members. ExternalWBDIF, the DIF name
            // used for the external capabilities in the Update test, is not one of them and throws
            // ArgumentException.
            Assert.Equal(IFTypes.WideBandIF, platform.MapDifNameToIFType("WideBandIF"));
            Assert.Equal(IFTypes.ExternalWideBandIF, platform.MapDifNameToIFType("ExternalWideBandIF"));
            Assert.Throws<ArgumentException>(() => platform.MapDifNameToIFType("ExternalWBDIF"));
        }

        [Fact]
        public void DetermineMappedLOMode_UsesThePlatformsLoMapping()
        {
            var platform = Construct("N9030B");

            // N9030B gives DdsLoopLoMapping, so Items carries it under LOMapping, and Fft with
            // swept acquisition yields NarrowClosein, the same result as calling that mapping
            // directly.
            Assert.Equal(LOMode.NarrowClosein, LOMappingUtility.DetermineMappedLOMode(true, LOMode.Infer, platform.Items, PhaseNoiseOpt.Fft, AcquisitionTech.Swept, 1e6, double.NaN, PNOMappingTable.Default));
        }
    }
}
