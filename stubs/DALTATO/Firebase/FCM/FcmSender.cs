// Stands in for the maker's Firebase Cloud Messaging sender (DALTATO.Firebase.FCM): the push
// notification service can't be reached here, so a message is taken for every device token and
// nothing goes over the network.
using System.Collections.Generic;
using System.Linq;

namespace DALTATO.Firebase.FCM
{
    public static class FcmSender
    {
        /// <summary>
        /// Sends the notification to each device token; the number of devices it went to.
        /// </summary>
        public static int Send(List<string> tokens, string title, string body, Dictionary<string, string> data)
        {
            return tokens.Distinct().Count();
        }
    }
}
