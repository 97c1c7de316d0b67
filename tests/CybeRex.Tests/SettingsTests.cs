using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CybeRex.FormData;
using CybeRex.Forms;
using CybeRex.Json.Order;
using CybeRex.Json.User;
using CybeRex.SQLite;
using StompHelper;
using Xunit;

namespace CybeRex.Tests
{
    public class SettingsTests
    {
        // trader's seed settings: saving them again leaves the server as other tests expect.
        private static JSON_ORD10_01 Seed()
        {
            // lastBizDate is left unset here; the server's reply supplies it.
            return new JSON_ORD10_01 { buyMaxAmount = "10000000", buyMaxStock = "5", buyPriceType = "1", sellPriceType = "2", ignoreSigTime = "N", sigValidTime = "10" };
        }

        [Fact]
        public void Menu_opens_the_settings_and_Save_sends_ORD10_SD01_and_the_reply_refreshes_orderSetting()
        {
            // The menu's modal form is saved as shown; every message box is answered OK.
            using (new LocalDb())
            using (var closer = new DialogCloser((f, text) =>
            {
                // BeginInvoke queues the click on the form's thread, so it runs after this
                // callback has returned.
                if (f is OrderSettingForm) f.BeginInvoke((MethodInvoker)(() => Priv.Get<Button>(f, "btnSave").PerformClick()));
                return DialogResult.OK;
            }))
            {
                var main = TestApp.NewMainForm();
                MainForm._stompClient = TestServer.Connect("trader", "trader123");
                // The main form's own message handler is attached, so the server's reply goes
                // through MainForm's processing.
                MainForm._stompClient.SetOnMessageByUserHandler(main.ProcessReceivedStompMessage);
                MainForm._stompClient.Subscribe("/user/queue");
                JSON_ORD10_01 before = Seed();
                MainForm._usrOrderInfo.orderSetting = before;

                Priv.Call(main, "주문설정ToolStripMenuItem_Click", null, EventArgs.Empty);

                // The reply replaces the settings object, so the test waits for the reference to
                // differ from before rather than for a value.
                Assert.True(DialogCloser.WaitFor(() => MainForm._usrOrderInfo.orderSetting != before));
                Assert.Contains("주문 설정 정보가 저장되었습니다.", closer.Seen);
                JSON_ORD10_01 after = MainForm._usrOrderInfo.orderSetting;
                // The saved values equal the seed, so the server is left as other tests expect.
                Assert.Equal(new[] { "10000000", "5", "1", "2", "N", "10" },
                    new[] { after.buyMaxAmount, after.buyMaxStock, after.buyPriceType, after.sellPriceType, after.ignoreSigTime, after.sigValidTime });
                Assert.False(String.IsNullOrEmpty(after.lastBizDate));
                MainForm._stompClient.Dispose();
            }
        }

        [Fact]
        public void Save_refuses_an_empty_or_non_numeric_amount_and_a_stock_count_of_0_and_sends_nothing()
        {
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            using (StompClient client = TestServer.Connect("trader", "trader123"))
            {
                var received = new List<StompMessage>();
                client.SetOnMessageByUserHandler(m => { lock (received) { received.Add(m); } });
                client.Subscribe("/user/queue");

                // The form is given this client, so any reply to a save it sends arrives in
                // received.
                var form = new OrderSettingForm(client, Seed());
                form.Show();
                // The cases are an empty amount, a non-numeric amount, and a stock count of 0 with
                // a valid amount; each must be refused.
                foreach (var bad in new[] { Tuple.Create("", 5), Tuple.Create("1천만", 5), Tuple.Create("10,000,000", 0) })
                {
                    Priv.Get<TextBox>(form, "txtBuyMaxAmount").Text = bad.Item1;
                    Priv.Get<NumericUpDown>(form, "numBuyMaxStock").Value = bad.Item2;
                    // Each refusal must show exactly one message box and leave the form open.
                    int seen = closer.Seen.Count;
                    Priv.Get<Button>(form, "btnSave").PerformClick();
                    Assert.Equal(seen + 1, closer.Seen.Count);
                    Assert.False(form.IsDisposed);
                }

                // Anything sent would be answered (saved or refused with 9002) within this wait.
                DialogCloser.WaitFor(() => false, 1500);
                Assert.Empty(received);
                form.Dispose();
            }
        }

        [Fact]
        public void MyPage_Timeline_and_order_list_show_their_data_and_reread_it_each_time_the_menu_brings_them_back()
        {
            using (var db = new LocalDb())
            using (new DialogCloser((f, text) => DialogResult.Cancel))
            {
                // Shown with both login dialogs cancelled: MDI screens activate only in a visible main form.
                MainForm main = TestApp.NewMainForm();
                main.Show();
                try
                {
                    UserOrderInfo info = MainForm._usrOrderInfo;
                    info.userInfo = new JSON_USR10_01 { userId = "trader", userNick = "트레이더", autoTradeYn = "Y", autoTradeDate = "20240101090500", freeTrialStart = "20240102090000", freeTrialEnd = "20991231235959" };
                    // DoEvents lets each opened screen load before the test reads it.
                    Action<String> menu = name => { Priv.Call(main, name + "ToolStripMenuItem_Click", null, EventArgs.Empty); Application.DoEvents(); };
                    menu("타임라인");
                    menu("주문체결내역");
                    menu("마이페이지");
                    var page = Priv.Get<MyPageForm>(main, "_myPageForm");
                    DataGridView timeline = Priv.Get<DataGridView>(Priv.Get<TimelineForm>(main, "_sigTimelineForm"), "dgvSigInfoList");
                    DataGridView orders = Priv.Get<DataGridView>(Priv.Get<OrderListForm>(main, "_orderListForm"), "dgvOrderList");
                    // Trial start and end are shown as dates joined by a tilde; the auto-trade
                    // consent is shown with its agreement date.
                    Assert.Equal("2024-01-02 ~ 2099-12-31", Priv.Get<TextBox>(page, "txtFreeTrial").Text);
                    Assert.Equal("동의 (2024-01-01)", Priv.Get<TextBox>(page, "txtAutoTrade").Text);
                    // userInfo sets no user name, so the field stays empty.
                    Assert.Equal("", Priv.Get<TextBox>(page, "txtUserName").Text);
                    // The timeline rows are counted as a baseline, so the later check needs
                    // exactly one more.
                    int timelineRows = timeline.Rows.Count;
                    Assert.Equal(0, orders.Rows.Count);

                    // Products, timeline rows and orders that come later show when the menu brings each back.
                    info.listUsingProdInfo = new List<JSON_USR20_01> { new JSON_USR20_01 { prodName = "매매의 신", gradeCode = "1050002", startDate = "20240102", endDate = "20991231", remainDays = "27000" } };
                    // One login row for the timeline and one order row for the order list are
                    // added after the screens are first shown.
                    QueryLocalTable.Insert_LogInOutData("라씨", Consts.Consts.LogInOut.LOG_IN);
                    using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                    {
                        conn.OpenConnection();
                        conn.Insert("user_order_info", new Dictionary<String, String> { { "sig_idx", "IA0000000009" }, { "trade_flag", "B" }, { "order_stat", "N" } });
                    }
                    menu("타임라인");
                    Assert.Equal(timelineRows + 1, timeline.Rows.Count);
                    menu("주문체결내역");
                    Assert.Equal(1, orders.Rows.Count);
                    menu("마이페이지");
                    DataGridView grid = Priv.Get<DataGridView>(page, "dgvProdList");
                    Assert.Equal(1, grid.Rows.Count);
                    // The grade code is shown as its grade name, and the period as dates joined by
                    // a tilde.
                    Assert.Equal(new object[] { "매매의 신", "프리미엄", "2024-01-02 ~ 2099-12-31", "27000" },
                        new[] { grid.Rows[0].Cells[0].Value, grid.Rows[0].Cells[1].Value, grid.Rows[0].Cells[2].Value, grid.Rows[0].Cells[3].Value });
                }
                finally
                {
                    // main is shown and not held in a using block, so finally disposes it even
                    // when an assertion fails.
                    main.Dispose();
                }
            }
        }
    }
}
