using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using CybeRex.SQLite;

namespace CybeRex.Tests
{
    /// <summary>
    /// A fresh local database (Data/userdb.sqlite) in a temporary working directory, made by the
    /// program's own CreateLocalTable.
    /// </summary>
    public sealed class LocalDb : IDisposable
    {
        private readonly String _oldDir = Environment.CurrentDirectory;
        public readonly String Dir = Path.Combine(Path.GetTempPath(), "cyberex-test-" + Guid.NewGuid().ToString("N"));

        public LocalDb()
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            CreateLocalTable.CreateLocalDbSQLite();
        }

        public DataTable Query(String sql)
        {
            using (var db = new SqLiteUtil(SQLiteConfig.DataFile))
            {
                db.OpenConnection();
                return db.GetDataTable(sql);
            }
        }

        public List<String> Column(String sql, String column)
        {
            return Query(sql).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToList();
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldDir;
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Answers every modal window (message boxes and dialogs) that opens while it lives, on the
    /// window's own thread, and records the text each one showed.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        private readonly System.Threading.Timer _timer;
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        public Func<Form, String, DialogResult> Answer;
        public readonly List<String> Seen = new List<String>();

        public DialogCloser(Func<Form, String, DialogResult> answer)
        {
            Answer = answer;
            // Under Mono a MainForm closed by an earlier test leaves Application.Exit's quit message
            // posted; it would end the next modal loop at once.
            Application.DoEvents();
            _timer = new System.Threading.Timer(Tick, null, 200, 200);
        }

        /// <summary>The message of a MessageBox, or the title of any other window.</summary>
        public static String TextOf(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (String)field.GetValue(form) : form.Text;
        }

        private void Tick(object state)
        {
            Form[] forms;
            try { forms = Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { return; }
            foreach (Form form in forms)
            {
                lock (_answered)
                {
                    if (!form.Modal || !form.IsHandleCreated || !form.Visible || _answered.Contains(form)) continue;
                    _answered.Add(form);
                    String text = TextOf(form);
                    lock (Seen) { Seen.Add(text); }
                    DialogResult result = Answer(form, text);
                    // None leaves the window to the test, which acts on it through Answer.
                    if (result != DialogResult.None) form.BeginInvoke((MethodInvoker)delegate { form.DialogResult = result; form.Close(); });
                }
            }
        }

        /// <summary>Pumps this thread's messages until the condition holds or the time runs out.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    /// <summary>Private members of the program's classes, reached as the tests need them.</summary>
    public static class Priv
    {
        public static object Call(object target, String method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo info = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try { return info.Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Get<T>(object target, String field)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .GetValue(target is Type ? null : target);
        }
    }
}

namespace CybeRex.Tests
{
    using CybeRex.Functions;
    using StompHelper;
    using XA_SESSIONLib;

    /// <summary>The 라씨 server stand-in that tests/run.sh starts for the test run.</summary>
    public static class TestServer
    {
        public static String Url { get { return Environment.GetEnvironmentVariable("TALVAFEN_TEST_URL") ?? "ws://127.0.0.1:18282/stomp"; } }
        public static String Http { get { return Environment.GetEnvironmentVariable("TALVAFEN_TEST_HTTP") ?? "http://127.0.0.1:18282"; } }

        /// <summary>Signs in as the login form does (passcode = SHA-256 of the password).</summary>
        public static StompClient Connect(String user, String password)
        {
            var client = new StompClient(Url);
            if (!client.Connect(user, EncrypFunctions.EncrypToSHA256(password)))
            {
                throw new InvalidOperationException("login refused: " + client.LastError);
            }
            return client;
        }

        /// <summary>Issues signals (a JSON list of JSON_SIG10_01) as the relay server's operators do.</summary>
        public static String PostSignals(String json)
        {
            using (var web = new System.Net.WebClient())
            {
                web.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                web.Encoding = System.Text.Encoding.UTF8;
                return web.UploadString(Http + "/signals", json);
            }
        }
    }

    /// <summary>
    /// The xingAPI stand-in's broker on a private copy of its sample state, and a logged-in session
    /// (sample user demo / demo1234 / cert1234, account 20012345601 with password 0000).
    /// </summary>
    public sealed class TestBroker : IDisposable
    {
        public const String AccNo = "20012345601";
        public const String AccPw = "0000";
        public readonly String StateFile = Path.Combine(Path.GetTempPath(), "xingapi-test-" + Guid.NewGuid().ToString("N") + ".json");
        public readonly XASession Session;

        public TestBroker(bool login = true)
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xingapi-state.sample.json"), StateFile);
            Environment.SetEnvironmentVariable("XINGAPI_STANDIN_STATE", StateFile);
            Session = new XASessionClass();
            if (!login) return;

            String code = null;
            var done = new ManualResetEvent(false);
            ((_IXASessionEvents_Event)Session).Login += (c, m) => { code = c; done.Set(); };
            Session.ConnectServer("127.0.0.1", 20001);
            Session.Login("demo", "demo1234", "cert1234", (int)XA_SERVER_TYPE.XA_SIMUL_SERVER, false);
            if (!done.WaitOne(5000) || code != "0000") throw new InvalidOperationException("broker login failed: " + code);
        }

        /// <summary>Edits the broker's state file, as a person trying the program would.</summary>
        public void Edit(Func<String, String> change)
        {
            File.WriteAllText(StateFile, change(File.ReadAllText(StateFile)));
        }

        public void Dispose()
        {
            if (Session.IsConnected()) Session.DisconnectServer();
            Environment.SetEnvironmentVariable("XINGAPI_STANDIN_STATE", null);
            try { File.Delete(StateFile); } catch (IOException) { }
        }
    }

    /// <summary>A MainForm whose statics are reset and whose variables are set as its Load sets them,
    /// without opening the login dialogs.</summary>
    public static class TestApp
    {
        public static MainForm NewMainForm()
        {
            MainForm._usrOrderInfo = null;
            MainForm._stompClient = null;
            MainForm._xaSession = null;
            MainForm._isTalvafenLogin = false;
            MainForm._isSecLogin = false;
            MainForm._isForcedTerminate = false;
            MainForm._secRealDateTime = default(DateTime);
            Application.DoEvents();
            var main = new MainForm();
            IntPtr handle = main.Handle;
            Priv.Call(main, "InitProgramVariable");
            return main;
        }
    }
}
