/*
 * Covers the login form's manual and automatic sign-in, the handling of user-info replies (trial
 * offer, consent request, trial end), the product and order data that login loads, and the consent
 * and trial forms' requests. Server replies are fed either through a real connection from
 * TestServer.Connect or directly as TalvafenMessage objects built by Reply. The tests reset
 * MainForm's statics through TestApp.NewMainForm and check the texts that DialogCloser recorded.
 * Each test restores or disposes the saved settings, the client, the timer or the form it changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CybeRex.Consts;
using CybeRex.FormData;
using CybeRex.Forms;
using CybeRex.Json.User;
using CybeRex.Messages;
using CybeRex.Properties;
using CybeRex.SQLite;
using CybeRex.Utils;
using Newtonsoft.Json;
using StompHelper;
using Xunit;

namespace CybeRex.Tests
{
    /// <summary>라씨 login, consent and free trial, and the login form's auto-login.</summary>
    public class TalvafenTests
    {
        /// <summary>
        /// Wraps data as a successful reply (retCode "0000") whose retData is the JSON text of the
        /// object, which is the shape ProcessTalvafenMessage takes.
        /// </summary>
        private static TalvafenMessage Reply(String trCode, object data)
        {
            return new TalvafenMessage { trCode = trCode, retCode = "0000", retData = JsonConvert.SerializeObject(data) };
        }

        /// <summary>
        /// A timestamp in yyyyMMddHHmmss, offset from now; Day(-1) is yesterday and Day(3) is three
        /// days ahead, which sets whether a trial is running or over.
        /// </summary>
        private static String Day(int days)
        {
            return DateTime.Now.AddDays(days).ToString("yyyyMMddHHmmss");
        }

        [Fact]
        public void Login_form_signs_in_by_itself_with_the_saved_login_and_keeps_open_on_an_empty_or_wrong_login_or_no_server()
        {
            Settings s = Settings.Default;
            // The four settings are restored and saved in the finally block, so this test does not
            // change the stored login.
            String[] saved = { s.TalvafenServerUrl, s.isTalvafenAutoLogIn, s.TalvafenUserId, s.TalvafenUserPw };
            try
            {
                using (var closer = new DialogCloser((f, text) => DialogResult.OK))
                {
                    s.TalvafenServerUrl = TestServer.Url;
                    // With auto-login on and the saved password encrypted by Des3, showing the
                    // form signs in without any click, raises SEND_StompObjectToCaller with the
                    // client and id, and disposes the form.
                    s.isTalvafenAutoLogIn = "Y";
                    s.TalvafenUserId = "trader";
                    s.TalvafenUserPw = Des3.Encrypt("trader123");
                    StompClient client = null;
                    String user = null;
                    var auto = new LoginTalvafenForm();
                    auto.SEND_StompObjectToCaller += (c, id) => { client = c; user = id; };
                    auto.Show();
                    Assert.True(DialogCloser.WaitFor(() => auto.IsDisposed));
                    Assert.Equal("trader", user);
                    Assert.True(client.IsAlive);
                    client.Dispose();

                    s.isTalvafenAutoLogIn = "N";
                    var form = new LoginTalvafenForm();
                    form.SEND_StompObjectToCaller += (c, id) => user = "again";
                    form.Show();
                    // Three attempts follow: an id without a password, a wrong password, and an
                    // unreachable port 1. Each should show its own warning and leave the form
                    // open.
                    Priv.Get<TextBox>(form, "txtUserId").Text = "trader";
                    Priv.Call(form, "btnLogin_Click", null, EventArgs.Empty);
                    Priv.Get<TextBox>(form, "txtUserPw").Text = "wrong";
                    Priv.Call(form, "btnLogin_Click", null, EventArgs.Empty);
                    s.TalvafenServerUrl = "ws://127.0.0.1:1/stomp";
                    Priv.Get<TextBox>(form, "txtUserPw").Text = "trader123";
                    Priv.Call(form, "btnLogin_Click", null, EventArgs.Empty);

                    // The warnings must appear in the order of the attempts and must be the only
                    // dialogs shown.
                    Assert.Equal(new[] { "아이디와 비밀번호를 입력해 주세요.", UserMsg.TP_USER_NOT_FOUND, UserMsg.TP_API_ERROR }, closer.Seen);
                    Assert.True(form.Visible);
                    // The user is still "trader", so the second form's handler never fired.
                    Assert.Equal("trader", user);
                    form.Close();
                }
            }
            finally
            {
                s.TalvafenServerUrl = saved[0];
                s.isTalvafenAutoLogIn = saved[1];
                s.TalvafenUserId = saved[2];
                s.TalvafenUserPw = saved[3];
                // SaveSettings is called on the type because it is static; it writes the restored
                // values back.
                Priv.Call(typeof(LoginTalvafenForm), "SaveSettings");
            }
        }

        [Fact]
        public void Login_dialog_is_disposed_when_it_closes_after_its_warning_box()
        {
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                var main = TestApp.NewMainForm();
                Form dialog = null;
                // Only the modal login dialog opened by ProcessTalvafenLogin is kept for the test;
                // other boxes, such as its warning, are answered OK.
                closer.Answer = (f, text) =>
                {
                    if (!(f is LoginTalvafenForm)) return DialogResult.OK;
                    dialog = f;
                    // Posted to the dialog's own thread: an empty password makes the login show
                    // its warning, and the dialog then closes itself.
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        Priv.Get<TextBox>(f, "txtUserPw").Text = "";
                        Priv.Call(f, "btnLogin_Click", null, EventArgs.Empty);
                        f.Close();
                    });
                    // None tells DialogCloser to leave this window to the delegate above.
                    return DialogResult.None;
                };
                try
                {
                    main.ProcessTalvafenLogin();
                    Assert.Equal("아이디와 비밀번호를 입력해 주세요.", closer.Seen.Last());
                    // The dialog must be disposed after the close that follows its warning, not
                    // just hidden.
                    Assert.True(dialog.IsDisposed);
                }
                finally
                {
                    main.Dispose();
                }
            }
        }

        [Fact]
        public void Login_fills_user_products_settings_orders_and_holdings_and_subscribes_each_product_topic()
        {
            using (var db = new LocalDb())
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                // OLD rows inserted before login must be gone afterwards, which shows that login
                // replaces these tables instead of appending to them.
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();
                    conn.Insert("user_order_info", new Dictionary<String, String> { { "sig_idx", "OLD" } });
                    conn.Insert("logic_holding_stock", new Dictionary<String, String> { { "stock_code", "OLD" } });
                }
                var main = TestApp.NewMainForm();
                try
                {
                    main.RECV_StompClientObject(TestServer.Connect("trader", "trader123"), "trader");
                    // The signal status label is set at once, before the asynchronous replies
                    // arrive.
                    Assert.Equal("수신중", Priv.Get<Label>(main, "lblSignalStatus").Text);

                    Func<String, List<String>> col = sql => db.Column(sql, "c");
                    UserOrderInfo info = MainForm._usrOrderInfo;
                    // Waits until the user, product, order-setting, order and holding replies have
                    // all been applied.
                    Assert.True(DialogCloser.WaitFor(() => info.userInfo != null && info.listUsingProdInfo != null && info.orderSetting != null
                        && col("SELECT sig_idx c FROM user_order_info").Contains("IA0000000003")
                        && col("SELECT stock_code c FROM logic_holding_stock").Contains("035420")));
                    Assert.Equal("트레이더", info.userInfo.userNick);
                    Assert.Equal(new[] { "0103001", "0201002" }, info.listUsingProdInfo.Select(p => p.prodCode));
                    Assert.DoesNotContain("OLD", col("SELECT sig_idx c FROM user_order_info"));
                    Assert.Contains("IA0000000001", col("SELECT sig_idx c FROM user_order_info"));
                    Assert.DoesNotContain("OLD", col("SELECT stock_code c FROM logic_holding_stock"));
                    Assert.Contains("000660", col("SELECT stock_code c FROM logic_holding_stock"));

                    // A product in a USR20_RR01 reply gets its topic: a signal issued for it reaches the program.
                    main.ProcessTalvafenMessage(Reply("USR20_RR01", new[] { new JSON_USR20_01 { prodCode = "0999001", endDate = "20991231" } }));
                    System.Threading.Thread.Sleep(500);
                    TestServer.PostSignals("[{\"prodCode\":\"0999001\",\"stockCode\":\"005930\",\"stockName\":\"삼성전자\",\"tradeFlag\":\"B\",\"tradePrice\":\"70000\"}]");
                    Assert.True(DialogCloser.WaitFor(() => col("SELECT prod_code c FROM signal_issue").Contains("0999001")));
                    // Nothing in this flow may open a dialog.
                    Assert.Empty(closer.Seen);

                    // A reply that fails while it is processed on the worker is logged.
                    var appender = new log4net.Appender.MemoryAppender();
                    log4net.Config.BasicConfigurator.Configure(appender);
                    // The retData "[" cannot be parsed, so handling fails on the worker, and
                    // MainForm's logger must record it at Error level.
                    main.ProcessReceivedStompMessage(new StompMessage("MESSAGE", null, "{\"trCode\":\"USR20_RR01\",\"retCode\":\"0000\",\"retData\":\"[\"}"));
                    Assert.True(DialogCloser.WaitFor(() => appender.GetEvents().Any(e => e.Level == log4net.Core.Level.Error && e.LoggerName == typeof(MainForm).FullName)));
                    ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(appender);
                }
                finally
                {
                    // There was no logout here, so the timer and client are stopped directly to
                    // keep them from running into later tests.
                    Priv.Get<System.Timers.Timer>(main, "_talvafenTimer").Stop();
                    MainForm._stompClient.Dispose();
                    main.Dispose();
                }
            }
        }

        [Fact]
        public void User_info_reply_offers_the_trial_reports_its_end_asks_consent_and_the_trial_start_shows_with_products_near_their_end()
        {
            using (var db = new LocalDb())
            using (var closer = new DialogCloser((f, text) => DialogResult.Yes))
            {
                var main = TestApp.NewMainForm();
                // The shared client is set directly, without RECV_StompClientObject, so only the
                // replies fed below are processed.
                MainForm._stompClient = TestServer.Connect("trader", "trader123");
                try
                {
                    Func<String, String, String, JSON_USR10_01> user = (trialYn, trialEnd, autoTradeYn) => new JSON_USR10_01
                    {
                        userId = "trader", paidProdCount = "0", freeTrialYn = trialYn, freeTrialStart = Day(-10), freeTrialEnd = trialEnd, autoTradeYn = autoTradeYn
                    };
                    // Trial not used gives the trial offer, a running trial without auto-trade
                    // consent gives the consent request, and a running trial with consent gives no
                    // dialog.
                    var cases = new[]
                    {
                        Tuple.Create(user("N", "", "Y"), "무료체험 안내"),
                        Tuple.Create(user("Y", Day(3), "N"), "자동매매 이용 동의"),
                        Tuple.Create(user("Y", Day(3), "Y"), (String)null),
                    };
                    foreach (var c in cases)
                    {
                        closer.Seen.Clear();
                        main.ProcessTalvafenMessage(Reply("USR10_RR01", c.Item1));
                        Assert.Equal(c.Item2 == null ? new String[0] : new[] { c.Item2 }, closer.Seen);
                    }

                    closer.Seen.Clear();
                    // A trial-start reply ending in five days, plus a first product also ending in
                    // five days, makes MainForm_Shown show the trial period and then the product
                    // notice.
                    main.ProcessTalvafenMessage(Reply("USR10_SD02", user("Y", Day(5), "Y")));
                    MainForm._usrOrderInfo.listUsingProdInfo = new List<JSON_USR20_01>
                    {
                        new JSON_USR20_01 { prodCode = "0103001", prodName = "매매의 신", startDate = "20260101", endDate = DateTime.Now.AddDays(5).ToString("yyyyMMdd"), remainDays = "5" },
                        new JSON_USR20_01 { prodCode = "0201002", prodName = "투자 포트폴리오", startDate = "20260101", endDate = "20991231" },
                    };
                    Priv.Call(main, "MainForm_Shown", main, EventArgs.Empty);
                    // The period runs from freeTrialStart to freeTrialEnd, each written as
                    // yyyy-MM-dd and joined by " ~ ".
                    String period = DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd") + " ~ " + DateTime.Now.AddDays(5).ToString("yyyy-MM-dd");
                    Assert.Equal(new[] { "무료체험을 시작합니다.\n\n체험 기간 : " + period, "이용 상품 안내" }, closer.Seen);

                    // Trial over: its only answer is not Yes, and the program exits without asking to confirm.
                    closer.Seen.Clear();
                    // OK is not Yes, so the trial-end box is answered as declined.
                    closer.Answer = (f, text) => DialogResult.OK;
                    // A trial that ended yesterday must show only the trial-end box and set
                    // _isForcedTerminate, with no confirmation.
                    main.ProcessTalvafenMessage(Reply("USR10_RR01", user("Y", Day(-1), "Y")));
                    Application.DoEvents();
                    Assert.Equal(new[] { "무료체험 종료" }, closer.Seen);
                    Assert.True(MainForm._isForcedTerminate);
                }
                finally
                {
                    MainForm._stompClient.Dispose();
                    main.Dispose();
                }
            }
        }

        [Fact]
        public void Consent_and_trial_forms_send_their_request_and_answer_yes_and_answer_otherwise_when_declined_or_ended()
        {
            using (var client = TestServer.Connect("trader", "trader123"))
            using (var closer = new DialogCloser((f, text) => DialogResult.Cancel))
            {
                var replies = new List<String>();
                // Records the trCode of each reply on the user queue; the lock is needed because
                // replies arrive on the client's thread.
                client.SetOnMessageByUserHandler(m => { lock (replies) { replies.Add(JsonConvert.DeserializeObject<TalvafenMessage>(m.Body).trCode); } });
                client.Subscribe("/user/queue");

                var consent = new PriorConsentForm(client);
                consent.Show();
                // Agreeing and applying each send a request, which the server answers as
                // USR10_SD01 and USR10_SD02, and each sets DialogResult to Yes.
                Priv.Call(consent, "btnAgree_Click", null, EventArgs.Empty);
                var trial = new FreeTrialGuideForm(client, true);
                trial.Show();
                Priv.Call(trial, "btnApply_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.Yes, consent.DialogResult);
                Assert.Equal(DialogResult.Yes, trial.DialogResult);
                Assert.True(DialogCloser.WaitFor(() => { lock (replies) { return replies.Contains("USR10_SD01") && replies.Contains("USR10_SD02"); } }));

                Application.DoEvents();
                // Shown modally, the consent form is the only dialog DialogCloser sees, and its
                // Cancel answer is turned into No.
                Assert.Equal(DialogResult.No, new PriorConsentForm(client).ShowDialog());
                Assert.Single(closer.Seen);
                var cancel = new FreeTrialGuideForm(client, true);
                cancel.Show();
                Priv.Call(cancel, "btnCancel_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.No, cancel.DialogResult);

                // Opened for an ended trial, the form hides Apply, and Confirm must not give Yes.
                var ended = new FreeTrialGuideForm(client, false);
                ended.Show();
                Assert.False(Priv.Get<Button>(ended, "btnApply").Visible);
                Priv.Call(ended, "btnConfirm_Click", null, EventArgs.Empty);
                Assert.NotEqual(DialogResult.Yes, ended.DialogResult);
                // Only the two accepted forms sent requests, so declining or confirming an ended
                // trial sends none.
                lock (replies) { Assert.Equal(2, replies.Count); }
            }
        }
    }
}
