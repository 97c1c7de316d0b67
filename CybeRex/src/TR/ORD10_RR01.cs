/*
 * Turns a received order-settings TR message into a JSON_ORD10_01 object. The constructor keeps
 * the message and the STOMP client. doProcessRecv then checks the message, logs it and
 * deserializes retData. It returns null when the message is missing, has another TR code, reports
 * a non-success code or fails to parse.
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
    /// 사용자의 주문 설정 정보 (Request and Response)
    /// </summary>
    public class ORD10_RR01
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TalvafenMessage           _talvafenMsg;
        private readonly StompClient            _stompClient;

        public ORD10_RR01(TalvafenMessage pTalvafenMsg, StompClient pStompClient)
        {
            this._talvafenMsg   = pTalvafenMsg;
            this._stompClient = pStompClient;
        }

        /// <summary>
        /// TR 메시지 수신 처리
        /// </summary>
        /// <returns></returns>
        public JSON_ORD10_01 doProcessRecv()
        {
            JSON_ORD10_01 result = null;

            if (_talvafenMsg == null) return result;

            _log.DebugFormat("[doProcessRecv] tgmCod  : {0}", _talvafenMsg.trCode);
            _log.DebugFormat("[doProcessRecv] srcSys  : {0}", _talvafenMsg.srcSys);
            _log.DebugFormat("[doProcessRecv] retData : {0}", _talvafenMsg.retData);

            try
            {
                // Both the request-response code and ORD10_SD01 are accepted, so one handler
                // serves either message; any other code yields null without logging an error.
                if (!"ORD10_RR01".Equals(_talvafenMsg.trCode) && !"ORD10_SD01".Equals(_talvafenMsg.trCode)) return null;

                // "0000" is the only success code; anything else, including a null retCode, is
                // logged with retMsg and gives null.
                if (!"0000".Equals(_talvafenMsg.retCode))
                {
                    _log.ErrorFormat("[ORD10_RR01] 사용자의 주문 설정 정보 (Request and Response). RET_MSG : {0}", _talvafenMsg.retMsg);

                    return null;
                }

                ITraceWriter traceWriter = new MemoryTraceWriter();

                // A parse error throws here and is caught below, leaving result null; the trace
                // writer collects the serializer's steps, which are logged only when parsing
                // succeeds.
                result = JsonConvert.DeserializeObject<JSON_ORD10_01>(_talvafenMsg.retData, new JsonSerializerSettings { TraceWriter = traceWriter });
                _log.Debug(traceWriter);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return result;
        }
    }
}
