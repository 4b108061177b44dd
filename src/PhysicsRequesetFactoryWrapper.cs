/*
 * Wraps a PhysicsRequestFactory behind IPhysicsRequesetFactoryWrapper, passing each request-type
 * string straight to the stored factory and returning its request unchanged.
 */
using Agilent.Physics;

namespace Agilent.SA.PlatformDatabase
{
    public class PhysicsRequesetFactoryWrapper : IPhysicsRequesetFactoryWrapper
    {
        private PhysicsRequestFactory _factory;

        public PhysicsRequesetFactoryWrapper(PhysicsRequestFactory factory)
        {
            _factory = factory;
        }

        public IPhysicsRequest ConstructRequest(string requestType)
        {
            return _factory.ConstructRequest(requestType);
        }

    }

  

}
