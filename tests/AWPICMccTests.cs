/*
 * xUnit tests that send console output to a StringWriter, so status lines such as "Information MCC
 * relay board: Relay 2 opened" can be checked as text. Each test gets a new instance, so it starts
 * with a fresh writer, factory and client whose relay open time is 1000 ms. The tests also change
 * the static MccBoard.NumBoards and set it back to 1.
 */
using System;
using System.IO;
using System.Threading;
using MccDaq;
using SelvoVan.AWPI.AWPIClient;
using SelvoVan.AWPI.AWPICommon;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.CommonXmlObjects;
using SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc;
using SelvoVan.XmlObjectInterfaceVersion1_2;
using Xunit;

public class AWPICMccTests
{
    readonly StringWriter console = new StringWriter();
    readonly AWPIObjectFactory factory = new AWPICMccObjectFactory();
    readonly AWPIClient client;

    public AWPICMccTests()
    {
        Console.SetOut(console);
        client = (AWPIClient)factory.CreateObject(new AWPICMccConfiguration { RelayOpenTime = 1000 });
    }

    /// <summary>
    /// Returns every console line written so far, not only the lines from this alarm, with empty
    /// lines dropped.
    /// </summary>
    string[] Alarm(int camera)
    {
        client.OnReceivedObjectEventSink(null, new ReceivedObjectEventArgs(new Event { Camera = new Camera { Number = camera } }));
        return console.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void FactoryCreatesTheClientForItsConfigurationOnly()
    {
        Assert.True(factory.GetType().IsDefined(typeof(AWPIClientObjectFactoryAttribute), false));
        Assert.IsType<AWPICMcc>(factory.CreateObject(new AWPICMccConfiguration()));
        // A configuration of the base type, not AWPICMccConfiguration, gives null.
        Assert.Null(factory.CreateObject(new AWPIBaseConfiguration()));
        // The parameterless overload uses a default configuration, so the time is 5000.
        Assert.Equal(5000, ((AWPICMccConfiguration)factory.CreateObject().Configuration).RelayOpenTime);
        Assert.Equal(typeof(AWPICMccConfiguration), factory.GetConfigurationType());
        Assert.Equal(typeof(AWPICMccConfiguration), client.ConfigurationType);
    }

    [Fact]
    public void AlarmOpensTheCamerasRelayForRelayOpenTime()
    {
        // A non-Event object must write nothing, since the next assert expects exactly one line.
        client.OnReceivedObjectEventSink(null, new ReceivedObjectEventArgs("not an event"));
        Assert.Equal(new[] { "Information MCC relay board: Relay 2 opened" }, Alarm(2));
        // The close comes from the delayed task about 1000 ms later. This waits up to 10 s, and
        // the next assert fails if the close never appeared.
        SpinWait.SpinUntil(() => console.ToString().Contains("Relay 2 closed"), 10000);
        Assert.Contains("Information MCC relay board: Relay 2 closed", console.ToString());
    }

    [Fact]
    public void BoardFaultsAreReportedAndTheBoardIsLookedForAgain()
    {
        MccBoard.NumBoards = 0;
        Alarm(1);
        MccBoard.NumBoards = 1;
        // A board is found now, but the stub has only 8 relays, so bit 99 gives an error.
        Alarm(99);
        MccBoard.NumBoards = 0;
        var notFound = "Error MCC relay board: No MCC relay board was found.";
        // The third not-found line shows this alarm searched for a board again instead of reusing
        // the one found for camera 99.
        Assert.Equal(new[] { notFound, "Error MCC relay board: Invalid bit number 99", notFound }, Alarm(1));
        // Restored so that later tests find a board.
        MccBoard.NumBoards = 1;
    }
}
