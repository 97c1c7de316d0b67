/*
 * Checks the local SQLite helpers in QueryLocalTable against a throwaway LocalDb. The helpers
 * merge order rows keyed by signal, derive order status from fill reports, and select today's
 * signals by two filters. Each test writes rows through a helper or straight through SqLiteUtil,
 * then reads the table back with plain SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CybeRex.FormData;
using CybeRex.SQLite;
using Xunit;

namespace CybeRex.Tests
{
    public class LocalTableTests
    {
        /// <summary>
        /// Builds an order whose product and stock fields are fixed, so each test varies only the
        /// signal id, order number, status and volume.
        /// </summary>
        private static OrderInfo Order(String sigIdx, String orderNo, String stat, String vol)
        {
            return new OrderInfo
            {
                sigIdx = sigIdx, prodCode = "0103001", stockCode = "005930", stockName = "삼성전자",
                tradeFlag = "B", orderNo = orderNo, orderStat = stat, orderVolume = vol, orderDate = "20260101090000"
            };
        }

        [Fact]
        public void Merge_USER_ORDER_INFO_inserts_then_updates_the_row_of_the_same_signal()
        {
            using (var db = new LocalDb())
            {
                // S1 is merged twice, and the second call must replace that row's order number and
                // status rather than add a row. Two signals therefore leave two rows.
                Assert.True(QueryLocalTable.Merge_USER_ORDER_INFO(Order("S1", "100", "N", "10")));
                Assert.True(QueryLocalTable.Merge_USER_ORDER_INFO(Order("S1", "101", "F", "10")));
                Assert.True(QueryLocalTable.Merge_USER_ORDER_INFO(Order("S2", "102", "N", "5")));

                var rows = db.Query("SELECT sig_idx, order_no, order_stat FROM user_order_info ORDER BY sig_idx").Rows;
                Assert.Equal(2, rows.Count);
                Assert.Equal("101", rows[0]["order_no"]);
                Assert.Equal("F", rows[0]["order_stat"]);
                Assert.Equal("102", rows[1]["order_no"]);
            }
        }

        [Fact]
        public void Update_USER_ORDER_INFO_OrderStatus_sets_P_and_F_from_the_remaining_quantity_and_keeps_final_rows()
        {
            using (var db = new LocalDb())
            {
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S1", "1", "N", "10"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S2", "2", "N", "10"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S3", "3", "N", "10"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S4", "4", "C", "10"));
                QueryLocalTable.Merge_USER_ORDER_INFO(Order("S5", "5", "F", "10"));

                // Every report says 4 contracted; only the order number and the remaining quantity
                // vary per order.
                Func<String, String, OrderStatusInfo> stat = (no, remain) => new OrderStatusInfo
                {
                    orderNo = no, stockCode = "005930", remainQty = remain, contractQty = "4", contractPrice = "70000", orderDesc = "체결"
                };
                // Traced with an order volume of 10: remaining 10 keeps N, remaining 6 gives P
                // with contract_vol 4, and remaining 0 gives F. Orders already C or F keep their
                // status whatever is reported.
                QueryLocalTable.Update_USER_ORDER_INFO_OrderStatus(stat("1", "10"));
                QueryLocalTable.Update_USER_ORDER_INFO_OrderStatus(stat("2", "6"));
                QueryLocalTable.Update_USER_ORDER_INFO_OrderStatus(stat("3", "0"));
                QueryLocalTable.Update_USER_ORDER_INFO_OrderStatus(stat("4", "0"));
                QueryLocalTable.Update_USER_ORDER_INFO_OrderStatus(stat("5", "6"));

                var stats = db.Column("SELECT order_stat FROM user_order_info ORDER BY order_no", "order_stat");
                Assert.Equal(new[] { "N", "P", "F", "C", "F" }, stats);
                Assert.Equal("4", db.Column("SELECT contract_vol FROM user_order_info WHERE order_no = '2'", "contract_vol").Single());
            }
        }

        [Fact]
        public void Select_SIGNAL_ISSUE_Today_filters_todays_signals_by_target_and_new()
        {
            using (var db = new LocalDb())
            {
                // Issue dates are today's date plus a time, so the test passes on any day; D is
                // dated yesterday and must never be selected.
                String today = DateTime.Now.ToString("yyyyMMdd");
                var rows = new[]
                {
                    new[] { "A", today + "090000", "Y", "N" },
                    new[] { "B", today + "091000", "Y", "Y" },
                    new[] { "C", today + "092000", "N", "N" },
                    new[] { "D", DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "090000", "Y", "N" },
                };
                // Rows are written straight into signal_issue so that is_target and is_processed
                // can be set per row.
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();
                    foreach (var r in rows)
                    {
                        conn.Insert("signal_issue", new Dictionary<String, String>
                        {
                            { "sig_idx", r[0] }, { "issue_date", r[1] }, { "is_target", r[2] }, { "is_processed", r[3] }, { "trade_flag", "B" }
                        });
                    }
                }

                // Joins the sorted sig_idx values; for example, A and B give "AB".
                Func<bool, bool, String> ids = (target, isNew) =>
                    String.Join("", QueryLocalTable.Select_SIGNAL_ISSUE_Today(target, isNew).Select(s => s.sigIdx).OrderBy(s => s));
                // A is a target and unprocessed, B is a target but processed, and C is unprocessed
                // but not a target. The first flag keeps target rows, the second keeps unprocessed
                // ones, and both together leave only A.
                Assert.Equal("ABC", ids(false, false));
                Assert.Equal("AB", ids(true, false));
                Assert.Equal("AC", ids(false, true));
                Assert.Equal("A", ids(true, true));
            }
        }
    }
}
