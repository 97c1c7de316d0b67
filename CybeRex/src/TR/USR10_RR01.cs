/*
 * Parses a user-information reply into a JSON_USR10_01 after checking that a message is present
 * and its return code is "0000". Unlike the other handlers here, it does not check the TR code and
 * has no try block, so a parse exception reaches the caller.
 */
using System;
using System.Reflection;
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
    /// 사용자 정보 조회 (Request and Response)
    /// </summary>
    public class USR10_RR01
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TalvafenMessage           _talvafenMsg;
        private readonly StompClient            _stompClient;

        public USR10_RR01(TalvafenMessage pTalvafenMsg, StompClient pStompClient)
        {
            this._talvafenMsg   = pTalvafenMsg;
            this._stompClient = pStompClient;
        }

        /// <summary>
        /// TR 메시지 수신 처리
        /// </summary>
        /// <returns></returns>
        public Object doProcessRecv()
        {
            if (_talvafenMsg == null) return null;

            _log.DebugFormat("[doProcessRecv] tgmCod  : {0}", _talvafenMsg.trCode);
            _log.DebugFormat("[doProcessRecv] srcSys  : {0}", _talvafenMsg.srcSys);
            _log.DebugFormat("[doProcessRecv] retData : {0}", _talvafenMsg.retData);

            if (!"0000".Equals(_talvafenMsg.retCode))
            {
                _log.ErrorFormat("[USR10_RR01] 사용자 정보 조회 (Request and Response). RET_MSG : {0}", _talvafenMsg.retMsg);

                return null;
            }

            ITraceWriter traceWriter = new MemoryTraceWriter();

            // A "null" retData deserializes to null, which is returned as is.
            JSON_USR10_01 usrInfo = JsonConvert.DeserializeObject<JSON_USR10_01>(_talvafenMsg.retData, new JsonSerializerSettings { TraceWriter = traceWriter });
            _log.Debug(traceWriter);

            return usrInfo;
        }
    }
}
