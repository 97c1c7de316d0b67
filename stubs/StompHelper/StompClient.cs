// Replacement for the outside StompHelper client library: a small STOMP 1.2 client over
// System.Net.WebSockets.ClientWebSocket.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.WebSockets;
using System.Threading;
using Newtonsoft.Json;

namespace StompHelper
{
    /// <summary>
    /// STOMP 1.2 client. Connect signs in (CONNECTED gives true, ERROR gives false with the
    /// server's message in LastError; a server that cannot be reached throws). After that a
    /// background thread reads the server's frames and hands each to the handler set with
    /// SetOnMessageByUserHandler. Send and Subscribe may be called from several threads.
    /// </summary>
    public class StompClient : IDisposable
    {
        private const int ConnectTimeoutMs = 10000;
        private const int CloseTimeoutMs = 2000;

        private readonly Uri _uri;
        private readonly object _sendLock = new object();
        private readonly StompFrameReader _reader = new StompFrameReader();
        private ClientWebSocket _socket;
        private Thread _receiveThread;
        private Action<StompMessage> _onMessage;
        private volatile bool _connected;
        private int _lastSubscriptionId;

        public StompClient(string url)
        {
            _uri = new Uri(url);
        }

        /// <summary>
        /// The message of the last ERROR frame, or why the connection was lost or a frame dropped.
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// True while signed in and the socket is open; false once the server closes or drops it.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                ClientWebSocket socket = _socket;
                return _connected && socket != null && socket.State == WebSocketState.Open;
            }
        }

        /// <summary>
        /// Opens the socket and sends CONNECT. Returns true on CONNECTED, false on ERROR (the
        /// socket is then closed). Connection failures and time-outs are thrown to the caller.
        /// </summary>
        public bool Connect(string login, string passcode)
        {
            if (_socket != null)
            {
                throw new InvalidOperationException("StompClient.Connect can be called only once.");
            }

            _socket = new ClientWebSocket();
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(ConnectTimeoutMs))
                {
                    _socket.ConnectAsync(_uri, cts.Token).GetAwaiter().GetResult();

                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                    headers.Add(new KeyValuePair<string, string>("accept-version", "1.2"));
                    headers.Add(new KeyValuePair<string, string>("host", _uri.Host));
                    headers.Add(new KeyValuePair<string, string>("login", login ?? ""));
                    headers.Add(new KeyValuePair<string, string>("passcode", passcode ?? ""));
                    headers.Add(new KeyValuePair<string, string>("heart-beat", "0,0"));
                    SendFrame("CONNECT", headers, null);

                    StompMessage reply = ReadFrame(cts.Token);
                    if (reply != null && reply.Command == "CONNECTED")
                    {
                        _connected = true;
                        LastError = null;
                        _receiveThread = new Thread(ReceiveLoop);
                        _receiveThread.IsBackground = true;
                        _receiveThread.Name = "StompClient receive";
                        _receiveThread.Start();
                        return true;
                    }

                    string message;
                    if (reply == null)
                    {
                        LastError = "The server closed the connection.";
                    }
                    else if (reply.Headers.TryGetValue("message", out message))
                    {
                        LastError = message;
                    }
                    else
                    {
                        LastError = reply.Command + " " + reply.Body;
                    }
                }
            }
            catch
            {
                _socket.Abort();
                throw;
            }

            CloseSocket();
            return false;
        }

        /// <summary>
        /// Sets the method called, on the receive thread, for every frame the server sends.
        /// </summary>
        public void SetOnMessageByUserHandler(Action<StompMessage> handler)
        {
            _onMessage = handler;
        }

        /// <summary>
        /// Sends a SEND frame whose body is body serialized with Newtonsoft.Json. On a lost
        /// connection the frame is dropped and LastError says so.
        /// </summary>
        public void Send(string destination, object body)
        {
            string json = JsonConvert.SerializeObject(body);
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("destination", destination));
            headers.Add(new KeyValuePair<string, string>("content-type", "application/json"));
            headers.Add(new KeyValuePair<string, string>("content-length", System.Text.Encoding.UTF8.GetByteCount(json).ToString()));
            SendWhileConnected("SEND", headers, json);
        }

        /// <summary>
        /// Subscribes to a destination with a new subscription id and ack auto.
        /// </summary>
        public void Subscribe(string destination)
        {
            int id = Interlocked.Increment(ref _lastSubscriptionId);
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("id", "sub-" + id));
            headers.Add(new KeyValuePair<string, string>("destination", destination));
            headers.Add(new KeyValuePair<string, string>("ack", "auto"));
            SendWhileConnected("SUBSCRIBE", headers, null);
        }

        /// <summary>
        /// Sends DISCONNECT and closes the socket. IsAlive is false afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_socket == null)
            {
                return;
            }

            bool wasConnected = _connected;
            _connected = false;
            if (wasConnected && _socket.State == WebSocketState.Open)
            {
                try
                {
                    SendFrame("DISCONNECT", new List<KeyValuePair<string, string>>(), null);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("StompClient DISCONNECT: " + ex.Message);
                }
            }

            CloseSocket();

            Thread receiveThread = _receiveThread;
            if (receiveThread != null && receiveThread != Thread.CurrentThread)
            {
                receiveThread.Join(CloseTimeoutMs);
            }
            _socket.Dispose();
        }

        private void SendWhileConnected(string command, List<KeyValuePair<string, string>> headers, string body)
        {
            if (_socket == null)
            {
                throw new InvalidOperationException("StompClient is not connected: call Connect first.");
            }
            if (!IsAlive)
            {
                LastError = "Not connected: " + command + " dropped.";
                return;
            }

            try
            {
                SendFrame(command, headers, body);
            }
            catch (Exception ex)
            {
                // A connection lost while sending: IsAlive turns false and the frame is dropped.
                _connected = false;
                LastError = "Send failed: " + ex.Message;
                Trace.WriteLine("StompClient " + command + ": " + ex.Message);
            }
        }

        private void SendFrame(string command, IList<KeyValuePair<string, string>> headers, string body)
        {
            byte[] bytes = StompFrameWriter.Write(command, headers, body);
            lock (_sendLock)
            {
                _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)
                    .GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// The next frame from the server, or null when the server closed the socket.
        /// </summary>
        private StompMessage ReadFrame(CancellationToken token)
        {
            byte[] buffer = new byte[8192];
            while (true)
            {
                StompMessage frame = _reader.Next();
                if (frame != null)
                {
                    return frame;
                }

                WebSocketReceiveResult result = _socket.ReceiveAsync(new ArraySegment<byte>(buffer), token).GetAwaiter().GetResult();
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    return null;
                }
                _reader.Append(buffer, 0, result.Count);
            }
        }

        private void ReceiveLoop()
        {
            try
            {
                while (true)
                {
                    StompMessage frame = ReadFrame(CancellationToken.None);
                    if (frame == null)
                    {
                        if (_connected)
                        {
                            LastError = "The server closed the connection.";
                        }
                        break;
                    }

                    string message;
                    if (frame.Command == "ERROR" && frame.Headers.TryGetValue("message", out message))
                    {
                        LastError = message;
                    }

                    Action<StompMessage> handler = _onMessage;
                    if (handler != null)
                    {
                        try
                        {
                            handler(frame);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("StompClient message handler: " + ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_connected)
                {
                    LastError = "Connection lost: " + ex.Message;
                }
            }
            finally
            {
                _connected = false;
            }

            CloseSocket();
        }

        /// <summary>
        /// Closes our side of the socket (answering the server's close if it came first).
        /// </summary>
        private void CloseSocket()
        {
            try
            {
                WebSocketState state = _socket.State;
                if (state == WebSocketState.Open || state == WebSocketState.CloseReceived)
                {
                    using (CancellationTokenSource cts = new CancellationTokenSource(CloseTimeoutMs))
                    {
                        lock (_sendLock)
                        {
                            _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", cts.Token).GetAwaiter().GetResult();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("StompClient close: " + ex.Message);
            }
        }
    }
}
