using Keysight.SA.InstConfInterfaces;
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Agilent.SA.InstInterfaces;
using Agilent.SAPhysics;
using Agilent.Physics;
namespace Agilent.SA.PlatformDatabase
{
	/// <summary>
	/// This class queries the underlying hardware to determine what capabilities exist,
	/// and what digitizers are available.  No more hard-wired IFTypes for models!
	/// </summary>
	public partial class PlatformDatabase : IPlatformDatabase
	{
        /// <summary>
        /// 90e9 Hz, i.e. 90 GHz.
        /// </summary>
        private const double ExportMaxFreq = 90e9;

        protected Hashtable m_platformData;     // items associated with this model (log amp parameters, menu strings, etc.)
		protected Hashtable[] m_difCapabilities=null;	// one Hashtable per IFType

		/// <summary>
		/// Static, so every PlatformDatabase instance sees the same hardware data, and each
		/// Update() on any instance replaces it for all of them.
		/// </summary>
		static Agilent.SAPhysics.HWCapability.CompleteEventArgs	m_hwData=null;			// assumes all hardware is same model/configuration!
		static string[] m_supportedRequestTypes=null;
		protected static ArrayList m_hwAssemblies=null;		// list of files that the info was retrieved from; save so UI can display them in error dialog
		protected ManualResetEvent m_wait;
		private static CompatibleSource[] m_compatibleSources;
        private static CompatibleSource[] m_tgCompatible;

		private IPhysicsRequesetFactoryWrapper m_phys;
		protected ModelId m_model;
	    private ProductFamilyEnum m_productFamily;
        protected string m_modelStr;
		protected string[] m_requestList;
		protected TraceSwitch m_debug = new TraceSwitch("PlatformDB", "PlatformDB");
        /// <summary>
        /// Static, so setting it affects every instance on its next DynamicDataUpdate().
        /// </summary>
        public static bool UsbSimulateExtDif = false;    // special tool to fake a USB digitizer when a physical one is not installed

        /// <summary>
        /// Construct database model for this platform.  The hardware database is supplied to the constructor.
        /// In practice, only Cppdriver or some other phyics object will be driving this.
        /// </summary>
        /// <param name="phys"></param>
        /// <param name="dic"></param>
        public PlatformDatabase(IPhysicsRequesetFactoryWrapper phys, IDataDictionary dic)
        {
			m_phys=phys;
			m_platformData=new Hashtable();
			// Every request helper resets and waits on this one event, so it must exist before the
			// first Update* call. Because the event is shared, the requests in this class run
			// strictly one after another.
			m_wait=new ManualResetEvent(false);
			
			// Must run first: UpdateCompatibleSource checks m_model for CXA models, and
			// StaticDataUpdate passes m_model to CommonInit.
			GetProductFamilyAndModelNumber();	// this sets m_model

			// m_hwData is static and shared among platforms
			UpdateHwCapabilities();	// static - uses the hw dbase to determine what capabilities are installed
            UpdateAvailableRequestTypes();
            UpdateVersionInformation();
			UpdateCompatibleSource();
            UpdateRequestTypesList();
			StaticDataUpdate();		// this method should be enhanced only if staticness of a value can be speculated at this time.  Otherwise append it to DynamicDataUpdate!
			DynamicDataUpdate();	// this method is for updating data, it could be called multiple times if physics spits out a "HardwareChanged" event that initiates a need to update.
		}
		/// <summary>
		/// Database members (key,value pairs), with key=member.Name and value=member.Value
		/// </summary>
		public Hashtable Items
		{
			get
			{
				return m_platformData;
			}
		}

		/// <summary>
		/// For setting or getting specific items.  Returns null if item does not exist.
		/// </summary>
		public object this[string name]
		{
			get
			{
				return m_platformData[name];
			}
			set
			{
				// Adds the key or replaces its value; the getter returns null for a missing key
				// rather than throwing.
				m_platformData[name]=value;
			}
		}

		#region protected methods

		/// <summary>
		/// Determine a hardware platform ID
		/// </summary>
		protected virtual void GetProductFamilyAndModelNumber()
		{
		    // This code is basically duplicating the InstrIdentServer on PCDriver side...
		    // Which is the only way we can guarantee that the model strings match.
		    ISystemApplication idService = InstrumentServiceProvider.GetService<ISystemApplication>();
		    // Without the identification service, the model is PXA, m_modelStr stays null and
		    // m_productFamily keeps its default.
		    if (idService == null)
		    {
		        m_model = ModelId.PXA;
		        return;
		    }

		    m_productFamily = idService.ProductFamily;
		    m_modelStr = idService.Model;
		    // This value stands whenever one of the catch blocks below swallows an exception, e.g.
		    // a model string shorter than five characters.
		    m_model = ModelId.EXA; // Default.
                        
		    try
		    {
		        // Order matters: "E7515A" and "E7515B" match the exact checks to PC further down,
		        // before the StartsWith("E7515") test that sends other E7515 strings to UXM.
		        if (m_modelStr.StartsWith("E6607") || m_modelStr == "E66XXA")
		        {
		            m_model = ModelId.EXT;
		        }
                else if (m_modelStr.StartsWith("E7760A"))
		        {
		            m_model = ModelId.MWT;
		        }
                else if (m_modelStr.StartsWith("E6630"))
                {
                    m_model = ModelId.E6630;
                }
                else if (m_modelStr.StartsWith("E6640"))
                {
                    m_model = ModelId.EXM;
                }
                else if (m_modelStr.StartsWith("E6650"))
                {
                    m_model = ModelId.EXF;
                }
                else if (m_modelStr.StartsWith("M9420"))  // Cannon 2 <2530.3>
                {
                    m_model = ModelId.CANNON2;
                }
                else if (m_modelStr.StartsWith("M9421"))  // Cannon 2.5 <2570.5>
                {
                    m_model = ModelId.CANNON2_5;
				}
                else if ( m_modelStr == "PCSERNO" ||
                     m_modelStr == "M90XA" || m_modelStr == "H90XA" ) // PC-SA, PC-XA
		        {
		            m_model = ModelId.PC;
		        }
                else if (m_modelStr == "E7515A" ||      // rack vxt.  This model only has rack version.  <2554.0 and 2520.1>
                    m_modelStr == "E7515B")             // B1 model also has rack version.  <2520.1>
                {
                    m_model = ModelId.PC;
                }
                else if (m_modelStr == "N8973B" || // P0xx models
                     m_modelStr == "N8974B" ||
                     m_modelStr == "N8975B" ||
                     m_modelStr == "N8976B")
                {
                    m_model = ModelId.NFA;
                }
                else if(m_modelStr == "SPN9003A" ||     // EXA. SPN9003A = build in XP. SPN9026A = build in Win7 on EXA
                     m_modelStr == "SPN9026A")      
                {
                    m_model = ModelId.EXA;
                }
                else if (m_modelStr == "N90XXB")        // PXA.
                {
                    m_model = ModelId.PXA;
                }
                else if (m_modelStr == "K8920A" || m_modelStr == "M8920A" )
                {
                    m_model = ModelId.X8920;
                }
                else if (m_modelStr.StartsWith("E7515")) 
                {
                    m_model = ModelId.UXM;
                }
                else
                {
                    // 9010 maps to EXA. It is kept for strings starting with "NOT" and when the
                    // digits fail to parse.
                    int modelNumWithoutSuffix = 9010;

                    // Availability check/quiet fail.  NOT model should go to this point.
                    if(!m_modelStr.StartsWith("NOT"))
                    {
                        // "N90X0A" has no digits in positions 1 to 4, so it is pinned to 9020
                        // (MXA).
                        if ( m_modelStr == "N90X0A")
                        {
                            modelNumWithoutSuffix = 9020;
                        }

                        else
                        { 
                            // Takes the four characters after the first letter, e.g. "N9030B"
                            // gives 9030, which maps to PXA. Shorter strings throw
                            // ArgumentOutOfRangeException, which leaves m_model at EXA.
                            string modelNumberStr = m_modelStr.Substring(1, 4);
                            if(!Int32.TryParse(modelNumberStr, out modelNumWithoutSuffix))
                            {
                                // Failed to parse the model name.
                                modelNumWithoutSuffix = 9010;
                            }
                        }                            
                    }

                    // Thresholds are tested from highest down and the first match wins: 9041 gives
                    // UXA_41B, 9035 gives PXA2, and anything below 9010 gives CXA.
                    if (modelNumWithoutSuffix >= 9290)
                    {
                        m_model = ModelId.CXA_m;
                    }
                    else if (modelNumWithoutSuffix >= 9048)
                    {
                        m_model = ModelId.PXE;
                    }
                    else if (modelNumWithoutSuffix >= 9041)
                    {
                        m_model = ModelId.UXA_41B;
                    }
                    else if (modelNumWithoutSuffix >= 9040)
                    {
                        m_model = ModelId.UXA;
                    }
                    else if (modelNumWithoutSuffix >= 9038)
                    {
                        m_model = ModelId.MXE;
                    }
                    else if (modelNumWithoutSuffix >= 9031)
                    {
                        m_model = ModelId.PXA2;
                    }
                    else if (modelNumWithoutSuffix >= 9030)
                    {
                        m_model = ModelId.PXA;
                    }
                    else if (modelNumWithoutSuffix >= 9020)
                    {
                        m_model = ModelId.MXA;
                    }
                    else if (modelNumWithoutSuffix >= 9010)
                    {
                        m_model = ModelId.EXA;
                    }
                    else 
                    {
                        m_model = ModelId.CXA;
                    }                
                }
		    }

		    catch (ArgumentOutOfRangeException)   // model string shorter than five characters
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (Exception)
            {
            }
		}
        	#endregion

        #region IDataDictionary members

        /// <summary>
        /// Used to simply update changed data.
        /// </summary>
        public void Update()
		{
		    // Refreshes only the hardware-dependent data. Version info, compatible sources, the
		    // request list and static data are not queried again.
		    UpdateHwCapabilities();			// static - uses the hw dbase to determine what capabilities are installed
		    UpdateAvailableRequestTypes();
			DynamicDataUpdate();	// this method is for updating data, it could be called multiple times if physics spits out a "HardwareChanged" event that initiates a need to update.
		}

        /// <summary>
        /// Converts the physics DIF 'name' to IFTypes.  Both IFTypes and DIF can
        /// be perceived as the same thing, but the OM interfaces were built for physics first, and therefore
        /// are not named appropriately.
        /// </summary>
        /// <param name="difCapIFType"></param>
        /// <returns></returns>
        public IFTypes MapDifNameToIFType(string difCapIFType)
        {
            // Exact, case-sensitive match. Any other name throws ArgumentException.
            switch (difCapIFType)
            {
                case "AutoIF": return IFTypes.AutoIF;
                case "DIF10MHz": return IFTypes.DIF10MHz;
                case "DIF25MHz": return IFTypes.DIF25MHz;
                case "MediumBandIF": return IFTypes.MediumBandIF;
                case "NarrowBandIF": return IFTypes.NarrowBandIF;
                case "WideBandIF": return IFTypes.WideBandIF;
                case "AuxiliaryWideBandIF": return IFTypes.AuxiliaryWideBandIF;
                case "ExternalWideBandIF": return IFTypes.ExternalWideBandIF;
                default:
                    throw new ArgumentException("this DIF Name doesn't correspond to an IFTypes", "difCapIFType");
            }
        }
        #endregion

        protected virtual void UpdateHwCapabilities()
        {
            if (m_phys != null)
            {
                var req = (Agilent.SAPhysics.HWCapability.IHWCapabilityRequest)m_phys.ConstructRequest("HWCapability");
                var completeHandler = Agilent.SAPhysics.HWCapability.EventShim.Create(OnCompleteHwCapability);
                req.Complete += completeHandler;

                // Reset before Process so a signal left over from an earlier request cannot
                // release the wait early.
                m_wait.Reset();
                req.Process(true);
                // No timeout, so this thread blocks until the completion path sets m_wait.
                m_wait.WaitOne();

                // Detach so a later call does not leave two handlers on the same request type.
                req.Complete -= completeHandler;
            }
        }

		protected virtual void UpdateVersionInformation()
		{
			// m_hwAssemblies is static, so the version query runs only until some instance has
			// filled it.
			if(m_phys != null && m_hwAssemblies == null)
			{
				m_wait.Reset();
				var req = (Agilent.SAPhysics.VersionInformation.IVersionInformationRequest)m_phys.ConstructRequest("VersionInformation");
				var completeHandler = Agilent.SAPhysics.VersionInformation.VersionInformationShim.Create(OnCompleteVersionInfo);
				req.Complete += completeHandler;

				req.Process(true);
				// Note that the OnCompleteVersionInfo method may not return nseessarily, because
				// the String.Join method call is getting stuck in a managed critical section.  This mainly occurs
				// when the CLR has determined that *all* executing threads in the AppDomain are blocked & the
                // managed Finalizer thread is alive, causing the CLR to run an additional GC.
                // Adding a timeout 20s to WaitOne to avoid potential problems (SUP00072257)
				m_wait.WaitOne(TimeSpan.FromSeconds(20));

				req.Complete -= completeHandler;
			}
		}

        protected virtual void UpdateCompatibleSource()
        {
            // The cache is static and checked for null, so the query runs once per process unless
            // the handler leaves it null.
            if (m_phys != null && m_compatibleSources == null)
            {
                m_wait.Reset();
                var req = (Agilent.SAPhysics.CompatibleSources.ICompatibleSourcesRequest)m_phys.ConstructRequest("CompatibleSources");
                if (req != null)
                {
                    req.VisaAddress = "ILB";
                    req.RequestType = CompatibleSourcesRequestType.Internal;
                    Agilent.SAPhysics.CompatibleSources.CompleteEventHandler completeHandler = Agilent.SAPhysics.CompatibleSources.EventShim.Create(OnCompatibleSourceComplete);
                    req.Complete += completeHandler;

                    req.Process();
                    m_wait.WaitOne();

                    req.Complete -= completeHandler;
                }
            }

            // Check TG from instrument registry. Different from external SA.
            if (m_model == ModelId.CXA || m_model == ModelId.CXA_m)
            {
                m_wait.Reset();
                // m_tgCompatible is a static cache, filled once for all instances.
                if (m_phys != null && m_tgCompatible == null)
                {
                    var req = (Agilent.SAPhysics.CompatibleSources.ICompatibleSourcesRequest)m_phys.ConstructRequest("CompatibleSources");
                    req.RequestType = CompatibleSourcesRequestType.TrackingGeneratorInternalBroadband;
                    Agilent.SAPhysics.CompatibleSources.CompleteEventHandler completeHandler = Agilent.SAPhysics.CompatibleSources.EventShim.Create(OnScanInternalComplete);
                    req.Complete += completeHandler;

                    req.Process();
                    m_wait.WaitOne();

                    req.Complete -= completeHandler;
                }
            }
        }

        protected void UpdateAvailableRequestTypes()
        {
            // A null request returns without waiting, leaving the current request-type data
            // unchanged.
            var req = (Agilent.Physics.RequestTypesList.RequestTypesListRequest) m_phys.ConstructRequest("RequestTypesList");
            // if req was not constructed, return and initialize the list to a default.
            if (req == null)
            {
                //Instrument can't handle the request, or physics crashed. Default to testing everything.
                return;
            }
            
            Agilent.Physics.RequestTypesList.CompleteHandler completeHandler = Agilent.Physics.RequestTypesList.RequestTypesListShim.Create(OnCompleteReqTypesList);
            req.Complete += completeHandler;

            m_wait.Reset();
            // Reset, then Process(true), then wait, the same order as the hardware query, so a
            // stale signal cannot end the wait.
            req.Process(true);
            m_wait.WaitOne();

            req.Complete -= completeHandler;
        }

		/// <summary>
		/// Static database that can be queried only once.
		/// </summary>
		protected virtual void StaticDataUpdate()
		{
			// CommonInit runs before ZorroDatabase.Initialize, in the order subclasses may rely
			// on.
			CommonInit(m_model);		// sub-classes may be calling this
			ZorroDatabase.Initialize(m_hwData, m_platformData, m_model);
		}

		/// <summary>
		/// Dynamic data that could be called more than once.
		/// </summary>
		protected virtual void DynamicDataUpdate()
		{
			// Runs from both the constructor and Update(), so it must tolerate repeated calls.
			UpdateUSBDevices();
			UpdateExternalDif();
		}

        protected virtual void UpdateRequestTypesList()
        {
            // m_requestList is per instance, so each new database issues this query once. It also
            // issues the query UpdateAvailableRequestTypes already made, but with a different
            // handler.
            if (m_phys != null && m_requestList == null)
            {
                m_wait.Reset();
                var req = (Agilent.Physics.RequestTypesList.RequestTypesListRequest) m_phys.ConstructRequest("RequestTypesList");
                // if req was not constructed, return and initialize the list to a default.
                if (req == null)
                {
                    //Instrument can't handle the request, or physics crashed. Default to testing everything.
                    return;
                }

                Agilent.Physics.RequestTypesList.CompleteHandler completeHandler = Agilent.Physics.RequestTypesList.RequestTypesListShim.Create(OnCompleteRequestTypesList);
                req.Complete += completeHandler;

                req.Process();
                m_wait.WaitOne();

                req.Complete -= completeHandler;
            }
        }
	}
}
