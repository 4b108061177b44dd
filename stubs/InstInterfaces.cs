// Stand-in for the services of the instrument application (Agilent.SA.InstInterfaces,
// Keysight.SA.InstConfInterfaces), the host that creates the platform database. The host
// registers its services with InstrumentServiceProvider.AddService.
using System;
using System.Collections.Generic;

namespace Agilent.SA.InstInterfaces
{
    /// <summary>
    /// The application's data dictionary, handed to the platform database.
    /// </summary>
    public interface IDataDictionary
    {
    }

    /// <summary>
    /// Finds the services that the host registered, one per type.
    /// </summary>
    public static class InstrumentServiceProvider
    {
        private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>();

        /// <summary>
        /// Registers the service for T; null removes it.
        /// </summary>
        public static void AddService<T>(T service) where T : class
        {
            lock (s_services)
            {
                if (service == null)
                    s_services.Remove(typeof(T));
                else
                    s_services[typeof(T)] = service;
            }
        }

        /// <returns>The service registered for T, or null.</returns>
        public static T GetService<T>() where T : class
        {
            lock (s_services)
            {
                return s_services.TryGetValue(typeof(T), out object service) ? (T)service : null;
            }
        }
    }

    public enum IFTypes
    {
        AutoIF,
        DIF10MHz,
        DIF25MHz,
        MediumBandIF,
        NarrowBandIF,
        WideBandIF,
        AuxiliaryWideBandIF,
        ExternalWideBandIF,
    }
}

namespace Keysight.SA.InstConfInterfaces
{
    public enum ProductFamilyEnum
    {
        XSeries,
        CRT,
    }

    /// <summary>
    /// Identifies the instrument the application runs on.
    /// </summary>
    public interface ISystemApplication
    {
        ProductFamilyEnum ProductFamily { get; }

        /// <summary>
        /// Model string, such as "N9030B".
        /// </summary>
        string Model { get; }
    }

    public interface IxSAConfiguration
    {
        bool IsSecureStorageInitialized { get; }
    }
}
