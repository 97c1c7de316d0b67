/*
 * Handles the reply to a signal-list query by refreshing the local signal_issue table.
 * doProcessRecv uses either the message given to the constructor or one passed in. It checks the
 * TR code and return code, parses retData into signals and hands them to Insert_SIGNAL_ISSUE. That
 * method first deletes signals older than five months, then inserts each received signal with
 * InsertOrIgnore, all on one connection. Failures are only logged and are not reported to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using CybeRex.Json.Order;
using CybeRex.Json.Signal;
using CybeRex.Json.User;
using CybeRex.Messages;
using CybeRex.SQLite;
using CybeRex.Utils;
using StompHelper;

namespace CybeRex.TR
{
    /// <summary>
    /// 매매 시그널(신호) 목록 조회 (Request and Response)
    /// </summary>
    public class SIG20_RR01
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly StompClient            _stompClient;
        private readonly TalvafenMessage           _talvafenMsg;

        public SIG20_RR01(TalvafenMessage pTalvafenMsg, StompClient pStompClient)
        {
            this._talvafenMsg   = pTalvafenMsg;
            this._stompClient = pStompClient;
        }

        /// <summary>
        /// TR 메시지 수신 처리
        /// </summary>
        public void doProcessRecv()
        {
            // The parameterless form forwards the stored message; neither form returns anything,
            // so the caller sees no outcome of the refresh.
            if (_talvafenMsg == null) return;
            doProcessRecv(_talvafenMsg);
        }
        
        /// <summary>
        /// TR 메시지 수신 처리
        /// </summary>
        /// <param name="pTalvafenMsg"></param>
        /// <returns></returns>
        public void doProcessRecv(TalvafenMessage pTalvafenMsg)
        {
            if (pTalvafenMsg == null) return;

            _log.DebugFormat("[doProcessRecv] tgmCod  : {0}", pTalvafenMsg.trCode);
            _log.DebugFormat("[doProcessRecv] srcSys  : {0}", pTalvafenMsg.srcSys);

            try
            {
                // Other TR codes are ignored without logging.
                if (!"SIG20_RR01".Equals(pTalvafenMsg.trCode)) return;

                if (!"0000".Equals(pTalvafenMsg.retCode))
                {
                    _log.ErrorFormat("[SIG20_RR01] 매매 시그널(신호) 목록 조회 (Request and Response). RET_MSG : {0}", pTalvafenMsg.retMsg);

                    return;
                }

                ITraceWriter traceWriter = new MemoryTraceWriter();

                // The parsed list is passed on without logging the trace writer. A "null" body
                // gives a null list, which makes the foreach in Insert_SIGNAL_ISSUE throw; that
                // method catches it and returns false.
                var listSignal = JsonConvert.DeserializeObject<List<JSON_SIG10_01>>(pTalvafenMsg.retData, new JsonSerializerSettings { TraceWriter = traceWriter });

                // The bool result is dropped, so a failed refresh shows only in the log.
                this.Insert_SIGNAL_ISSUE(listSignal);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }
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

                    StringBuilder sb = new StringBuilder();
                    sb.Append("DELETE FROM ").Append(tableName);
                    // The cutoff is today minus five months written as yyyyMMdd and compared as
                    // text with the first eight characters of issue_date. A row whose date prefix
                    // sorts lower than the cutoff is deleted, which matches time order only when
                    // issue_date begins with a yyyyMMdd date.
                    sb.Append(" WHERE SUBSTR(issue_date,1,8) < '").Append(DateTime.Now.AddMonths(-5).ToString("yyyyMMdd") + "'");

                    // Pruning runs before the inserts, even when the received list is empty or
                    // null, so old rows are removed on every reply that passes the checks.
                    dbUtil.ExecuteNonQuery(sb.ToString());
                    
                    foreach (var item in pListSignal)
                    {
                        // Rows get the same flags as pushed signals: target Y, not processed, no
                        // error.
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

                        // InsertOrIgnore is used here, whereas the push handler uses Insert; a
                        // signal in this list may already be in the table from a push or an
                        // earlier query.
                        dbUtil.InsertOrIgnore(tableName, dicValues);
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
    }
}
