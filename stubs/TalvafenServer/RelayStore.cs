// Stand-in for the 라씨 relay server: its state (products, users, orders, signals) kept in one
// JSON data file, created from seed.json on the first run and saved after each change.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace TalvafenServer
{
    public class RelayData
    {
        public int TrialDays { get; set; } = 5;
        public long LastSignalSeq { get; set; }
        public List<Product> Products { get; set; } = new List<Product>();
        public List<User> Users { get; set; } = new List<User>();
        public List<Signal> Signals { get; set; } = new List<Signal>();
    }

    public class Product
    {
        public string ProdCode { get; set; }
        public string ProdName { get; set; }
        public string ProdCateg { get; set; }
        public string LogicCode { get; set; }
        public string GradeCode { get; set; }
        public string ProdAmount { get; set; }
        public bool Trial { get; set; }
    }

    public class User
    {
        public string Password { get; set; }
        public UserInfo Info { get; set; } = new UserInfo();
        public List<UserProduct> Products { get; set; } = new List<UserProduct>();
        public OrderSetting OrderSetting { get; set; }
        public List<Order> Orders { get; set; } = new List<Order>();
    }

    /// <summary>JSON_USR10_01. paidProdCount is always "0": billing answers unpaid.</summary>
    public class UserInfo
    {
        public string UserId { get; set; }
        public string UserNick { get; set; }
        public string UserName { get; set; }
        public string UserHp { get; set; }
        public string SnsChannel { get; set; }
        public string PaidProdCount
        {
            get { return "0"; }
        }
        public string AutoTradeYn { get; set; }
        public string AutoTradeDate { get; set; }
        public string FreeTrialYn { get; set; }
        public string FreeTrialStart { get; set; }
        public string FreeTrialEnd { get; set; }
        public string RegDate { get; set; }
    }

    /// <summary>JSON_USR20_01; remainDays is computed from endDate (yyyyMMdd) on each read.</summary>
    public class UserProduct
    {
        public string ProdCode { get; set; }
        public string ProdName { get; set; }
        public string ProdCateg { get; set; }
        public string LogicCode { get; set; }
        public string GradeCode { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string RemainDays
        {
            get
            {
                DateTime end;
                if (!DateTime.TryParseExact(EndDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
                {
                    return "99999";
                }
                int days = (end - DateTime.Today).Days;
                return Math.Max(days, 0).ToString(CultureInfo.InvariantCulture);
            }
        }
        public string OrderDate { get; set; }
        public string OrderAmount { get; set; }
        public string ProdAmount { get; set; }
        public string RenewAmount { get; set; }
    }

    /// <summary>JSON_ORD10_01; lastBizDate is the latest weekday not after today (yyyyMMdd).</summary>
    public class OrderSetting
    {
        public string BuyMaxAmount { get; set; }
        public string BuyMaxStock { get; set; }
        public string BuyPriceType { get; set; }
        public string SellPriceType { get; set; }
        public string IgnoreSigTime { get; set; }
        public string SigValidTime { get; set; }
        public string RegDate { get; set; }
        public string LastBizDate
        {
            get
            {
                DateTime day = DateTime.Today;
                while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                {
                    day = day.AddDays(-1);
                }
                return day.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>JSON_ORD20_01.</summary>
    public class Order
    {
        public string SigIdx { get; set; }
        public string ProdCode { get; set; }
        public string ProdName { get; set; }
        public string LogicCode { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string TradeFlag { get; set; }
        public string OrderStat { get; set; }
        public string SecCode { get; set; }
        public string OrderNo { get; set; }
        public string OrderVolume { get; set; }
        public string ContractVolume { get; set; }
        public string OrderPrice { get; set; }
        public string ContractPrice { get; set; }
        public string OrderDate { get; set; }
        public string ContractDate { get; set; }
        public string RegDate { get; set; }
        public string DataDesc { get; set; }
    }

    /// <summary>JSON_SIG10_01. The page fields are "0" except in SIG20_RR01 replies.</summary>
    public class Signal
    {
        public string SigIdx { get; set; }
        public string IssueDate { get; set; }
        public string ProdCode { get; set; }
        public string ProdName { get; set; }
        public string LogicCode { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string TradeFlag { get; set; }
        public string TradePrice { get; set; }
        public string CurrentPrice { get; set; }
        public string TotalPageSize { get; set; } = "0";
        public string CurrentPageNo { get; set; } = "0";

        public Signal Copy()
        {
            return (Signal)MemberwiseClone();
        }
    }

    /// <summary>
    /// Holds RelayData behind one lock (Sync) and writes it to the data file on Save.
    /// </summary>
    public class RelayStore
    {
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            DefaultIgnoreCondition = JsonIgnoreCondition.Never
        };

        private static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions(JsonOptions)
        {
            WriteIndented = true
        };

        private readonly string _dataPath;

        public object Sync { get; } = new object();
        public RelayData Data { get; private set; }

        private RelayStore(string dataPath)
        {
            _dataPath = dataPath;
        }

        /// <summary>
        /// Loads the data file; on the first run it is made from the seed, whose date tokens
        /// "@D-3@" (today minus 3 days, yyyyMMdd) are filled in then.
        /// </summary>
        public static RelayStore Open(string dataPath, string seedPath)
        {
            RelayStore store = new RelayStore(Path.GetFullPath(dataPath));
            if (!File.Exists(store._dataPath))
            {
                string seed = File.ReadAllText(seedPath);
                seed = Regex.Replace(seed, @"@D([+-]\d+)@", m =>
                    DateTime.Today.AddDays(int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))
                        .ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                store.Data = JsonSerializer.Deserialize<RelayData>(seed, JsonOptions);
                store.Save();
            }
            else
            {
                store.Data = JsonSerializer.Deserialize<RelayData>(File.ReadAllText(store._dataPath), JsonOptions);
            }
            return store;
        }

        public string DataPath
        {
            get { return _dataPath; }
        }

        /// <summary>Writes the data file (through a temporary file). Call inside lock (Sync).</summary>
        public void Save()
        {
            string dir = Path.GetDirectoryName(_dataPath);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string temp = _dataPath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(Data, FileOptions));
            File.Move(temp, _dataPath, true);
        }

        public User FindUser(string userId)
        {
            return Data.Users.FirstOrDefault(u => u.Info != null && u.Info.UserId == userId);
        }

        public Product FindProduct(string prodCode)
        {
            return Data.Products.FirstOrDefault(p => p.ProdCode == prodCode);
        }
    }
}
