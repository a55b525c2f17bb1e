/*
 * Built from one JSON message object by reading its "message" and "date" fields as strings; a
 * missing field gives null. ToString shows them as "date: message".
 */
using Newtonsoft.Json.Linq;

namespace GalraBex.Models
{
    /// <summary>
    /// A direct message from the message server.
    /// </summary>
    public class Notification
    {
        public Notification(JObject message)
        {
            Message = (string)message["message"];
            Date = (string)message["date"];
        }

        public string Message { get; }

        public string Date { get; }

        public override string ToString()
        {
            return $"{Date}: {Message}";
        }
    }
}
