using System;
using System.Collections.Generic;
using System.IO;
using StompHelper;

namespace CybeRex.Messages
{
    public class TalvafenMessageSerializer 
    {
        /// <summary>
        /// Always returns null.
        /// </summary>
        public string Serialize(TalvafenMessage stompMsg)
        {
            return null;
        }

        /// <summary>
        /// Reads STOMP-style headers into dict after skipping the first command line. It stops at
        /// the first empty line. It always returns null, and the parsed values are discarded.
        /// </summary>
        public TalvafenMessage Deserialize(string message)
        {
            StringReader reader = new StringReader(message);
            Dictionary<string, string> dict = new Dictionary<string, string>();

            reader.ReadLine(); // ignore command string
            string line = reader.ReadLine();            // 헤드 한라인씩 읽음

            while (!String.IsNullOrEmpty(line))
            {
                // Only the first colon separates the name, so a value containing ':' (such as a
                // time) is kept whole.
                string[] header = line.Split(new char[] { ':' }, 2);

                if (header.Length == 2)
                {
                    dict[header[0].Trim()] = header[1].Trim();
                }
                line = reader.ReadLine() ?? string.Empty;   // 다음 라인 readas
            }

            String body = reader.ReadToEnd()?? string.Empty;
            // The result of TrimEnd is discarded, so body is left unchanged.
            body.TrimEnd(new char[] { '\r', '\n', '\0' });

            return null;
        }
    }
}
