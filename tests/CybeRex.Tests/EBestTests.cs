/*
 * Three xUnit tests check the eBest login form and the main form against a TestBroker. They reach
 * private controls and handlers through Priv.Get and Priv.Call, and they change the broker's state
 * by text edits through broker.Edit. Background work and dialogs are awaited with
 * DialogCloser.WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CybeRex.Forms;
using CybeRex.SQLite;
using XA_SESSIONLib;
using Xunit;

namespace CybeRex.Tests
{
    public class EBestTests
    {
        [Fact]
        public void Login_form_hands_the_session_on_0000_and_stays_with_the_brokers_message_otherwise()
        {
            // Every dialog the form raises is answered OK, and its text is recorded in
            // closer.Seen, which the first two logins check.
            using (var broker = new TestBroker(false))
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                var form = new LoginEBestForm();
                XASession got = null;
                String gotId = null;
                int gotType = -1;
                form.ToMainEBestSessionObject += (s, id, type) => { got = s; gotId = id; gotType = type; };
                form.Show();
                // Fills the four inputs and calls btnLogin_Click directly, so no real mouse click
                // or message loop is needed.
                Action<String, String, bool> login = (id, pw, real) =>
                {
                    Priv.Get<TextBox>(form, "txtUserId").Text = id;
                    Priv.Get<TextBox>(form, "txtUserPw").Text = pw;
                    Priv.Get<TextBox>(form, "txtCertPw").Text = "cert1234";
                    Priv.Get<RadioButton>(form, "rdoRealServer").Checked = real;
                    Priv.Call(form, "btnLogin_Click", null, EventArgs.Empty);
                };

                // An empty password and then a wrong one must each produce their message while the
                // form stays open and hands on no session.
                login("demo", "", true);
                Assert.True(DialogCloser.WaitFor(() => closer.Seen.Contains("아이디와 비밀번호를 입력해 주세요.")));
                login("demo", "wrong", true);
                Assert.True(DialogCloser.WaitFor(() => closer.Seen.Contains("비밀번호가 일치하지 않습니다.")));
                Assert.True(form.Visible);
                Assert.Null(got);

                // The right password with the real-server radio checked must close the form with
                // OK. The event must carry the id and XA_REAL_SERVER as an int.
                login("demo", "demo1234", true);
                Assert.True(DialogCloser.WaitFor(() => got != null && form.IsDisposed));
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("demo", gotId);
                Assert.Equal((int)XA_SERVER_TYPE.XA_REAL_SERVER, gotType);
                Assert.True(got.IsConnected());
                got.DisconnectServer();
            }
        }

        [Fact]
        public void Session_handed_to_main_keeps_the_server_time_and_a_lost_session_logs_out()
        {
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            {
                var main = TestApp.NewMainForm();
                // The broker's session is handed on directly as a simulated-server login, with no
                // login form involved.
                main.RECV_EBestSessionObject(broker.Session, "demo", (int)XA_SERVER_TYPE.XA_SIMUL_SERVER);

                Assert.True(MainForm._isSecLogin);
                // The main form's stored server time must come within 5 seconds of the local
                // clock, and its label shows it in the format yyyy/MM/dd HH:mm.
                Assert.True(DialogCloser.WaitFor(() => Math.Abs((MainForm._secRealDateTime - DateTime.Now).TotalSeconds) < 5
                    && Priv.Get<Label>(main, "lblSecTime").Text == MainForm._secRealDateTime.ToString("yyyy/MM/dd HH:mm")));
                Assert.Contains("이베스트 서버 접속 성공", db.Column("SELECT data_desc FROM siginfo_timeline", "data_desc"));

                // The broker goes down: three failed checks in a row log out.
                broker.Edit(s => s.Replace("\"online\": true", "\"online\": false"));
                Assert.True(DialogCloser.WaitFor(() => !MainForm._isSecLogin, 10000));
                Assert.Contains("이베스트 서버 접속 해제 성공", db.Column("SELECT data_desc FROM siginfo_timeline", "data_desc"));
            }
        }

        [Fact]
        public void Price_of_the_newest_signals_stock_shows_its_rise_and_fall()
        {
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            {
                var main = TestApp.NewMainForm();
                MainForm._xaSession = broker.Session;
                Func<String, String> text = name => Priv.Get<Label>(main, name).Text;
                // Runs Thread_StockPriceInfo once on its own thread and waits for that thread to
                // end, so every label check follows one complete pass.
                Action pass = () =>
                {
                    var th = new Thread(() => Priv.Call(main, "Thread_StockPriceInfo"));
                    th.Start();
                    Assert.True(DialogCloser.WaitFor(() => !th.IsAlive));
                };

                // No signal stored: nothing shown.
                String emptyName = text("lblStockName");
                pass();
                Assert.Equal(emptyName, text("lblStockName"));

                using (var sqlite = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    sqlite.OpenConnection();
                    // Of the two signals, 005930 has the later issue_date, and it is the one the
                    // labels are expected to show.
                    sqlite.Insert("signal_issue", new Dictionary<String, String> { { "sig_idx", "1" }, { "issue_date", "20240101090000" }, { "stock_code", "000660" } });
                    sqlite.Insert("signal_issue", new Dictionary<String, String> { { "sig_idx", "2" }, { "issue_date", "20240102090000" }, { "stock_code", "005930" } });
                }

                // 71,000 -> 71,500: a rise (sign 2).
                pass();
                // 71500 − 71000 = 500, and 500 / 71000 ≈ 0.70%, which the form shows as "+0.7 %".
                Assert.Equal("삼성전자", text("lblStockName"));
                Assert.Equal("71,500", text("lblCurrPrice"));
                Assert.Equal("▲ 500", text("lblSignChange"));
                Assert.Equal("+0.7 %", text("lblDiff"));

                // 71,000 -> 69,000: a fall (sign 5), change absolute and rate signed.
                broker.Edit(s => s.Replace("\"price\": 71500", "\"price\": 69000"));
                pass();
                // The change is shown as an absolute value: 69000 − 71000 = −2000, shown as "▼
                // 2,000". The rate keeps its sign: −2000 / 71000 ≈ −2.8169%, which rounds to
                // −2.82.
                Assert.Equal("69,000", text("lblCurrPrice"));
                Assert.Equal("▼ 2,000", text("lblSignChange"));
                Assert.Equal(" -2.82 %", text("lblDiff"));
            }
        }
    }
}
