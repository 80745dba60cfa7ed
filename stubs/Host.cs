// Stand-in for the host program, not rebuilt here, and for SimpleInjector.Packaging, not served:
// the members the package calls, and a host that holds devices, records callbacks and loads a package.
using Common.Configurator;
using Common.DeviceCallbacks;
using Common.DeviceDetection;
using Common.Internal;
using SimpleInjector;
using SimpleInjector.Packaging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimpleInjector.Packaging
{
    public interface IPackage
    {
        void RegisterServices(Container container);
    }
}

namespace Common.Configurator
{
    public interface IConfiguratorManager { }

    public interface IFeatureManager
    {
        bool HasFeature(Device device, Guid feature);
    }
}

namespace Common.DeviceCallbacks
{
    public interface IJsonCallback
    {
        void JsonCallback(string json);
    }
}

namespace Common.DeviceDetection
{
    public class Device
    {
        public int Product_ID { get; set; }
        public int Edition_ID { get; set; }
        public long Handle { get; set; }
        public Guid[] Features { get; set; } = new Guid[0];
    }

    public class ConnectedDevice
    {
        public Device Device { get; set; }
    }
}

namespace Common.Internal
{
    public interface ITextLogger { }

    public interface IThreadSafeList<T>
    {
        List<T> List { get; }
    }
}

namespace Common.Host
{
    public interface ISystemEvents { }

    public interface IApplicationNotication { }

    public class StandInHost : ITextLogger, IConfiguratorManager, IFeatureManager, ISystemEvents,
        IThreadSafeList<ConnectedDevice>, IApplicationNotication, IJsonCallback
    {
        public List<ConnectedDevice> List { get; } = new List<ConnectedDevice>();
        public List<string> Callbacks { get; } = new List<string>();

        public bool HasFeature(Device device, Guid feature) => device.Features.Contains(feature);

        public void JsonCallback(string json) => Callbacks.Add(json);

        public Container Load(IPackage package)
        {
            var container = new Container();
            foreach (var type in GetType().GetInterfaces())
            {
                container.RegisterInstance(type, this);
            }
            package.RegisterServices(container);
            return container;
        }
    }
}
