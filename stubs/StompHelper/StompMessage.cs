// Replacement for the outside StompHelper client library: one STOMP frame received from the server.
using System.Collections.Generic;

namespace StompHelper
{
    /// <summary>
    /// A frame the server sent: its command ("MESSAGE", "ERROR", "RECEIPT"...), headers
    /// (unescaped, the first of a repeated header wins) and body (UTF-8 text).
    /// </summary>
    public class StompMessage
    {
        public string Command { get; set; }
        public string Body { get; set; }
        public Dictionary<string, string> Headers { get; set; }

        public StompMessage()
        {
            Body = string.Empty;
            Headers = new Dictionary<string, string>();
        }

        public StompMessage(string command, Dictionary<string, string> headers, string body)
        {
            Command = command;
            Headers = headers ?? new Dictionary<string, string>();
            Body = body ?? string.Empty;
        }
    }
}
