// Stand-in for the licensing interfaces of the instrument application
// (Agilent.SA.LogicalLicenseInterfaces): interfaces and constants only. Nothing here implements
// a licence handler or grants a licence. The other namespaces below are named by using
// directives only.
using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    public interface ILogicalLicenseProperty<T>
    {
        T Value { get; }
    }

    public interface ILogicalLicenseHandler
    {
        bool TryGetLicenseProperty<T>(string featureId, out ILogicalLicenseProperty<T> property);
    }

    public static class LogicalLicenseFeatureIds
    {
        public const string FpgaCapabilities = nameof(FpgaCapabilities);
    }

    [Flags]
    public enum FpgaLicensedFeatures
    {
        None = 0,
        UsbVD_I = 1,
        UsbVD_Q = 2,
        StratoVD = 4,
    }
}

namespace Agilent.SA.LicenseHandlerInterfaces
{
    internal static class NamespaceHolder
    {
    }
}

namespace Agilent.SA.ApplicationStructure
{
    internal static class NamespaceHolder
    {
    }
}

namespace Xsa.InstConfiguration
{
    internal static class NamespaceHolder
    {
    }
}
