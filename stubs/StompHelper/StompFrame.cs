// Replacement for the outside StompHelper client library: STOMP 1.2 frame writing and reading.
// The 라씨 server stand-in (stubs/TalvafenServer) compiles this file too.
using System;
using System.Collections.Generic;
using System.Text;

namespace StompHelper
{
    /// <summary>
    /// Writes a STOMP 1.2 frame (command, headers, blank line, body, NUL) as UTF-8 bytes.
    /// Header values are escaped, except in CONNECT and CONNECTED frames as the spec says.
    /// </summary>
    internal static class StompFrameWriter
    {
        public static byte[] Write(string command, IEnumerable<KeyValuePair<string, string>> headers, string body)
        {
            bool escape = command != "CONNECT" && command != "CONNECTED";
            StringBuilder sb = new StringBuilder();
            sb.Append(command).Append('\n');
            foreach (KeyValuePair<string, string> header in headers)
            {
                sb.Append(escape ? Escape(header.Key) : header.Key);
                sb.Append(':');
                sb.Append(escape ? Escape(header.Value ?? "") : (header.Value ?? ""));
                sb.Append('\n');
            }
            sb.Append('\n');
            if (body != null)
            {
                sb.Append(body);
            }
            sb.Append('\0');
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        public static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace(":", "\\c");
        }
    }

    /// <summary>
    /// Collects bytes from WebSocket messages and hands out whole frames. A frame may span
    /// several messages, and one message may hold several frames; heart-beat EOLs are skipped.
    /// A content-length header is honoured, otherwise the body ends at the first NUL.
    /// </summary>
    internal class StompFrameReader
    {
        private readonly List<byte> _pending = new List<byte>();

        public void Append(byte[] buffer, int offset, int count)
        {
            for (int i = 0; i < count; i++)
            {
                _pending.Add(buffer[offset + i]);
            }
        }

        /// <summary>
        /// The next whole frame, or null while more bytes are needed.
        /// </summary>
        public StompMessage Next()
        {
            int start = 0;
            while (start < _pending.Count && (_pending[start] == (byte)'\n' || _pending[start] == (byte)'\r'))
            {
                start++;
            }
            if (start > 0)
            {
                _pending.RemoveRange(0, start);
            }

            int pos = 0;
            string command = ReadLine(ref pos);
            if (command == null)
            {
                return null;
            }

            bool unescape = command != "CONNECT" && command != "CONNECTED";
            Dictionary<string, string> headers = new Dictionary<string, string>();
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
                if (colon <= 0)
                {
                    continue;
                }
                string name = line.Substring(0, colon);
                string value = line.Substring(colon + 1);
                if (unescape)
                {
                    name = Unescape(name);
                    value = Unescape(value);
                }
                if (!headers.ContainsKey(name))
                {
                    headers[name] = value;
                }
            }

            int bodyStart = pos;
            int bodyEnd;
            string lengthText;
            int length;
            if (headers.TryGetValue("content-length", out lengthText) && int.TryParse(lengthText, out length) && length >= 0)
            {
                if (_pending.Count < bodyStart + length + 1)
                {
                    return null;
                }
                bodyEnd = bodyStart + length;
            }
            else
            {
                bodyEnd = _pending.IndexOf(0, bodyStart);
                if (bodyEnd < 0)
                {
                    return null;
                }
            }

            string body = Encoding.UTF8.GetString(_pending.GetRange(bodyStart, bodyEnd - bodyStart).ToArray());
            _pending.RemoveRange(0, bodyEnd + 1);
            return new StompMessage(command, headers, body);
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

        public static string Unescape(string value)
        {
            if (value.IndexOf('\\') < 0)
            {
                return value;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char next = value[++i];
                    switch (next)
                    {
                        case 'r': sb.Append('\r'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'c': sb.Append(':'); break;
                        case '\\': sb.Append('\\'); break;
                        default: sb.Append('\\').Append(next); break;
                    }
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
