/*
 * Settings for the MCC relay board plug-in: the display name and a relay open time in
 * milliseconds, which defaults to 5000.
 */
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;

namespace SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc
{
    public class AWPICMccConfiguration : AWPIBaseConfiguration
    {
        // In milliseconds.
        public int RelayOpenTime { get; set; }

        public AWPICMccConfiguration()
        {
            DisplayName = "MCC relay board";
            RelayOpenTime = 5000;
        }
    }
}
