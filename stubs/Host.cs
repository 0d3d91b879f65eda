// Stand-in for the host program: only the host types that src/ uses.
using System;
using SelvoVan.AlarmWatchHealthMonitorCommon;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.CommonXmlObjects;

namespace SelvoVan.AlarmWatchHealthMonitorCommon
{
    public enum Severity { Information, Error }
}

namespace SelvoVan.AlarmWatchHealthMonitorSource
{
    public class MonitorSource
    {
        public void SetClientStatus(string displayName, string message, object evt, Severity severity)
        {
            Console.WriteLine(string.Format("{0} {1}: {2}", severity, displayName, message));
        }
    }
}

namespace SelvoVan.AWPIConfiguration.AWPIBaseConfiguration
{
    public class AWPIBaseConfiguration
    {
        public string DisplayName { get; set; }
    }
}

namespace SelvoVan.AWPI.AWPIBase
{
    public abstract class AWPIBase
    {
        public AWPIBaseConfiguration Configuration { get; set; }

        public abstract void Start();

        public abstract void Stop();

        public abstract Type ConfigurationType { get; }
    }
}

namespace SelvoVan.AWPI.AWPIClient
{
    public class AWPIClientAttribute : Attribute { }

    public class AWPIClientObjectFactoryAttribute : Attribute { }

    public abstract class AWPIClient : AWPIBase.AWPIBase
    {
        public abstract void OnReceivedObjectEventSink(object sender, ReceivedObjectEventArgs eventArgs);

        public abstract void OnXmlErrorObjectEventSink(object sender, XmlErrorObjectEventArgs eventArgs);
    }
}

namespace SelvoVan.AWPI.AWPICommon
{
    public abstract class AWPIObjectFactory
    {
        public abstract AWPIBase.AWPIBase CreateObject(AWPIBaseConfiguration awpiBaseConfiguration);

        public abstract AWPIBase.AWPIBase CreateObject();

        public abstract Type GetConfigurationType();
    }
}

namespace SelvoVan.CommonXmlObjects
{
    public class ReceivedObjectEventArgs : EventArgs
    {
        public ReceivedObjectEventArgs(object obj)
        {
            Object = obj;
        }

        public readonly object Object;
    }

    public class XmlErrorObjectEventArgs : EventArgs { }
}

namespace SelvoVan.XmlObjectInterfaceVersion1_2
{
    public class Camera
    {
        public int Number { get; set; }
    }

    public interface IEvent
    {
        Camera Camera { get; }

        DateTime TimeCode { get; }
    }

    public class Event : IEvent
    {
        public Camera Camera { get; set; }

        public DateTime TimeCode { get; set; }
    }
}
