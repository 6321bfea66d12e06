// Stand-in for the Lync 2013 client SDK (Microsoft.Lync.Model): the Lync client is a host program
// that can't be had here. Only the members HIDnLync2013 calls.
namespace Microsoft.Lync.Model
{
    public enum ContactAvailability
    {
        None = 0,
        Free = 3500,
        FreeIdle = 5000,
        Busy = 6500,
        DoNotDisturb = 9500,
        TemporarilyAway = 12500,
        Away = 15500,
        Offline = 18500
    }
}
