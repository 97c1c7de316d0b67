/*
 * Handles a SIG20_RR02 reply, which lists the stocks held under each logic (signal). After the
 * transaction code and a "0000" return code are checked, the JSON payload is read as a list of
 * JSON_SIG10_01 records. The local SQLite table logic_holding_stock is then rebuilt from those
 * records. The message comes in through the constructor and doProcessRecv drives the whole path;
 * errors are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using CybeRex.Json.Signal;
using CybeRex.Messages;
using StompHelper;
using CybeRex.Utils;
using CybeRex.SQLite;

namespace CybeRex.TR
{
    /// <summary>
    /// 로직(시그널)별 보유 종목 조회 (Request and Response)
    /// </summary>
    public class SIG20_RR02
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private TalvafenMessage _talvafenMsg;
        private StompClient _stompClient;

        public SIG20_RR02(TalvafenMessage pTalvafenMsg, StompClient pStompClient)
        {
            _talvafenMsg = pTalvafenMsg;
            _stompClient = pStompClient;
        }

        public void doProcessRecv()
        {
            if (_talvafenMsg == null)
                return;

            _log.DebugFormat("[doProcessRecv] tgmCod  : {0}", _talvafenMsg.trCode);
            _log.DebugFormat("[doProcessRecv] srcSys  : {0}", _talvafenMsg.srcSys);

            try
            {
                // Other transaction codes are ignored without touching the table.
                if (!"SIG20_RR02".Equals(_talvafenMsg.trCode))
                    return;

                // Any code other than "0000" counts as failure; the server message is logged and
                // the existing holdings rows stay as they are.
                if (!"0000".Equals(_talvafenMsg.retCode))
                {
                    _log.ErrorFormat("[SIG20_RR02] 로직(시그널)별 보유 종목 조회 (Request and Response). RET_MSG : {0}", _talvafenMsg.retMsg);
                    return;
                }

                ITraceWriter traceWriter = new MemoryTraceWriter();
                // The payload uses the JSON_SIG10_01 record shape, and each array element is one
                // held stock.
                List<JSON_SIG10_01> signalList = JsonConvert.DeserializeObject<List<JSON_SIG10_01>>(_talvafenMsg.retData, new JsonSerializerSettings
                {
                    TraceWriter = traceWriter
                });

                // The true/false result is not checked here; any failure has already been logged
                // inside the call.
                Insert_LOGIC_HOLDING_STOCK(signalList);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        private bool Insert_LOGIC_HOLDING_STOCK(List<JSON_SIG10_01> pListSignal)
        {
            string tableName = "logic_holding_stock";

            try
            {
                using (SqLiteUtil mDbAccess = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    mDbAccess.OpenConnection();
                    // The table is emptied before the inserts so that it mirrors only this reply;
                    // unlike the order history handler, the wipe and the inserts are not wrapped
                    // in BEGIN/COMMIT here.
                    mDbAccess.WipeTable(tableName);

                    foreach (var item in pListSignal)
                    {
                        // Some field names differ from the column names: tradePrice is stored as
                        // buy_price and issueDate as buy_date.
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("prod_code", item.prodCode);
                        dic.Add("prod_name", item.prodName);
                        dic.Add("logic_code", item.logicCode);
                        dic.Add("stock_code", item.stockCode);
                        dic.Add("stock_name", item.stockName);
                        dic.Add("buy_price", item.tradePrice);
                        dic.Add("buy_date", item.issueDate);
                        dic.Add("current_price", item.currentPrice);

                        mDbAccess.Insert(tableName, dic);
                    }

                    mDbAccess.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // A null list or a failed insert ends here with false, and the using block still
                // disposes the connection.
                _log.ErrorFormat("Exception : {0}", ex.Message);
                return false;
            }

            return true;
        }
    }
}
