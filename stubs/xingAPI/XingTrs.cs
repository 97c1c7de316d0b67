// Stand-in for eBest's xingAPI COM server and its trading server: there is no COM under Mono, so
// XASessionClass and XAQueryClass are managed classes talking to a small simulated broker.
// This file: the TRs the broker serves (t0167, t1101, CSPAT00600, CSPAT00800, t0424, CSPAQ12200,
// t0425), computed from the state file, and the order matching. Compiled into XA_DATASETLib.
// Codes: success "00000"; a business refusal "01xxx" with the broker's text; a broken state file
// "09001" as a system error. Numbers are plain digit strings. Open limit orders reserve their
// cash (buy) or shares (sell) and fill at the current price on any later TR once it allows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace XingApiStandIn
{
    /// <summary>
    /// Blocks of a TR: block name to rows, each row field name to value (names ignore case).
    /// </summary>
    internal sealed class BlockSet
    {
        private readonly Dictionary<string, List<Dictionary<string, string>>> _blocks =
            new Dictionary<string, List<Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);

        public string Get(string block, string field, int index)
        {
            List<Dictionary<string, string>> rows;
            string value;
            if ((block != null) && (field != null) && _blocks.TryGetValue(block, out rows)
                && (index >= 0) && (index < rows.Count) && rows[index].TryGetValue(field, out value))
            {
                return value ?? "";
            }
            return "";
        }

        public void Set(string block, string field, int index, string value)
        {
            if (index < 0)
            {
                index = 0;
            }
            SetCount(block, Math.Max(Count(block), index + 1));
            _blocks[block][index][field] = value ?? "";
        }

        public int Count(string block)
        {
            List<Dictionary<string, string>> rows;
            return ((block != null) && _blocks.TryGetValue(block, out rows)) ? rows.Count : 0;
        }

        public void SetCount(string block, int count)
        {
            List<Dictionary<string, string>> rows;
            if (!_blocks.TryGetValue(block, out rows))
            {
                rows = new List<Dictionary<string, string>>();
                _blocks[block] = rows;
            }
            while (rows.Count < count)
            {
                rows.Add(NewRow());
            }
            if (rows.Count > count)
            {
                rows.RemoveRange(count, rows.Count - count);
            }
        }

        public void Clear(string block)
        {
            _blocks.Remove(block);
        }

        public void ClearAll()
        {
            _blocks.Clear();
        }

        public Dictionary<string, string> AddRow(string block)
        {
            SetCount(block, Count(block) + 1);
            return _blocks[block][Count(block) - 1];
        }

        public Dictionary<string, string> Row(string block, int index)
        {
            return (index < Count(block)) ? _blocks[block][index] : NewRow();
        }

        public BlockSet Copy()
        {
            BlockSet copy = new BlockSet();
            foreach (KeyValuePair<string, List<Dictionary<string, string>>> pair in _blocks)
            {
                copy._blocks[pair.Key] = pair.Value
                    .Select(row => new Dictionary<string, string>(row, StringComparer.OrdinalIgnoreCase))
                    .ToList();
            }
            return copy;
        }

        /// <summary>
        /// Drops the out-blocks of the last answer and takes those of a new one; in-blocks stay.
        /// </summary>
        public void ReplaceOutBlocks(BlockSet answer)
        {
            foreach (string name in _blocks.Keys.Where(IsOutBlock).ToList())
            {
                _blocks.Remove(name);
            }
            foreach (KeyValuePair<string, List<Dictionary<string, string>>> pair in answer._blocks)
            {
                _blocks[pair.Key] = pair.Value;
            }
        }

        private static bool IsOutBlock(string name)
        {
            return name.IndexOf("OutBlock", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static Dictionary<string, string> NewRow()
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
    }

    internal sealed class TrAnswer
    {
        public bool Ok;
        public bool SystemError;
        public string Code;
        public string Message;
        public BlockSet Blocks = new BlockSet();

        public static TrAnswer Success(string message)
        {
            return new TrAnswer { Ok = true, Code = "00000", Message = message };
        }

        public static TrAnswer Refusal(string code, string message)
        {
            return new TrAnswer { Ok = false, Code = code, Message = message };
        }
    }

    internal static class XingTrs
    {
        public static readonly string[] Served =
        {
            "t0167", "t1101", "CSPAT00600", "CSPAT00800", "t0424", "CSPAQ12200", "t0425"
        };

        private const string Open = "open";
        private const string Filled = "filled";
        private const string Cancelled = "cancelled";

        /// <summary>
        /// Answers one request. Never throws: a state file that cannot be read or written becomes
        /// a system error "09001".
        /// </summary>
        public static TrAnswer Process(string trCode, BlockSet input, string userId)
        {
            try
            {
                return StateStore.Update(state =>
                {
                    if (!state.Online)
                    {
                        TrAnswer down = TrAnswer.Refusal("09002", "서버 점검 중입니다.");
                        down.SystemError = true;
                        return down;
                    }
                    MatchOpenOrders(state);
                    switch (trCode)
                    {
                        case "t0167":
                            return T0167();
                        case "t1101":
                            return T1101(state, input);
                        case "CSPAT00600":
                            return Cspat00600(state, input, userId);
                        case "CSPAT00800":
                            return Cspat00800(state, input, userId);
                        case "t0424":
                            return T0424(state, input, userId);
                        case "CSPAQ12200":
                            return Cspaq12200(state, input, userId);
                        case "t0425":
                            return T0425(state, input, userId);
                        default:
                            return TrAnswer.Refusal("01099", "서비스하지 않는 TR입니다: " + trCode);
                    }
                });
            }
            catch (Exception ex)
            {
                TrAnswer broken = TrAnswer.Refusal("09001", "증권사 상태 파일 오류: " + ex.Message);
                broken.SystemError = true;
                return broken;
            }
        }

        private static TrAnswer T0167()
        {
            // Unlike eBest's t0167, which reports the trading server's clock, this stub answers
            // with the local machine's date and time.
            DateTime now = DateTime.Now;
            TrAnswer answer = TrAnswer.Success("조회가 완료되었습니다.");
            Dictionary<string, string> row = answer.Blocks.AddRow("t0167OutBlock");
            row["dt"] = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            row["time"] = now.ToString("HHmmssffffff", CultureInfo.InvariantCulture);
            return answer;
        }

        private static TrAnswer T1101(BrokerState state, BlockSet input)
        {
            string code = StockCode(input.Get("t1101InBlock", "shcode", 0));
            BrokerStock stock = FindStock(state, code);
            if (stock == null)
            {
                return TrAnswer.Refusal("01003", "종목코드 [" + code + "] 에 해당하는 종목이 없습니다.");
            }

            // The limits are plain 130% (rounded down) and 70% (rounded up) of the previous close,
            // with no rounding to the price tick as the exchange does. For example, a close of
            // 71000 gives 92300 and 49700.
            long upper = stock.PrevClose * 13 / 10;
            long lower = (stock.PrevClose * 7 + 9) / 10;
            string sign;
            if (stock.Price >= upper)
            {
                sign = "1";
            }
            else if (stock.Price <= lower)
            {
                sign = "4";
            }
            else if (stock.Price > stock.PrevClose)
            {
                sign = "2";
            }
            else if (stock.Price < stock.PrevClose)
            {
                sign = "5";
            }
            else
            {
                sign = "3";
            }

            TrAnswer answer = TrAnswer.Success("조회가 완료되었습니다.");
            Dictionary<string, string> row = answer.Blocks.AddRow("t1101OutBlock");
            row["hname"] = stock.Name ?? "";
            row["shcode"] = stock.Code;
            row["price"] = Num(stock.Price);
            row["sign"] = sign;
            row["change"] = Num(Math.Abs(stock.Price - stock.PrevClose));
            row["diff"] = Rate(stock.Price - stock.PrevClose, stock.PrevClose);
            row["jnilclose"] = Num(stock.PrevClose);
            row["uplmtprice"] = Num(upper);
            row["dnlmtprice"] = Num(lower);
            return answer;
        }

        private static TrAnswer Cspat00600(BrokerState state, BlockSet input, string userId)
        {
            const string inBlock = "CSPAT00600InBlock1";
            TrAnswer refusal;
            BrokerAccount account = CheckAccount(state, userId, input.Get(inBlock, "AcntNo", 0),
                                                 input.Get(inBlock, "InptPwd", 0), out refusal);
            if (account == null)
            {
                return refusal;
            }

            string code = StockCode(input.Get(inBlock, "IsuNo", 0));
            BrokerStock stock = FindStock(state, code);
            if (stock == null)
            {
                return TrAnswer.Refusal("01003", "종목코드 [" + code + "] 에 해당하는 종목이 없습니다.");
            }

            long qty = ToLong(input.Get(inBlock, "OrdQty", 0));
            if (qty <= 0)
            {
                return TrAnswer.Refusal("01004", "주문수량이 올바르지 않습니다.");
            }

            string bns = input.Get(inBlock, "BnsTpCode", 0);
            if ((bns != "1") && (bns != "2"))
            {
                return TrAnswer.Refusal("01006", "매매구분이 올바르지 않습니다.");
            }
            bool buy = (bns == "2");

            string type = input.Get(inBlock, "OrdprcPtnCode", 0);
            // The real CSPAT00600 accepts more price types than these three, such as conditional
            // limit and pre-market types. This stub refuses every other code with 01007, and the
            // two non-limit codes it keeps are filled like a market order, at the current price.
            if ((type != "00") && (type != "03") && (type != "06"))
            {
                return TrAnswer.Refusal("01007", "지원하지 않는 호가유형입니다: " + type);
            }
            long price = ToLong(input.Get(inBlock, "OrdPrc", 0));
            if ((type == "00") && (price <= 0))
            {
                return TrAnswer.Refusal("01005", "주문가격이 올바르지 않습니다.");
            }
            if (type != "00")
            {
                price = 0;
            }

            if (buy)
            {
                long amount = qty * ((type == "00") ? price : stock.Price);
                long orderable = account.Deposit - ReservedCash(state, account.Number);
                if (amount > orderable)
                {
                    return TrAnswer.Refusal("01008", String.Format(
                        "주문가능금액이 부족합니다. (주문가능금액 {0}원, 주문금액 {1}원)", orderable, amount));
                }
            }
            else
            {
                long sellable = HeldQty(account, code) - ReservedShares(state, account.Number, code);
                if (qty > sellable)
                {
                    return TrAnswer.Refusal("01009", String.Format(
                        "매도가능수량이 부족합니다. (매도가능수량 {0}주, 주문수량 {1}주)", sellable, qty));
                }
            }

            DateTime now = DateTime.Now;
            BrokerOrder order = new BrokerOrder
            {
                OrderNo = state.NextOrderNo++,
                Account = account.Number,
                Code = code,
                Side = buy ? "buy" : "sell",
                Qty = qty,
                Price = price,
                Type = type,
                Status = Open,
                Remaining = qty,
                Date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                Time = now.ToString("HHmmss", CultureInfo.InvariantCulture)
            };
            state.Orders.Add(order);
            TryFill(state, order);

            TrAnswer answer = TrAnswer.Success((buy ? "매수" : "매도") + " 주문이 완료되었습니다.");
            Echo(input, inBlock, answer.Blocks, "CSPAT00600OutBlock1");
            Dictionary<string, string> row = answer.Blocks.AddRow("CSPAT00600OutBlock2");
            row["OrdNo"] = Num(order.OrderNo);
            row["OrdTime"] = now.ToString("HHmmssfff", CultureInfo.InvariantCulture);
            row["AcntNm"] = account.Name ?? "";
            row["IsuNm"] = stock.Name ?? "";
            row["OrdAmt"] = Num(qty * ((price > 0) ? price : stock.Price));
            return answer;
        }

        private static TrAnswer Cspat00800(BrokerState state, BlockSet input, string userId)
        {
            const string inBlock = "CSPAT00800InBlock1";
            TrAnswer refusal;
            BrokerAccount account = CheckAccount(state, userId, input.Get(inBlock, "AcntNo", 0),
                                                 input.Get(inBlock, "InptPwd", 0), out refusal);
            if (account == null)
            {
                return refusal;
            }

            long orgNo = ToLong(input.Get(inBlock, "OrgOrdNo", 0));
            BrokerOrder order = state.Orders.Find(o => (o.OrderNo == orgNo) && (o.Account == account.Number));
            if (order == null)
            {
                return TrAnswer.Refusal("01010", "원주문번호 [" + input.Get(inBlock, "OrgOrdNo", 0) + "] 의 주문이 없습니다.");
            }
            string code = StockCode(input.Get(inBlock, "IsuNo", 0));
            if ((code.Length > 0) && (code != order.Code))
            {
                return TrAnswer.Refusal("01003", "종목코드가 원주문의 종목과 다릅니다.");
            }
            if ((order.Status != Open) || (order.Remaining <= 0))
            {
                return TrAnswer.Refusal("01011", "이미 체결되었거나 취소된 주문입니다.");
            }

            DateTime now = DateTime.Now;
            order.CancelOrderNo = state.NextOrderNo++;
            order.Status = Cancelled;
            order.Remaining = 0;

            BrokerStock stock = FindStock(state, order.Code);
            TrAnswer answer = TrAnswer.Success("취소 주문이 완료되었습니다.");
            Echo(input, inBlock, answer.Blocks, "CSPAT00800OutBlock1");
            Dictionary<string, string> row = answer.Blocks.AddRow("CSPAT00800OutBlock2");
            row["OrdNo"] = Num(order.CancelOrderNo);
            row["PrntOrdNo"] = Num(order.OrderNo);
            row["OrdTime"] = now.ToString("HHmmssfff", CultureInfo.InvariantCulture);
            row["AcntNm"] = account.Name ?? "";
            row["IsuNm"] = (stock == null) ? "" : (stock.Name ?? "");
            return answer;
        }

        private static TrAnswer T0424(BrokerState state, BlockSet input, string userId)
        {
            TrAnswer refusal;
            BrokerAccount account = CheckAccount(state, userId, input.Get("t0424InBlock", "accno", 0),
                                                 input.Get("t0424InBlock", "passwd", 0), out refusal);
            if (account == null)
            {
                return refusal;
            }

            TrAnswer answer = TrAnswer.Success("조회가 완료되었습니다.");
            long totalEval = 0;
            long totalBuy = 0;
            foreach (BrokerHolding holding in account.Holdings.Where(h => h.Qty > 0))
            {
                BrokerStock stock = FindStock(state, holding.Code);
                long price = (stock == null) ? holding.AvgPrice : stock.Price;
                long eval = holding.Qty * price;
                long bought = holding.Qty * holding.AvgPrice;
                totalEval += eval;
                totalBuy += bought;

                Dictionary<string, string> row = answer.Blocks.AddRow("t0424OutBlock1");
                row["expcode"] = holding.Code;
                row["hname"] = (stock == null) ? "" : (stock.Name ?? "");
                row["janqty"] = Num(holding.Qty);
                row["mdposqt"] = Num(holding.Qty - ReservedShares(state, account.Number, holding.Code));
                row["pamt"] = Num(holding.AvgPrice);
                row["mamt"] = Num(bought);
                row["price"] = Num(price);
                row["appamt"] = Num(eval);
                row["dtsunik"] = Num(eval - bought);
                row["sunikrt"] = Rate(eval - bought, bought);
            }

            Dictionary<string, string> total = answer.Blocks.AddRow("t0424OutBlock");
            total["sunamt"] = Num(account.Deposit + totalEval);
            total["sunamt1"] = Num(account.Deposit);
            total["tappamt"] = Num(totalEval);
            total["mamt"] = Num(totalBuy);
            total["tdtsunik"] = Num(totalEval - totalBuy);
            total["dtsunik"] = Num(totalEval - totalBuy);
            // The real t0424 returns a continuation key for paging through large balances. This
            // stub always leaves cts_expcode empty and puts every holding in a single answer, and
            // t0425 does the same with cts_ordno.
            total["cts_expcode"] = "";
            return answer;
        }

        private static TrAnswer Cspaq12200(BrokerState state, BlockSet input, string userId)
        {
            const string inBlock = "CSPAQ12200InBlock1";
            TrAnswer refusal;
            BrokerAccount account = CheckAccount(state, userId, input.Get(inBlock, "AcntNo", 0),
                                                 input.Get(inBlock, "Pwd", 0), out refusal);
            if (account == null)
            {
                return refusal;
            }

            long eval = 0;
            long bought = 0;
            foreach (BrokerHolding holding in account.Holdings)
            {
                BrokerStock stock = FindStock(state, holding.Code);
                eval += holding.Qty * ((stock == null) ? holding.AvgPrice : stock.Price);
                bought += holding.Qty * holding.AvgPrice;
            }

            TrAnswer answer = TrAnswer.Success("조회가 완료되었습니다.");
            Echo(input, inBlock, answer.Blocks, "CSPAQ12200OutBlock1");
            Dictionary<string, string> row = answer.Blocks.AddRow("CSPAQ12200OutBlock2");
            row["AcntNm"] = account.Name ?? "";
            row["Dps"] = Num(account.Deposit);
            row["MnyOrdAbleAmt"] = Num(account.Deposit - ReservedCash(state, account.Number));
            row["BalEvalAmt"] = Num(eval);
            row["PchsAmt"] = Num(bought);
            row["InvstPlAmt"] = Num(eval - bought);
            row["DpsastTotamt"] = Num(account.Deposit + eval);
            return answer;
        }

        /// <summary>
        /// Today's orders of the account, of one stock (expcode) or all.
        /// </summary>
        private static TrAnswer T0425(BrokerState state, BlockSet input, string userId)
        {
            const string inBlock = "t0425InBlock";
            TrAnswer refusal;
            BrokerAccount account = CheckAccount(state, userId, input.Get(inBlock, "accno", 0),
                                                 input.Get(inBlock, "passwd", 0), out refusal);
            if (account == null)
            {
                return refusal;
            }

            string today = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            string code = StockCode(input.Get(inBlock, "expcode", 0));
            List<BrokerOrder> orders = state.Orders
                .Where(o => (o.Account == account.Number) && (o.Date == today))
                .Where(o => (code.Length == 0) || (o.Code == code))
                .OrderBy(o => o.OrderNo)
                .ToList();

            TrAnswer answer = TrAnswer.Success("조회가 완료되었습니다.");
            Dictionary<string, string> total = answer.Blocks.AddRow("t0425OutBlock");
            total["tqty"] = Num(orders.Sum(o => o.Qty));
            total["tcheqty"] = Num(orders.Sum(o => o.FilledQty));
            total["tordrem"] = Num(orders.Sum(o => o.Remaining));
            total["cts_ordno"] = "";

            foreach (BrokerOrder order in orders)
            {
                Dictionary<string, string> row = answer.Blocks.AddRow("t0425OutBlock1");
                row["ordno"] = Num(order.OrderNo);
                row["expcode"] = order.Code;
                row["medosu"] = (order.Side == "buy") ? "매수" : "매도";
                row["qty"] = Num(order.Qty);
                row["price"] = Num(order.Price);
                row["cheqty"] = Num(order.FilledQty);
                row["cheprice"] = Num(order.FilledPrice);
                row["ordrem"] = Num(order.Remaining);
                row["status"] = (order.Status == Filled) ? "체결" : (order.Status == Cancelled) ? "취소" : "접수";
                row["ordtime"] = order.Time ?? "";
                row["hogagb"] = order.Type ?? "";
            }
            return answer;
        }

        /// <summary>
        /// Fills every open order that the current prices allow, oldest first.
        /// </summary>
        private static void MatchOpenOrders(BrokerState state)
        {
            foreach (BrokerOrder order in state.Orders.Where(o => o.Status == Open).OrderBy(o => o.OrderNo).ToList())
            {
                TryFill(state, order);
            }
        }

        /// <summary>
        /// Fills the rest of an open order at the current price when its type and limit allow
        /// (market-like always, a limit buy at price &lt;= limit, a limit sell at price &gt;=
        /// limit), moving deposit and holdings.
        /// </summary>
        private static void TryFill(BrokerState state, BrokerOrder order)
        {
            BrokerStock stock = FindStock(state, order.Code);
            BrokerAccount account = state.Accounts.Find(a => a.Number == order.Account);
            if ((order.Status != Open) || (order.Remaining <= 0) || (stock == null) || (account == null) || (stock.Price <= 0))
            {
                return;
            }

            bool buy = (order.Side == "buy");
            long price = stock.Price;
            if ((order.Type == "00") && (buy ? (price > order.Price) : (price < order.Price)))
            {
                return;
            }

            long qty = order.Remaining;
            BrokerHolding holding = account.Holdings.Find(h => h.Code == order.Code);
            if (buy)
            {
                if (account.Deposit < qty * price)
                {
                    return;
                }
                account.Deposit -= qty * price;
                if (holding == null)
                {
                    holding = new BrokerHolding { Code = order.Code };
                    account.Holdings.Add(holding);
                }
                long newQty = holding.Qty + qty;
                holding.AvgPrice = (holding.Qty * holding.AvgPrice + qty * price + newQty / 2) / newQty;
                holding.Qty = newQty;
            }
            else
            {
                if ((holding == null) || (holding.Qty < qty))
                {
                    return;
                }
                account.Deposit += qty * price;
                holding.Qty -= qty;
                if (holding.Qty == 0)
                {
                    account.Holdings.Remove(holding);
                }
            }

            order.FilledPrice = (order.FilledQty * order.FilledPrice + qty * price) / (order.FilledQty + qty);
            order.FilledQty += qty;
            order.Remaining = 0;
            order.Status = Filled;
        }

        /// <summary>
        /// The account, when it is one of the logged-in user's and the password matches; else
        /// null and the refusal.
        /// </summary>
        private static BrokerAccount CheckAccount(BrokerState state, string userId, string accountNo, string password, out TrAnswer refusal)
        {
            refusal = null;
            BrokerUser user = state.Users.Find(u => u.Id == userId);
            BrokerAccount account = state.Accounts.Find(a => a.Number == accountNo);
            if ((user == null) || (account == null) || !user.Accounts.Contains(accountNo))
            {
                refusal = TrAnswer.Refusal("01001", "계좌번호 [" + accountNo + "] 가 올바르지 않습니다.");
                return null;
            }
            if (account.Password != password)
            {
                refusal = TrAnswer.Refusal("01002", "계좌 비밀번호가 일치하지 않습니다.");
                return null;
            }
            return account;
        }

        private static long ReservedCash(BrokerState state, string accountNo)
        {
            return state.Orders
                .Where(o => (o.Account == accountNo) && (o.Status == Open) && (o.Side == "buy"))
                .Sum(o => o.Remaining * o.Price);
        }

        private static long ReservedShares(BrokerState state, string accountNo, string code)
        {
            return state.Orders
                .Where(o => (o.Account == accountNo) && (o.Status == Open) && (o.Side == "sell") && (o.Code == code))
                .Sum(o => o.Remaining);
        }

        private static long HeldQty(BrokerAccount account, string code)
        {
            BrokerHolding holding = account.Holdings.Find(h => h.Code == code);
            return (holding == null) ? 0 : holding.Qty;
        }

        private static BrokerStock FindStock(BrokerState state, string code)
        {
            return state.Market.Find(s => s.Code == code);
        }

        /// <summary>
        /// "A005930" (the order TRs' form) and "005930" name the same stock.
        /// </summary>
        private static string StockCode(string code)
        {
            code = (code ?? "").Trim();
            if ((code.Length == 7) && ((code[0] == 'A') || (code[0] == 'a')))
            {
                code = code.Substring(1);
            }
            return code;
        }

        /// <summary>
        /// Copies an in-block into the out-block that echoes it, without the passwords.
        /// </summary>
        private static void Echo(BlockSet input, string inBlock, BlockSet output, string outBlock)
        {
            Dictionary<string, string> row = output.AddRow(outBlock);
            foreach (KeyValuePair<string, string> field in input.Row(inBlock, 0))
            {
                if (field.Key.IndexOf("Pwd", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    row[field.Key] = field.Value;
                }
            }
        }

        private static long ToLong(string text)
        {
            long value;
            return Int64.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string Num(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// part / whole in percent with 2 decimals ("-1.41"), "0.00" when whole is 0.
        /// </summary>
        private static string Rate(long part, long whole)
        {
            decimal rate = (whole == 0) ? 0m : Math.Round(part * 100m / whole, 2, MidpointRounding.AwayFromZero);
            return rate.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
