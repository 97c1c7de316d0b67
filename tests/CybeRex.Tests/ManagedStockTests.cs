/*
 * Checks the real-time status screen. On opening, it rebuilds the managed-stock table from broker
 * holdings joined with the local order history and shows deposit and asset totals. It empties
 * itself on broker logout. A second test walks through the account password check. OpenScreen
 * wires the form into MainForm by reflection so the logout path can reach it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using CybeRex.FormData;
using CybeRex.Forms;
using CybeRex.SQLite;
using Xunit;

namespace CybeRex.Tests
{
    public class ManagedStockTests
    {
        /// <summary>
        /// Each order uses its signal id as the order number and a volume of 1, so only the stock,
        /// side, status and date differ.
        /// </summary>
        private static OrderInfo Order(String sigIdx, String stockCode, String tradeFlag, String stat, String orderDate)
        {
            return new OrderInfo
            {
                sigIdx = sigIdx, prodCode = "0103001", prodName = "매매의 신", stockCode = stockCode,
                tradeFlag = tradeFlag, orderStat = stat, orderNo = sigIdx, orderVolume = "1", orderDate = orderDate
            };
        }

        /// <summary>The screen joined to the main window as its 실시간 현황 menu joins it.</summary>
        private static ManagedStockForm OpenScreen(MainForm main)
        {
            // The form receives the shared static order info, so the account and settings it reads
            // are the same object the tests set on MainForm.
            var form = new ManagedStockForm(MainForm._usrOrderInfo);
            form.ToMainAccInfoObject += main.RECV_AccountInfoObject;
            // Setting the private field lets MainForm's logout code find this form. Disposing the
            // form with main keeps the screen from outliving its window.
            typeof(MainForm).GetField("_mngedStockForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, form);
            main.Disposed += delegate { form.Dispose(); };
            form.Show();
            return form;
        }

        [Fact]
        public void Screen_rebuilds_managed_stocks_from_holdings_and_product_buys_and_clears_after_the_ebest_logout()
        {
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            using (var main = TestApp.NewMainForm())
            {
                broker.Edit(s => s.Replace("\"holdings\": [", "\"holdings\": [ { \"code\": \"000660\", \"qty\": 2, \"avgPrice\": 180000 }, { \"code\": \"035420\", \"qty\": 1, \"avgPrice\": 200000 },"));
                // 005930 has a filled buy and then a later filled sell. 000660 has only cancelled
                // and errored buys, 035420 has only a sell, and 122630 has a filled buy but no
                // holding.
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S1", "005930", "B", "F", "20260102093100"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S2", "005930", "S", "F", "20260105140100"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S3", "000660", "B", "C", "20260103093100"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S4", "000660", "B", "E", "20260104093100"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S5", "035420", "S", "F", "20260104093100"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S6", "122630", "B", "F", "20260104093100"));
                MainForm._xaSession = broker.Session;
                MainForm._usrOrderInfo.selectedAccNo = TestBroker.AccNo;
                MainForm._usrOrderInfo.selectedAccPw = TestBroker.AccPw;

                var form = OpenScreen(main);
                var grid = Priv.Get<DataGridView>(form, "dgvMngStock");
                // There is one grid row per holding, so three in all; 122630 is not held, so its
                // filled buy adds nothing.
                Assert.True(DialogCloser.WaitFor(() => grid.Rows.Count == 3));
                Assert.False(ManagedStockForm._start_init_userMgrStk);

                var rows = db.Query("SELECT * FROM user_managed_stock ORDER BY stock_code").Rows;
                // Only 005930 is managed, carrying the product and date of its filled buy even
                // though a later sell is recorded. Stocks without a filled buy get N with an empty
                // product and date.
                Assert.Equal(new[] { "000660 N  ", "005930 Y 0103001 20260102093100", "035420 N  " },
                    rows.Cast<System.Data.DataRow>().Select(r => String.Join(" ", r["stock_code"], r["managed_yn"], r["prod_code"], r["buy_date"])));
                // holding_vol comes from the broker holdings, not from the order volume of 1.
                Assert.Equal("10", rows[1]["holding_vol"]);
                Assert.Equal("Y", grid.Rows.Cast<DataGridViewRow>().Select(r => (ManagedStock)r.DataBoundItem).Single(m => m.stockCode == "005930").managedYN);
                Assert.Equal("50,000,000", Priv.Get<Label>(form, "lblDepositTotal").Text);
                Assert.Equal("51,272,000", Priv.Get<Label>(form, "lblTotalAssets").Text);

                // Logout must clear the grid, the account list and the deposit label.
                main.ProcessEbestLogout();
                Assert.Empty(grid.Rows);
                Assert.Empty(Priv.Get<ComboBox>(form, "cboAccount").Items);
                Assert.Equal("", Priv.Get<Label>(form, "lblDepositTotal").Text);
            }
        }

        [Fact]
        public void Account_password_refused_by_the_broker_leaves_the_account_unset_and_the_right_one_sets_it()
        {
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            using (var main = TestApp.NewMainForm())
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                MainForm._xaSession = broker.Session;
                MainForm._isTalvafenLogin = true;
                MainForm._isSecLogin = true;
                var form = OpenScreen(main);
                var combo = Priv.Get<ComboBox>(form, "cboAccount");
                Assert.True(DialogCloser.WaitFor(() => combo.Items.Count == 1));
                Assert.Equal(TestBroker.AccNo + " (홍길동)", combo.Text);

                var password = Priv.Get<TextBox>(form, "txtAccPw");
                var confirm = Priv.Get<Button>(form, "btnConfirm");
                // The broker refuses this password, so a message box appears and selectedAccNo
                // stays null.
                password.Text = "9999";
                confirm.PerformClick();
                Assert.True(DialogCloser.WaitFor(() => closer.Seen.Contains("계좌 비밀번호가 일치하지 않습니다.")));
                Assert.Null(MainForm._usrOrderInfo.selectedAccNo);

                password.Text = TestBroker.AccPw;
                confirm.PerformClick();
                // Only the accepted password stores the account number and password and enables
                // the main form's auto-trade start button.
                Assert.True(DialogCloser.WaitFor(() => MainForm._usrOrderInfo.selectedAccNo == TestBroker.AccNo));
                Assert.Equal(TestBroker.AccPw, MainForm._usrOrderInfo.selectedAccPw);
                Assert.True(Priv.Get<Button>(main, "btnAutoTradeStart").Enabled);
            }
        }
    }
}
