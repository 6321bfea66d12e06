// Stand-in for the Lync 2013 client SDK (Microsoft.Lync.Model): the Lync client is a host program
// that can't be had here. Only the members HIDnLync2013 calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Lync.Model
{
    /// <summary>
    /// The signed-in user. Published items are kept as the user's presence; publishing completes
    /// at once. The stand-in has no custom availability states.
    /// </summary>
    public class Self
    {
        private Dictionary<PublishableContactInformationType, object> presence = new Dictionary<PublishableContactInformationType, object>();

        public IAsyncResult BeginPublishContactInformation(IEnumerable<KeyValuePair<PublishableContactInformationType, object>> items, AsyncCallback selfCallback, object state)
        {
            foreach (KeyValuePair<PublishableContactInformationType, object> item in items)
            {
                presence[item.Key] = item.Value;
            }
            TaskCompletionSource<object> done = new TaskCompletionSource<object>(state);
            done.SetResult(null);
            if (selfCallback != null) selfCallback(done.Task);
            return done.Task;
        }

        public void EndPublishContactInformation(IAsyncResult asyncResult)
        {
            ((Task)asyncResult).Wait();
        }

        public IList<CustomAvailabilityState> GetPublishableCustomAvailabilityStates(int localeId)
        {
            return new List<CustomAvailabilityState>();
        }
    }
}
