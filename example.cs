#:project src/Common.RegistryChangedHandler
using Common.DeviceDetection;
using Common.Host;
using Common.RegistryChangedHandlerLib;

var host = new StandInHost();
var touchPad = new[] { Guid.Parse("C169C841-6962-466E-ADC4-1C711BA50956") };
host.List.Add(new ConnectedDevice { Device = new Device { Product_ID = 1, Edition_ID = 2, Handle = 3, Features = touchPad } });
host.List.Add(new ConnectedDevice { Device = new Device { Product_ID = 4, Edition_ID = 5, Handle = 6 } });
var handler = host.Load(new RegistryChangedHandlerPackage()).GetInstance<IRegistryChangedInfo>();
handler.SetRegistryChangedInfoEvent += info => Console.WriteLine("event: " + info);
// Prints the bool that SetRegistryChangedInfo returns. Any event it raises is printed before that
// value, and the JSON callbacks it sends to the host are printed after it.
Console.WriteLine(handler.SetRegistryChangedInfo(Console.ReadLine()));
host.Callbacks.ForEach(Console.WriteLine);
