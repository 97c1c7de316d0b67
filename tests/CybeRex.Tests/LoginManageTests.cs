/*
 * Drives the login management screen from the main window. Both sessions are handed to MainForm,
 * and the screen's labels and buttons must then show the logged-in state. Its buttons must log
 * each side out and reset the static flags. Once the screen is closed, the menu must build it
 * again.
 */
using System;
using System.Windows.Forms;

using CybeRex.Forms;
using XA_SESSIONLib;
using Xunit;

namespace CybeRex.Tests
{
    public class LoginManageTests
    {
        [Fact]
        public void Logins_reach_the_open_screen_and_its_buttons_log_each_server_out()
        {
            // DialogCloser answers every message box with OK and records what it saw in Seen.
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                MainForm main = TestApp.NewMainForm();
                Priv.Call(main, "로그인ToolStripMenuItem_Click", null, EventArgs.Empty);
                var screen = Priv.Get<LoginManageForm>(main, "_loginMgrForm");
                Func<String, String> text = name => Priv.Get<Control>(screen, name).Text;
                Assert.Equal("로그아웃 상태", text("lblTalvafenStatus"));
                Assert.Equal("로그인", text("btnEbestLogin"));

                // Both sessions are delivered straight to the main form's RECV methods, so no
                // login dialog is shown.
                main.RECV_StompClientObject(TestServer.Connect("trader", "trader123"), "trader");
                main.RECV_EBestSessionObject(broker.Session, "demo", (int)XA_SERVER_TYPE.XA_SIMUL_SERVER);
                Assert.Equal("로그인 상태 (ID : trader)", text("lblTalvafenStatus"));
                Assert.Equal("로그아웃", text("btnTalvafenLogin"));
                Assert.Equal("로그인 상태 (ID : demo)", text("lblEbestStatus"));
                Assert.Equal("로그아웃", text("btnEbestLogin"));
                // The replies of the login requests are stored before the temporary database goes.
                Assert.True(DialogCloser.WaitFor(() => db.Query("SELECT * FROM logic_holding_stock").Rows.Count > 0));

                Priv.Call(screen, "btnTalvafenLogin_Click", null, EventArgs.Empty);
                Priv.Call(screen, "btnEbestLogin_Click", null, EventArgs.Empty);
                Assert.Contains("라씨 자동매매 서버에서 로그아웃 하였습니다.", closer.Seen);
                // After both logouts, every static login flag, the STOMP connection and the broker
                // session must be down.
                Assert.False(MainForm._isTalvafenLogin || MainForm._isSecLogin || MainForm._stompClient.IsAlive || broker.Session.IsConnected());
                Assert.Equal("로그아웃 상태", text("lblTalvafenStatus"));
                Assert.Equal("로그인", text("btnTalvafenLogin"));
                Assert.Equal("로그아웃 상태", text("lblEbestStatus"));
                Assert.Equal("로그인", text("btnEbestLogin"));

                // Closed (Ctrl+F4 closes an MDI child even without its control box), the menu opens it again.
                screen.Close();
                Priv.Call(main, "로그인ToolStripMenuItem_Click", null, EventArgs.Empty);
                // The text lambda reads the captured screen variable, so after this reassignment
                // it reads the new form.
                screen = Priv.Get<LoginManageForm>(main, "_loginMgrForm");
                Assert.False(screen.IsDisposed);
                Assert.Equal("로그아웃 상태", text("lblTalvafenStatus"));
            }
        }
    }
}
