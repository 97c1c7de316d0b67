// Stand-in for the 라씨 relay server: one STOMP 1.2 session over a WebSocket, and the list of
// signed-in sessions that topic pushes go to.
using System.Collections.Concurrent;
using System.Globalization;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using StompHelper;

namespace TalvafenServer
{
    /// <summary>The signed-in sessions; Publish sends to each one subscribed to a destination.</summary>
    public class StompHub
    {
        private readonly ConcurrentDictionary<StompSession, bool> _sessions = new ConcurrentDictionary<StompSession, bool>();

        public void Add(StompSession session)
        {
            _sessions[session] = true;
        }

        public void Remove(StompSession session)
        {
            _sessions.TryRemove(session, out _);
        }

        /// <summary>Sends body as a MESSAGE to every subscription of destination; returns how many got it.</summary>
        public async Task<int> PublishAsync(string destination, string body)
        {
            int count = 0;
            foreach (StompSession session in _sessions.Keys)
            {
                count += await session.SendMessageAsync(destination, body);
            }
            return count;
        }
    }

    public class StompSession
    {
        private const string UserQueue = "/user/queue";
        private const string UserRequestPrefix = "/app/user/";
        private static int _lastSessionNo;

        private readonly WebSocket _socket;
        private readonly RelayService _relay;
        private readonly StompHub _hub;
        private readonly ILogger _log;
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        private readonly ConcurrentDictionary<string, string> _subscriptions = new ConcurrentDictionary<string, string>();
        private readonly int _sessionNo = Interlocked.Increment(ref _lastSessionNo);
        private int _lastMessageNo;
        private string _userId;

        public StompSession(WebSocket socket, RelayService relay, StompHub hub, ILogger log)
        {
            _socket = socket;
            _relay = relay;
            _hub = hub;
            _log = log;
        }

        /// <summary>Reads frames until the client disconnects, the socket drops or the server stops.</summary>
        public async Task RunAsync(CancellationToken stopping)
        {
            StompFrameReader reader = new StompFrameReader();
            byte[] buffer = new byte[8192];
            try
            {
                while (_socket.State == WebSocketState.Open)
                {
                    StompMessage frame = reader.Next();
                    if (frame == null)
                    {
                        WebSocketReceiveResult result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), stopping);
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            await CloseAsync();
                            break;
                        }
                        reader.Append(buffer, 0, result.Count);
                        continue;
                    }
                    if (!await HandleFrameAsync(frame))
                    {
                        break;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // The server is stopping: the socket is dropped.
            }
            catch (WebSocketException ex)
            {
                _log.LogInformation("Session {No} ({User}) dropped: {Message}", _sessionNo, _userId, ex.Message);
            }
            finally
            {
                _hub.Remove(this);
            }
        }

        /// <summary>Handles one client frame; false when the session is over.</summary>
        private async Task<bool> HandleFrameAsync(StompMessage frame)
        {
            if (_userId == null)
            {
                if (frame.Command != "CONNECT" && frame.Command != "STOMP")
                {
                    return await RefuseAsync("Not connected: send CONNECT first.");
                }
                string login = frame.Headers.GetValueOrDefault("login");
                if (!_relay.CheckLogin(login, frame.Headers.GetValueOrDefault("passcode")))
                {
                    _log.LogInformation("Session {No}: login refused for {User}", _sessionNo, login);
                    return await RefuseAsync("아이디 또는 비밀번호가 올바르지 않습니다.");
                }
                _userId = login;
                await SendAsync("CONNECTED", new Dictionary<string, string>
                {
                    { "version", "1.2" }, { "heart-beat", "0,0" }, { "server", "TalvafenServer/1.0" }, { "user-name", login }
                }, null);
                _hub.Add(this);
                _log.LogInformation("Session {No}: {User} signed in", _sessionNo, login);
                return true;
            }

            switch (frame.Command)
            {
                case "SUBSCRIBE":
                    if (frame.Headers.GetValueOrDefault("id") == null || frame.Headers.GetValueOrDefault("destination") == null)
                    {
                        return await RefuseAsync("SUBSCRIBE needs id and destination headers.");
                    }
                    _subscriptions[frame.Headers.GetValueOrDefault("id")] = frame.Headers.GetValueOrDefault("destination");
                    break;
                case "UNSUBSCRIBE":
                    _subscriptions.TryRemove(frame.Headers.GetValueOrDefault("id") ?? "", out _);
                    break;
                case "SEND":
                    await HandleSendAsync(frame);
                    break;
                case "DISCONNECT":
                    await SendReceiptAsync(frame);
                    await CloseAsync();
                    return false;
                default:
                    // ACK, NACK and transactions have nothing to do here.
                    break;
            }
            await SendReceiptAsync(frame);
            return true;
        }

        private async Task HandleSendAsync(StompMessage frame)
        {
            string destination = frame.Headers.GetValueOrDefault("destination") ?? "";
            if (!destination.StartsWith(UserRequestPrefix, StringComparison.Ordinal))
            {
                _log.LogInformation("Session {No}: SEND to {Destination} ignored", _sessionNo, destination);
                return;
            }

            string trCode = destination.Substring(UserRequestPrefix.Length);
            TalvafenMessage reply = _relay.Handle(_userId, trCode, frame.Body);
            _log.LogInformation("Session {No} ({User}): {Tr} -> {Code}", _sessionNo, _userId, trCode, reply.RetCode);
            int sent = await SendMessageAsync(UserQueue, JsonSerializer.Serialize(reply, RelayStore.JsonOptions));
            if (sent == 0)
            {
                _log.LogWarning("Session {No}: reply to {Tr} dropped, nothing subscribed to {Queue}", _sessionNo, trCode, UserQueue);
            }
        }

        /// <summary>Sends body as a MESSAGE to each subscription of destination; returns how many.</summary>
        public async Task<int> SendMessageAsync(string destination, string body)
        {
            int count = 0;
            foreach (KeyValuePair<string, string> subscription in _subscriptions)
            {
                if (subscription.Value != destination)
                {
                    continue;
                }
                int messageNo = Interlocked.Increment(ref _lastMessageNo);
                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    { "destination", destination },
                    { "subscription", subscription.Key },
                    { "message-id", _sessionNo.ToString(CultureInfo.InvariantCulture) + "-" + messageNo.ToString(CultureInfo.InvariantCulture) },
                    { "content-type", "application/json;charset=UTF-8" },
                    { "content-length", Encoding.UTF8.GetByteCount(body).ToString(CultureInfo.InvariantCulture) }
                };
                if (await SendAsync("MESSAGE", headers, body))
                {
                    count++;
                }
            }
            return count;
        }

        private async Task SendReceiptAsync(StompMessage frame)
        {
            string receipt = frame.Headers.GetValueOrDefault("receipt");
            if (receipt != null)
            {
                await SendAsync("RECEIPT", new Dictionary<string, string> { { "receipt-id", receipt } }, null);
            }
        }

        /// <summary>Sends an ERROR frame (message header and body) and closes the socket.</summary>
        private async Task<bool> RefuseAsync(string message)
        {
            await SendAsync("ERROR", new Dictionary<string, string> { { "message", message }, { "content-type", "text/plain;charset=UTF-8" } }, message);
            await CloseAsync();
            return false;
        }

        private async Task<bool> SendAsync(string command, Dictionary<string, string> headers, string body)
        {
            byte[] bytes = StompFrameWriter.Write(command, headers, body);
            await _sendLock.WaitAsync();
            try
            {
                if (_socket.State != WebSocketState.Open)
                {
                    return false;
                }
                await _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                return true;
            }
            catch (WebSocketException)
            {
                return false;
            }
            finally
            {
                _sendLock.Release();
            }
        }

        private async Task CloseAsync()
        {
            await _sendLock.WaitAsync();
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(2000))
                {
                    if (_socket.State == WebSocketState.Open || _socket.State == WebSocketState.CloseReceived)
                    {
                        await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", cts.Token);
                    }
                }
            }
            catch (Exception ex) when (ex is WebSocketException || ex is OperationCanceledException)
            {
                // Already gone.
            }
            finally
            {
                _sendLock.Release();
            }
        }
    }
}
