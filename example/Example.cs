#:project ../src/AWPICMcc.csproj
// The start: does the host's part and no more, one alarm per camera number on the command line.
using SelvoVan.CommonXmlObjects;
using SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc;
using SelvoVan.XmlObjectInterfaceVersion1_2;

var configuration = new AWPICMccConfiguration { RelayOpenTime = 1000 };
var client = (AWPICMcc)new AWPICMccObjectFactory().CreateObject(configuration);
client.Start();
foreach (var arg in args)
{
    var evt = new Event { Camera = new Camera { Number = int.Parse(arg) } };
    client.OnReceivedObjectEventSink(null, new ReceivedObjectEventArgs(evt));
}
Thread.Sleep(configuration.RelayOpenTime + 500);
client.Stop();
