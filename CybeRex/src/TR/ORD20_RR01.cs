/*
 * Handles an ORD20_RR01 reply, which carries the user's orders and fills. A received message is
 * checked for its transaction code and a success return code. Its JSON payload is then turned into
 * a list of order records, and the local SQLite table user_order_info is replaced with them. The
 * message comes in through the constructor, so each instance handles one message, and
 * doProcessRecv drives the whole path. Failures are logged and swallowed, so callers see neither
 * an exception nor a result.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using CybeRex.Json.Order;
using CybeRex.Messages;
using StompHelper;
using CybeRex.Utils;
using CybeRex.SQLite;

namespace CybeRex.TR
{
    /// <summary>
    /// 사용자의 주문/체결 내역
    /// </summary>
    public class ORD20_RR01
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The message to process; set once in the constructor and read only by doProcessRecv.
        /// </summary>
        private TalvafenMessage _talvafenMsg;
        private StompClient _stompClient;

        public ORD20_RR01(TalvafenMessage pTalvafenMsg, StompClient pStompClient)
        {
            _talvafenMsg = pTalvafenMsg;
            _stompClient = pStompClient;
        }

        public void doProcessRecv()
        {
            // With no message there is nothing to log or store, so the method ends quietly.
            if (_talvafenMsg == null)
                return;

            _log.DebugFormat("[doProcessRecv] tgmCod  : {0}", _talvafenMsg.trCode);
            _log.DebugFormat("[doProcessRecv] srcSys  : {0}", _talvafenMsg.srcSys);
            _log.DebugFormat("[doProcessRecv] retData : {0}", _talvafenMsg.retData);

            try
            {
                // Messages with any other transaction code are ignored, so a wrongly routed
                // message leaves the table untouched.
                if (!"ORD20_RR01".Equals(_talvafenMsg.trCode))
                    return;

                // "0000" is the only code treated as success; for anything else the server's
                // message is logged and the stored history is kept as it is.
                if (!"0000".Equals(_talvafenMsg.retCode))
                {
                    _log.ErrorFormat("[ORD20_RR01] 사용자의 주문/체결 내역 (Request and Response). RET_MSG : {0}", _talvafenMsg.retMsg);
                    return;
                }

                ITraceWriter traceWriter = new MemoryTraceWriter();
                // The reply body is a JSON array, and each element becomes one JSON_ORD20_01; the
                // trace writer records the deserializer's steps for the debug log just below.
                List<JSON_ORD20_01> orderInfoList = JsonConvert.DeserializeObject<List<JSON_ORD20_01>>(_talvafenMsg.retData, new JsonSerializerSettings
                {
                    TraceWriter = traceWriter
                });
                _log.Debug(traceWriter);

                // A false result means the replace failed and was already logged inside the call;
                // either way processing ends here.
                if (!Insert_USER_ORDER_INFO_after_DELETE(orderInfoList))
                    return;
            }
            catch (Exception ex)
            {
                // Only the message text is logged, which covers JSON errors such as a malformed
                // retData.
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }

            return;
        }

        private bool Insert_USER_ORDER_INFO_after_DELETE(List<JSON_ORD20_01> pListOrderInfo)
        {
            string tableName = "user_order_info";
            
            try
            {
                // The using block disposes the connection even when an exception skips the COMMIT
                // and CloseConnection below.
                using (SqLiteUtil mDbAccess = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    mDbAccess.OpenConnection();
                    // 삭제와 입력을 한 트랜잭션으로 처리 (오류 시 COMMIT 전에 연결이 닫혀 기존 내역 유지).
                    mDbAccess.ExecuteNonQuery("BEGIN");
                    StringBuilder sbSQL = new StringBuilder();

                    // All existing rows are removed first, so after COMMIT the table holds exactly
                    // this reply's list; an empty list leaves the table empty.
                    sbSQL.Append("DELETE FROM ").Append(tableName);
                    mDbAccess.ExecuteNonQuery(sbSQL.ToString());

                    // If deserialization yielded a null list, this loop throws, the catch returns
                    // false, and COMMIT is never reached.
                    foreach (var item in pListOrderInfo)
                    {
                        // Keys are the table's column names and the values are the strings as
                        // received; a fresh dictionary per record keeps Add from hitting duplicate
                        // keys.
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("sig_idx", item.sigIdx);
                        dic.Add("prod_code", item.prodCode);
                        dic.Add("prod_name", item.prodName);
                        dic.Add("logic_code", item.logicCode);
                        dic.Add("stock_code", item.stockCode);
                        dic.Add("stock_name", item.stockName);
                        dic.Add("trade_flag", item.tradeFlag);
                        dic.Add("order_stat", item.orderStat);
                        dic.Add("sec_code", item.secCode);
                        dic.Add("order_no", item.orderNo);
                        dic.Add("order_vol", item.orderVolume);
                        dic.Add("contract_vol", item.contractVolume);
                        dic.Add("order_price", item.orderPrice);
                        dic.Add("contract_price", item.contractPrice);
                        dic.Add("order_date", item.orderDate);
                        dic.Add("contract_date", item.contractDate);
                        dic.Add("data_desc", item.dataDesc);

                        mDbAccess.Insert(tableName, dic);
                    }

                    // Reached only when every insert succeeded, so the delete and all inserts take
                    // effect together.
                    mDbAccess.ExecuteNonQuery("COMMIT");
                    mDbAccess.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
                return false;
            }
            
            return true;
        }
    }
}
