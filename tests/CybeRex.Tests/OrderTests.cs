using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using CybeRex.FormData;
using CybeRex.Forms;
using CybeRex.Json.Order;
using CybeRex.Order;
using CybeRex.SQLite;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CybeRex.Tests
{
    public class OrderTests
    {
        private const String Prod = "0103001";

        /// <summary>10,000,000 over 5 stocks (2,000,000 each), limit buys, market-like sells.</summary>
        private static JSON_ORD10_01 Settings(String maxStock = "5")
        {
            return new JSON_ORD10_01
            {
                buyMaxAmount = "10000000", buyMaxStock = maxStock, buyPriceType = "1", sellPriceType = "2",
                ignoreSigTime = "N", sigValidTime = "10", lastBizDate = DateTime.Now.ToString("yyyyMMdd")
            };
        }

        /// <summary>
        /// Signals default to being issued now, in the yyyyMMddHHmmss layout; passing issued lets a
        /// test age a signal.
        /// </summary>
        private static SignalInfo Signal(String sigIdx, String flag, String code, String price, DateTime? issued = null)
        {
            return new SignalInfo
            {
                sigIdx = sigIdx, issueDate = (issued ?? DateTime.Now).ToString("yyyyMMddHHmmss"), prodCode = Prod, prodName = "테스트 로직",
                stockCode = code, stockName = code, isTarget = true, tradeFlag = flag, tradePrice = price
            };
        }

        /// <summary>
        /// Writes only the listed columns, so fields such as isTarget are not stored here.
        /// </summary>
        private static void InsertSignal(SignalInfo s)
        {
            using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
            {
                conn.OpenConnection();
                conn.Insert("signal_issue", new Dictionary<String, String>
                {
                    { "sig_idx", s.sigIdx }, { "issue_date", s.issueDate }, { "prod_code", s.prodCode }, { "prod_name", s.prodName },
                    { "stock_code", s.stockCode }, { "stock_name", s.stockName }, { "trade_flag", s.tradeFlag }, { "trade_price", s.tradePrice }
                });
            }
        }

        /// <summary>
        /// Records a managed holding of the test product, so the limit and sell logic see existing
        /// shares.
        /// </summary>
        private static void Hold(String code, String qty)
        {
            QueryLocalTable.Insert_USER_MANAGED_STOCK(new ManagedStock { prodCode = Prod, stockCode = code, managedYN = "Y", holdingVolume = qty });
        }

        /// <summary>A MainForm signed in to the broker stand-in (account set) and, as trader, to the server stand-in.</summary>
        private static MainForm Trader(TestBroker broker, List<String> serverReplies)
        {
            MainForm main = TestApp.NewMainForm();
            MainForm._xaSession = broker.Session;
            MainForm._usrOrderInfo.selectedAccNo = TestBroker.AccNo;
            MainForm._usrOrderInfo.selectedAccPw = TestBroker.AccPw;
            MainForm._usrOrderInfo.orderSetting = Settings();
            MainForm._stompClient = TestServer.Connect("trader", "trader123");
            // Reply bodies are added on the client's receive path while the test reads them inside
            // WaitFor, so both sides lock the list.
            MainForm._stompClient.SetOnMessageByUserHandler(m => { lock (serverReplies) { serverReplies.Add(m.Body); } });
            MainForm._stompClient.Subscribe("/user/queue");
            return main;
        }

        private static long Held(TestBroker broker, String code)
        {
            JToken holding = JObject.Parse(File.ReadAllText(broker.StateFile))["accounts"][0]["holdings"].FirstOrDefault(h => (String)h["code"] == code);
            return holding == null ? 0 : (long)holding["qty"];
        }

        private static String Cell(LocalDb db, String sigIdx, String column)
        {
            // Single() requires exactly one order row per signal id.
            return db.Column("SELECT " + column + " FROM user_order_info WHERE sig_idx = '" + sigIdx + "'", column).Single();
        }

        [Fact]
        public void A_buy_signal_is_ordered_at_the_broker_in_one_pass_stored_sent_to_the_server_and_refreshed_to_F_in_the_order_list()
        {
            var replies = new List<String>();
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            {
                MainForm main = Trader(broker, replies);
                InsertSignal(Signal("OT-B1", "B", "035720", "45650"));
                InsertSignal(Signal("OT-B2", "B", "999999", "10000"));

                // Called directly, the loop body runs once on the test thread over both inserted
                // signals.
                Priv.Call(main, "Thread_AutoTrading");

                // 2,000,000 / 45,650 = 43 shares, accepted (N) and filled at once at the broker.
                Assert.Equal("N", Cell(db, "OT-B1", "order_stat"));
                Assert.Equal("43", Cell(db, "OT-B1", "order_vol"));
                Assert.Equal("20", Cell(db, "OT-B1", "sec_code"));
                Assert.NotEmpty(Cell(db, "OT-B1", "order_no"));
                Assert.Equal(43, Held(broker, "035720"));
                // The broker refuses an unknown stock: stored as E with its message, the signal in error.
                Assert.Equal("E", Cell(db, "OT-B2", "order_stat"));
                Assert.Contains("999999", Cell(db, "OT-B2", "data_desc"));
                // The flags are concatenated per signal: OT-B1 is processed without error, and
                // OT-B2 is processed and in error.
                Assert.Equal("YN,YY", String.Join(",", db.Column("SELECT is_processed || is_error AS f FROM signal_issue ORDER BY sig_idx", "f")));
                // Each signal, whether ordered or refused, yields one reply containing both
                // ORD20_SD01 and 0000, so two are expected.
                Assert.True(DialogCloser.WaitFor(() => { lock (replies) { return replies.Count(r => r.Contains("ORD20_SD01") && r.Contains("0000")) == 2; } }));

                // 주문/체결 내역: the refresh asks t0425 and shows the fill.
                var form = new OrderListForm();
                form.Show();
                // Opening the order list starts the broker refresh that turns the stored N into F.
                Assert.True(DialogCloser.WaitFor(() => Cell(db, "OT-B1", "order_stat") == "F"));
                var grid = (DataGridView)form.Controls.Find("dgvOrderList", true).Single();
                // Column 4 of the list is the one that shows the status.
                Assert.True(DialogCloser.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().Any(r => "F".Equals(r.Cells[4].Value))));
                Assert.Equal("43", Cell(db, "OT-B1", "contract_vol"));
                form.Close();
                MainForm._stompClient.Dispose();
            }
        }

        [Fact]
        public void A_sell_signal_cancels_the_open_buy_of_the_stock_and_sells_the_holding()
        {
            var replies = new List<String>();
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            {
                MainForm main = Trader(broker, replies);
                Hold("005930", "10");
                // A limit buy at 60,000 while the price is 71,500 stays open.
                InsertSignal(Signal("OT-S1", "B", "005930", "60000"));
                Priv.Call(main, "Thread_AutoTrading");
                // At 60,000 against a price of 71,500, the limit buy does not fill and stays N.
                Assert.Equal("N", Cell(db, "OT-S1", "order_stat"));

                InsertSignal(Signal("OT-S2", "S", "005930", "71000"));
                // The second pass handles the sell: it cancels the open buy of the stock, then
                // sells all 10 held shares.
                Priv.Call(main, "Thread_AutoTrading");

                Assert.Equal("C", Cell(db, "OT-S1", "order_stat"));
                Assert.Contains("취소", Cell(db, "OT-S1", "data_desc"));
                Assert.Equal("N", Cell(db, "OT-S2", "order_stat"));
                Assert.Equal("10", Cell(db, "OT-S2", "order_vol"));
                Assert.Equal(0, Held(broker, "005930"));

                // Read back as N (as ORD20_RR01 brings it after a restart), the refresh sees it cancelled at the broker.
                db.Query("UPDATE user_order_info SET order_stat = 'N' WHERE sig_idx = 'OT-S1'");
                var form = new OrderListForm();
                form.Show();
                Assert.True(DialogCloser.WaitFor(() => Cell(db, "OT-S1", "order_stat") == "C"));
                Assert.Equal("F", Cell(db, "OT-S2", "order_stat"));
                form.Close();
                MainForm._stompClient.Dispose();
            }
        }

        [Fact]
        public void CheckBuyOrderIsAvailable_refuses_without_settings_past_the_limits_with_zero_quantity_and_for_an_old_signal()
        {
            using (var db = new LocalDb())
            {
                // _secRealDateTime is static. It is set to now here and put back to default at the
                // end, so later tests start from the same state.
                MainForm._secRealDateTime = DateTime.Now;
                // The 30 shares of 005930 also count as one held stock toward the stock count
                // limit.
                Hold("005930", "30");
                Func<JSON_ORD10_01, SignalInfo, String> check = (settings, signal) =>
                {
                    var bs = new BuyStock(new UserOrderInfo { orderSetting = settings }, signal);
                    // Gives the private _newOrderInfo an empty OrderInfo before calling the check
                    // by name.
                    typeof(BuyStock).GetField("_newOrderInfo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bs, new OrderInfo());
                    return (String)Priv.Call(bs, "CheckBuyOrderIsAvailable");
                };

                Assert.StartsWith("주문 설정 정보가 없으므로", check(null, Signal("C1", "B", "000660", "70000")));
                // With a limit of one stock and 005930 already held, any further stock is refused.
                Assert.StartsWith("최대 매수 가능한 종목수 초과", check(Settings("1"), Signal("C2", "B", "000660", "70000")));
                // 30 held x 70,000 = 2,100,000 is past the 2,000,000 per stock.
                Assert.StartsWith("종목당 최대 매수 가능 금액 초과", check(Settings(), Signal("C3", "B", "005930", "70000")));
                // At 3,000,000 a share, the 2,000,000 per-stock amount buys 0 shares, which is
                // refused.
                Assert.Contains("매수 가능 수량 오류", check(Settings(), Signal("C4", "B", "000660", "3000000")));
                // Issued 30 minutes back, the signal is older than the sigValidTime of 10 allows
                // and is refused.
                Assert.StartsWith("[시그널 유효 시간 초과]", check(Settings(), Signal("C5", "B", "000660", "70000", DateTime.Now.AddMinutes(-30))));
                // An issue date in another layout cannot be aged, so the signal is refused, not bought.
                SignalInfo otherLayout = Signal("C7", "B", "000660", "70000");
                otherLayout.issueDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                Assert.StartsWith("[시그널 유효 시간 확인 오류]", check(Settings(), otherLayout));
                // An empty string means the buy may go ahead: 000660 is not held, and 2,000,000 /
                // 70,000 leaves 28 whole shares.
                Assert.Equal("", check(Settings(), Signal("C6", "B", "000660", "70000")));
                MainForm._secRealDateTime = default(DateTime);
            }
        }

        [Fact]
        public void GetBuyOrderInfo_finds_todays_open_buy_or_else_any_buy_not_cancelled_or_in_error()
        {
            using (var db = new LocalDb())
            {
                String today = DateTime.Now.ToString("yyyyMMdd");
                // Each order uses its signal id as the order number, so find returns the id of the
                // row chosen.
                Action<String, String, String, String, String> order = (no, prod, flag, stat, date) =>
                    QueryLocalTable.Merge_USER_ORDER_INFO(new OrderInfo { sigIdx = no, orderNo = no, prodCode = prod, stockCode = "005930", tradeFlag = flag, orderStat = stat, orderDate = date });
                // These are distractors: a sell, a buy of another product, a cancelled buy and an
                // errored buy.
                order("S", Prod, "S", "N", today + "150000");
                order("OTHER", "0201002", "B", "N", today + "140000");
                order("C", Prod, "B", "C", today + "130000");
                order("E", Prod, "B", "E", today + "120000");
                order("F", Prod, "B", "F", today + "110000");
                order("N", Prod, "B", "N", today + "100000");
                order("OLD", Prod, "B", "P", DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "100000");

                var ss = new SellStock(new UserOrderInfo(), Signal("X", "S", "005930", "70000"));
                Func<bool, String> find = todayOnly => { var o = (OrderInfo)Priv.Call(ss, "GetBuyOrderInfo", todayOnly); return o == null ? null : o.orderNo; };
                // Today-only picks the open N row, because F is already filled and OLD is dated
                // yesterday.
                Assert.Equal("N", find(true));
                // Without the date limit, F is returned: it is not cancelled or in error, and its
                // time is the latest among F, N and OLD.
                Assert.Equal("F", find(false));
                db.Query("DELETE FROM user_order_info WHERE sig_idx = 'N'");
                // With N gone, no buy from today is open, so nothing is found.
                Assert.Null(find(true));
            }
        }

        [Fact]
        public void AutoTradeStart_refuses_with_its_messages_and_start_then_stop_write_timeline_rows()
        {
            using (var db = new LocalDb())
            using (var broker = new TestBroker())
            using (var closer = new DialogCloser((f, text) => DialogResult.OK))
            {
                MainForm main = TestApp.NewMainForm();
                // Each click runs the start checks in order, and each refusal adds its message to
                // closer.Seen.
                Action click = () => Priv.Call(main, "btnAutoTradeStart_Click", null, EventArgs.Empty);

                click();
                Assert.Contains("주문 설정 정보가 없어서 자동매매를 할 수 없습니다. [주문 설정] 화면으로 이동합니다.", closer.Seen);
                MainForm._usrOrderInfo.orderSetting = Settings();
                // A last business date other than today makes the start refuse the day as closed.
                MainForm._usrOrderInfo.orderSetting.lastBizDate = "20240105";
                click();
                Assert.Contains("당일은 개장일이 아닙니다. 영업일을 확인해 주세요.", closer.Seen);
                // Fresh settings put lastBizDate back to today.
                MainForm._usrOrderInfo.orderSetting = Settings();
                click();
                // HHmmss is read as a number; for example, 17:05:00 becomes 170500, which is past
                // 163000.
                if (Convert.ToInt32(DateTime.Now.ToString("HHmmss")) > 163000)
                {
                    // After 16:30 the self-closing box (its title is what is recorded) ends the checks.
                    Assert.Equal("라씨 자동매매", closer.Seen.Last());
                    return;
                }
                Assert.Contains("[로그인] 메뉴에서 증권사 로그인을 진행해주세요.", closer.Seen);
                // With the broker session set, the next refusal is for the unconfirmed account
                // password.
                MainForm._xaSession = broker.Session;
                click();
                Assert.Contains("[실시간 현황] 메뉴에서 계좌 비밀번호를 확인해주세요.", closer.Seen);

                MainForm._usrOrderInfo.selectedAccNo = TestBroker.AccNo;
                // With the account set, every check passes: start writes a timeline row, and stop
                // writes another.
                click();
                Priv.Call(main, "btnAutoTradeStop_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "자동매매 시작", "자동매매 중지" },
                    db.Column("SELECT data_desc FROM siginfo_timeline WHERE data_desc LIKE '자동매매%' ORDER BY rowid", "data_desc"));
            }
        }
    }
}
