// Does the host's part: tells the platform database which model it runs on, describes one simulated
// instrument to the physics layer, constructs the database and prints entries that follow from both.
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.Physics;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SAPhysics;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.PlatformDatabase.Example
{
    /// <summary>
    /// Minimal ISystemApplication holder; only Model is set below, so ProductFamily keeps its enum
    /// default.
    /// </summary>
    internal class SystemApplication : ISystemApplication
    {
        public ProductFamilyEnum ProductFamily { get; set; }
        public string Model { get; set; }
    }

    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The first command-line argument picks the model string; with no arguments "N9030B"
            // is used.
            string model = args.Length > 0 ? args[0] : "N9030B";
            InstrumentServiceProvider.AddService<ISystemApplication>(new SystemApplication { Model = model });

            var instrument = new SimulatedInstrument { MaxFrequency = 26.5e9, MaxElecAttenFreq = 3.6e9 };
            // Each digital IF capability is a Hashtable keyed by CommonKeys, giving a name and a
            // maximum IF bandwidth (25e6 here, 160e6 on the next line).
            instrument.DIFCapabilities.Add(new Hashtable { [CommonKeys.Name] = "DIF25MHz", [CommonKeys.MaxIFBw] = 25e6 });
            instrument.DIFCapabilities.Add(new Hashtable { [CommonKeys.Name] = "WideBandIF", [CommonKeys.MaxIFBw] = 160e6 });
            // This entry uses plain string keys, while the printout below reads devices with
            // UsbExternalDeviceField keys; the ID is a new Guid on every run.
            instrument.USBDevices.Add(new Hashtable { ["ID"] = Guid.NewGuid(), ["Type"] = USBDeviceType.MPA, ["Model"] = "MPA-1", ["Serial"] = "SN0001" });

            // The database reaches the simulated instrument only through the physics request
            // factory; the second argument is passed as null.
            var platform = new PlatformDatabase(new PhysicsRequesetFactoryWrapper(new PhysicsRequestFactory(instrument)), null);

            Console.WriteLine("Model string:              " + model);
            Console.WriteLine("StopDefaultNominal:        " + platform[CommonKeys.StopDefaultNominal]);
            Console.WriteLine("HighBandThreshold:         " + platform["HighBandThreshold"]);
            // The indexer returns object, so these casts throw InvalidCastException if an entry
            // has another runtime type.
            Console.WriteLine("RbwChannelTable:           " + string.Join(", ", (double[])platform["RbwChannelTable"]));
            Console.WriteLine("FftWidths:                 " + string.Join(", ", (List<double>)platform["FftWidths"]));
            Console.WriteLine("FftWidthHi:                " + platform["FftWidthHi"]);
            // Only the type names of these two entries are printed, not their contents.
            Console.WriteLine("LOMapping:                 " + platform["LOMapping"].GetType().Name);
            Console.WriteLine("InstrumentNoiseFigureData: " + platform[CommonKeys.InstrumentNoiseFigureData].GetType().Name);
            foreach (Hashtable device in (Hashtable[])platform[CommonKeys.UsbDevicesInfo])
            {
                Console.WriteLine("USB device:                " + device[UsbExternalDeviceField.Type] + " " + device[UsbExternalDeviceField.ModelNum] + " " + device[UsbExternalDeviceField.SerialNum]);
            }

            // The LO mode is worked out from the database's items for an Fft phase-noise option
            // and swept acquisition, with the default PNO mapping table.
            LOMode mode = LOMappingUtility.DetermineMappedLOMode(true, LOMode.Infer, platform.Items, PhaseNoiseOpt.Fft, AcquisitionTech.Swept, 10e6, double.NaN, PNOMappingTable.Default);
            Console.WriteLine("LO mode, swept, PNO Fft:   " + mode);
        }
    }
}
