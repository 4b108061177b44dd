// Stand-in for the signal-analyzer requests of the instrument's physics layer (Agilent.SAPhysics).
// Each request's Process raises Complete at once with the data of the SimulatedInstrument that
// PhysicsRequestFactory holds.
using System;
using System.Collections;
using Agilent.Physics;

namespace Agilent.SAPhysics
{
    /// <summary>
    /// A signal source that can work with the analyzer.
    /// </summary>
    public class CompatibleSource
    {
    }

    public enum CompatibleSourcesRequestType
    {
        Internal,
        TrackingGeneratorInternalBroadband,
    }

    public enum USBDeviceType
    {
        Aaeon,
        Amplifier,
        WBDC_Rack,
        MPA,
        SMU,
    }
}

namespace Agilent.SAPhysics.Interfaces1
{
    internal static class NamespaceHolder
    {
    }
}

namespace Agilent.SAPhysics.Interfaces3
{
    internal static class NamespaceHolder
    {
    }
}

namespace Agilent.SAPhysics.Interfaces20
{
    internal static class NamespaceHolder
    {
    }
}

namespace Agilent.SAPhysics.HWCapability
{
    public delegate void CompleteEventHandler(object sender, CompleteEventArgs args);

    public class CompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Highest frequency the instrument tunes to, in Hz.
        /// </summary>
        public double MaxFrequency { get; set; }

        /// <summary>
        /// Highest frequency of the electronic attenuator, in Hz; 0 when there is none.
        /// </summary>
        public double MaxElecAttenFreq { get; set; }

        public Hashtable[] USBDevicesInfo { get; set; }

        public Hashtable[] DIFCapability { get; set; }
    }

    public interface IHWCapabilityRequest : IPhysicsRequest
    {
        event CompleteEventHandler Complete;

        void Process(bool wait);
    }

    public static class EventShim
    {
        public static CompleteEventHandler Create(Action<object, object> handler)
        {
            return (sender, args) => handler(sender, args);
        }
    }

    internal class HWCapabilityRequest : IHWCapabilityRequest
    {
        private readonly SimulatedInstrument m_instrument;

        public HWCapabilityRequest(SimulatedInstrument instrument)
        {
            m_instrument = instrument;
        }

        public event CompleteEventHandler Complete;

        public void Process(bool wait)
        {
            Complete?.Invoke(this, new CompleteEventArgs
            {
                MaxFrequency = m_instrument.MaxFrequency,
                MaxElecAttenFreq = m_instrument.MaxElecAttenFreq,
                USBDevicesInfo = m_instrument.USBDevices.ToArray(),
                DIFCapability = m_instrument.DIFCapabilities.ToArray(),
            });
        }
    }
}

namespace Agilent.SAPhysics.VersionInformation
{
    public delegate void CompleteEventHandler(object sender, CompleteEventArgs args);

    public class CompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Files the hardware information was read from.
        /// </summary>
        public ArrayList HardwareAssemblies { get; set; }
    }

    public interface IVersionInformationRequest : IPhysicsRequest
    {
        event CompleteEventHandler Complete;

        void Process(bool wait);
    }

    public static class VersionInformationShim
    {
        public static CompleteEventHandler Create(Action<object, object> handler)
        {
            return (sender, args) => handler(sender, args);
        }
    }

    internal class VersionInformationRequest : IVersionInformationRequest
    {
        private readonly SimulatedInstrument m_instrument;

        public VersionInformationRequest(SimulatedInstrument instrument)
        {
            m_instrument = instrument;
        }

        public event CompleteEventHandler Complete;

        public void Process(bool wait)
        {
            Complete?.Invoke(this, new CompleteEventArgs { HardwareAssemblies = new ArrayList(m_instrument.HardwareAssemblies) });
        }
    }
}

namespace Agilent.SAPhysics.CompatibleSources
{
    public delegate void CompleteEventHandler(object sender, CompleteEventArgs args);

    public class CompleteEventArgs : EventArgs
    {
        public CompatibleSource[] CompatibleSources { get; set; }
    }

    public interface ICompatibleSourcesRequest : IPhysicsRequest
    {
        string VisaAddress { get; set; }

        CompatibleSourcesRequestType RequestType { get; set; }

        event CompleteEventHandler Complete;

        void Process();
    }

    public static class EventShim
    {
        public static CompleteEventHandler Create(Action<object, object> handler)
        {
            return (sender, args) => handler(sender, args);
        }
    }

    internal class CompatibleSourcesRequest : ICompatibleSourcesRequest
    {
        private readonly SimulatedInstrument m_instrument;

        public CompatibleSourcesRequest(SimulatedInstrument instrument)
        {
            m_instrument = instrument;
        }

        public string VisaAddress { get; set; }

        public CompatibleSourcesRequestType RequestType { get; set; }

        public event CompleteEventHandler Complete;

        public void Process()
        {
            var sources = RequestType == CompatibleSourcesRequestType.TrackingGeneratorInternalBroadband
                ? m_instrument.TrackingGenerators
                : m_instrument.InternalSources;
            Complete?.Invoke(this, new CompleteEventArgs { CompatibleSources = sources.ToArray() });
        }
    }
}
