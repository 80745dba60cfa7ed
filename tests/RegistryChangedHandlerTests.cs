using Common.DeviceDetection;
using Common.Host;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Xunit;

namespace Common.RegistryChangedHandlerLib.Tests
{
    public class RegistryChangedHandlerTests
    {
        private readonly StandInHost _host = new StandInHost();
        private readonly List<string> _raised = new List<string>();
        private readonly IRegistryChangedInfo _handler;

        public RegistryChangedHandlerTests()
        {
            var touchPad = new[] { Guid.Parse("C169C841-6962-466E-ADC4-1C711BA50956") };
            // Only this device carries the feature, so it alone should receive a callback. Its
            // values 7, 2 and 99 must show up in the expected JSON.
            _host.List.Add(new ConnectedDevice { Device = new Device { Product_ID = 7, Edition_ID = 2, Handle = 99, Features = touchPad } });
            // Without the feature, this device must get no callback, so a single recorded callback
            // proves it was filtered out.
            _host.List.Add(new ConnectedDevice { Device = new Device { Product_ID = 8, Edition_ID = 3, Handle = 98 } });
            _handler = _host.Load(new RegistryChangedHandlerPackage()).GetInstance<IRegistryChangedInfo>();
            _handler.SetRegistryChangedInfoEvent += _raised.Add;
        }

        [Fact]
        public void RelaysChangeToEachTouchPadDevice()
        {
            var info = "{'settings':'tap','status':'0'}";
            Assert.True(_handler.SetRegistryChangedInfo(info));
            // A status of '0' is expected to become the number 0 under Enabled. DeepEquals
            // compares the JSON trees, so key order in the handler's output does not matter.
            var expected = JObject.Parse("{'CallbackName':'TouchPadSettingsChangedCallback','Enabled':0,'Product_ID':7,'Edition_ID':2,'Handle':99}");
            Assert.True(JToken.DeepEquals(expected, JObject.Parse(Assert.Single(_host.Callbacks))));
            // The event is expected to carry the raw input string unchanged, once per call.
            Assert.Equal(new[] { info }, _raised);
        }

        [Fact]
        public void RefusesMissingStatusAndSwallowsBadStatus()
        {
            // Input with no status must return false.
            Assert.False(_handler.SetRegistryChangedInfo("{'settings':'tap'}"));
            // A status that is not a number still returns true, but the assertions below require
            // that it sends no callback and raises no event.
            Assert.True(_handler.SetRegistryChangedInfo("{'settings':'tap','status':'on'}"));
            Assert.Empty(_host.Callbacks);
            Assert.Empty(_raised);
        }
    }
}
