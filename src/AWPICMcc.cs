/*
 * Drives a relay board from alarm events: each received object that is an IEvent opens a relay for
 * the configured time, tagged with the event's camera number, text and time code. The board is
 * looked up lazily when an event arrives and none is held, and the board callback is subscribed
 * each time one is found. A board Error clears the reference, so the next event looks again. A
 * failed lookup is reported as Error status through the monitor source. A factory class builds the
 * client from a matching configuration or with defaults.
 */
using System;
using System.Diagnostics;
using SelvoVan.AlarmWatchHealthMonitorCommon;
using SelvoVan.AlarmWatchHealthMonitorSource;
using SelvoVan.AWPI.AWPIBase;
using SelvoVan.AWPI.AWPIClient;
using SelvoVan.AWPI.AWPICommon;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.CommonXmlObjects;
using SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc;
using SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc.AWPICMccInterface;
using SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc.Properties;
using SelvoVan.XmlObjectInterfaceVersion1_2;

namespace SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc
{
    [AWPIClient]
    public class AWPICMcc : AWPIClient
    {
        /// <summary>
        /// Status sink shared by the event path and the board callback; both constructors create
        /// it.
        /// </summary>
        readonly MonitorSource monitorSource;

        /// <summary>
        /// Null until an event finds a board, and set back to null by a board Error, so every event
        /// checks it again.
        /// </summary>
        IMccBoardInterface iMccBoardInterface;

        /// <summary>
        /// Typed view of the base Configuration, cast on each read rather than cached.
        /// </summary>
        AWPICMccConfiguration AWPICMccConfiguration { get { return Configuration as AWPICMccConfiguration; } }

        public AWPICMcc()
        {
            Configuration = new AWPICMccConfiguration();
            monitorSource = new MonitorSource();
        }

        public AWPICMcc(AWPICMccConfiguration configuration)
        {
            Configuration = configuration;
            monitorSource = new MonitorSource();
        }

        public override void OnReceivedObjectEventSink(object sender, ReceivedObjectEventArgs eventArgs)
        {
            var evt = eventArgs.Object as IEvent;

            // Objects that are not events are ignored.
            if (evt != null)
            {
                if (iMccBoardInterface == null)
                {
                    try
                    {
                        iMccBoardInterface = MccInterface.GetFirstMccBoard();
                    }
                    catch (Exception e)
                    {
                        // A lookup that throws is logged and reported, and this event is dropped
                        // without opening a relay.
                        Trace.WriteLine(string.Format("Exception in AWPICMcc - {0}", e.Message));
                        monitorSource.SetClientStatus(AWPICMccConfiguration.DisplayName, ResourcesAWPICMcc.RelayBoardNotFoundMessage, evt, Severity.Error);
                        return;
                    }

                    // A lookup that returns no board is reported the same way, but control still
                    // reaches the check below, which then skips the relay.
                    if (iMccBoardInterface == null)
                    {
                        monitorSource.SetClientStatus(AWPICMccConfiguration.DisplayName, ResourcesAWPICMcc.RelayBoardNotFoundMessage, evt, Severity.Error);
                    }
                    else
                    {
                        iMccBoardInterface.OnMccEvent +=
                            iMccBoardInterface_OnMccEvent;
                    }
                }

                // Also runs straight after a board was found, so the event that triggered the
                // lookup still opens the relay.
                if (iMccBoardInterface != null)
                {
                    iMccBoardInterface.OpenRelay(
                        new EventInformation((short) evt.Camera.Number, evt.ToString(), evt.TimeCode),
                        AWPICMccConfiguration.RelayOpenTime);
                }
            }
        }

        /// <summary>
        /// Board callback. An Error from the current board drops the reference, so the next
        /// alarm event looks for the board again. Lesser severities only report status.
        /// </summary>
        void iMccBoardInterface_OnMccEvent(object sender, MccEventArgs e)
        {
            // The sender check stops a late error from an earlier, replaced board from clearing
            // the current one.
            if (e.Severity == Severity.Error && sender == iMccBoardInterface)
            {
                iMccBoardInterface = null;
            }

            monitorSource.SetClientStatus(AWPICMccConfiguration.DisplayName, e.Message, e.EventInfo, e.Severity);
        }

        public override void OnXmlErrorObjectEventSink(object sender, XmlErrorObjectEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Nothing to start; the board is acquired by the first event instead.
        /// </summary>
        public override void Start()
        {
        }

        public override void Stop()
        {
        }

        public override Type ConfigurationType
        {
            get { return typeof(AWPICMccConfiguration); }
        }
    }

    [AWPIClientObjectFactory]
    public class AWPICMccObjectFactory : AWPIObjectFactory
    {
        public override AWPIBase CreateObject(AWPIBaseConfiguration awpiBaseConfiguration)
        {
            AWPICMcc awpiClient = null;

            // A configuration of another type yields null rather than a client with default
            // settings.
            var awpiClientConfiguration = awpiBaseConfiguration as AWPICMccConfiguration;
            if (awpiClientConfiguration != null)
            {
                awpiClient = new AWPICMcc(awpiClientConfiguration);
            }
            return awpiClient;
        }

        public override AWPIBase CreateObject()
        {
            return new AWPICMcc();
        }

        public override Type GetConfigurationType()
        {
            return typeof(AWPICMccConfiguration);
        }
    }
}
