/*
 * Reads and writes the local SQLite data file for the trading program. It covers today's signals
 * in signal_issue, held and managed stocks in user_managed_stock, order and fill history in
 * user_order_info, pending orders in pending_stock, and system events in siginfo_timeline. Every
 * public method is static and opens its own SqLiteUtil on SQLiteConfig.DataFile, so no connection
 * is shared between calls, and text values are put into quoted SQL literals through
 * EscapeSqlValue. Failures are logged by message: writers return false, readers return whatever
 * they collected before the exception, and the timeline writers return true either way. Order rows
 * are moved to P, F or C by the status and cancel updates, and rows whose status is final for that
 * update are left untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Reflection;
using System.Text;

using log4net;

using CybeRex.Consts;
using CybeRex.FormData;
using CybeRex.Utils;

namespace CybeRex.SQLite
{
    /// <summary>
    /// Holds no instance state. Each query method builds its SQL as a string, loads the result into
    /// a DataTable and maps the rows onto FormData types. Every reader except Select_PENDING_STOCK
    /// reads columns through DBUtil.ReadString; that one casts the columns directly.
    /// </summary>
    public class QueryLocalTable
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection on the
        /// running method, so log lines carry this class's full name. It is the only state shared
        /// between calls.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each apostrophe, the
        /// standard SQL escape. For example, ab'c becomes ab''c, so the value cannot end the
        /// literal early.
        /// </summary>
        private static String EscapeSqlValue(String pValue)
        {
            // Null is passed through as null. StringBuilder.Append adds nothing for a null string,
            // so a null key ends up as the empty literal '' in the condition.
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        /// <summary>
        /// Builds an OrderInfo from a signal by copying the identifying fields and the trade
        /// fields. The order number, status, volumes and contract fields are left at their
        /// OrderInfo defaults, and the signal's target, processed and error flags are not carried
        /// over.
        /// </summary>
        public static OrderInfo CopySignalInfo(SignalInfo pSigInfo)
        {
            // The target object is allocated before the null check, so a null signal just discards
            // it and returns null to the caller.
            OrderInfo newOrder = new OrderInfo();
            if (pSigInfo == null)
            {
                return null;
            }
            newOrder.sigIdx = pSigInfo.sigIdx;
            newOrder.prodCode = pSigInfo.prodCode;
            newOrder.prodName = pSigInfo.prodName;
            newOrder.logicCode = pSigInfo.logicCode;
            newOrder.stockCode = pSigInfo.stockCode;
            newOrder.stockName = pSigInfo.stockName;
            newOrder.tradeFlag = pSigInfo.tradeFlag;
            // The signal's trade date and trade price become the order date and order price, so
            // the new order starts at the price the signal named.
            newOrder.orderDate = pSigInfo.tradeDate;
            newOrder.orderPrice = pSigInfo.tradePrice;
            newOrder.dataDesc = pSigInfo.dataDesc;
            return newOrder;
        }

        /// <summary>
        /// 지정한 테이블을 삭제한다.
        /// </summary>
        /// <param name="pTableName">지정한 테이블명</param>
        /// <returns>True : 정상 처리</returns>
        /// <remarks>주의해서 사용하라. ㅡㅡ;</remarks>
        public static bool Delete_TABLE_Data(String pTableName)
        {
            // Removes the contents of the named table through SqLiteUtil.WipeTable. The name is
            // passed on as given, without escaping or checking. Any exception is logged and turned
            // into false.
            try
            {
                // Each call opens its own SqLiteUtil on the data file path. The using block
                // disposes it even when an exception skips the CloseConnection call below.
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread
                    conn.WipeTable(pTableName);
                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                // Only the exception message is logged, not its stack trace, and the caller sees
                // only the false result.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns today's signal_issue rows as SignalInfo objects. The two flags narrow the query
        /// independently: pOnlyTargetSignal keeps is_target = 'Y', pOnlyNewSignal keeps
        /// is_processed = 'N', and passing false for either drops that condition. On an exception
        /// the rows mapped so far are returned.
        /// </summary>
        public static List<SignalInfo> Select_SIGNAL_ISSUE_Today(Boolean pOnlyTargetSignal, Boolean pOnlyNewSignal)
        {
            List<SignalInfo> sigInfoList = new List<SignalInfo>();
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();  // suppart Multi-Thread

                    String tableName = "signal_issue";
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    // issue_date holds a timestamp whose first eight characters are the yyyyMMdd
                    // day. SUBSTR(issue_date,1,8) therefore matches every row issued on the
                    // machine's current local day, whatever the time of day. The date text is made
                    // here from digits only, so it needs no escaping.
                    sb.Append(" WHERE SUBSTR(issue_date,1,8) = '").Append(DateTime.Now.ToString("yyyyMMdd")).Append("'");
                    if (pOnlyTargetSignal)
                    {
                        // Each optional condition begins with AND after the date test, so the
                        // WHERE clause stays valid for any combination of the two flags.
                        sb.Append("   AND is_target = 'Y'");
                    }
                    if (pOnlyNewSignal)
                    {
                        // Rows whose is_processed is NULL, or any value other than 'N', are
                        // dropped here. The mapping below, by contrast, treats every value other
                        // than 'Y' as not processed.
                        sb.Append("   AND is_processed = 'N'");
                    }

                    // GetDataTable loads the whole result set before the loop, so rows are mapped
                    // from memory. No ORDER BY is given, so the list follows whatever order SQLite
                    // returns.
                    DataTable dt = conn.GetDataTable(sb.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string resultTradeFlag = DBUtil.ReadString(dt.Rows[i], "trade_flag");
                        // Any value other than B, including NULL or an empty string, is shown as a
                        // sell.
                        if ("B".Equals(resultTradeFlag))
                        {
                            resultTradeFlag = "매수";
                        }
                        else
                        {
                            resultTradeFlag = "매도";
                        }
                        // Each Y/N column becomes a Boolean by exact match. Only the uppercase
                        // text Y gives true, so 'y', NULL or an empty value all read as false.
                        Boolean isTarget = false;
                        String isTargetStr = DBUtil.ReadString(dt.Rows[i], "is_target");
                        if ("Y".Equals(isTargetStr))
                        {
                            isTarget = true;
                        }
                        Boolean isProcessed = false;
                        String isProcessedStr = DBUtil.ReadString(dt.Rows[i], "is_processed");
                        if ("Y".Equals(isProcessedStr))
                        {
                            isProcessed = true;
                        }
                        Boolean isError = false;
                        String isErrorStr = DBUtil.ReadString(dt.Rows[i], "is_error");
                        if ("Y".Equals(isErrorStr))
                        {
                            isError = true;
                        }
                        // tradeFlag keeps the raw trade_flag code, and tradeText gets the display
                        // label chosen above. Prices and dates are kept as the stored strings,
                        // without parsing.
                        SignalInfo sigInfo = new SignalInfo()
                        {
                            sigIdx = DBUtil.ReadString(dt.Rows[i], "sig_idx"),
                            issueDate = DBUtil.ReadString(dt.Rows[i], "issue_date"),
                            prodCode = DBUtil.ReadString(dt.Rows[i], "prod_code"),
                            prodName = DBUtil.ReadString(dt.Rows[i], "prod_name"),
                            logicCode = DBUtil.ReadString(dt.Rows[i], "logic_code"),
                            stockCode = DBUtil.ReadString(dt.Rows[i], "stock_code"),
                            stockName = DBUtil.ReadString(dt.Rows[i], "stock_name"),
                            isTarget = isTarget,
                            isProcessed = isProcessed,
                            isError = isError,
                            tradeFlag = DBUtil.ReadString(dt.Rows[i], "trade_flag"),
                            tradeText = resultTradeFlag,
                            tradeDate = DBUtil.ReadString(dt.Rows[i], "trade_date"),
                            tradePrice = DBUtil.ReadString(dt.Rows[i], "trade_price"),
                            currentPrice = DBUtil.ReadString(dt.Rows[i], "current_price")
                        };
                        sigInfoList.Add(sigInfo);
                    }
                    conn.CloseConnection(); // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                // A failure part-way through leaves the list holding only the rows before the
                // failing one. Callers cannot tell this apart from a shorter result.
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            // Callers always get a list, never null. No matching rows, and a failure before the
            // first row, both give an empty list.
            return sigInfoList;
        }

        //################################################################################################
        // 시그널 수신 정보 Update
        //================================================================================================
        public static Boolean Update_SIGNAL_ISSUE(SignalInfo pSigInfo)
        {
            // Writes back a signal's three state flags, a fresh trade_date and its description,
            // keyed by sig_idx. A null pSigInfo fails in the log call below and is reported as
            // false.
            try
            {
                _log.InfoFormat("시그널 발생 정보 Update. SigIdx : {0}, Stock : {1}/{2}, 처리대상 : {3}, 매매완료 : {4}, 오류 발생 : {5}",
                    pSigInfo.sigIdx, pSigInfo.stockCode, pSigInfo.stockName, pSigInfo.isTarget, pSigInfo.isProcessed, pSigInfo.isError);

                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    String tableName = "signal_issue";
                    StringBuilder sbWhere = new StringBuilder();
                    // The key is escaped into a quoted literal. Update receives it as a bare
                    // condition, without the WHERE keyword.
                    sbWhere.Append(" sig_idx = '").Append(EscapeSqlValue(pSigInfo.sigIdx)).Append("'");

                    // Booleans are stored as 'Y'/'N' text, the same form the readers compare
                    // against, so a value written here reads back as the same Boolean.
                    String isTarget = pSigInfo.isTarget ? "Y" : "N";
                    String isProcessed = pSigInfo.isProcessed ? "Y" : "N";
                    String isError = pSigInfo.isError ? "Y" : "N";

                    Dictionary<string, string> data = new Dictionary<string, string>();
                    data.Add("is_target", isTarget);
                    data.Add("is_processed", isProcessed);
                    data.Add("is_error", isError);
                    // trade_date is stamped with the local time of this update as yyyyMMddHHmmss,
                    // not with the signal's own tradeDate. It records when the state was written.
                    data.Add("trade_date", DateTime.Now.ToString("yyyyMMddHHmmss"));
                    data.Add("data_desc", pSigInfo.dataDesc);

                    // The return value does not reflect how many rows matched. True means only
                    // that no exception was raised.
                    conn.Update(tableName, data, sbWhere.ToString());

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                // Exceptions from SqLiteUtil, or from a null argument, are logged by message and
                // reported as false.
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        //################################################################################################
        // 사용자의 관리 종목 정보 Insert
        //================================================================================================
        public static Boolean Insert_USER_MANAGED_STOCK(ManagedStock pManagedStock)
        {
            // Adds one user_managed_stock row built from every ManagedStock field except idxNo.
            // Nothing here looks for an existing row for the same stock, so two calls store two
            // rows.
            String tableName = "user_managed_stock";
            try
            {
                // pManagedStock is first dereferenced here. A null argument therefore becomes a
                // caught exception and a false result before any connection is opened.
                _log.DebugFormat("사용자의 관리 종목 정보 입력. Stock : {0}/{1}, 관리종목 여부 : {2}",
                    pManagedStock.stockCode, pManagedStock.stockName, pManagedStock.managedYN);

                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    // Keys are column names, and every value is stored as a string, including
                    // amounts and rates. Dictionary.Add throws on a repeated key, so each column
                    // can appear only once.
                    Dictionary<string, string> data = new Dictionary<string, string>();
                    data.Add("prod_code", pManagedStock.prodCode);
                    data.Add("prod_name", pManagedStock.prodName);
                    data.Add("stock_code", pManagedStock.stockCode);
                    data.Add("stock_name", pManagedStock.stockName);
                    data.Add("managed_yn", pManagedStock.managedYN);
                    data.Add("buy_price", pManagedStock.buyPrice);
                    data.Add("current_price", pManagedStock.currentPrice);
                    data.Add("contract_vol", pManagedStock.contractVolume);
                    data.Add("holding_vol", pManagedStock.holdingVolume);
                    data.Add("eval_amt", pManagedStock.evalAmt);
                    data.Add("profit_amt", pManagedStock.profitAmt);
                    data.Add("profit_rate", pManagedStock.profitRate);
                    data.Add("buy_date", pManagedStock.buyDate);
                    data.Add("holding_period", pManagedStock.holdingPeriod);
                    data.Add("data_desc", pManagedStock.dataDesc);
                    conn.Insert(tableName, data);

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        //################################################################################################
        // 사용자의 관리 종목 정보를 조회
        //================================================================================================
        public static List<ManagedStock> Select_USER_MANAGED_STOCK(String pManagedYN)
        {
            List<ManagedStock> mngStockList = new List<ManagedStock>();
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();  // suppart Multi-Thread

                    String tableName = "user_managed_stock";
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    // A null or empty pManagedYN selects every row. Otherwise the value is
                    // upper-cased, so 'y' and 'Y' both filter to managed_yn = 'Y'.
                    if (!String.IsNullOrEmpty(pManagedYN))
                    {
                        sb.Append(" WHERE managed_yn = '").Append(EscapeSqlValue(pManagedYN.ToUpper())).Append("'");
                    }
                    // Newest buy_date comes first, and this order is what gives idxNo below its
                    // meaning. buy_date is text, so the descending sort follows string order.
                    sb.Append(" ORDER BY buy_date desc, prod_code asc, stock_code asc");

                    DataTable dt = conn.GetDataTable(sb.ToString());
                    // idxSeq starts at the row count and drops by one per row. With three rows the
                    // list gets idxNo 3, 2, 1: the newest purchase has the highest number and the
                    // oldest has 1.
                    int idxSeq = dt.Rows.Count;
                    String mngYN = "";
                    // The label only affects the debug log, and it compares the raw, not
                    // upper-cased, argument. So 'y' filters to managed rows but logs an empty
                    // label.
                    if ("Y".Equals(pManagedYN))
                    {
                        mngYN = "  관리";
                    }
                    else if ("N".Equals(pManagedYN))
                    {
                        mngYN = "  비관리";
                    }
                    _log.DebugFormat("[Select_USER_MANAGED_STOCK] 조회된 {0} 종목수 : {1}", mngYN, idxSeq);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ManagedStock mngStock = new ManagedStock();
                        mngStock.idxNo = idxSeq--;
                        // Values are copied exactly as stored, unlike the binding-list variant,
                        // which formats them for display.
                        mngStock.prodCode = DBUtil.ReadString(dt.Rows[i], "prod_code");
                        mngStock.prodName = DBUtil.ReadString(dt.Rows[i], "prod_name");
                        mngStock.stockCode = DBUtil.ReadString(dt.Rows[i], "stock_code");
                        mngStock.stockName = DBUtil.ReadString(dt.Rows[i], "stock_name");
                        mngStock.buyPrice = DBUtil.ReadString(dt.Rows[i], "buy_price");
                        mngStock.currentPrice = DBUtil.ReadString(dt.Rows[i], "current_price");
                        mngStock.contractVolume = DBUtil.ReadString(dt.Rows[i], "contract_vol");
                        mngStock.holdingVolume = DBUtil.ReadString(dt.Rows[i], "holding_vol");
                        mngStock.evalAmt = DBUtil.ReadString(dt.Rows[i], "eval_amt");
                        mngStock.profitAmt = DBUtil.ReadString(dt.Rows[i], "profit_amt");
                        mngStock.profitRate = DBUtil.ReadString(dt.Rows[i], "profit_rate");
                        mngStock.buyDate = DBUtil.ReadString(dt.Rows[i], "buy_date");

                        // holdingPeriod is computed from buy_date on every read, not taken from a
                        // stored column. A missing or empty buy_date gives 0.
                        String buyDateStr = DBUtil.ReadString(dt.Rows[i], "buy_date");
                        int holdingDateGap = 0;
                        if (!String.IsNullOrEmpty(buyDateStr))
                        {
                            holdingDateGap = DBConvertUtil.GetDateGap(buyDateStr, null);
                        }
                        // The n0 format shows the day gap with group separators and no decimals
                        // under the current culture. For example, 1234 becomes 1,234 where commas
                        // group digits.
                        mngStock.holdingPeriod = $"{holdingDateGap:n0}";

                        mngStockList.Add(mngStock);
                    }

                    conn.CloseConnection(); // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return mngStockList;
        }

        //################################################################################################
        // 사용자의 관리 종목 정보를 BindingList 조회
        //================================================================================================
        public static BindingList<ManagedStock> Select_USER_MANAGED_STOCK_BindingList(String pManagedYN)
        {
            // Returns the same rows as Select_USER_MANAGED_STOCK in a BindingList, with values
            // formatted for display. Amounts and volumes get group separators, the rate is
            // rounded, and buy_date is reshaped. A formatting failure ends the loop through the
            // catch, leaving only the rows formatted before it.
            BindingList<ManagedStock> mngStockList = new BindingList<ManagedStock>();
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();  // suppart Multi-Thread

                    String tableName = "user_managed_stock";
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    if (!String.IsNullOrEmpty(pManagedYN))
                    {
                        // The filter matches Select_USER_MANAGED_STOCK: upper-cased when given,
                        // and no WHERE clause when null or empty.
                        sb.Append(" WHERE managed_yn = '").Append(EscapeSqlValue(pManagedYN.ToUpper())).Append("'");
                    }
                    sb.Append(" ORDER BY buy_date desc, prod_code asc, stock_code asc");

                    DataTable dt = conn.GetDataTable(sb.ToString());
                    int idxSeq = dt.Rows.Count;
                    // Any argument other than exact 'Y', including null, logs the non-managed
                    // label, even when no filter was applied and every row was read.
                    String mngYN = "비관리";
                    if ("Y".Equals(pManagedYN))
                    {
                        mngYN = "  관리";
                    }
                    _log.DebugFormat("[Select_USER_MANAGED_STOCK_BindingList] 조회된 {0} 종목수 : {1}", mngYN, idxSeq);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A non-empty buy_date must be exactly yyyyMMddHHmmss. Otherwise
                        // ParseExact throws FormatException, which abandons this row and every
                        // later row.
                        String buyDateStr = DBUtil.ReadString(dt.Rows[i], "buy_date");
                        DateTime buyDateTime;
                        int holdingDateGap = 0;
                        if (!String.IsNullOrEmpty(buyDateStr))
                        {
                            buyDateTime = DateTime.ParseExact(buyDateStr, "yyyyMMddHHmmss", null);
                            holdingDateGap = DBConvertUtil.GetDateGap(buyDateStr, null);
                            // The stored stamp is rewritten for display as yyyy/MM/dd HH:mm:ss. In
                            // a custom format, the slash becomes the current culture's date
                            // separator. An empty buy_date is left empty, and its holding period
                            // stays 0.
                            buyDateStr = buyDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                        }

                        ManagedStock mngStock = new ManagedStock();
                        mngStock.idxNo = idxSeq--;
                        mngStock.prodCode = DBUtil.ReadString(dt.Rows[i], "prod_code");
                        mngStock.prodName = DBUtil.ReadString(dt.Rows[i], "prod_name");
                        mngStock.stockCode = DBUtil.ReadString(dt.Rows[i], "stock_code");
                        mngStock.stockName = DBUtil.ReadString(dt.Rows[i], "stock_name");
                        mngStock.managedYN = DBUtil.ReadString(dt.Rows[i], "managed_yn");
                        // Each numeric column is converted by ReadStringToInt and shown with n0.
                        // For example, a stored 1500000 shows as 1,500,000 in a culture that
                        // groups digits with commas.
                        mngStock.buyPrice = String.Format("{0:n0}", DBUtil.ReadStringToInt(dt.Rows[i], "buy_price"));
                        mngStock.currentPrice = String.Format("{0:n0}", DBUtil.ReadStringToInt(dt.Rows[i], "current_price"));
                        mngStock.contractVolume = String.Format("{0:n0}", DBUtil.ReadStringToInt(dt.Rows[i], "contract_vol"));
                        mngStock.holdingVolume = String.Format("{0:n0}", DBUtil.ReadStringToInt(dt.Rows[i], "holding_vol"));
                        mngStock.evalAmt = String.Format("{0:n0}", DBUtil.ReadStringToInt(dt.Rows[i], "eval_amt"));
                        mngStock.profitAmt = String.Format("{0:n0}", DBUtil.ReadStringToInt(dt.Rows[i], "profit_amt"));
                        // The stored rate text is read as a number so that it is rounded to two
                        // decimals, for example "12.50" becomes "12.5".
                        mngStock.profitRate = String.Format("{0:0.##}", Convert.ToDecimal(DBUtil.ReadString(dt.Rows[i], "profit_rate"), CultureInfo.InvariantCulture));
                        // buyDate carries the reformatted display text, not the stored 14-digit
                        // form.
                        mngStock.buyDate = buyDateStr;
                        mngStock.holdingPeriod = String.Format("{0:n0}", holdingDateGap);

                        mngStockList.Add(mngStock);
                    }

                    conn.CloseConnection(); // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return mngStockList;
        }

        //################################################################################################
        // 사용자의 주문/체결 내역 정보 Insert
        //================================================================================================
        public static Boolean Insert_USER_ORDER_INFO(OrderInfo pOrderInfo)
        {
            // Appends one user_order_info row built from every OrderInfo field except idxNo and
            // tradeText. Unlike Merge_USER_ORDER_INFO, it does not look for an existing row with
            // the same sig_idx first.
            String tableName = "user_order_info";
            try
            {
                // pOrderInfo is dereferenced here, so a null argument returns false without
                // opening a connection.
                _log.InfoFormat("사용자의 주문/체결 내역 Insert. SigIdx : {0}, OrderNo : {1}, Stock : {2}, TradeFlag : {3}",
                    pOrderInfo.sigIdx, pOrderInfo.orderNo, pOrderInfo.stockCode, pOrderInfo.tradeFlag);

                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    Dictionary<string, string> data = new Dictionary<string, string>();
                    data.Add("sig_idx", pOrderInfo.sigIdx);
                    data.Add("prod_code", pOrderInfo.prodCode);
                    data.Add("prod_name", pOrderInfo.prodName);
                    data.Add("logic_code", pOrderInfo.logicCode);
                    data.Add("stock_code", pOrderInfo.stockCode);
                    data.Add("stock_name", pOrderInfo.stockName);
                    data.Add("trade_flag", pOrderInfo.tradeFlag);
                    data.Add("order_stat", pOrderInfo.orderStat);
                    data.Add("sec_code", pOrderInfo.secCode);
                    data.Add("order_no", pOrderInfo.orderNo);
                    data.Add("order_vol", pOrderInfo.orderVolume);
                    data.Add("contract_vol", pOrderInfo.contractVolume);
                    data.Add("order_price", pOrderInfo.orderPrice);
                    data.Add("contract_price", pOrderInfo.contractPrice);
                    data.Add("order_date", pOrderInfo.orderDate);
                    data.Add("contract_date", pOrderInfo.contractDate);
                    data.Add("data_desc", pOrderInfo.dataDesc);
                    conn.Insert(tableName, data);

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        //################################################################################################
        // 사용자의 주문/체결 내역 정보 Insert or Update
        //================================================================================================
        public static Boolean Merge_USER_ORDER_INFO(OrderInfo pOrderInfo)
        {
            // Writes an order keyed by its signal. If any row already has this sig_idx, it is
            // updated in place; otherwise a full new row is inserted.
            String tableName = "user_order_info";
            try
            {
                _log.InfoFormat("사용자의 주문/체결 내역 Merge. SigIdx : {0}, OrderNo : {1}, Stock : {2}, TradeFlag : {3}",
                    pOrderInfo.sigIdx, pOrderInfo.orderNo, pOrderInfo.stockCode, pOrderInfo.tradeFlag);

                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    // A null or empty sig_idx becomes the literal '', so such orders match rows
                    // whose sig_idx is an empty string.
                    sb.Append(" WHERE sig_idx = '").Append(EscapeSqlValue(pOrderInfo.sigIdx)).Append("'");
                    DataTable dt = conn.GetDataTable(sb.ToString());
                    // More than zero rows means update. The update uses the same sig_idx
                    // condition, so every row sharing that index is rewritten, not just the first.
                    if (dt.Rows.Count > 0)
                    {
                        _log.InfoFormat("사용자의 주문/체결 내역 Update. SigIdx : {0}, OrderNo : {1}",
                            pOrderInfo.sigIdx, pOrderInfo.orderNo);
                        // UPDATE
                        Dictionary<string, string> data = new Dictionary<string, string>();
                        // The update leaves sig_idx, product, logic, stock, trade_flag and
                        // sec_code as first inserted. It refreshes only order progress: status,
                        // number, volumes, prices, dates and description.
                        data.Add("order_stat", pOrderInfo.orderStat);
                        data.Add("order_no", pOrderInfo.orderNo);
                        data.Add("order_vol", pOrderInfo.orderVolume);
                        data.Add("contract_vol", pOrderInfo.contractVolume);
                        data.Add("order_price", pOrderInfo.orderPrice);
                        data.Add("contract_price", pOrderInfo.contractPrice);
                        data.Add("order_date", pOrderInfo.orderDate);
                        data.Add("contract_date", pOrderInfo.contractDate);
                        data.Add("data_desc", pOrderInfo.dataDesc);

                        // The builder is cleared and reused for the bare condition passed to
                        // Update.
                        sb.Clear();
                        sb.Append(" sig_idx = '").Append(EscapeSqlValue(pOrderInfo.sigIdx)).Append("'");

                        conn.Update(tableName, data, sb.ToString());
                    }
                    else
                    {
                        _log.InfoFormat("사용자의 주문/체결 내역 Insert. SigIdx : {0}, OrderNo : {1}",
                            pOrderInfo.sigIdx, pOrderInfo.orderNo);
                        // INSERT
                        Dictionary<string, string> data = new Dictionary<string, string>();
                        // The insert path writes the same column set as Insert_USER_ORDER_INFO.
                        data.Add("sig_idx", pOrderInfo.sigIdx);
                        data.Add("prod_code", pOrderInfo.prodCode);
                        data.Add("prod_name", pOrderInfo.prodName);
                        data.Add("logic_code", pOrderInfo.logicCode);
                        data.Add("stock_code", pOrderInfo.stockCode);
                        data.Add("stock_name", pOrderInfo.stockName);
                        data.Add("trade_flag", pOrderInfo.tradeFlag);
                        data.Add("order_stat", pOrderInfo.orderStat);
                        data.Add("sec_code", pOrderInfo.secCode);
                        data.Add("order_no", pOrderInfo.orderNo);
                        data.Add("order_vol", pOrderInfo.orderVolume);
                        data.Add("contract_vol", pOrderInfo.contractVolume);
                        data.Add("order_price", pOrderInfo.orderPrice);
                        data.Add("contract_price", pOrderInfo.contractPrice);
                        data.Add("order_date", pOrderInfo.orderDate);
                        data.Add("contract_date", pOrderInfo.contractDate);
                        data.Add("data_desc", pOrderInfo.dataDesc);
                        conn.Insert(tableName, data);
                    }

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        //################################################################################################
        // 사용자의 주문/체결 내역 정보 Update (Order Status)
        //================================================================================================
        public static Boolean Update_USER_ORDER_INFO_OrderStatus(OrderStatusInfo pStatInfo)
        {
            // Applies a fill report to the user_order_info row with the same order_no. The new
            // status depends on how much of the original volume remains. A report for an order
            // number not in the table changes nothing and still returns true.
            String tableName = "user_order_info";
            try
            {
                _log.InfoFormat("사용자의 주문/체결 내역 업데이트. OrderNo : {0}, Stock : {1}, TradeType : {2}",
                    pStatInfo.orderNo, pStatInfo.stockCode, pStatInfo.tradeType);

                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    Dictionary<string, string> data = new Dictionary<string, string>();
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    sb.Append(" WHERE order_no = '").Append(EscapeSqlValue(pStatInfo.orderNo)).Append("'");
                    // The row is read first so that its current status and original order_vol can
                    // decide what to write.
                    DataTable dt = conn.GetDataTable(sb.ToString());
                    if (dt.Rows.Count > 0)
                    {
                        // 상태가 체결완료or취소완료 인경우 Update 제외
                        String orderStat = DBUtil.ReadString(dt.Rows[0], "order_stat");
                        // F and C rows are final here, and the method returns true at once. The
                        // return happens inside the using block, so CloseConnection is skipped and
                        // only disposal runs. Only the first matching row's status is checked.
                        if ("F".Equals(orderStat))
                        {
                            return true;
                        }
                        else if ("C".Equals(orderStat))
                        {
                            return true;
                        }

                        // Contract volume and price are taken from the report as given and
                        // overwrite the stored values.
                        data.Add("contract_vol", pStatInfo.contractQty);
                        data.Add("contract_price", pStatInfo.contractPrice);

                        // Convert.ToInt32 turns a null string into 0 and throws FormatException on
                        // non-numeric text. A throw ends in the catch and a false result.
                        int originOrderQty = Convert.ToInt32(DBUtil.ReadString(dt.Rows[0], "order_vol"));
                        int currRemainQty = Convert.ToInt32(pStatInfo.remainQty);
                        // The branches are tested in order. If the remaining quantity equals the
                        // original volume, nothing has filled yet, and the method returns true
                        // without writing the row (for example, order_vol 10 and remainQty 10).
                        // Because this test comes first, a zero-volume order with zero remaining
                        // also returns here instead of becoming F.
                        if (originOrderQty == currRemainQty)
                        {
                            data.Add("order_stat", "N");
                            return true;
                        }
                        else if (currRemainQty < 1)
                        {
                            data.Add("order_stat", "F");
                            data.Add("data_desc", pStatInfo.orderDesc);
                        }
                        else if (originOrderQty > currRemainQty)
                        {
                            data.Add("order_stat", "P");
                            data.Add("data_desc", pStatInfo.orderDesc);
                        }
                        // contract_date records the local time this report was applied, in
                        // yyyyMMddHHmmss form.
                        data.Add("contract_date", DateTime.Now.ToString("yyyyMMddHHmmss"));
                        sb.Clear();
                        // The update targets every row with this order_no, although the status
                        // check above read only the first.
                        sb.Append(" order_no = '").Append(EscapeSqlValue(pStatInfo.orderNo)).Append("'");
                        conn.Update(tableName, data, sb.ToString());
                    }

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        //################################################################################################
        // 사용자의 주문/체결 내역 정보 Update (Cancel)
        //================================================================================================
        public static Boolean Update_USER_ORDER_INFO_Cancel(OrderStatusInfo pStatInfo)
        {
            // Marks the order with this order_no as C, stamping contract_date and the description.
            // Only status F blocks it, so an already cancelled row is rewritten with a new time
            // and a P row becomes C. An unknown order number writes nothing and returns true.
            String tableName = "user_order_info";
            try
            {
                _log.InfoFormat("기존 주문 취소. OrderNo : {0}, Stock : {1}",
                                pStatInfo.orderNo, pStatInfo.stockCode);

                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    Dictionary<string, string> data = new Dictionary<string, string>();
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    // The row is read first only to see its current status before overwriting it.
                    sb.Append(" WHERE order_no = '").Append(EscapeSqlValue(pStatInfo.orderNo)).Append("'");
                    DataTable dt = conn.GetDataTable(sb.ToString());
                    if (dt.Rows.Count > 0)
                    {
                        // 상태가 체결완료 인경우 Update 제외
                        String orderStat = DBUtil.ReadString(dt.Rows[0], "order_stat");
                        // Returning inside the using block skips CloseConnection; disposal still
                        // runs.
                        if ("F".Equals(orderStat))
                        {
                            return true;
                        }
                        data.Add("order_stat", "C");
                        data.Add("contract_date", DateTime.Now.ToString("yyyyMMddHHmmss"));
                        data.Add("data_desc", pStatInfo.orderDesc);

                        sb.Clear();
                        sb.Append(" order_no = '").Append(EscapeSqlValue(pStatInfo.orderNo)).Append("'");
                        conn.Update(tableName, data, sb.ToString());
                    }

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        //################################################################################################
        // 사용자의 주문/체결 내역 정보를 조회
        //================================================================================================
        public static List<OrderInfo> Select_USER_ORDER_INFO_ByStock(String pStockCode)
        {
            // Lists order history rows, newest order_date first, for one stock, or for all stocks
            // when pStockCode is null or empty.
            List<OrderInfo> orderList = new List<OrderInfo>();
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();  // suppart Multi-Thread

                    String tableName = "user_order_info";
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    if (!String.IsNullOrEmpty(pStockCode))
                    {
                        sb.Append(" WHERE stock_code = '").Append(EscapeSqlValue(pStockCode)).Append("'");
                    }
                    // order_date is text, so the sort follows string order. idxNo below counts
                    // down from the row count, so the newest order has the highest number and the
                    // oldest has 1.
                    sb.Append(" ORDER BY order_date DESC ");

                    DataTable dt = conn.GetDataTable(sb.ToString());
                    int orderCount = dt.Rows.Count;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Exactly 'B' shows as the buy label. Any other flag, including NULL,
                        // shows as sell, the same as in the signal reader.
                        string resultTradeFlag = DBUtil.ReadString(dt.Rows[i], "trade_flag");
                        if ("B".Equals(resultTradeFlag))
                        {
                            resultTradeFlag = "매수";
                        }
                        else
                        {
                            resultTradeFlag = "매도";
                        }
                        OrderInfo newOrderInfo = new OrderInfo()
                        {
                            idxNo = orderCount--,
                            prodCode = DBUtil.ReadString(dt.Rows[i], "prod_code"),
                            prodName = DBUtil.ReadString(dt.Rows[i], "prod_name"),
                            logicCode = DBUtil.ReadString(dt.Rows[i], "logic_code"),
                            stockCode = DBUtil.ReadString(dt.Rows[i], "stock_code"),
                            stockName = DBUtil.ReadString(dt.Rows[i], "stock_name"),
                            tradeFlag = DBUtil.ReadString(dt.Rows[i], "trade_flag"),
                            tradeText = resultTradeFlag,
                            orderStat = DBUtil.ReadString(dt.Rows[i], "order_stat"),
                            secCode = DBUtil.ReadString(dt.Rows[i], "sec_code"),
                            orderNo = DBUtil.ReadString(dt.Rows[i], "order_no"),
                            orderVolume = DBUtil.ReadString(dt.Rows[i], "order_vol"),
                            contractVolume = DBUtil.ReadString(dt.Rows[i], "contract_vol"),
                            orderPrice = DBUtil.ReadString(dt.Rows[i], "order_price"),
                            contractPrice = DBUtil.ReadString(dt.Rows[i], "contract_price"),
                            orderDate = DBUtil.ReadString(dt.Rows[i], "order_date"),
                            contractDate = DBUtil.ReadString(dt.Rows[i], "contract_date"),
                            dataDesc = DBUtil.ReadString(dt.Rows[i], "data_desc")
                        };
                        orderList.Add(newOrderInfo);
                    }

                    conn.CloseConnection(); // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return orderList;
        }

        //################################################################################################
        // 사용자의 주문/체결 내역 정보를 조회
        //================================================================================================
        public static OrderInfo Select_USER_ORDER_INFO_ByOrderNo(String pOrderNo)
        {
            // Returns the row for one order number. A null or empty pOrderNo drops the WHERE
            // clause, so the whole table is read and the loop keeps the last row returned. There
            // is no ORDER BY, so which row that is depends on SQLite.
            OrderInfo newOrderInfo = null;
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();  // suppart Multi-Thread

                    String tableName = "user_order_info";
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    if (!String.IsNullOrEmpty(pOrderNo))
                    {
                        sb.Append(" WHERE order_no = '").Append(EscapeSqlValue(pOrderNo)).Append("'");
                    }
                    DataTable dt = conn.GetDataTable(sb.ToString());
                    // No match returns null, and so does an exception.
                    if (dt.Rows.Count < 1)
                    {
                        // This return leaves from inside the using block, so CloseConnection is
                        // skipped and only disposal runs.
                        return null;
                    }
                    int orderCount = dt.Rows.Count;
                    // Each pass replaces newOrderInfo, so when several rows share the order number
                    // only the last survives. The surviving row always has idxNo 1.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string resultTradeFlag = DBUtil.ReadString(dt.Rows[i], "trade_flag");
                        if ("B".Equals(resultTradeFlag))
                        {
                            resultTradeFlag = "매수";
                        }
                        else
                        {
                            resultTradeFlag = "매도";
                        }
                        newOrderInfo = new OrderInfo()
                        {
                            idxNo = orderCount--,
                            prodCode = DBUtil.ReadString(dt.Rows[i], "prod_code"),
                            prodName = DBUtil.ReadString(dt.Rows[i], "prod_name"),
                            logicCode = DBUtil.ReadString(dt.Rows[i], "logic_code"),
                            stockCode = DBUtil.ReadString(dt.Rows[i], "stock_code"),
                            stockName = DBUtil.ReadString(dt.Rows[i], "stock_name"),
                            tradeFlag = DBUtil.ReadString(dt.Rows[i], "trade_flag"),
                            tradeText = resultTradeFlag,
                            orderStat = DBUtil.ReadString(dt.Rows[i], "order_stat"),
                            secCode = DBUtil.ReadString(dt.Rows[i], "sec_code"),
                            orderNo = DBUtil.ReadString(dt.Rows[i], "order_no"),
                            orderVolume = DBUtil.ReadString(dt.Rows[i], "order_vol"),
                            contractVolume = DBUtil.ReadString(dt.Rows[i], "contract_vol"),
                            orderPrice = DBUtil.ReadString(dt.Rows[i], "order_price"),
                            contractPrice = DBUtil.ReadString(dt.Rows[i], "contract_price"),
                            orderDate = DBUtil.ReadString(dt.Rows[i], "order_date"),
                            contractDate = DBUtil.ReadString(dt.Rows[i], "contract_date"),
                            dataDesc = DBUtil.ReadString(dt.Rows[i], "data_desc")
                        };
                    }

                    conn.CloseConnection(); // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return newOrderInfo;
        }

        //################################################################################################
        // 상태 주문 종목 조회
        //================================================================================================
        public static List<OrderStatusInfo> Select_PENDING_STOCK()
        {
            // Reads every pending_stock row into an OrderStatusInfo holding the order number,
            // stock, trade type, current price and remaining quantity. There is no filter or
            // ordering.
            List<OrderStatusInfo> orderList = new List<OrderStatusInfo>();
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    String tableName = "pending_stock";
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);

                    DataTable dt = conn.GetDataTable(sb.ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string resultTradeFlag =
                            (string)dt.Rows[i]["trade_flag"];
                        if ("B".Equals(resultTradeFlag))
                        {
                            resultTradeFlag = "매수";
                        }
                        else
                        {
                            resultTradeFlag = "매도";
                        }
                        // Columns are cast straight to string instead of being read through
                        // DBUtil. A NULL column arrives as DBNull, so the cast throws
                        // InvalidCastException, and the catch then returns only the rows before
                        // it.
                        OrderStatusInfo newOrderInfo = new OrderStatusInfo()
                        {
                            orderNo = (string)dt.Rows[i]["order_no"],
                            stockCode = (string)dt.Rows[i]["stock_code"],
                            tradeType = (string)dt.Rows[i]["trade_type"],
                            currPrice = (string)dt.Rows[i]["current_price"],
                            remainQty = (string)dt.Rows[i]["order_remain"]
                        };
                        orderList.Add(newOrderInfo);
                    }
                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return orderList;

        }

        //################################################################################################
        // 프로그램 Start / Stop 작업 정보 Insert
        //================================================================================================
        public static Boolean Insert_ProgramStartStop(Consts.Consts.LogInOut logIn)
        {
            // Adds a SYS entry to siginfo_timeline recording a program start or stop. Only
            // data_div and data_desc are set. The method returns true even when the insert throws,
            // because the catch only logs.
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    String tableName = "siginfo_timeline";
                    Dictionary<string, string> data = new Dictionary<string, string>();
                    data.Add("data_div", "SYS");
                    // Any value other than LOG_IN is recorded as program stop.
                    if (logIn == Consts.Consts.LogInOut.LOG_IN)
                    {
                        data.Add("data_desc", "라씨 자동매매 프로그램 시작");
                    }
                    else
                    {
                        data.Add("data_desc", "라씨 자동매매 프로그램 종료");
                    }
                    conn.Insert(tableName, data);

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return true;
        }

        //################################################################################################
        // 서버 Login / Logout 작업 정보 Insert
        //================================================================================================
        public static Boolean Insert_LogInOutData(String pServerName, Consts.Consts.LogInOut logIn)
        {
            // Records a server connect or disconnect in the same timeline, with pServerName put in
            // front of the message; a null name concatenates as empty text. Like the other
            // timeline writers, it returns true whether or not the insert succeeded.
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    String tableName = "siginfo_timeline";
                    Dictionary<string, string> data = new Dictionary<string, string>();
                    data.Add("data_div", "SYS");
                    // Any value other than LOG_IN is recorded as a disconnect.
                    if (logIn == Consts.Consts.LogInOut.LOG_IN)
                    {
                        data.Add("data_desc", pServerName + " 서버 접속 성공");
                    }
                    else
                    {
                        data.Add("data_desc", pServerName + " 서버 접속 해제 성공");
                    }
                    conn.Insert(tableName, data);

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return true;
        }

        //################################################################################################
        // 사용여부결정 작업 정보 Insert
        //================================================================================================
        public static Boolean Insert_AutoTradingData(String pYesOrNo)
        {
            // Records auto-trading being switched on or off in the timeline, and returns true even
            // if the insert fails.
            try
            {
                using (var conn = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    conn.OpenConnection();      // suppart Multi-Thread

                    String tableName = "siginfo_timeline";
                    Dictionary<string, string> data = new Dictionary<string, string>();
                    data.Add("data_div", "SYS");
                    // Only exact uppercase 'Y' records the start message. 'y', null or any other
                    // text records the stop message.
                    if ("Y".Equals(pYesOrNo))
                    {
                        data.Add("data_desc", "자동매매 시작");
                    }
                    else
                    {
                        data.Add("data_desc", "자동매매 중지");
                    }
                    conn.Insert(tableName, data);

                    conn.CloseConnection();     // suppart Multi-Thread
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return true;
        }
    }
}
