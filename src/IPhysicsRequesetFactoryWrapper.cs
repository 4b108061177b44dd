using Agilent.Physics;

namespace Agilent.SA.PlatformDatabase
{
    /// <summary>
    /// Wraps up a request creation mechanism for use by the PlatformDatabase.
    /// </summary>
    public interface IPhysicsRequesetFactoryWrapper
    {
        /// <param name="requestType"> Name of class implementing request interface.</param>
        /// <returns></returns>
        IPhysicsRequest ConstructRequest(string requestType);
    }
}
