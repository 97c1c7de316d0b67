/*
 * Handles pushed trading signals: the message is validated, retData is parsed into a list of
 * JSON_SIG10_01, and the list is written to three SQLite tables in a fixed order. The order is the
 * signal record, then the held-stock state, then a timeline line. Each insert method opens its own
 * connection on SQLiteConfig.DataFile and reports failure as false, which makes doProcessRecv stop
 * and return null. This class does not undo an earlier step's writes when a later one fails.
 * Column values are passed as string dictionaries; only the sell path builds SQL text, quoting
 * values through EscapeSql.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using log4net;
using Newtonsoft.Json;
using CybeRex.Json.Signal;
using CybeRex.Messages;
using StompHelper;
using CybeRex.SQLite;
using CybeRex.Utils;
using Newtonsoft.Json.Serialization;
using CybeRex.Json.User;
using CybeRex.Json.Order;

namespace CybeRex.TR
{
    /// <summary>
    /// 실시간 시그널(신호) 정보 수신 (PUSH from server)
    /// </summary>
    public class SIG10_PU01
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TalvafenMessage           _talvafenMsg;
        private readonly StompClient            _stompClient;

        public SIG10_PU01(TalvafenMessage pTalvafenMsg, StompClient pStompClient)
        {
            this._talvafenMsg   = pTalvafenMsg;
            this._stompClient = pStompClient;
        }

        /// <summary>
        /// TR 메시지 수신 처리
        /// </summary>
        /// <returns></returns>
        public List<JSON_SIG10_01> doProcessRecv()
        {
            List<JSON_SIG10_01> result = null;

            if (_talvafenMsg == null) return result;

            _log.DebugFormat("[doProcessRecv] tgmCod  : {0}", _talvafenMsg.trCode);
            _log.DebugFormat("[doProcessRecv] srcSys  : {0}", _talvafenMsg.srcSys);
            _log.DebugFormat("[doProcessRecv] retData : {0}", _talvafenMsg.retData);

            try
            {
                // Only SIG10_PU01 is handled; other codes return null before any database work.
                if (!"SIG10_PU01".Equals(_talvafenMsg.trCode)) return null;

                // A non-"0000" code is logged with retMsg and nothing is written to any table.
                if (!"0000".Equals(_talvafenMsg.retCode))
                {
                    _log.ErrorFormat("[SIG10_PU01] 실시간 시그널(신호) 정보 수신 (PUSH from server). RET_MSG : {0}", _talvafenMsg.retMsg);

                    return null;
                }

                ITraceWriter traceWriter = new MemoryTraceWriter();

                // A parse exception is caught below and result stays null, so no table is touched.
                // A JSON "null" body yields a null list; the first insert then throws in its
                // foreach, catches it and returns false, which gives null.
                result = JsonConvert.DeserializeObject<List<JSON_SIG10_01>>(_talvafenMsg.retData, new JsonSerializerSettings { TraceWriter = traceWriter });
                _log.Debug(traceWriter);

                // Each step runs only if the one before returned true; a false return makes the
                // caller get null even though the parsed list itself was valid.
                if (!this.Insert_SIGNAL_ISSUE(result)) return null;

                if (!this.Insert_LOGIC_HOLDING_STOCK(result)) return null;

                // 시그널 타임라인에 신호 발생 내역 추가.
                if (!this.Insert_SIGINFO_TIMELINE(result)) return null;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return result;
        }

        /// <summary>
        /// 매매신호 DB Table 추가
        /// </summary>
        /// <param name="pListSignal"></param>
        /// <returns></returns>
        private bool Insert_SIGNAL_ISSUE(List<JSON_SIG10_01> pListSignal)
        {
            var tableName = "signal_issue";

            try
            {
                using (var dbUtil = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    dbUtil.OpenConnection();

                    foreach (var item in pListSignal)
                    {
                        // Every new signal is stored as a target that is not yet processed and has
                        // no error (is_target Y, is_processed N, is_error N); the other columns
                        // copy the signal's fields.
                        var dicValues = new Dictionary<string, string>();

                        dicValues.Add("sig_idx", item.sigIdx);
                        dicValues.Add("issue_date", item.issueDate);
                        dicValues.Add("prod_code", item.prodCode);
                        dicValues.Add("prod_name", item.prodName);
                        dicValues.Add("logic_code", item.logicCode);
                        dicValues.Add("stock_code", item.stockCode);
                        dicValues.Add("stock_name", item.stockName);
                        dicValues.Add("is_target", "Y");
                        dicValues.Add("is_processed", "N");
                        dicValues.Add("is_error", "N");
                        dicValues.Add("trade_flag", item.tradeFlag);
                        dicValues.Add("trade_price", item.tradePrice);
                        dicValues.Add("current_price", item.currentPrice);

                        // One failing Insert throws out of the loop, so later signals in the list
                        // are not attempted and the catch reports false.
                        dbUtil.Insert(tableName, dicValues);
                    }

                    dbUtil.CloseConnection();
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 매매내역 DB Table 추가
        /// </summary>
        /// <param name="pListSignal"></param>
        /// <returns></returns>
        private bool Insert_LOGIC_HOLDING_STOCK(List<JSON_SIG10_01> pListSignal)
        {
            var tableName = "logic_holding_stock";

            try
            {
                using (var dbUtil = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    dbUtil.OpenConnection();

                    foreach (var item in pListSignal)
                    {
                        var dicValues = new Dictionary<string, string>();

                        dicValues.Add("prod_code", item.prodCode);
                        dicValues.Add("prod_name", item.prodName);
                        dicValues.Add("logic_code", item.logicCode);
                        dicValues.Add("stock_code", item.stockCode);
                        dicValues.Add("stock_name", item.stockName);

                        // A "B" (buy) signal adds a holding row with its buy price, date and
                        // current price; every other flag value is treated as a sell that removes
                        // holdings.
                        if ("B".Equals(item.tradeFlag))
                        {
                            dicValues.Add("buy_price", item.tradePrice);
                            dicValues.Add("buy_date", item.issueDate);
                            dicValues.Add("current_price", item.currentPrice);
                            
                            dbUtil.Insert(tableName, dicValues);
                        }
                        else
                        {
                            // The sell removes every holding of the same product, logic and stock
                            // bought on or before the signal's issue date, so one sell clears
                            // several earlier buys. The date test compares strings, so it follows
                            // time order only when both dates share one fixed-width format.
                            StringBuilder sb = new StringBuilder();
                            sb.Append("DELETE FROM ").Append(tableName);
                            // EscapeSql doubles quotes, so a code AB'C is written as 'AB''C' and
                            // stays inside the literal; a null field becomes '' because null + "'"
                            // concatenates to "'".
                            sb.Append(" WHERE prod_code  = '").Append(EscapeSql(item.prodCode) + "'");
                            sb.Append("   AND logic_code = '").Append(EscapeSql(item.logicCode) + "'");
                            sb.Append("   AND stock_code = '").Append(EscapeSql(item.stockCode) + "'");
                            sb.Append("   AND buy_date  <= '").Append(EscapeSql(item.issueDate) + "'");

                            // Finding no matching holding is only logged as an error; the loop
                            // goes on and the method still returns true.
                            if (dbUtil.ExecuteNonQuery(sb.ToString()) < 1)
                            {
                                _log.ErrorFormat("매수 신호(시그널) 찾기 오류. Stock:{0}, BuyDate <= {1}", item.stockCode, item.issueDate);
                            }
                        }
                    }

                    dbUtil.CloseConnection();
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// 신호 히스토리 DB Table 추가
        /// </summary>
        /// <param name="pListSignal"></param>
        /// <returns></returns>
        private bool Insert_SIGINFO_TIMELINE(List<JSON_SIG10_01> pListSignal)
        {
            var tableName = "siginfo_timeline";

            try
            {
                using (var dbUtil = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    dbUtil.OpenConnection();

                    foreach (var item in pListSignal)
                    {
                        // Any flag other than "B" is labelled as a sell (매도), matching the delete
                        // branch in the holdings step.
                        var flagKor = "B".Equals(item.tradeFlag) ? "매수" : "매도";

                        // Example: prodName P, stockCode 000001, stockName S, tradePrice 900 and
                        // flag B give "P / 000001 / S / 900원 / 매수 신호 발생".
                        var dataDesc = String.Format("{0} / {1} / {2} / {3:n0}원 / {5} 신호 발생", item.prodName, item.stockCode, item.stockName, item.tradePrice, item.tradeFlag, flagKor);

                        var dicValues = new Dictionary<string, string>();
                        // data_div SIG marks the row as a signal entry; only the kind tag and the
                        // text are set here.
                        dicValues.Add("data_div", "SIG");
                        dicValues.Add("data_desc", dataDesc);

                        dbUtil.Insert(tableName, dicValues);
                    }

                    dbUtil.CloseConnection();
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// SQL 문자열 리터럴용 작은따옴표 이스케이프
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string EscapeSql(string pValue)
        {
            // Doubling each single quote is how SQL writes a quote inside a quoted literal; null
            // passes through as null.
            return pValue == null ? null : pValue.Replace("'", "''");
        }
    }
}
