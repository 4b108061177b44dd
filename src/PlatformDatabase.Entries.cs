/*
 * Fills the platform database hashtable m_platformData with entries derived from the hardware
 * capability report, license properties and registry preferences. Hardware callbacks store their
 * results in fields and then signal the shared m_wait handle, so a caller blocked on it can go on
 * and read those fields. CommonInit reads m_hwData to set the nominal stop frequency, the DIF
 * flags and the LO mapping. It then calls CreateInstNFData and CreateInstMmrData, and both read
 * the StopDefaultNominal entry it has just written. Separate steps copy USB device and external
 * DIF details into the table and pick an FPGA capability from license flags and registry values.
 */
using Agilent.Physics;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.HWCapability;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces20;
using Agilent.SAPhysics.Interfaces3;
using Xsa.InstConfiguration;
using Keysight.SA.InstConfInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Agilent.SA.PlatformDatabase
{
    public partial class PlatformDatabase : IPlatformDatabase
    {
        #region Members

        /// <summary>
        /// Platform model identifiers with explicit numeric values; VXM has no initializer, so the
        /// language gives it one more than CANNON2_5, which is 9422.
        /// </summary>
        public enum ModelId
        {
            PC                   = 0,        // Virtual platform model for python client
            CANNON               = 2456,
            EXT                  = 6607,     // EXT (uses same PDB as EXA, changes to EXM if in EXM only mode)
            E6630                = 6630,     // Virtual platform model for python client (uses EXM PDB)
            EXM                  = 6640,     // EXM
            EXF                  = 6650,
            UXM                  = 7515,
            MWT                  = 7760,     // MWT (used MXA PDB file).
            X8920                = 8920,
            NFA                  = 8973,     // Used NFA PDB file.
            CXA                  = 9000,     // Used MXA PDB file.
            EXA                  = 9010,
            MXA                  = 9020,     // old nanocm
            PXA                  = 9030,
            PXA2                 = 9031,
            MXE                  = 9038,
            UXA                  = 9040,
            UXA_41B              = 9041,
            PXE                  = 9048,
            CXA_m                = 9290,     // A new cable mode platform
            CANNON2              = 9420,     // Single Channel Cannon (MxA)
            CANNON2_5            = 9421,     // Dual Channel Cannon (PXA)
            VXM,
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the max available IF BW supported by the specified capability set, or the initial value if max available BW doesn't exist.
        /// </summary>
        /// <param name="initIFBW">The initial IF BW.</param>
        /// <param name="capabilitySetKey">Name of the capability set.</param>
        public double GetMaxAvailableIFBW(double initIFBW, string capabilitySetKey)
        {
            // Delegates to the static overload using this instance's platform table.
            return GetMaxAvailableIFBW(m_platformData, initIFBW, capabilitySetKey);
        }

        /// <summary>
        /// Looks up the capability set's sub-table and returns the larger of initIFBW and its
        /// MaxIFBw, so the result is never lower than initIFBW. For example, with initIFBW 40e6, a
        /// stored 25e6 gives 40e6 and a stored 160e6 gives 160e6. A missing set or a missing key
        /// returns initIFBW unchanged.
        /// </summary>
        public static double GetMaxAvailableIFBW(Hashtable pdb, double initIFBW, string capabilitySetKey)
        {
            double maxavailableIFBW = initIFBW;
            Hashtable cap = pdb[capabilitySetKey] as Hashtable;
            if(cap != null && cap.Contains(CommonKeys.MaxIFBw))
            {
                // Unboxing cast, so the stored value must be a boxed double or this throws
                // InvalidCastException.
                double avbw = (double)(cap[CommonKeys.MaxIFBw]);
                maxavailableIFBW = Math.Max(initIFBW, avbw);
            }
            return maxavailableIFBW;
        }

        /// <summary>
        /// Unlike GetMaxAvailableIFBW, this replaces initIFBW with the stored MaxRealTimeIFBw
        /// rather than taking the maximum, so it can return a smaller value. For example, initIFBW
        /// 160e6 with a stored 40e6 returns 40e6.
        /// </summary>
        private double GetRTSAMaxIFBW(double initIFBW, string capabilitySetKey)
        {
            double maxRTSAIFBW = initIFBW;

            Hashtable cap = m_platformData[capabilitySetKey] as Hashtable;
            if (cap != null)
            {
                if (cap.Contains(CommonKeys.MaxRealTimeIFBw))
                {
                    maxRTSAIFBW = (double)(cap[CommonKeys.MaxRealTimeIFBw]);
                }
            }

            return maxRTSAIFBW;
        }

        // Used to set RTSA IFBW according to RTSA min. acquire time

        private void GetRTSAMinAcqTimeInfo(string capabilitySetKey)
        {

            // The starting value is both the upper limit for the search and the sentinel checked
            // after the loop to decide whether anything is written.
            double maxRTSAIFBW = 260E6;
            Hashtable cap = m_platformData[capabilitySetKey] as Hashtable;

            if (cap != null)
            {
                if (cap.Contains(CommonKeys.MinRTSAAcquisitionTimes))
                {
                    ArrayList dicMinAcqTimeList = (ArrayList)cap[CommonKeys.MinRTSAAcquisitionTimes];
                    // Takes the first entry in list order whose MaxIFBWSupported is at or below
                    // the current limit, then stops, so the order of the list decides the choice.
                    // For example, entries of 500e6 then 200e6 then 100e6 give 200e6.
                    foreach (Hashtable ht in dicMinAcqTimeList)
                    {
                        double curBw = ht.SafeGet<double>(CommonKeys.MaxIFBWSupported);
                        if (curBw <= maxRTSAIFBW)
                        {
                            maxRTSAIFBW = curBw;
                            break;
                        }
                    }

                    // The whole list is copied from the capability set to a top-level key whether
                    // or not any entry matched.
                    m_platformData[CommonKeys.MinRTSAAcquisitionTimes] = dicMinAcqTimeList;
                    // RTSAIFBW255 is written only when the chosen value differs from the start
                    // value. If no entry qualifies, or the first qualifying entry equals the start
                    // value exactly, any earlier entry under that key stays as it was.
                    if (maxRTSAIFBW != 260E6)
                        m_platformData[CommonKeys.RTSAIFBW255] = maxRTSAIFBW;
                }
            }
        }
 
        // Copies the USB device information reported by the hardware into the platform database
        private void UpdateUSBDevices()
        {
            // skip this for CRT
            if (m_productFamily == ProductFamilyEnum.CRT)
                return;

            // One new table per reported device, keyed by UsbExternalDeviceField. A device with no
            // "Type" key ends up holding at most its ID.
            Hashtable[] usbDevicesInfo = new Hashtable[m_hwData.USBDevicesInfo.Length];

            for (int i = 0; i < usbDevicesInfo.Length; i++)
            {
                // The source entry count is only a capacity hint; fewer fields may be copied.
                usbDevicesInfo[i] = new Hashtable(m_hwData.USBDevicesInfo[i].Count);

                if (m_hwData.USBDevicesInfo[i].ContainsKey("ID"))
                {
                    // Unboxing cast, so the reported ID must be a boxed Guid.
                    usbDevicesInfo[i][UsbExternalDeviceField.ID] = (Guid)m_hwData.USBDevicesInfo[i]["ID"];
                }

                if (m_hwData.USBDevicesInfo[i].ContainsKey("Type"))
                 {
                  // Maps the hardware device type to an ExternalDeviceType. Model and serial are
                  // copied with string.Copy, which yields new string instances. Any type not
                  // listed becomes External, with no model or serial copied.
                  switch ((USBDeviceType) m_hwData.USBDevicesInfo[i]["Type"])
                  {
                    case USBDeviceType.Aaeon:
                      usbDevicesInfo[i][UsbExternalDeviceField.Type] = ExternalDeviceType.AaeonCpu;
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Model"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.ModelNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Model"]);
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Serial"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.SerialNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Serial"]);
                      }
                      break;

                    case USBDeviceType.Amplifier:
                      usbDevicesInfo[i][UsbExternalDeviceField.Type] = ExternalDeviceType.AmpCeSource;
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Model"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.ModelNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Model"]);
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Serial"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.SerialNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Serial"]);
                      }
                      break;

                    case USBDeviceType.WBDC_Rack:
                      usbDevicesInfo[i][UsbExternalDeviceField.Type] = ExternalDeviceType.WbdcRack;
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Model"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.ModelNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Model"]);
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Serial"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.SerialNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Serial"]);
                      }
                      break;

                    // MPA entries also carry FPGA, calibration, alignment and external-loss
                    // fields, which are copied as-is without conversion.
                    case USBDeviceType.MPA:
                      usbDevicesInfo[i][UsbExternalDeviceField.Type] = ExternalDeviceType.MPA;
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Model"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.ModelNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Model"]);
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Serial"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.SerialNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Serial"]);
                      }

                      if (m_hwData.USBDevicesInfo[i].ContainsKey("FpgaVersion"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.FpgaVersion] = m_hwData.USBDevicesInfo[i]["FpgaVersion"];
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("CalDataLoadedOk"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.CalLoadedOk] = m_hwData.USBDevicesInfo[i]["CalDataLoadedOk"];
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("FpgaVersionOk"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.FpgaVersionOk] = m_hwData.USBDevicesInfo[i]["FpgaVersionOk"];
                      }
                      if(m_hwData.USBDevicesInfo[i].ContainsKey("AlignmentNeededAtHotPlug"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.AlignNeededAtHotplug] = m_hwData.USBDevicesInfo[i]["AlignmentNeededAtHotPlug"];
                      }

                      if (m_hwData.USBDevicesInfo[i].ContainsKey("MinExternalLoss"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.EmLossMin] = m_hwData.USBDevicesInfo[i]["MinExternalLoss"];
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("MaxExternalLoss"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.EmLossMax] = m_hwData.USBDevicesInfo[i]["MaxExternalLoss"];
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("MaxExternalLossDelta"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.EmLossDelta] = m_hwData.USBDevicesInfo[i]["MaxExternalLossDelta"];
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("HasGPS"))
                      {
                        // HasGPS is written to a platform-wide key rather than the device's table,
                        // so with several MPA devices the last one in array order sets it.
                        m_platformData["ExtMpaGpsRfioSwitchAvailable"] = m_hwData.USBDevicesInfo[i]["HasGPS"];
                      }
                      break;

                    case USBDeviceType.SMU:
                      usbDevicesInfo[i][UsbExternalDeviceField.Type] = ExternalDeviceType.SMU;
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Model"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.ModelNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Model"]);
                      }
                      if (m_hwData.USBDevicesInfo[i].ContainsKey("Serial"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.SerialNum] = string.Copy((string)m_hwData.USBDevicesInfo[i]["Serial"]);
                      }

                      if (m_hwData.USBDevicesInfo[i].ContainsKey("AlignmentNeededAtHotPlug"))
                      {
                        usbDevicesInfo[i][UsbExternalDeviceField.AlignNeededAtHotplug] = m_hwData.USBDevicesInfo[i]["AlignmentNeededAtHotPlug"];
                      }
                      break;

                    default:
                      usbDevicesInfo[i][UsbExternalDeviceField.Type] = ExternalDeviceType.External;
                      break;
                  }
                }
            }


            // Publishes the list built from the hardware report; the simulation step below may
            // replace it.
            m_platformData[CommonKeys.UsbDevicesInfo] = usbDevicesInfo;

            // use simulation of a Strato if enabled.
            if (UsbSimulateExtDif || UnsupportedFeature.Enabled("ExternalDif_Sim"))
            {
                // With simulation enabled, the real device list is discarded and replaced by a
                // one-element array holding a single simulated rack entry.
                var strato = new Hashtable();
                SimulateExtDif(strato);
                usbDevicesInfo = new Hashtable[] { strato };
            }

            // Final write of the list, either the hardware one or the simulated one.
            m_platformData[CommonKeys.UsbDevicesInfo] = usbDevicesInfo;
        }

        /// <summary>
        /// Fills the given table with a WbdcRack device, a new Guid on each call, and fixed model
        /// and serial strings.
        /// </summary>
        private void SimulateExtDif(Hashtable ht)
        {
            ht[UsbExternalDeviceField.Type] = ExternalDeviceType.WbdcRack;
            ht[UsbExternalDeviceField.ID] = Guid.NewGuid();
            ht[UsbExternalDeviceField.ModelNum] = "DSOS804A"; // use Stratos model number.
            ht[UsbExternalDeviceField.SerialNum] = "MY55510107"; // use Stratos Serial number.
        }

        /// <summary>
        /// Splits the "DeviceCapability" string on any of the listed separator characters and
        /// parses each token as an FpgaCapability name, ignoring case, then ORs the successful ones
        /// together. Tokens that do not parse are skipped. For example, "fpgachoiceusb, Bogus"
        /// yields FpgaChoiceUsb. A missing, non-string or empty value yields None.
        /// </summary>
        private FpgaCapability ParseDifDeviceCapabilities(Hashtable ht)
        {
            var capabilities = FpgaCapability.None;

            if (ht.ContainsKey("DeviceCapability"))
            {
                var val = ht["DeviceCapability"] as string;
                if (!String.IsNullOrEmpty(val))
                {
                    var types = val.Split("\\/'\":; ,|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var type in types)
                    {
                        var cap = FpgaCapability.None;
                        if (Enum.TryParse(type, true, out cap))
                        {
                            capabilities |= cap;
                        }
                    }
                }
            }

            return capabilities;
        }

        /// <summary>
        /// True only when every bit in mask is also set in value; a mask of None always gives true.
        /// </summary>
        private bool IsSet(FpgaCapability value, FpgaCapability mask)
        {
            return (value & mask) == mask;
        }

        /// <summary>
        /// Called to Update the defined set of fpga capabilities before processing the platform and instrument databases.
        /// </summary>
        /// <param name="fpgaCapabilitiesAvailable">The fpga capabilities available.</param>
        private FpgaCapability GetSimulatedFpgaCapabilities(ILogicalLicenseHandler handler, FpgaCapability fpgaCapabilitiesAvailable)
        {
            // Without the FPGA license property the input is returned unchanged; with it, the
            // result is replaced by one of two choice values rather than combined with the input.
            var fpgaCapabilities = fpgaCapabilitiesAvailable;

            // consult the new license file for desired fpga capabilities.
            ILogicalLicenseProperty<FpgaLicensedFeatures> fpgaLicensedFeatures = null;
            if (handler.TryGetLicenseProperty(LogicalLicenseFeatureIds.FpgaCapabilities, out fpgaLicensedFeatures))
            {
                var licensedFpgaCapabilities = fpgaLicensedFeatures.Value;
                // Baseline when no license branch below matches. All three VD flags defer to the
                // registry "Preferred" value (default Strato), and only StratoOnly keeps the
                // Strato load. Both USB flags alone give Usb, and StratoVD alone gives StratoOnly.
                var fpgaLoadingChoices = FpgaLoadingChoices.Usb;
                // determine baseline choice from the license
                if ((licensedFpgaCapabilities & (FpgaLicensedFeatures.UsbVD_I | FpgaLicensedFeatures.StratoVD | FpgaLicensedFeatures.UsbVD_Q)) == (FpgaLicensedFeatures.UsbVD_I | FpgaLicensedFeatures.StratoVD | FpgaLicensedFeatures.UsbVD_Q))
                {
                    // This is a Strato, check registry key in HKLM for user preference.
                    var UserFpgaLoadDefault = GetRegistryFpgaValue("Preferred", FpgaLoadingChoices.Strato);
                    // check for Strato-only case
                    if (UserFpgaLoadDefault == FpgaLoadingChoices.StratoOnly)
                    {
                        // Any other "Preferred" value, including the Strato default, falls to the
                        // USB module.
                        fpgaLoadingChoices = FpgaLoadingChoices.StratoOnly;
                    }
                    else
                    {
                        // Otherwise load the USB VD module.
                        fpgaLoadingChoices = FpgaLoadingChoices.Usb;
                    }
                }
                else if ((licensedFpgaCapabilities & (FpgaLicensedFeatures.UsbVD_I | FpgaLicensedFeatures.UsbVD_Q)) == (FpgaLicensedFeatures.UsbVD_I | FpgaLicensedFeatures.UsbVD_Q))
                {
                    // Only supports USB VD,  Just load he USB VD module
                    fpgaLoadingChoices = FpgaLoadingChoices.Usb;
                }
                else if ((licensedFpgaCapabilities & FpgaLicensedFeatures.StratoVD) == FpgaLicensedFeatures.StratoVD)
                {
                    // Only supports Strato VD so load that module
                    fpgaLoadingChoices = FpgaLoadingChoices.StratoOnly;
                }

                // Get the user preference from the desired FPGA image
                var fpgaChoice = GetRegistryFpgaValue("Last", fpgaLoadingChoices);
                // Convert the user preference to the the fpga capability value
                if (fpgaChoice == FpgaLoadingChoices.StratoOnly)
                {
                    // The registry "Last" value, with the baseline as its default, decides the
                    // result, and only StratoOnly maps to the Strato choice. For example, a stored
                    // "Strato" still yields FpgaChoiceUsb.
                    fpgaCapabilities = FpgaCapability.FpgaChoiceStrato;
                }
                else
                {
                    fpgaCapabilities = FpgaCapability.FpgaChoiceUsb;
                }
            }
            return fpgaCapabilities;
        }

        /// <summary>
        /// Reads a string under the FPGA registry key and passes the default's name as the fallback
        /// argument. Parsing is case-sensitive, so for example "stratoonly" fails. A failed read, a
        /// failed parse or the value Unknown all return defaultValue.
        /// </summary>
        private FpgaLoadingChoices GetRegistryFpgaValue(string valueName, FpgaLoadingChoices defaultValue)
        {
            var result = defaultValue;
            string UserFpgaLoadDefaultString;
            if (RegHelper.TryGetKeyValue<string>(RegistryKeys.FPGA, valueName, out UserFpgaLoadDefaultString, result.ToString()))
            {
                // Convert the string to the loading choice to return it
                if (!Enum.TryParse<FpgaLoadingChoices>(UserFpgaLoadDefaultString, out result) || result == FpgaLoadingChoices.Unknown)
                {
                    result = defaultValue;
                }
            }

            return result;
        }

        #endregion

        #region Methods

        #region Helper Methods

        /// <summary>
        /// The cast and the store run outside any try block, so m_wait is set only after both
        /// succeed. Callers waiting on m_wait then read m_hwData.
        /// </summary>
        private void OnCompleteHwCapability(object sender, object args)
        {
            m_hwData = (Agilent.SAPhysics.HWCapability.CompleteEventArgs)args;
            HwCapabilitySanityCheck(m_hwData);

            m_wait.Set();
        }

        private void HwCapabilitySanityCheck(Agilent.SAPhysics.HWCapability.CompleteEventArgs hwCapability)
        {
            var ixSAConfiguration = InstrumentServiceProvider.GetService<IxSAConfiguration>();
            if (ixSAConfiguration == null || !ixSAConfiguration.IsSecureStorageInitialized)
                return;
        }

        /// <summary>
        /// The finally block sets m_wait even if reading HardwareAssemblies throws, and
        /// m_hwAssemblies then keeps its previous value. The cast above runs before the try block,
        /// so an args object of the wrong type throws before m_wait is set.
        /// </summary>
        private void OnCompleteVersionInfo(object sender, object args)
        {
            var completeEventArgs = (Agilent.SAPhysics.VersionInformation.CompleteEventArgs)args;
            try
            {
                m_hwAssemblies = completeEventArgs.HardwareAssemblies;
            }
            catch // Any exceptions will just be caught in the calling thread so the wait handle doesn't sit around forever.
            {
            }
            finally
            {
                m_wait.Set();
            }
        }

        /// <summary>
        /// Same pattern as OnCompleteVersionInfo, storing the compatible sources in
        /// m_compatibleSources.
        /// </summary>
        private void OnCompatibleSourceComplete(object sender, object args)
        {
            var completeEventArgs = (Agilent.SAPhysics.CompatibleSources.CompleteEventArgs)args;
            try
            {
                m_compatibleSources = completeEventArgs.CompatibleSources;
            }
            catch // Any exceptions will just be caught in the calling thread so the wait handle doesn't sit around forever.
            {
            }
            finally
            {
                m_wait.Set();
            }
        }

        /// <summary>
        /// Uses the same event args type as OnCompatibleSourceComplete but stores into
        /// m_tgCompatible, so the two callbacks must be wired to different requests.
        /// </summary>
        private void OnScanInternalComplete(object sender, object args)
        {
            var completeEventArgs = (Agilent.SAPhysics.CompatibleSources.CompleteEventArgs)args;
            try
            {
                m_tgCompatible = completeEventArgs.CompatibleSources;
            }
            catch // Any exceptions will just be caught in the calling thread so the wait handle doesn't sit around forever.
            {
            }
            finally
            {
                m_wait.Set();
            }
        }

        /// <summary>
        /// Here the cast is inside the try block, so m_wait is set on every path; on a failure
        /// m_requestList keeps its previous value.
        /// </summary>
        private void OnCompleteRequestTypesList(object sender, object args)
        {
            try
            {
                m_requestList =
                    ((Agilent.Physics.RequestTypesList.RequestTypesListEventArgs)args).ValidRequestsList;
            }
            catch // Any exceptions will just be caught in the calling thread so the wait handle doesn't sit around forever.
            {
            }
            finally
            {
                m_wait.Set();
            }
        }

        /// <summary>
        /// Same event args type as OnCompleteRequestTypesList but stores into
        /// m_supportedRequestTypes, and there is no try block, so m_wait is set only after the cast
        /// succeeds.
        /// </summary>
        private void OnCompleteReqTypesList(object sender, object args)
        {
            var completeEventArgs = (Agilent.Physics.RequestTypesList.RequestTypesListEventArgs)args;
            m_supportedRequestTypes = completeEventArgs.ValidRequestsList;
            m_wait.Set();
        }
        
        /// <summary>
        /// Conditional("DEBUG") removes calls to this method, and the evaluation of their
        /// arguments, from builds without DEBUG. It collects public properties sorted by name and
        /// writes the formatted result to the debug output one non-empty line at a time.
        /// </summary>
        [Conditional("DEBUG")]
        private void ShowPropertyNameValues(object obj)
        {
            var props = from pInfo in obj.GetType().GetProperties()
                        orderby pInfo.Name
                        select pInfo;

            var propertyValues = new SortedList<string, object>();
            foreach (var prop in props)
            {
                propertyValues.Add(prop.Name, prop.GetValue(obj, null));
            }

            var dataString = propertyValues.ToStringAll();
            foreach (var line in dataString.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                Debug.WriteLine(line);
        }

        /// <summary>
        /// Sets the entries that follow from the hardware capability and the model: the nominal stop frequency,
        /// the DIF availability and bandwidths, the LO mapping, and the noise figure and mixer rating data.
        /// </summary>
        /// <param name="model">The platform model.</param>
        protected void CommonInit(ModelId model)
        {
            // The nominal stop frequency is capped at ExportMaxFreq; for example, a hardware
            // maximum of 26.5e9 with a cap of 44e9 gives 26.5e9. This entry has to be written
            // before CreateInstNFData and CreateInstMmrData, which unbox it as a double.
            m_platformData[CommonKeys.StopDefaultNominal] = Math.Min(m_hwData.MaxFrequency, ExportMaxFreq);

            // Both flags are reset first, so a DIF missing from the report leaves them false
            // instead of keeping an earlier value.
            m_platformData["WBDIFAvailable"] = false;
            m_platformData["DIFB40MAvailable"] = false;
            Hashtable standardDif = null;
            // DIF25MHz always takes the standard slot, while DIF10MHz fills it only if nothing is
            // there yet, so either order gives DIF25MHz. Names not listed are ignored.
            foreach (Hashtable ht in m_hwData.DIFCapability)
            {
                switch ((string)ht[CommonKeys.Name])
                {
                    case "WideBandIF":
                        m_platformData["WBDIFAvailable"] = true;
                        m_platformData["WBDIFMaxIFBw"] = ht[CommonKeys.MaxIFBw];
                        break;
                    case "MediumBandIF":
                        m_platformData["DIFB40MAvailable"] = true;
                        // Hashtable.Clone is a shallow copy: the table is new, but the values
                        // inside it are shared with the hardware report.
                        m_platformData["DIFB40MCapabilities"] = ht.Clone();
                        break;
                    case "DIF25MHz":
                        standardDif = ht;
                        break;
                    case "DIF10MHz":
                        standardDif = standardDif ?? ht;
                        break;
                }
            }
            // If neither standard DIF is reported, MaxInfoBWForFftSweep is left as it was.
            if (standardDif != null)
            {
                m_platformData["MaxInfoBWForFftSweep"] = standardDif[CommonKeys.MaxIFBw];
            }

            // The LO mapping is chosen from the model parameter, while the NF and MMR helpers
            // below switch on the m_model field.
            switch (model)
            {
                case ModelId.MXA:
                    m_platformData["LOMapping"] = new DualLoopLoMapping();
                    break;
                case ModelId.PXA:
                case ModelId.PXA2:
                case ModelId.PXE:
                case ModelId.UXA:
                case ModelId.UXA_41B:
                    m_platformData["LOMapping"] = new DdsLoopLoMapping();
                    break;
                case ModelId.CANNON2_5:
                    m_platformData["LOMapping"] = new FixedLoMapping();
                    break;
                default:
                    m_platformData["LOMapping"] = new SingleLoopLoMapping();
                    break;
            }

            // Order matters only in that both helpers read StopDefaultNominal, which was written
            // above.
            CreateInstNFData();
            CreateInstMmrData();
        }

        /// <summary>
        /// Creates InstNF data based on the platform it is running on.
        /// </summary>
        private void CreateInstNFData()
        {
            double stopDefaultNominal = (double)(m_platformData[CommonKeys.StopDefaultNominal]);

            InstrumentNoiseFigureDatabase databaseToUse;

            // Thresholds are inclusive. For EXA, a stop of exactly 26.5e9 gives
            // ExaInstNFDatabase(26.5e9), while 44e9 gives Exa50GHzInstNFDatabase. CXA splits at
            // 7.5e9 and PC at 6.08e9. CANNON2_5 ignores the frequency, and any model not listed is
            // handled like EXA.
            switch (m_model)
            {
                case ModelId.CXA:
                case ModelId.CXA_m:
                    if (stopDefaultNominal <= 7.5e9)
                    {
                        databaseToUse = new Cxa7GHzInstNFDatabase();
                    }
                    else
                    {
                        databaseToUse = new Cxa26GHzInstNFDatabase();
                    }
                    break;
                case ModelId.EXA:
                case ModelId.MXE:
                    if (stopDefaultNominal <= 26.5e9)
                    {
                        databaseToUse = new ExaInstNFDatabase(stopDefaultNominal);
                    }
                    else
                    {
                        databaseToUse = new Exa50GHzInstNFDatabase();
                    }
                    break;
                case ModelId.PXA:
                case ModelId.PXA2:
                case ModelId.PXE:
                    if (stopDefaultNominal <= 26.5e9)
                    {
                        databaseToUse = new PxaInstNFDatabase(stopDefaultNominal);
                    }
                    else
                    {
                        databaseToUse = new Pxa50GHzInstNFDatabase();
                    }
                    break;
                case ModelId.MXA:
                    if (stopDefaultNominal <= 26.5e9)
                    {
                        databaseToUse = new MxaInstNFDatabase(stopDefaultNominal);
                    }
                    else
                    {
                        databaseToUse = new Mxa50GHzInstNFDatabase();
                    }
                    break;
                case ModelId.UXA:
                case ModelId.UXA_41B:
                    if (stopDefaultNominal <= 26.5e9)
                    {
                        databaseToUse = new UxaInstNFDatabase();
                    }
                    else
                    {
                        databaseToUse = new Uxa50GHzInstNFDatabase();
                    }
                    break;
                case ModelId.NFA:
                    if (stopDefaultNominal <= 26.5e9)
                    {
                        databaseToUse = new NfaInstNFDatabase(stopDefaultNominal);
                    }
                    else
                    {
                        databaseToUse = new Nfa50GHzInstNFDatabase();
                    }
                    break;
                case ModelId.PC:
                    if (stopDefaultNominal <= 6.08e9)
                    {
                        databaseToUse = new M9391InstNFDatabase();
                    }
                    else
                    {
                        databaseToUse = new M9393InstNFDatabase();
                    }
                    break;
                case ModelId.CANNON2_5:
                    databaseToUse = new M9421InstNFDatabase(); // CANNON2_5
                    break;
                default:
                    if (stopDefaultNominal <= 26.5e9)
                    {
                        databaseToUse = new ExaInstNFDatabase(stopDefaultNominal);
                    }
                    else
                    {
                        databaseToUse = new Exa50GHzInstNFDatabase();
                    }
                    break;
            }
            m_platformData[CommonKeys.InstrumentNoiseFigureData] = databaseToUse;
        }

        /// <summary>
        /// Updates the ExternalDif info available from the capability xml on whether the external Dif is available and the capabilities of the dif to the platformdatabase.
        /// </summary>
        private void UpdateExternalDif()
        {
            // Each ExternalWBDIF entry sets the flag and a shallow clone, so if several are
            // reported the last one wins. If none is found, both keys are cleared to false and
            // null, overwriting earlier values.
            bool externalDifFound = false;
            foreach(Hashtable ht in m_hwData.DIFCapability)
            {
                var name = (string)ht[CommonKeys.Name];
                if (name == "ExternalWBDIF")
                {
                    m_platformData[CommonKeys.ExternalWBDIFAvailable] = true;
                    m_platformData[CommonKeys.ExternalWBDIFCapabilities] = ht.Clone();
                    externalDifFound = true;
                }
            }

            if (!externalDifFound)
            {
                m_platformData[CommonKeys.ExternalWBDIFAvailable] = false;
                m_platformData[CommonKeys.ExternalWBDIFCapabilities] = null;
            }
        }

      
        /// <summary>
        /// Creates Instrument Max Mixer Rating data based on the platform it is running on.
        /// </summary>
        private void CreateInstMmrData()
        {
            // Only PXA and PXA2 above 26.5e9 get the 50 GHz table; every other model, PXE
            // included, gets PxaInstMmrDatabase whatever the stop frequency.
            double stopDefaultNominal = (double)(m_platformData[CommonKeys.StopDefaultNominal]);

            InstrumentMmrDatabase databaseToUse;

            switch (m_model)
            {
                case ModelId.PXA:
                case ModelId.PXA2:
                    if (stopDefaultNominal <= 26.5e9)
                    {
                        databaseToUse = new PxaInstMmrDatabase();
                    }
                    else
                    {
                        databaseToUse = new Pxa50GHzInstMmrDatabase();
                    }
                    break;
                default:
                        databaseToUse = new PxaInstMmrDatabase();
                    break;
            }
            m_platformData[CommonKeys.InstrumentMmrData] = databaseToUse;
        }

        #endregion

        #endregion //Methods
    }
}
