/*
 * Turns a JSON registry-change notice into a touchpad-settings callback for each connected device
 * that has one fixed feature. SetRegistryChangedInfo walks the shared device list and parses the
 * incoming text for each matching device. It builds a callback JSON with the status as Enabled
 * plus the device's product, edition and handle, and passes it to the JSON callback. It then
 * raises SetRegistryChangedInfoEvent with the original text. All collaborators arrive through the
 * constructor.
 */
using Common.Configurator;
using Common.DeviceCallbacks;
using Common.DeviceDetection;
using Common.Host;
using Common.Internal;
using Newtonsoft.Json.Linq;
using System;

namespace Common.RegistryChangedHandlerLib
{
    public interface IRegistryChangedInfo
    {
        bool SetRegistryChangedInfo(string info);
        event OnRegistryChangedInfo SetRegistryChangedInfoEvent;
    }

    public delegate void OnRegistryChangedInfo(string info);

    public class RegistryChangedHandler : IRegistryChangedInfo
    {
        private readonly ITextLogger _logger;
        private readonly IConfiguratorManager _configManager;
        private readonly IFeatureManager _featureManager;
        private readonly ISystemEvents _events;
        private readonly IThreadSafeList<ConnectedDevice> _devices;
        private readonly IApplicationNotication _applicationNotification;
        private readonly IJsonCallback _jsonCallback;
        public event OnRegistryChangedInfo SetRegistryChangedInfoEvent;

        /// <summary>
        /// Returns false only when a device with the feature exists and the parsed object lacks
        /// "settings" or "status". No matching devices, a full pass, or any exception such as bad
        /// JSON or a non-integer status all return true, since the catch ends the loop silently.
        /// </summary>
        public bool SetRegistryChangedInfo(string info)
        {
            try
            {
                foreach (var dev in _devices.List)
                {
                    if (_featureManager.HasFeature(dev.Device, Guid.Parse("C169C841-6962-466E-ADC4-1C711BA50956")))
                    {
                        // Parsing repeats for each matching device, so malformed input only shows
                        // up when at least one device qualifies.
                        JObject jsonObj = JObject.Parse(info);
                        if (jsonObj == null || jsonObj["settings"] == null || jsonObj["status"] == null)
                            return false;
                        string settings = jsonObj["settings"].ToString();
                        string status = jsonObj["status"].ToString();
                        // For example, {"settings":{},"status":"1"} gives Enabled 1, while a
                        // status of "on" makes Convert.ToInt32 throw and stops the loop.
                        var jsonInfo = new JObject()
                        {
                            {"CallbackName", "TouchPadSettingsChangedCallback"},
                            {"Enabled", Convert.ToInt32(status)},
                            {"Product_ID", dev.Device.Product_ID},
                            {"Edition_ID", dev.Device.Edition_ID},
                            {"Handle", dev.Device.Handle}
                        };
                        _jsonCallback.JsonCallback(jsonInfo.ToString());
                        // Subscribers get the raw input once per matching device, after that
                        // device's callback.
                        SetRegistryChangedInfoEvent?.Invoke(info);
                    }
                }
            }
            catch (Exception)
            {
            }
            return true;
        }
        public RegistryChangedHandler(
            ITextLogger logger,
            IConfiguratorManager configManager,
            IFeatureManager featureManager,
            ISystemEvents events,
            IThreadSafeList<ConnectedDevice> devices,
            IApplicationNotication applicationNotification,
            IJsonCallback jsonCallback
        )
        {
            _logger = logger;
            _configManager = configManager;
            _featureManager = featureManager;
            _events = events;
            _devices = devices;
            _applicationNotification = applicationNotification;
            _jsonCallback = jsonCallback;
        }

    }
}
