// Stand-in for the Lync 2013 client SDK (Microsoft.Lync.Model): the Lync client is a host program
// that can't be had here. Only the members HIDnLync2013 calls.
using System;

namespace Microsoft.Lync.Model
{
    /// <summary>
    /// A custom status defined for the user: its Id, availability and display text.
    /// </summary>
    public class CustomAvailabilityState
    {
        public int Id { get; set; }

        public ContactAvailability Availability { get; set; }

        public string Activity { get; set; }
    }
}
