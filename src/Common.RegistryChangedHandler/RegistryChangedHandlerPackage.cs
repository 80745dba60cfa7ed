/*
 * Registers RegistryChangedHandler with SimpleInjector as a singleton behind IRegistryChangedInfo,
 * so every resolve shares one handler and its event subscribers.
 */
using SimpleInjector;
using SimpleInjector.Packaging;

namespace Common.RegistryChangedHandlerLib
{
    public class RegistryChangedHandlerPackage : IPackage
    {
        public void RegisterServices(Container container)
        {
            var registration = Lifestyle.Singleton.CreateRegistration<RegistryChangedHandler>(container);
            container.AddRegistration(typeof(IRegistryChangedInfo), registration);
        }
    }
}
