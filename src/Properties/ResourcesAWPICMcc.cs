/*
 * Holds the text reported when no MCC relay board is found.
 */
namespace SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc.Properties
{
    internal static class ResourcesAWPICMcc
    {
        internal const string RelayBoardNotFoundMessage = "No MCC relay board was found.";
    }
}
