/*
 * Handles the reply listing the products a user uses. After checking the TR code and return code,
 * it parses retData into JSON_USR20_01 items and subscribes the STOMP client to one topic per
 * product code. The parsed list is then returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Newtonsoft.Json;
using CybeRex.Json.User;
using CybeRex.Messages;
using StompHelper;
using Newtonsoft.Json.Serialization;

namespace CybeRex.TR
{
    /// <summary>
    /// 사용자의 이용중인 로직 조회 (Request and Response)
    /// </summary>
    public class USR20_RR01
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TalvafenMessage           _talvafenMsg;
        private readonly StompClient            _stompClient;

        public USR20_RR01(TalvafenMessage pTalvafenMsg, StompClient pStompClient)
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

            // A different TR code returns null before any subscription is made.
            if (!"USR20_RR01".Equals(_talvafenMsg.trCode)) return null;

            if (!"0000".Equals(_talvafenMsg.retCode))
            {
                _log.ErrorFormat("[USR20_RR01] 사용자의 이용중인 로직 조회 (Request and Response). RET_MSG : {0}", _talvafenMsg.retMsg);

                return null;
            }

            ITraceWriter traceWriter = new MemoryTraceWriter();
            
            // retData of "null" gives a null list, which is returned as no products.
            List<JSON_USR20_01> listUsr = JsonConvert.DeserializeObject<List<JSON_USR20_01>>(_talvafenMsg.retData, new JsonSerializerSettings { TraceWriter = traceWriter });
            _log.Debug(traceWriter);

            if (listUsr == null) return null;

            // Each product code becomes a topic under /topic; for prodCode A01 the destination is
            // "/topic/A01". Duplicate codes lead to repeated Subscribe calls, as nothing here
            // filters them.
            foreach (var item in listUsr)
            {
                var destination = item.prodCode;
                
                _log.DebugFormat("[doProcessRecv] Destination to Subscribe : {0}/{1}", "/topic", destination);

                // No try block surrounds this, so a failing Subscribe or a null client throws to
                // the caller and the list is not returned.
                _stompClient.Subscribe(String.Format("{0}/{1}", "/topic", destination));

            }

            // The result is typed Object; null means no message, another TR code, a failed return
            // code or a null list.
            return listUsr;
        }
    }
}
