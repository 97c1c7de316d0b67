// Stand-in for eBest's xingAPI COM server and its trading server: there is no COM under Mono, so
// XASessionClass and XAQueryClass are managed classes talking to a small simulated broker.
// This file: the broker's state, kept in ONE JSON file that a person may edit while the program
// runs. Path: the environment variable XINGAPI_STANDIN_STATE, else xingapi-state.json beside the
// program (AppDomain base directory); a missing file is first copied from
// xingapi-state.sample.json beside the assembly. The file is compiled into both XA_SESSIONLib and
// XA_DATASETLib; the two copies share one lock kept in the AppDomain, and every access opens the
// file exclusively and locks it against other processes (retrying while another holder has it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace XingApiStandIn
{
    internal sealed class BrokerState
    {
        public string About { get; set; }
        public bool Online { get; set; } = true;
        public long NextOrderNo { get; set; } = 1;
        public List<BrokerUser> Users { get; set; } = new List<BrokerUser>();
        public List<BrokerAccount> Accounts { get; set; } = new List<BrokerAccount>();
        public List<BrokerStock> Market { get; set; } = new List<BrokerStock>();
        public List<BrokerOrder> Orders { get; set; } = new List<BrokerOrder>();
    }

    internal sealed class BrokerUser
    {
        public string Id { get; set; }
        public string Password { get; set; }
        public string CertPassword { get; set; }
        public List<string> Accounts { get; set; } = new List<string>();
    }

    internal sealed class BrokerAccount
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public long Deposit { get; set; }
        public List<BrokerHolding> Holdings { get; set; } = new List<BrokerHolding>();
    }

    internal sealed class BrokerHolding
    {
        public string Code { get; set; }
        public long Qty { get; set; }
        public long AvgPrice { get; set; }
    }

    internal sealed class BrokerStock
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public long PrevClose { get; set; }
        public long Price { get; set; }
    }

    /// <summary>
    /// Side is "buy" or "sell"; Type is the OrdprcPtnCode ("00" limit, "03"/"06" market-like);
    /// Status is "open", "filled" or "cancelled". Date is yyyyMMdd, Time HHmmss.
    /// </summary>
    internal sealed class BrokerOrder
    {
        public long OrderNo { get; set; }
        public string Account { get; set; }
        public string Code { get; set; }
        public string Side { get; set; }
        public long Qty { get; set; }
        public long Price { get; set; }
        public string Type { get; set; }
        public long FilledQty { get; set; }
        public long FilledPrice { get; set; }
        public string Status { get; set; }
        public long Remaining { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public long CancelOrderNo { get; set; }
    }

    internal static class StateStore
    {
        public const string EnvVar = "XINGAPI_STANDIN_STATE";
        public const string FileName = "xingapi-state.json";
        public const string SampleName = "xingapi-state.sample.json";

        private const string LockKey = "XingApiStandIn.StateLock";

        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Formatting = Formatting.Indented
        };

        private static readonly object _onlineSync = new object();
        private static string _onlinePath;
        private static DateTime _onlineStamp;
        private static long _onlineLength = -1;
        private static bool _online;

        public static string StatePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(EnvVar);
                if (String.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
                }
                return path;
            }
        }

        /// <summary>
        /// Reads the state, runs work on it and writes it back when work changed it, all under
        /// the shared lock. Throws when the file is missing, held too long or not valid JSON.
        /// </summary>
        public static T Update<T>(Func<BrokerState, T> work)
        {
            string path = StatePath;
            lock (SharedLock())
            {
                EnsureExists(path);
                using (FileStream fs = OpenExclusive(path))
                {
                    string text;
                    using (StreamReader reader = new StreamReader(fs, Encoding.UTF8, true, 4096, true))
                    {
                        text = reader.ReadToEnd();
                    }

                    BrokerState state = JsonConvert.DeserializeObject<BrokerState>(text, _settings);
                    if (state == null)
                    {
                        throw new InvalidDataException("The broker state file is empty: " + path);
                    }

                    string before = JsonConvert.SerializeObject(state, _settings);
                    T result = work(state);
                    string after = JsonConvert.SerializeObject(state, _settings);
                    if (after != before)
                    {
                        byte[] bytes = new UTF8Encoding(false).GetBytes(after + Environment.NewLine);
                        fs.Position = 0;
                        fs.SetLength(0);
                        fs.Write(bytes, 0, bytes.Length);
                        fs.Flush();
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// The "online" flag, reread only when the file changed (IsConnected is polled often).
        /// While the file cannot be read (held, half-edited) the last value is kept.
        /// </summary>
        public static bool IsOnline()
        {
            string path = StatePath;
            lock (_onlineSync)
            {
                try
                {
                    EnsureExists(path);
                    FileInfo info = new FileInfo(path);
                    if ((path == _onlinePath) && (info.LastWriteTimeUtc == _onlineStamp) && (info.Length == _onlineLength))
                    {
                        return _online;
                    }

                    string text;
                    lock (SharedLock())
                    {
                        using (FileStream fs = OpenExclusive(path))
                        using (StreamReader reader = new StreamReader(fs, Encoding.UTF8, true))
                        {
                            text = reader.ReadToEnd();
                        }
                    }
                    JToken online = JObject.Parse(text)["online"];
                    _online = (online == null) || (bool)online;
                    _onlinePath = path;
                    _onlineStamp = info.LastWriteTimeUtc;
                    _onlineLength = info.Length;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("[xingAPI stand-in] state file {0}: {1}", path, ex.Message);
                    if (path != _onlinePath)
                    {
                        _online = false;
                    }
                }
                return _online;
            }
        }

        /// <summary>
        /// One lock object for both copies of this class (one per interop assembly), kept in the
        /// AppDomain's data under a fixed key.
        /// </summary>
        private static object SharedLock()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            lock (domain)
            {
                object shared = domain.GetData(LockKey);
                if (shared == null)
                {
                    shared = new object();
                    domain.SetData(LockKey, shared);
                }
                return shared;
            }
        }

        private static void EnsureExists(string path)
        {
            if (File.Exists(path))
            {
                return;
            }

            string[] dirs =
            {
                Path.GetDirectoryName(typeof(StateStore).Assembly.Location),
                AppDomain.CurrentDomain.BaseDirectory
            };
            foreach (string dir in dirs)
            {
                string sample = Path.Combine(dir ?? "", SampleName);
                if (File.Exists(sample))
                {
                    string parent = Path.GetDirectoryName(Path.GetFullPath(path));
                    Directory.CreateDirectory(parent);
                    try
                    {
                        File.Copy(sample, path, false);
                    }
                    catch (IOException)
                    {
                        // Created meanwhile by someone else: use theirs.
                    }
                    return;
                }
            }
            throw new FileNotFoundException("No broker state file (and no " + SampleName + " to start it from)", path);
        }

        /// <summary>
        /// Opens the file for this process alone and locks its first byte. Under Mono FileShare.None
        /// does not keep other processes out, but FileStream.Lock (a POSIX record lock there) does;
        /// inside the process the shared lock does it. Retries for about 5 s.
        /// </summary>
        private static FileStream OpenExclusive(string path)
        {
            for (int tries = 0; ; tries++)
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    fs.Lock(0, 1);
                    return fs;
                }
                catch (IOException) when ((tries < 100) && File.Exists(path))
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                    Thread.Sleep(50);
                }
            }
        }
    }
}
