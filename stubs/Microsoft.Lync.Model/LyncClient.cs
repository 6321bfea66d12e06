// Stand-in for the Lync 2013 client SDK (Microsoft.Lync.Model): the Lync client is a host program
// that can't be had here. Only the members HIDnLync2013 calls.
using System;

namespace Microsoft.Lync.Model
{
    /// <summary>
    /// The running Lync client, with the signed-in user as Self.
    /// </summary>
    public class LyncClient
    {
        private static LyncClient client = new LyncClient();

        private Self self = new Self();
        public Self Self
        {
            get { return self; }
        }

        public static LyncClient GetClient()
        {
            return client;
        }
    }
}
