// Stand-in for the 라씨 relay server: the TR requests (/app/user/{TR}) and signal issuing.
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace TalvafenServer
{
    /// <summary>TalvafenMessage as the client writes and reads it; retData is a JSON string.</summary>
    public class TalvafenMessage
    {
        public string TrCode { get; set; }
        public string SrcSys { get; set; }
        public string TgtSys { get; set; }
        public string DryRun { get; set; }
        public string TrTime { get; set; }
        public string RetCode { get; set; }
        public string RetMsg { get; set; }
        public string RetData { get; set; }
    }

    public class RelayService
    {
        public const string Ok = "0000";
        public const string UnknownTr = "9001";
        public const string BadRequest = "9002";
        public const string NoOrderSetting = "9003";
        public const string TrialUsed = "9004";
        public const string NoUser = "9005";

        private readonly RelayStore _store;

        public RelayService(RelayStore store)
        {
            _store = store;
        }

        /// <summary>
        /// True when the user exists and passcode is the lowercase hex SHA-256 of the password.
        /// </summary>
        public bool CheckLogin(string login, string passcode)
        {
            lock (_store.Sync)
            {
                User user = _store.FindUser(login);
                if (user == null || passcode == null)
                {
                    return false;
                }
                string expected = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(user.Password ?? "")));
                return string.Equals(expected, passcode, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Answers one request of the signed-in user. body is the TalvafenMessage JSON, whose
        /// retData (a JSON string, or null) holds the request data. The reply's trCode is the TR,
        /// its retData a JSON string (null on error).
        /// </summary>
        public TalvafenMessage Handle(string userId, string trCode, string body)
        {
            TalvafenMessage reply = new TalvafenMessage
            {
                TrCode = trCode,
                SrcSys = "SVR_RELAY",
                TgtSys = "CLT_EBEST",
                DryRun = "N",
                TrTime = Now(),
                RetCode = Ok,
                RetMsg = "SUCCESS"
            };

            JsonElement request = default;
            try
            {
                using (JsonDocument message = JsonDocument.Parse(body))
                {
                    string retData = Str(message.RootElement, "retData");
                    if (!string.IsNullOrWhiteSpace(retData))
                    {
                        using (JsonDocument data = JsonDocument.Parse(retData))
                        {
                            request = data.RootElement.Clone();
                        }
                    }
                }
            }
            catch (JsonException)
            {
                return Fail(reply, BadRequest, "요청 데이터가 올바르지 않습니다.");
            }

            lock (_store.Sync)
            {
                User user = _store.FindUser(userId);
                if (user == null)
                {
                    return Fail(reply, NoUser, "회원 정보를 찾을 수 없습니다.");
                }

                switch (trCode)
                {
                    case "USR10_RR01":
                        return Done(reply, user.Info);
                    case "USR10_SD01":
                        user.Info.AutoTradeYn = "Y";
                        user.Info.AutoTradeDate = Now();
                        _store.Save();
                        return Done(reply, user.Info);
                    case "USR10_SD02":
                        return StartFreeTrial(reply, user);
                    case "USR20_RR01":
                        return Done(reply, ProductsInUse(user));
                    case "ORD10_RR01":
                        if (user.OrderSetting == null)
                        {
                            return Fail(reply, NoOrderSetting, "주문 설정 정보가 없습니다.");
                        }
                        return Done(reply, user.OrderSetting);
                    case "ORD10_SD01":
                        return SaveOrderSetting(reply, user, request);
                    case "ORD20_RR01":
                        {
                            string prodCode = Str(request, "prodCode");
                            return Done(reply, user.Orders.Where(o => string.IsNullOrEmpty(prodCode) || o.ProdCode == prodCode).ToList());
                        }
                    case "ORD20_SD01":
                        return SaveOrder(reply, user, request);
                    case "SIG20_RR01":
                        return SignalPage(reply, user, request);
                    case "SIG20_RR02":
                        return Done(reply, OpenHoldings(user, Str(request, "prodCode")));
                    default:
                        return Fail(reply, UnknownTr, "정의되지 않은 TR 코드입니다: " + trCode);
                }
            }
        }

        /// <summary>
        /// Stores new signals (sigIdx, issueDate, currentPrice and prodName filled when absent;
        /// an existing sigIdx is replaced) and returns them. Throws ArgumentException for a bad item.
        /// </summary>
        public List<Signal> IssueSignals(JsonElement items)
        {
            List<JsonElement> list = new List<JsonElement>();
            if (items.ValueKind == JsonValueKind.Array)
            {
                list.AddRange(items.EnumerateArray());
            }
            else if (items.ValueKind == JsonValueKind.Object)
            {
                list.Add(items);
            }
            else
            {
                throw new ArgumentException("expected a JSON list of signals");
            }

            foreach (JsonElement item in list)
            {
                foreach (string name in new[] { "prodCode", "stockCode", "tradeFlag", "tradePrice" })
                {
                    if (string.IsNullOrEmpty(Str(item, name)))
                    {
                        throw new ArgumentException("each signal needs " + name);
                    }
                }
            }

            List<Signal> stored = new List<Signal>();
            lock (_store.Sync)
            {
                foreach (JsonElement item in list)
                {
                    Signal signal = new Signal
                    {
                        SigIdx = Str(item, "sigIdx"),
                        IssueDate = Str(item, "issueDate"),
                        ProdCode = Str(item, "prodCode"),
                        ProdName = Str(item, "prodName"),
                        LogicCode = Str(item, "logicCode"),
                        StockCode = Str(item, "stockCode"),
                        StockName = Str(item, "stockName") ?? "",
                        TradeFlag = Str(item, "tradeFlag"),
                        TradePrice = Str(item, "tradePrice"),
                        CurrentPrice = Str(item, "currentPrice")
                    };
                    Product product = _store.FindProduct(signal.ProdCode);
                    if (string.IsNullOrEmpty(signal.SigIdx))
                    {
                        _store.Data.LastSignalSeq++;
                        signal.SigIdx = "IA" + _store.Data.LastSignalSeq.ToString("D10", CultureInfo.InvariantCulture);
                    }
                    if (string.IsNullOrEmpty(signal.IssueDate))
                    {
                        signal.IssueDate = Now();
                    }
                    if (string.IsNullOrEmpty(signal.CurrentPrice))
                    {
                        signal.CurrentPrice = signal.TradePrice;
                    }
                    if (string.IsNullOrEmpty(signal.ProdName))
                    {
                        signal.ProdName = product != null ? product.ProdName : "";
                    }
                    if (string.IsNullOrEmpty(signal.LogicCode))
                    {
                        signal.LogicCode = product != null ? product.LogicCode : "";
                    }

                    _store.Data.Signals.RemoveAll(s => s.SigIdx == signal.SigIdx);
                    _store.Data.Signals.Add(signal);
                    stored.Add(signal.Copy());
                }
                _store.Save();
            }
            return stored;
        }

        /// <summary>The SIG10_PU01 push for signals of one product.</summary>
        public static TalvafenMessage SignalPush(List<Signal> signals)
        {
            return new TalvafenMessage
            {
                TrCode = "SIG10_PU01",
                SrcSys = "SVR_RELAY",
                TgtSys = "CLT_EBEST",
                DryRun = "N",
                TrTime = Now(),
                RetCode = Ok,
                RetMsg = "SUCCESS",
                RetData = JsonSerializer.Serialize(signals, RelayStore.JsonOptions)
            };
        }

        private TalvafenMessage StartFreeTrial(TalvafenMessage reply, User user)
        {
            if (user.Info.FreeTrialYn == "Y")
            {
                return Fail(reply, TrialUsed, "이미 무료체험을 이용하셨습니다.");
            }

            DateTime now = DateTime.Now;
            DateTime end = now.AddDays(_store.Data.TrialDays);
            user.Info.FreeTrialYn = "Y";
            user.Info.FreeTrialStart = now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            user.Info.FreeTrialEnd = end.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

            foreach (Product product in _store.Data.Products.Where(p => p.Trial))
            {
                user.Products.RemoveAll(p => p.ProdCode == product.ProdCode);
                user.Products.Add(new UserProduct
                {
                    ProdCode = product.ProdCode,
                    ProdName = product.ProdName,
                    ProdCateg = product.ProdCateg,
                    LogicCode = product.LogicCode,
                    GradeCode = product.GradeCode,
                    StartDate = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                    EndDate = end.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                    OrderDate = user.Info.FreeTrialStart,
                    OrderAmount = "0",
                    ProdAmount = product.ProdAmount ?? "0",
                    RenewAmount = "0"
                });
            }
            _store.Save();
            return Done(reply, user.Info);
        }

        private TalvafenMessage SaveOrderSetting(TalvafenMessage reply, User user, JsonElement request)
        {
            if (request.ValueKind != JsonValueKind.Object
                || !int.TryParse(Str(request, "buyMaxAmount"), out _)
                || !int.TryParse(Str(request, "buyMaxStock"), out _))
            {
                return Fail(reply, BadRequest, "주문 설정 값이 올바르지 않습니다.");
            }

            string regDate = user.OrderSetting != null ? user.OrderSetting.RegDate : null;
            user.OrderSetting = new OrderSetting
            {
                BuyMaxAmount = Str(request, "buyMaxAmount"),
                BuyMaxStock = Str(request, "buyMaxStock"),
                BuyPriceType = Str(request, "buyPriceType") ?? "",
                SellPriceType = Str(request, "sellPriceType") ?? "",
                IgnoreSigTime = Str(request, "ignoreSigTime") ?? "",
                SigValidTime = Str(request, "sigValidTime") ?? "",
                RegDate = string.IsNullOrEmpty(regDate) ? Now() : regDate
            };
            _store.Save();
            return Done(reply, user.OrderSetting);
        }

        /// <summary>Upserts one order by sigIdx: fields present in the request replace stored ones.</summary>
        private TalvafenMessage SaveOrder(TalvafenMessage reply, User user, JsonElement request)
        {
            string sigIdx = Str(request, "sigIdx");
            if (request.ValueKind != JsonValueKind.Object || string.IsNullOrEmpty(sigIdx))
            {
                return Fail(reply, BadRequest, "주문 정보에 sigIdx가 없습니다.");
            }

            Order order = user.Orders.FirstOrDefault(o => o.SigIdx == sigIdx);
            bool isNew = order == null;
            if (isNew)
            {
                order = new Order();
                user.Orders.Add(order);
            }

            foreach (PropertyInfo property in typeof(Order).GetProperties())
            {
                string value = Str(request, JsonNamingPolicy.CamelCase.ConvertName(property.Name));
                if (value != null)
                {
                    property.SetValue(order, value);
                }
                else if (isNew)
                {
                    property.SetValue(order, "");
                }
            }
            if (string.IsNullOrEmpty(order.RegDate))
            {
                order.RegDate = Now();
            }
            _store.Save();
            return Done(reply, order);
        }

        private TalvafenMessage SignalPage(TalvafenMessage reply, User user, JsonElement request)
        {
            int pageNo;
            int pageSize;
            if (!int.TryParse(Str(request, "pageNo"), out pageNo) || pageNo < 0)
            {
                pageNo = 0;
            }
            if (!int.TryParse(Str(request, "pageItemSize"), out pageSize) || pageSize <= 0)
            {
                pageSize = 100;
            }

            List<Signal> all = UserSignals(user, Str(request, "prodCode"))
                .OrderByDescending(s => s.IssueDate, StringComparer.Ordinal)
                .ThenByDescending(s => s.SigIdx, StringComparer.Ordinal)
                .ToList();
            int totalPages = (all.Count + pageSize - 1) / pageSize;

            List<Signal> page = new List<Signal>();
            foreach (Signal signal in all.Skip(pageNo * pageSize).Take(pageSize))
            {
                Signal copy = signal.Copy();
                copy.TotalPageSize = totalPages.ToString(CultureInfo.InvariantCulture);
                copy.CurrentPageNo = pageNo.ToString(CultureInfo.InvariantCulture);
                page.Add(copy);
            }
            return Done(reply, page);
        }

        /// <summary>Buy signals with no sell of the same product, logic and stock at or after them.</summary>
        private List<Signal> OpenHoldings(User user, string prodCode)
        {
            List<Signal> signals = UserSignals(user, prodCode).ToList();
            return signals
                .Where(b => b.TradeFlag == "B" && !signals.Any(s => s.TradeFlag == "S"
                    && s.ProdCode == b.ProdCode && s.LogicCode == b.LogicCode && s.StockCode == b.StockCode
                    && string.CompareOrdinal(s.IssueDate, b.IssueDate) >= 0))
                .OrderByDescending(s => s.IssueDate, StringComparer.Ordinal)
                .ToList();
        }

        /// <summary>Signals of the user's products in use (or of prodCode, when given and in use).</summary>
        private IEnumerable<Signal> UserSignals(User user, string prodCode)
        {
            HashSet<string> codes = new HashSet<string>(ProductsInUse(user).Select(p => p.ProdCode));
            return _store.Data.Signals.Where(s => codes.Contains(s.ProdCode)
                && (string.IsNullOrEmpty(prodCode) || s.ProdCode == prodCode));
        }

        /// <summary>The user's products whose endDate (yyyyMMdd) is today or later.</summary>
        private static List<UserProduct> ProductsInUse(User user)
        {
            string today = DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            return user.Products.Where(p => string.CompareOrdinal(p.EndDate ?? "", today) >= 0).ToList();
        }

        private static TalvafenMessage Done(TalvafenMessage reply, object data)
        {
            reply.RetData = JsonSerializer.Serialize(data, RelayStore.JsonOptions);
            return reply;
        }

        private static TalvafenMessage Fail(TalvafenMessage reply, string code, string message)
        {
            reply.RetCode = code;
            reply.RetMsg = message;
            reply.RetData = null;
            return reply;
        }

        /// <summary>
        /// A member of a JSON object (name matched exactly, else ignoring case) as text, numbers
        /// as written; null when absent or null.
        /// </summary>
        public static string Str(JsonElement obj, string name)
        {
            if (obj.ValueKind != JsonValueKind.Object)
            {
                return null;
            }
            JsonElement value;
            if (!obj.TryGetProperty(name, out value))
            {
                bool found = false;
                foreach (JsonProperty property in obj.EnumerateObject())
                {
                    if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        value = property.Value;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return null;
                }
            }
            switch (value.ValueKind)
            {
                case JsonValueKind.String:
                    return value.GetString();
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return null;
                default:
                    return value.GetRawText();
            }
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }
}
