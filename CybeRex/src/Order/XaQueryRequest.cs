using System;
using System.Threading;

using XA_DATASETLib;

namespace CybeRex.Order
{
    /// <summary>
    /// xingAPI TR 요청 후 응답 대기 (주문, 계좌 조회에서 공통 사용).
    /// </summary>
    public static class XaQueryRequest
    {
        // 증권사 응답 대기 시간 (10초)
        private const int XA_REPLY_TIMEOUT = 10 * 1000;

        /// <summary>
        /// TR 을 요청하고 응답을 기다린다. ReceiveData 가 오면 true. 메시지 코드 "00000" ~ "00999" 는 정상
        /// (ReceiveData 대기), 그 외의 코드(거부), 시스템 오류, 요청 오류, 시간 초과는 false. 증권사 메시지와 코드를 돌려준다.
        /// </summary>
        public static Boolean Request(XAQuery pXaQuery, out String pMsgCode, out String pMessage)
        {
            Boolean isReceived = false;
            String msgCode = "";
            String recvMsg = "";
            ManualResetEvent recvEvent = new ManualResetEvent(false);

            _IXAQueryEvents_ReceiveDataEventHandler onData = delegate (string szTrCode)
            {
                isReceived = true;
                recvEvent.Set();
            };
            _IXAQueryEvents_ReceiveMessageEventHandler onMessage = delegate (bool bIsSystemError, string nMessageCode, string szMessage)
            {
                int nCode;
                msgCode = nMessageCode;
                recvMsg = (szMessage ?? "").Trim();
                if (bIsSystemError || !Int32.TryParse(nMessageCode, out nCode) || (nCode >= 1000))
                {
                    recvEvent.Set();
                }
            };

            pXaQuery.ReceiveData += onData;
            pXaQuery.ReceiveMessage += onMessage;
            try
            {
                int reqId = pXaQuery.Request(false);
                if (reqId < 0)
                {
                    msgCode = Convert.ToString(reqId);
                    recvMsg = pXaQuery.GetErrorMessage(reqId);
                }
                else if (!recvEvent.WaitOne(XA_REPLY_TIMEOUT))
                {
                    recvMsg = "증권사 서버의 응답이 없습니다.";
                }
            }
            finally
            {
                pXaQuery.ReceiveData -= onData;
                pXaQuery.ReceiveMessage -= onMessage;
            }

            pMsgCode = msgCode;
            pMessage = recvMsg;
            return isReceived;
        }
    }
}
