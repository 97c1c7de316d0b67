/*
 * Tests that signals pushed by the server are stored in signal_issue, logic_holding_stock and
 * siginfo_timeline, and that the signal list screen pages, refreshes and warns as it should. Each
 * test runs on a fresh LocalDb. The tests that need a session first go through LoggedIn, which
 * waits until the asynchronous login replies have reached the static MainForm state and the local
 * tables. While it lives, DialogCloser answers each modal box and records its text, so the tests
 * can assert which messages appeared. The tests log out or dispose at the end so that no
 * connection carries over into the next test.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using CybeRex.Forms;
using Xunit;

namespace CybeRex.Tests
{
    public class SignalTests
    {
        /// <summary>A fresh MainForm logged in to the server as trader, its login replies stored.</summary>
        private static MainForm LoggedIn(LocalDb db)
        {
            MainForm main = TestApp.NewMainForm();
            main.RECV_StompClientObject(TestServer.Connect("trader", "trader123"), "trader");
            // The login replies are applied asynchronously, so this waits for both the product
            // list and a stored holding row; otherwise a signal posted right after login could
            // arrive before these replies are applied.
            Assert.True(DialogCloser.WaitFor(() => MainForm._usrOrderInfo.listUsingProdInfo != null
                && db.Query("SELECT * FROM logic_holding_stock").Rows.Count > 0));
            return main;
        }

        [Fact]
        public void Pushed_signals_fill_the_signal_table_the_logic_holdings_and_the_timeline()
        {
            using (var db = new LocalDb())
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                MainForm main = LoggedIn(db);
                // A random six-digit code starting with 9, such as 912345, keeps this test's rows
                // apart from the holdings that the login stored.
                String code = "9" + new Random().Next(10000, 99999);
                String where = " WHERE stock_code = '" + code + "'";
                // Builds a one-item JSON signal list for product 0103001 at price 50000; only the
                // trade flag changes between the two posts.
                Func<String, String> post = flag => TestServer.PostSignals("[{\"prodCode\":\"0103001\",\"stockCode\":\"" + code
                    + "\",\"stockName\":\"시험종목\",\"tradeFlag\":\"" + flag + "\",\"tradePrice\":\"50000\"}]");

                // A buy signal must add one timeline line, one signal_issue row and one
                // logic_holding_stock row for the code.
                post("B");
                Assert.True(DialogCloser.WaitFor(() => db.Column("SELECT data_desc FROM siginfo_timeline", "data_desc").Contains("매매의 신 / " + code + " / 시험종목 / 50000원 / 매수 신호 발생")));
                Assert.Equal(1, db.Query("SELECT * FROM signal_issue" + where).Rows.Count);
                Assert.Equal(1, db.Query("SELECT * FROM logic_holding_stock" + where).Rows.Count);

                // A sell signal for the same code is stored as a second signal_issue row, so the
                // count is 2, and it removes the holding row, so the count is 0.
                post("S");
                Assert.True(DialogCloser.WaitFor(() => db.Column("SELECT data_desc FROM siginfo_timeline", "data_desc").Contains("매매의 신 / " + code + " / 시험종목 / 50000원 / 매도 신호 발생")));
                Assert.Equal(2, db.Query("SELECT * FROM signal_issue" + where).Rows.Count);
                Assert.Equal(0, db.Query("SELECT * FROM logic_holding_stock" + where).Rows.Count);
                main.ProcessTalvafenLogout();
            }
        }

        [Fact]
        public void Signal_list_paging_stays_on_page_1_of_an_empty_table_and_shows_rows_stored_later()
        {
            using (var db = new LocalDb())
            {
                // A null argument opens the screen with no MainForm behind it, so only the local
                // table is used.
                var screen = new SignalListForm(null);
                screen.Show();
                // Paging forward on an empty table must leave _currentPage at 1 instead of moving
                // past the last page.
                Priv.Call(screen, "ToolStripButtonClick", Priv.Get<ToolStripButton>(screen, "btnForward"), EventArgs.Empty);
                Assert.Equal(1, Priv.Get<int>(screen, "_currentPage"));

                // The row is stamped with the current time so that it falls inside what the list
                // reads, and the refresh must then show it as the grid's single row.
                db.Query("INSERT INTO signal_issue (sig_idx, issue_date, stock_code, trade_flag) VALUES ('P1', '" + DateTime.Now.ToString("yyyyMMddHHmmss") + "', '005930', 'B')");
                screen.RefreshButtonClickEvent();
                Assert.Equal(1, Priv.Get<DataGridView>(screen, "dgvSignalList").Rows.Count);
                screen.Close();
            }
        }

        [Fact]
        public void Signal_list_asks_the_server_when_empty_warns_when_logged_out_and_its_refresh_keeps_stored_flags()
        {
            using (var db = new LocalDb())
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                MainForm main = LoggedIn(db);
                // Shown (as after its Load, which TestApp has stood in for) so that its MDI children show.
                main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "MainForm_Load");
                main.Show();
                Priv.Call(main, "시그널발생내역ToolStripMenuItem_Click", null, EventArgs.Empty);
                var screen = Priv.Get<SignalListForm>(main, "_sigListForm");
                var grid = Priv.Get<DataGridView>(screen, "dgvSignalList");
                // The local table was emptied by the login's fresh LocalDb, so opening the list
                // asks the server and shows a progress form while it waits.
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is ProgressBarForm && f.Visible);
                Assert.True(DialogCloser.WaitFor(() => grid.Rows.Count >= 4));
                // The grid shows at most 20 rows per page; for example, 25 stored rows show 20 and
                // 4 show 4.
                Assert.Equal(Math.Min(20, db.Query("SELECT * FROM signal_issue").Rows.Count), grid.Rows.Count);

                main.ProcessTalvafenLogout();
                Priv.Call(screen, "btnRefresh_Click", null, EventArgs.Empty);
                Priv.Call(screen, "btnMore_Click", null, EventArgs.Empty);
                // After logout, both Refresh and More must each show the logged-out warning, which
                // gives two matching entries.
                Assert.Equal(2, closer.Seen.Count(t => t == "현재 라씨 서버에 로그아웃 상태입니다."));

                // Logged in again: a refresh keeps the flags of stored rows and brings back a row
                // missing locally.
                main.RECV_StompClientObject(TestServer.Connect("trader", "trader123"), "trader");
                // Marking row 1 as processed with an error, and deleting row 4, checks that the
                // refresh merges with the local rows instead of overwriting them.
                db.Query("UPDATE signal_issue SET is_processed = 'Y', is_error = 'Y' WHERE sig_idx = 'IA0000000001'");
                db.Query("DELETE FROM signal_issue WHERE sig_idx = 'IA0000000004'");
                Priv.Call(screen, "btnRefresh_Click", null, EventArgs.Empty);
                Assert.True(DialogCloser.WaitFor(() => db.Query("SELECT * FROM signal_issue WHERE sig_idx = 'IA0000000004'").Rows.Count == 1));
                Assert.Equal("Y Y", String.Join(" ", db.Query("SELECT is_processed, is_error FROM signal_issue WHERE sig_idx = 'IA0000000001'").Rows[0].ItemArray));
                main.ProcessTalvafenLogout();
                // Progress forms left open by the requests are closed so that they do not stay in
                // Application.OpenForms for later tests.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ProgressBarForm).ToList()) f.Close();
                main.Dispose();
            }
        }
    }
}
