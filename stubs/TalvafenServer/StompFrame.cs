// Stand-in for the 라씨 relay server: STOMP 1.2 frames (text over WebSocket, NUL-terminated).
using System.Text;

namespace TalvafenServer
{
    public class StompFrame
    {
        public string Command { get; set; }
        public List<KeyValuePair<string, string>> Headers { get; } = new List<KeyValuePair<string, string>>();
        public string Body { get; set; } = "";

        public StompFrame(string command)
        {
            Command = command;
        }

        public StompFrame With(string name, string value)
        {
            Headers.Add(new KeyValuePair<string, string>(name, value ?? ""));
            return this;
        }

        /// <summary>The first header of that name, or null.</summary>
        public string Header(string name)
        {
            foreach (KeyValuePair<string, string> header in Headers)
            {
                if (header.Key == name)
                {
                    return header.Value;
                }
            }
            return null;
        }

        /// <summary>UTF-8 bytes of the frame; header values escaped except in CONNECT/CONNECTED.</summary>
        public byte[] ToBytes()
        {
            bool escape = Command != "CONNECT" && Command != "CONNECTED";
            StringBuilder sb = new StringBuilder();
            sb.Append(Command).Append('\n');
            foreach (KeyValuePair<string, string> header in Headers)
            {
                sb.Append(escape ? Escape(header.Key) : header.Key).Append(':');
                sb.Append(escape ? Escape(header.Value) : header.Value).Append('\n');
            }
            sb.Append('\n').Append(Body).Append('\0');
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        public static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace(":", "\\c");
        }

        public static string Unescape(string value)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    char next = value[++i];
                    sb.Append(next == 'r' ? "\r" : next == 'n' ? "\n" : next == 'c' ? ":" : next == '\\' ? "\\" : "\\" + next);
                }
                else
                {
                    sb.Append(value[i]);
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Collects received bytes and hands out whole frames: a frame may span several WebSocket
    /// messages and a message may hold several; heart-beat EOLs are skipped; content-length is
    /// honoured, otherwise the body ends at the first NUL.
    /// </summary>
    public class StompFrameReader
    {
        private readonly List<byte> _pending = new List<byte>();

        public void Append(byte[] buffer, int count)
        {
            _pending.AddRange(new ArraySegment<byte>(buffer, 0, count));
        }

        public StompFrame Next()
        {
            int skip = 0;
            while (skip < _pending.Count && (_pending[skip] == (byte)'\n' || _pending[skip] == (byte)'\r'))
            {
                skip++;
            }
            _pending.RemoveRange(0, skip);

            int pos = 0;
            string command = ReadLine(ref pos);
            if (command == null)
            {
                return null;
            }
            StompFrame frame = new StompFrame(command);
            bool unescape = command != "CONNECT" && command != "CONNECTED";
            while (true)
            {
                string line = ReadLine(ref pos);
                if (line == null)
                {
                    return null;
                }
                if (line.Length == 0)
                {
                    break;
                }
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    string name = line.Substring(0, colon);
                    string value = line.Substring(colon + 1);
                    frame.With(unescape ? StompFrame.Unescape(name) : name, unescape ? StompFrame.Unescape(value) : value);
                }
            }

            int bodyEnd;
            int length;
            if (int.TryParse(frame.Header("content-length"), out length) && length >= 0)
            {
                if (_pending.Count < pos + length + 1)
                {
                    return null;
                }
                bodyEnd = pos + length;
            }
            else
            {
                bodyEnd = _pending.IndexOf(0, pos);
                if (bodyEnd < 0)
                {
                    return null;
                }
            }
            frame.Body = Encoding.UTF8.GetString(_pending.GetRange(pos, bodyEnd - pos).ToArray());
            _pending.RemoveRange(0, bodyEnd + 1);
            return frame;
        }

        private string ReadLine(ref int pos)
        {
            int end = _pending.IndexOf((byte)'\n', pos);
            if (end < 0)
            {
                return null;
            }
            int length = end - pos;
            if (length > 0 && _pending[end - 1] == (byte)'\r')
            {
                length--;
            }
            string line = Encoding.UTF8.GetString(_pending.GetRange(pos, length).ToArray());
            pos = end + 1;
            return line;
        }
    }
}
