// Stand-in for the Lync 2013 client SDK (Microsoft.Lync.Model): the Lync client is a host program
// that can't be had here. Only the members HIDnLync2013 calls.
namespace Microsoft.Lync.Model
{
    public enum PublishableContactInformationType
    {
        Availability,
        ActivityId,
        CustomActivityId,
        PersonalNote
    }
}
