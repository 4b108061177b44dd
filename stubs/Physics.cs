// Stand-in for the instrument's physics layer (Agilent.Physics), which drives hardware these
// machines lack. PhysicsRequestFactory answers every request from one SimulatedInstrument that the
// host hands it, the way the physics layer answers from the instrument it runs on.
using System.Collections;
using System.Collections.Generic;
using Agilent.SAPhysics;

namespace Agilent.Physics
{
    /// <summary>
    /// A request that the physics layer constructs by name.
    /// </summary>
    public interface IPhysicsRequest
    {
    }

    /// <summary>
    /// The hardware of one simulated instrument, as the host describes it.
    /// </summary>
    public class SimulatedInstrument
    {
        /// <summary>
        /// Highest frequency the instrument tunes to, in Hz.
        /// </summary>
        public double MaxFrequency { get; set; }

        /// <summary>
        /// Highest frequency of the electronic attenuator, in Hz; 0 when there is none.
        /// </summary>
        public double MaxElecAttenFreq { get; set; }

        /// <summary>
        /// One table per digital IF, keyed by CommonKeys.Name, CommonKeys.MaxIFBw, ...
        /// </summary>
        public List<Hashtable> DIFCapabilities { get; } = new List<Hashtable>();

        /// <summary>
        /// One table per USB device, keyed by "ID", "Type", "Model", "Serial", ...
        /// </summary>
        public List<Hashtable> USBDevices { get; } = new List<Hashtable>();

        /// <summary>
        /// Files the hardware information was read from.
        /// </summary>
        public List<string> HardwareAssemblies { get; } = new List<string>();

        /// <summary>
        /// Sources found on the instrument's internal bus.
        /// </summary>
        public List<CompatibleSource> InternalSources { get; } = new List<CompatibleSource>();

        /// <summary>
        /// Internal tracking generators.
        /// </summary>
        public List<CompatibleSource> TrackingGenerators { get; } = new List<CompatibleSource>();
    }

    /// <summary>
    /// Constructs physics requests by name; each is answered from the simulated instrument.
    /// </summary>
    public class PhysicsRequestFactory
    {
        private static readonly string[] s_requestTypes = { "HWCapability", "VersionInformation", "CompatibleSources", "RequestTypesList" };
        private readonly SimulatedInstrument m_instrument;

        public PhysicsRequestFactory(SimulatedInstrument instrument)
        {
            m_instrument = instrument;
        }

        /// <returns>The request, or null when the physics layer knows no such request type.</returns>
        public IPhysicsRequest ConstructRequest(string requestType)
        {
            switch (requestType)
            {
                case "HWCapability": return new SAPhysics.HWCapability.HWCapabilityRequest(m_instrument);
                case "VersionInformation": return new SAPhysics.VersionInformation.VersionInformationRequest(m_instrument);
                case "CompatibleSources": return new SAPhysics.CompatibleSources.CompatibleSourcesRequest(m_instrument);
                case "RequestTypesList": return new RequestTypesList.RequestTypesListRequest(s_requestTypes);
                default: return null;
            }
        }
    }
}

namespace Agilent.Physics.RequestTypesList
{
    public delegate void CompleteHandler(object sender, RequestTypesListEventArgs args);

    public class RequestTypesListEventArgs : System.EventArgs
    {
        /// <summary>
        /// Names of the request types the physics layer can construct.
        /// </summary>
        public string[] ValidRequestsList { get; set; }
    }

    public static class RequestTypesListShim
    {
        public static CompleteHandler Create(System.Action<object, object> handler)
        {
            return (sender, args) => handler(sender, args);
        }
    }

    /// <summary>
    /// Asks the physics layer which request types it can construct.
    /// </summary>
    public class RequestTypesListRequest : IPhysicsRequest
    {
        private readonly string[] m_requestTypes;

        internal RequestTypesListRequest(string[] requestTypes)
        {
            m_requestTypes = requestTypes;
        }

        public event CompleteHandler Complete;

        public void Process(bool wait)
        {
            Complete?.Invoke(this, new RequestTypesListEventArgs { ValidRequestsList = (string[])m_requestTypes.Clone() });
        }

        public void Process()
        {
            Process(true);
        }
    }
}
